using UnityEngine;
namespace Galrarel
{
	public static class LocalPath
	{
		static string m_path;
		public static string path
		{
			get { return m_path; }
			set
			{
				// The platform name is appended, so each platform keeps its own bundle folder.
				m_path = value.CombineUri(Platform.platform);
				Debug.LogFormat("local path : {0}", m_path);
			}
		}
		public static string uri
		{
			get { return "file:///" + path; }
		}
	}
}
