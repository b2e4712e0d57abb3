using System.Globalization;

/// <summary>
/// One hero or monster. baseCharNo names the model family its effects are filed under;
/// skills holds its five skill numbers (0 for none) and bossSkill the one it uses as a boss.
/// </summary>
public class CharacterData : Galrarel.IBaseData<string> {
	private string _no;
	public string baseCharNo;
	public JobType job;
	public Element element;
	public CharacterKind kind;
	public int rare;
	public string icon;
	public string model_01;
	public float scale;
	public float scaleUI;
	public string dialog;
	public int[] skills;
	public int bossSkill;

	public string[] items {
		set {
			int idx = 0;
			_no = value[idx++];
			baseCharNo = value[idx++];
			job = (JobType)int.Parse(value[idx++]);
			element = (Element)int.Parse(value[idx++]);
			kind = (CharacterKind)int.Parse(value[idx++]);
			rare = int.Parse(value[idx++]);
			icon = value[idx++];
			model_01 = value[idx++];
			scale = float.Parse(value[idx++], CultureInfo.InvariantCulture);
			scaleUI = float.Parse(value[idx++], CultureInfo.InvariantCulture);
			dialog = value[idx++];
			skills = new int[5];
			for (int i = 0; i < skills.Length; i++)
				skills[i] = int.Parse(value[idx++]);
			bossSkill = int.Parse(value[idx++]);
		}
	}

	public string no {
		get { return _no; }
	}

	public string displayName {
		get { return Galrarel.GameString.GetName("char", no); }
	}
}
