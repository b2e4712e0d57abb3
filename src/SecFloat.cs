using System;

/// <summary>
/// A float kept in memory only masked: its bits are XORed with a key, as SecInt does for int.
/// GameStarter draws _key at launch; each value remembers the key it was masked with.
/// </summary>
[Serializable]
public struct SecFloat
{
    public static int _key = 0;

    private int m_key;
    private int m_masked;

    public SecFloat(float value)
    {
        m_key = _key;
        m_masked = BitConverter.SingleToInt32Bits(value) ^ m_key;
    }

    public static implicit operator SecFloat(float value)
    {
        return new SecFloat(value);
    }

    // Arithmetic and comparisons go through float.
    public static implicit operator float(SecFloat sec)
    {
        return BitConverter.Int32BitsToSingle(sec.m_masked ^ sec.m_key);
    }

    public override bool Equals(object obj)
    {
        return (obj is SecFloat || obj is float) && (float)this == (obj is SecFloat ? (float)(SecFloat)obj : (float)obj);
    }

    public override int GetHashCode()
    {
        return ((float)this).GetHashCode();
    }

    public override string ToString()
    {
        return ((float)this).ToString();
    }
}
