/*
 * Fetches a file's bytes with WWW from a path plus file name. Once Update has been polled to
 * completion, the bytes are exposed and can be decoded with GetString. isDone also reads true as
 * soon as error is set, so waiting ends on failure as well as success. __Load is virtual and
 * called from the constructor, so FileReader's override runs during base construction and replaces
 * the WWW request.
 */
using System.Text;
using UnityEngine;

namespace Galrarel
{
  public class FileLoader : CustomYieldInstruction
  {
    private string m_fileName;
    public string fileName
    {
      get { return m_fileName; }
      private set { m_fileName = value; }
    }

    private bool m_isDone;
    public virtual bool isDone
    {
      get { return m_isDone || isError; }
      protected set { m_isDone = value; }
    }
    public override bool keepWaiting { get => !isDone; }

    private string m_error;
    public string error
    {
      get { return m_error; }
      protected set { m_error = value; }
    }
    public bool isError
    {
      get { return !string.IsNullOrEmpty(error); }
    }

    private WWW www;

    private byte[] m_contents = null;
    public byte[] contents
		{
			get { return m_contents; }
			protected set { m_contents = value; }
		}

		public FileLoader(string path, string name)
		{
			fileName = name;
      __Load(path);
    }

    protected virtual void __Load(string path)
		{
			www = new WWW(path.CombineUri(fileName));
		}

		public virtual bool Update()
		{
			if (www == null) return false;
			if (!www.isDone) return true;
			
			error = www.error;
      if (!isError)
      {
        contents = www.bytes;
      }
      else
      {
        Debug.LogError(error);
      }
      isDone = true;
      www.Dispose();
      www = null;
      return false;
		}

    public virtual string GetString(Encoding enc)
    {
      return enc.GetString(contents);
    }

    /// <summary>
    /// The password is ignored here; DbReader overrides this overload.
    /// </summary>
    public virtual string GetString(Encoding enc, string pwd)
    {
      return GetString(enc);
    }
  }
}
