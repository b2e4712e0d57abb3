/// <summary>
/// Two preview modes: hidden or shown.
/// </summary>
[Version("v4")]
public enum PreviewMode
{
    Hide,
    Show
}
