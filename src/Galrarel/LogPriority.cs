/*
 * Log priority levels; the only member, Asset, has the explicit value 2.
 */
namespace Galrarel
{
    public enum LogPriority
    {
        Asset = 2,
    }
}
