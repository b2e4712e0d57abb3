namespace Galrarel.Network
{
    /// <summary>
    /// How a chat line is shown: none for system lines (log-in, shouts' echoes), normal for
    /// players' lines, notice for operator notices.
    /// </summary>
    public enum ChatType
    {
        none,
        normal,
        notice,
    }
}
