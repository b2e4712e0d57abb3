/*
 * Reads one box out of a flat dictionary whose keys carry the box index as a suffix. Each box also
 * has five item number and count pairs.
 */
using System.Collections.Generic;
using Galrarel;
using Galrarel.Network;
using Galrarel.XML;

[Version("v4")]
public class BoxResponse
{
	public int idx { get; private set; }
	public string box_no = string.Empty;
	public bool isNew = false;
	
	public int s_dtm = 0;
	public int e_dtm = 0;
    public int titan_val = 0;

    public List<string> itemList = null;
    public List<int> countList = null;

	/// <summary>
	/// The constructor fixes idx, which picks the suffixed keys that FromJson reads, and creates
	/// empty item and count lists.
	/// </summary>
	public BoxResponse(int idx)
	{
        this.idx = idx;
        this.box_no = string.Empty;
        this.isNew = false;
        this.itemList = new List<string>();
        this.countList = new List<int>();

        this.s_dtm = 0;
        this.e_dtm = 0;
        this.titan_val = 0;
	}
    
    public void FromJson(Dictionary<string, object> json)
    {
		box_no = json.GetString(string.Format("item_no_{0}", idx));
		s_dtm = json.GetInt(string.Format("s_dtm_{0}", idx));
        e_dtm = json.GetInt(string.Format("e_dtm_{0}", idx));
        titan_val = json.GetInt(string.Format("titan_val_{0}", idx));
		
		// For idx 2 this reads "item_no_2_1" to "item_no_2_5" and "item_cnt_2_1" to
		// "item_cnt_2_5". The lists are appended to and not cleared, so a second FromJson call
		// leaves ten entries in each.
		for (int i = 0; i < 5; ++i)
		{
			itemList.Add(json.GetString(string.Format("item_no_{0}_{1}", idx, i + 1)));
			countList.Add(json.GetInt(string.Format("item_cnt_{0}_{1}", idx, i + 1)));
		}
    }
}
