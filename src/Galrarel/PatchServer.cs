/*
 * Setting uri appends the platform name before storing it, so reads return the platform-specific
 * address.
 */
using UnityEngine;

namespace Galrarel
{
	public static class PatchServer
	{
		static string m_uri;
		public static string uri
		{
			get { return m_uri; }
			set
			{
				m_uri = value.CombineUri(Platform.platform);
				Debug.LogFormat("patch server uri : {0}", m_uri);
			}
		}
	}
}
