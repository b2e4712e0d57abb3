using System;

/// <summary>
/// A long kept in memory only masked with a key, as SecInt does for int. GameStarter draws
/// _key at launch.
/// </summary>
[Serializable]
public struct SecLong
{
    public static int _key = 0;

    private long m_key;
    private long m_masked;

    public SecLong(long value)
    {
        m_key = _key;
        m_masked = value ^ m_key;
    }

    public static implicit operator SecLong(long value)
    {
        return new SecLong(value);
    }

    public static implicit operator long(SecLong sec)
    {
        return sec.m_masked ^ sec.m_key;
    }

    public override string ToString()
    {
        return ((long)this).ToString();
    }
}
