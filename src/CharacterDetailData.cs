/*
 * Fills a hero's battle details from one data-table row, read column by column in a fixed order:
 * id, speed, aggro, four intro types, stat pattern, then six pairs of level-1 value and per-level
 * growth. Floats use the invariant culture, so "1.5" reads the same on every device locale.
 */
using System;
using System.Globalization;

/// <summary>
/// A hero's battle details: speed and aggro, the intro each kind of action plays, and the
/// stats at level 1 (hp, atk, ...) with what each grows by per level (hp_w, atk_w, ...) along
/// stat_pattern (see Pattern).
/// </summary>
public class CharacterDetailData : Galrarel.IBaseData<string> {
	private string _no;
	public int spd;
	public int agg;
	public ActionIntroType skill_intro;
	public ActionIntroType special_intro;
	public ActionIntroType magic_intro;
	public ActionIntroType boss_intro;
	public int stat_pattern;
	public float hp;
	public float hp_w;
	public float atk;
	public float atk_w;
	public float def;
	public float def_w;
	public float eva;
	public float eva_w;
	public float hit;
	public float hit_w;
	public float cri;
	public float cri_w;

	public string[] items {
		set {
			// idx moves one column per field, so a row needs at least 20 columns (1 + 2 + 4 + 1 +
			// 12); a shorter row throws, and extra columns are ignored.
			int idx = 0;
			_no = value[idx++];
			spd = int.Parse(value[idx++]);
			agg = int.Parse(value[idx++]);
			// Enum.Parse takes a member name, matched case-sensitively, or a number; an unknown
			// name throws.
			skill_intro = (ActionIntroType)Enum.Parse(typeof(ActionIntroType), value[idx++]);
			special_intro = (ActionIntroType)Enum.Parse(typeof(ActionIntroType), value[idx++]);
			magic_intro = (ActionIntroType)Enum.Parse(typeof(ActionIntroType), value[idx++]);
			boss_intro = (ActionIntroType)Enum.Parse(typeof(ActionIntroType), value[idx++]);
			stat_pattern = int.Parse(value[idx++]);
			hp = float.Parse(value[idx++], CultureInfo.InvariantCulture);
			hp_w = float.Parse(value[idx++], CultureInfo.InvariantCulture);
			atk = float.Parse(value[idx++], CultureInfo.InvariantCulture);
			atk_w = float.Parse(value[idx++], CultureInfo.InvariantCulture);
			def = float.Parse(value[idx++], CultureInfo.InvariantCulture);
			def_w = float.Parse(value[idx++], CultureInfo.InvariantCulture);
			eva = float.Parse(value[idx++], CultureInfo.InvariantCulture);
			eva_w = float.Parse(value[idx++], CultureInfo.InvariantCulture);
			hit = float.Parse(value[idx++], CultureInfo.InvariantCulture);
			hit_w = float.Parse(value[idx++], CultureInfo.InvariantCulture);
			cri = float.Parse(value[idx++], CultureInfo.InvariantCulture);
			cri_w = float.Parse(value[idx++], CultureInfo.InvariantCulture);
		}
	}

	public string no {
		get { return _no; }
	}
}
