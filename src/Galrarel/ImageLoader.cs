/*
 * Provides a texture for an image name. It reads the image from a local cache directory when a
 * file is there, and otherwise downloads it from url and caches the bytes. ReadOrSave is the
 * coroutine callers run. The loader stops waiting once either branch ends, including after a
 * download error, when texture stays null.
 */
using System.Collections;
using System.IO;
using UnityEngine;

namespace Galrarel
{
	public class ImageLoader : CustomYieldInstruction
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

		Texture2D _texture;
		public Texture2D texture
		{
			get { return _texture; }
		}

		string url;
		string path;

		public ImageLoader(string url, string path)
		{
			this.url = url;
			this.path = path;
			isDone = false;
		}

		WWW www;

		public IEnumerator ReadOrSave(string name)
		{
			Debug.Log("Check Cached");
			if (IsCached(name))
			{
				Debug.Log("IsCached : True");
				yield return Read(name);
			}
			else
			{
				Debug.Log("IsCached : False");
				yield return LoadAndSave(name);
			}
		}

		IEnumerator Read(string name)
		{
			Debug.Log("Read Image");

			var path = Path.Combine(this.path, name);
			var data = File.ReadAllBytes(path);
			
			// The 1x1 size is only a starting point; LoadImage replaces it with the size of the
			// decoded image.
			_texture = new Texture2D(1, 1, TextureFormat.RGB24, false);
			_texture.LoadImage(data);
			isDone = true;

			yield break;
		}

		IEnumerator LoadAndSave(string name)
		{
			Debug.Log("Load Image");

			www = new WWW(url.CombineUri(name));
			yield return www;

			error = www.error;
			if (!string.IsNullOrEmpty(error))
			{
				Debug.LogError(error);
				isDone = true;
				yield break;
			}
			_texture = www.texture;
			Save(name, www.bytes);
			isDone = true;
			www.Dispose();
			www = null;
		}

		bool IsCached(string name)
		{
			// IsCached and Read build the path with Path.Combine, while Save uses CombineUri; a
			// cached file is found only if both give the same path.
			var path = Path.Combine(this.path, name);
			return File.Exists(path);
		}

		void Save(string name, byte[] bytes)
		{
			Debug.Log("Cache Image");

			var path = this.path.CombineUri(name);
			var dir = Path.GetDirectoryName(path);
			if (!Directory.Exists(dir))
			{
				Directory.CreateDirectory(dir);
			}
			File.WriteAllBytes(path, bytes);
		}
	}
}
