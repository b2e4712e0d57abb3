using System;

/// <summary>
/// One effect of a hero's action: the prefab effect_name in the hero's effect bundle, shown at
/// point (by name, as ThrowobjectData reads its points), or at the target when on_skill_center.
/// action_no is the last four digits of the effect number the animation sends.
/// </summary>
public class EffectData : Galrarel.IBaseData<string> {
	public string character_no;
	public int action_no;
	public string effect_name;
	public EffectPoint point;
	public bool on_skill_center;

	public string[] items {
		set {
			int idx = 0;
			character_no = value[idx++];
			action_no = int.Parse(value[idx++]);
			effect_name = value[idx++];
			point = (EffectPoint)Enum.Parse(typeof(EffectPoint), value[idx++]);
			on_skill_center = bool.Parse(value[idx++]);
		}
	}

	public string no {
		get { return character_no; }
	}

	public EffectData Clone() {
		return (EffectData)MemberwiseClone();
	}
}
