using UnityEngine;
namespace Galrarel
{
	public static class CachePath
	{
		static string m_path = Application.temporaryCachePath;
		public static string path
		{
			get { return m_path; }
			set
			{
				m_path = value;
				Debug.LogFormat("cache path : {0}", m_path);
			}
		}
		public static string uri
		{
			get { return "file:///" + path; }
		}
	}
}
