namespace Galrarel
{
    /// <summary>
    /// Galrarel's own Version name, so that files importing both System and Galrarel can write
    /// `using Version = Galrarel.Version;` and [Version("v4")] still finds VersionAttribute.
    /// </summary>
    public class Version
    {
    }
}
