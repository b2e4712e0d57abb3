using UnityEngine;
namespace Galrarel
{
	public static class DBPath
	{
		static string m_path;
		public static string path
		{
			get { return m_path; }
			set
			{
				// Every assigned path gets a "DB" segment appended, so the getter never returns
				// the raw value.
				m_path = value.CombineUri("DB");
				Debug.LogFormat("db path : {0}", m_path);
			}
		}		
		public static string uri
		{
			get { return "file:///" + path; }
		}
	}
}
