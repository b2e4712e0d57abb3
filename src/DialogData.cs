/// <summary>
/// One entry of a dialog script: type (-1 background, 0 left speaker, 1 right speaker, 2 centre
/// text, 10 scene, 100 effect), speaker name, illustration, effect, sound, and its text: one or
/// more pages split by '|', each shown on its own click ("\n" in a page is a line break).
/// </summary>
[Version("v4")]
public class DialogData
{
	public int type;
	public string name;
	public string illust;
	public string effect;
	public string sound;

	string[] texts = new string[0];
	int next;

	public string[] items
	{
		set
		{
			int p = 0;
			type = int.Parse(value[p++].Trim());
			name = Column(value, p++);
			illust = Column(value, p++);
			effect = Column(value, p++);
			sound = Column(value, p++);
			string text = Column(value, p++);
			texts = string.IsNullOrEmpty(text) ? new string[0] : text.Replace("\\n", "\n").Split('|');
			next = 0;
		}
	}

	public bool HasText()
	{
		return next < texts.Length;
	}

	/// <summary>
	/// The next page of the text, or an empty one when none is left.
	/// </summary>
	public string NextText()
	{
		if (!HasText()) return string.Empty;
		return texts[next++];
	}

	static string Column(string[] value, int p)
	{
		if (p >= value.Length) return null;
		string s = value[p].Trim();
		return s.Length == 0 ? null : s;
	}
}
