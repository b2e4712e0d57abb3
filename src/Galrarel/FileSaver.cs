/*
 * Downloads a text file and writes it under DBPath.path, acting as a yield instruction that ends
 * on success or failure. The coroutine Save appends ".txt", fetches the file and passes the bytes
 * to the static Save, which can also be called directly.
 */
using System.Collections;
using System.IO;
using UnityEngine;

namespace Galrarel
{
  public class FileSaver : CustomYieldInstruction
  {
    private bool isDone;
    public override bool keepWaiting { get => !isDone; }

    private string m_Error;
    public string error
    {
      get { return m_Error; }
      private set { m_Error = value; }
    }
    public bool isError
    {
      get { return !string.IsNullOrEmpty(error); }
    }

    public float progress
    {
      get { return www == null ? 0f : www.progress; }
    }

    public FileSaver()
    {
      isDone = false;
    }

    private WWW www;

    /// <summary>
    /// Downloads url/name.txt and writes it under DBPath with the same name. Both success and
    /// failure set isDone.
    /// </summary>
    public IEnumerator Save(string url, string name)
    {
      name += ".txt";

			www = new WWW(url.CombineUri(name));
			yield return www;

			error = www.error;
			if (!string.IsNullOrEmpty(error))
			{
				Debug.LogError(error);
				isDone = true;
				yield break;
			}
      Save(name, www.bytes);

			isDone = true;
      www.Dispose();
			www = null;
		}

    public static void Save(string name, byte[] bytes)
    {
      // The directory is created first so a nested name such as "a/b.txt" can be written; an
      // existing file is overwritten.
      var path = DBPath.path.CombineUri(name);
      var dir = Path.GetDirectoryName(path);
			if (!Directory.Exists(dir))
			{
				Directory.CreateDirectory(dir);
			}
			File.WriteAllBytes(path, bytes);
    }
  }
}
