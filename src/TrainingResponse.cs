using System.Collections.Generic;
using Galrarel;

/// <summary>
/// One of the three training slots. The reply holds all slots in one table with numbered keys,
/// as box_info does: idx 2 reads char_no_2, s_dtm_2 and e_dtm_2. An empty slot has char_no "0".
/// </summary>
[Version("v4")]
public class TrainingResponse
{
    public int idx { get; private set; }
    public string char_no = "0";
    public int s_dtm;
    public int e_dtm;

    public TrainingResponse(int idx)
    {
        this.idx = idx;
    }

    public void FromJson(Dictionary<string, object> json)
    {
        char_no = json.GetString(string.Format("char_no_{0}", idx));
        s_dtm = json.GetInt(string.Format("s_dtm_{0}", idx));
        e_dtm = json.GetInt(string.Format("e_dtm_{0}", idx));
    }
}
