// Stands in for the Adjust SDK (com.adjust.sdk): only the environment enum the settings asset holds.
namespace com.adjust.sdk
{
    public enum AdjustEnvironment { Sandbox, Production }
}
