/*
 * Holds the settings for one character model: its name and type, a root name, up to two extra
 * models, face data, two special points with positions, three skill animations and four UI
 * animations. One constructor builds it from a name, a path type and a skill list. The other reads
 * a CSV row whose columns are in fixed order.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

public class AutoMakeSettingData
{
	public string model;
	public string model_type;
	public string root_model;
	public string g01;
	public string g02;
	public FaceType face_type = FaceType.none;
	public int face_index = 0;
	public string face_target;
	public string special1;
	public Vector3 special1_pos;
	public string special2;
	public Vector3 special2_pos;

	public List<string> models = new List<string>();
	public List<string> skill_animations = new List<string>();
	public List<string> ui_animations = new List<string>();
	
	public AutoMakeSettingData(string name, CharacterPathType type, List<string> skills)
	{
		this.model = name;
		this.model_type = type.ToString();
		models.Add(name);
		// The root is the text before the first underscore, so "abc_01" gives "abc"; a name with
		// no underscore is kept whole.
		this.root_model = model.Split('_')[0];
		this.face_type = FaceType.none;
		this.skill_animations = skills;
		// Pads the skills to three entries with "-", so ["x"] becomes ["x","-","-"]. This adds to
		// the caller's own list, because skill_animations refers to that list.
		for (int i = skill_animations.Count; i < 3; i++)
		{
			this.skill_animations.Add("-");
		}
	}

	/// <summary>
	/// 各モデルの特徴をcsvから読み取り
	/// </summary>
	public AutoMakeSettingData(string[] s)
	{
		// A null row leaves the field initialisers as they are: empty lists, face none and index
		// 0.
		if(s == null)
		{
			return;
		}
		models = new List<string>();
		// Columns are read by position: model, type, root, g01, g02, face type, face index, face
		// target, special1 plus x,y,z, special2 plus x,y,z, three skills and four UI animations.
		// That makes 23 columns, and a shorter row throws.
		int index = 0;
		model = s[index++];
		models.Add(model);
		model_type = s[index++];
		root_model = s[index++];
		g01 = s[index++];
		if (!string.IsNullOrEmpty(g01))
		{
			models.Add(g01);
		}
		g02 = s[index++];
		if (!string.IsNullOrEmpty(g02))
		{
			models.Add(g02);
		}
		// An empty face column still moves the index on, so the columns after it stay aligned.
		if (string.IsNullOrEmpty(s[index]))
		{
			face_type = FaceType.none;
			index++;
		}
		else
		{
			face_type = (FaceType)System.Enum.Parse(typeof(FaceType), s[index++]);
		}
		face_index = int.Parse(s[index++]);
		face_target = s[index++];
		special1 = s[index++];
		// The invariant culture makes "1.5" parse the same way on any system locale.
		special1_pos = new Vector3(float.Parse(s[index++], CultureInfo.InvariantCulture), float.Parse(s[index++], CultureInfo.InvariantCulture), float.Parse(s[index++], CultureInfo.InvariantCulture));
		special2 = s[index++];
		special2_pos = new Vector3(float.Parse(s[index++], CultureInfo.InvariantCulture), float.Parse(s[index++], CultureInfo.InvariantCulture), float.Parse(s[index++], CultureInfo.InvariantCulture));
		skill_animations = new List<string>();
		skill_animations.Add(s[index++]);
		skill_animations.Add(s[index++]);
		skill_animations.Add(s[index++]);
		ui_animations = new List<string>();
		ui_animations.Add(s[index++]);
		ui_animations.Add(s[index++]);
		ui_animations.Add(s[index++]);
		ui_animations.Add(s[index++]);
	}
}
