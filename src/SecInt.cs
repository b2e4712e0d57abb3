using System;

/// <summary>
/// An int kept in memory only masked with a key, so a memory scanner does not find the plain
/// value. GameStarter draws _key at launch; each value remembers the key it was masked with,
/// so values made before a new key is drawn still read back right.
/// </summary>
[Serializable]
public struct SecInt
{
    public static int _key = 0;

    private int m_key;
    private int m_masked;

    public SecInt(int value)
    {
        m_key = _key;
        m_masked = value ^ m_key;
    }

    public static implicit operator SecInt(int value)
    {
        return new SecInt(value);
    }

    // Arithmetic and comparisons go through int.
    public static implicit operator int(SecInt sec)
    {
        return sec.m_masked ^ sec.m_key;
    }

    public static SecInt operator ++(SecInt sec)
    {
        return new SecInt((int)sec + 1);
    }

    public static SecInt operator --(SecInt sec)
    {
        return new SecInt((int)sec - 1);
    }

    public override bool Equals(object obj)
    {
        return (obj is SecInt || obj is int) && (int)this == (obj is SecInt ? (int)(SecInt)obj : (int)obj);
    }

    public override int GetHashCode()
    {
        return ((int)this).GetHashCode();
    }

    public override string ToString()
    {
        return ((int)this).ToString();
    }
}
