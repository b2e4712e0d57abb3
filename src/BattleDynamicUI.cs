using UnityEngine;

/// <summary>
/// What floats over a fighter: the mark that it can be picked as a target, the changes of its hp
/// (a heal as a negative amount), criticals, dodges and its lines. There is no drawing here; the
/// last of each is kept as shown.
/// </summary>
public class BattleDynamicUI : MonoBehaviour
{
    public bool symbol;
    public int deltaHp;
    public DamageTextType deltaType;
    public int critical;
    public bool avoided;
    public string text;

    public void SetActive(bool val)
    {
        gameObject.SetActive(val);
    }

    public void OnSymbol(bool val)
    {
        symbol = val;
    }

    public void DeltaHpTextOn(int delta, DamageTextType type)
    {
        deltaHp = delta;
        deltaType = type;
    }

    public void CriticalTextOn(int crit)
    {
        critical = crit;
    }

    public void AvoidTextOn()
    {
        avoided = true;
    }

    public void OnText(string text)
    {
        this.text = text;
    }
}
