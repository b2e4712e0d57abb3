/*
 * Reads a file synchronously from disk during construction and stores its text re-encoded as UTF-8
 * bytes. If the file does not exist, it sets error instead.
 */
using System.IO;
using System.Text;

namespace Galrarel
{
  public class FileReader : FileLoader
  {
		public FileReader(string path, string name) : base(path, name) { }

    protected override void __Load(string path)
		{
      var resPath = path.CombineUri(fileName);
      if (!File.Exists(resPath))
      {
        error = string.Format("no file at path[{0}]", resPath);
        return;
      }
      string str = File.ReadAllText(resPath);
      contents = Encoding.UTF8.GetBytes(str);
      isDone = true;
    }

    public virtual bool Update()
    {
      return false;
		}
	}
}
