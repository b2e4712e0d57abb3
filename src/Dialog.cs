using System.Collections.Generic;
using UnityEngine;

[Version("v4")]
public enum DialogType
{
	tutorial,
	episode,
	quest
}

/// <summary>
/// A dialog script read from Resources "dialog/name", laid out like the data tables: a header line,
/// then one entry a line, columns split by tabs in the order DialogData reads them. The entries are
/// handed out in order; args, when given, fill {0}, {1}... in names and texts.
/// </summary>
[Version("v4")]
public class Dialog
{
	readonly List<DialogData> entries = new List<DialogData>();
	int index;

	public Dialog(string name, DialogType type, object[] args)
	{
		TextAsset asset = Resources.Load<TextAsset>("dialog/" + name);
		if (asset == null) return;

		string[] lines = asset.text.Split('\n');
		for (int i = 1; i < lines.Length; i++)
		{
			string line = lines[i].TrimEnd('\r');
			if (line.Length == 0) continue;
			if (args != null) line = string.Format(line, args);
			DialogData data = new DialogData();
			data.items = line.Split('\t');
			entries.Add(data);
		}
	}

	/// <summary>
	/// The next entry, or null after the last one.
	/// </summary>
	public DialogData NextDialog()
	{
		if (index >= entries.Count) return null;
		return entries[index++];
	}
}
