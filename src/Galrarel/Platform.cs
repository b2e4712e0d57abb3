/*
 * Caches the runtime platform name on first read and returns it afterwards.
 */
namespace Galrarel
{
	public static class Platform
  {
		static string m_platform;
    public static string platform
    {
      get
      {
				if (m_platform == null)
				{
					m_platform = Utility.GetRuntimePlatformName();
				}
				return m_platform;
      }
    }
  }
}
