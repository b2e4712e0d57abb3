/*
 * Loads projectile rows keyed by name. Init indexes them into a list per character number, so
 * GetThrowObjects can return every projectile a character has.
 */
using System.Collections.Generic;
using System.Globalization;

public class ThrowobjectData : Galrarel.IBaseData<string> {
	private string _name;
	public float speed;
	public EffectPoint startPoint;
	public EffectPoint targetPoint;
	public float attackDelay;
	public int effectNo;
	public bool pierce;
	public string char_no;

	public string[] items {
		set {
			int idx = 0;
			_name = value[idx++];
			// Invariant culture makes decimal points parse the same under any device locale.
			// Enum.Parse throws on a name that is not an EffectPoint member.
			speed = float.Parse(value[idx++], CultureInfo.InvariantCulture);
			startPoint = (EffectPoint)System.Enum.Parse(typeof(EffectPoint), value[idx++]);
			targetPoint = (EffectPoint)System.Enum.Parse(typeof(EffectPoint), value[idx++]);
			attackDelay = float.Parse(value[idx++], CultureInfo.InvariantCulture);
			effectNo = int.Parse(value[idx++]);
			pierce = bool.Parse(value[idx++]);
			char_no = value[idx++];
		}
	}

	public string name {
		get { return _name; }
	}

	public string no {
		get { return _name; }
	}
}

public class ThrowobjectSheet : Galrarel.DataBox<string, ThrowobjectData> {
	private static ThrowobjectSheet _this;
	private Dictionary<string, List<ThrowobjectData>> dic;

	private ThrowobjectSheet() : base("throwobject.txt") {
		ThrowobjectSheet._this = this;
	}

	public static ThrowobjectSheet sheet {
		get {
			if (ThrowobjectSheet._this == null)
				ThrowobjectSheet._this = new ThrowobjectSheet();
			return ThrowobjectSheet._this;
		}
	}

	/// <summary>
	/// For example, rows A and B for c1 and row C for c2 give c1 → [A, B] and c2 → [C], in sheet
	/// order.
	/// </summary>
	public override void Init() {
		dic = new Dictionary<string, List<ThrowobjectData>>();
		List<ThrowobjectData> throwObjects = GetAllItems();
		for (int i = 0, cnt = throwObjects.Count; i < cnt; i++) {
			ThrowobjectData info = throwObjects[i];
			if (!Contains(info.char_no))
				dic.Add(info.char_no, new List<ThrowobjectData>());
			List<ThrowobjectData> temp = GetThrowObjects(info.char_no);
			temp.Add(info);
		}
	}

	public bool Contains(string char_no) {
		return dic.ContainsKey(char_no);
	}

	/// <summary>
	/// An unknown character gets a new empty list that is not stored, so adding to it leaves the
	/// index unchanged.
	/// </summary>
	public List<ThrowobjectData> GetThrowObjects(string char_no) {
		if (!Contains(char_no))
			return new List<ThrowobjectData>();
		return dic[char_no];
	}
}
