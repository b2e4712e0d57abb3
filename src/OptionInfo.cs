/// <summary>
/// Wraps the ConditionData row loaded from ConditionSheet for a given number. turn defaults to -1
/// unless the three-argument constructor sets it along with _val. no returns 0 when no row was
/// found, but the display properties read data directly. val is recomputed on every read through
/// Pattern.Compute from _pattern, _val_w and _val.
/// </summary>
public class OptionInfo
{
    public int turn = -1;
    public int active = 0;
    public int _pattern = 0;
    public float _val = 0;
    public float _val_w = 0;

    public OptionInfo(int no)
    {
        data = ConditionSheet.sheet.GetItem(no);
        turn = -1;
    }
    public OptionInfo(int no, int turn, float val)
        : this(no)
    {
        this.turn = turn;
        _val = val;
    }

    public ConditionData data { get; protected set; }
    public int no
    {
        get
        {
            return data == null ? 0 : data.no;
        }
    }
    public string displayName
    {
        get
        {
            return data.displayName;
        }
    }
    public string displayDesc
    {
        get
        {
            return data.displayDesc;
        }
    }
    public string displayLabel
    {
        get
        {
            return data.displayLabel;
        }
    }
    public virtual float val
    {
        get
        {
            return Pattern.Compute(_pattern, 1, _val_w, _val, 1);
        }
    }
}
