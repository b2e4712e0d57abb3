using UnityEngine;

/// <summary>
/// A reward box in one of the box slots: box_no names its ItemSheet row (data) and BoxItemSheet
/// row (detail). Opening runs on the server clock from s_dtm to e_dtm; titans open it at once,
/// for fewer the less time is left.
/// </summary>
public class BoxItem
{
	public int idx { get; private set; }
	public string box_no = string.Empty;
	public int s_dtm;
	public int e_dtm;
	public int titan_val;

	public BoxItem(int idx)
	{
		this.idx = idx;
	}

	public void Set(BoxResponse r)
	{
		box_no = r.box_no;
		s_dtm = r.s_dtm;
		e_dtm = r.e_dtm;
		titan_val = r.titan_val;
	}

	public bool isEmpty { get { return string.IsNullOrEmpty(box_no) || box_no == "0"; } }
	public ItemData data { get { return isEmpty ? null : ItemSheet.sheet.GetItem(box_no); } }
	public BoxItemData detail { get { return isEmpty ? null : BoxItemSheet.sheet.GetItem(box_no); } }

	public bool isStarted { get { return !isEmpty && s_dtm > 0; } }
	public bool isOpening { get { return isStarted && e_dtm > RealTime.second; } }
	public bool isOpened { get { return isStarted && e_dtm <= RealTime.second; } }

	/// <summary>
	/// Seconds left until the box opens: the whole opening time before it starts, 0 once open.
	/// </summary>
	public float time
	{
		get
		{
			if (isEmpty) return 0f;
			if (!isStarted) return detail == null ? 0f : detail.time;
			return Mathf.Max(0f, e_dtm - RealTime.second);
		}
	}

	/// <summary>
	/// The titans that open the box at once before it starts: the server's price, else the
	/// sheet's.
	/// </summary>
	public string titan { get { return fullTitan.ToString(); } }

	int fullTitan { get { return titan_val > 0 ? titan_val : (detail == null ? 0 : detail.e_val); } }

	/// <summary>
	/// The titans that open it now: the full price for the share of the opening time still left,
	/// rounded up.
	/// </summary>
	public string currentTitan
	{
		get
		{
			if (detail == null || detail.time <= 0) return fullTitan.ToString();
			return Mathf.CeilToInt(fullTitan * time / detail.time).ToString();
		}
	}
}
