using System;

/// <summary>
/// Marks a class with the protocol version it was written for, e.g. [Version("v4")].
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
public class VersionAttribute : Attribute
{
    public string version { get; private set; }

    public VersionAttribute(string version)
    {
        this.version = version;
    }
}
