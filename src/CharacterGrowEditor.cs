/*
 * Previews feeding grow materials to a character without changing the character. Added exp and
 * levels build up in aExp and aLevel on top of the character's own values, and base stats are
 * recomputed through Formula at the previewed level. AddMaterial and SubMaterial keep the material
 * list and these totals in step. A non-press add animates exp over half a second with a LeanTween
 * value tween, raising onAddUpdate, onAddLevelUp and onAddEnd. Both calls first finish any running
 * tween, so the totals never lag.
 */
using System.Collections.Generic;

public class CharacterGrowEditor
{
	public System.Action onAddUpdate;
	public System.Action onAddEnd;
	public System.Action onAddLevelUp;
	public Character character { get; private set; }
	LTDescr expUp;
	/// <summary>
	/// Holds one entry per item number, each with its own used count. New entries are refused once
	/// the list holds ReefDefine.maxGrowMaterial of them.
	/// </summary>
	public List<GrowMaterial> list = new List<GrowMaterial>();

	public CharacterGrowEditor(Character character)
	{
		this.character = character;
	}

	public int materialCount { get { return list.Count; } }
	public bool isMaxLevel { get { return level >= character.maxLv; } }
	public int aLevel { get; private set; }
	public int aExp { get; private set; }

	/// <summary>
	/// The loops below treat a normalizedExp of 1 or more as a full level gained and below 0 as a
	/// level overdrawn.
	/// </summary>
	public int level { get { return character.level + aLevel; } }
	public int exp { get { return (int)character.exp + aExp; } }
	public float normalizedExp { get { return Formula.normalizedExp(character, level, exp); } }
	public int hpMax { get { return hpMaxOrg + hpMaxPlus; } }
	public int atk { get { return atkOrg + atkPlus; } }
	public int def { get { return defOrg + defPlus; } }
	public int eva { get { return evaOrg + evaPlus; } }
	public int hit { get { return hitOrg + hitPlus; } }
	public int cri { get { return criOrg + criPlus; } }

	public int hpMaxOrg { get { return Formula.hpMax(character, level, false); } }
	public int atkOrg { get { return Formula.atk(character, level, false); } }
	public int defOrg { get { return Formula.def(character, level, false); } }
	public int evaOrg { get { return Formula.eva(character, level, false); } }
	public int hitOrg { get { return Formula.hit(character, level, false); } }
	public int criOrg { get { return Formula.cri(character, level, false); } }
	/// <summary>
	/// Bonus parts come straight from the character and do not change with the previewed level.
	/// </summary>
	public int hpMaxPlus { get { return character.hpMaxPlus; } }
	public int atkPlus { get { return character.atkPlus; } }
	public int defPlus { get { return character.defPlus; } }
	public int evaPlus { get { return character.evaPlus; } }
	public int hitPlus { get { return character.hitPlus; } }
	public int criPlus { get { return character.criPlus; } }

	public GrowMaterial GetMaterialAt(int i)
	{
		if (i < 0 || i >= materialCount) return null;
		return list[i];
	}

	public GrowMaterial GetMaterial(string no)
	{
		var count = materialCount;
		for (var i = 0; i < count; i++)
		{
			if (list[i].itemNo == no) return list[i];
		}
		return null;
	}

	//리턴값 -1 : 수량부족, 0 : 최대레벨, 1 : 성공, -2 : 실패
	public int AddMaterial(UIGrowItemSlot slot, bool press)
	{
		// -2 is also returned for a new item when the list is already full.
		if (slot == null || slot.item == null) return -2;
		var item = slot.item as GrowItem;
		// Cancelling with true runs the running tween's complete callback, so its remaining exp
		// lands first. Max level is checked after that catch-up, before any material is taken.
		if (expUp != null)
		{
			LeanTween.cancel(expUp.uniqueId, true);
		}
		if (isMaxLevel) return 0;

		var material = GetMaterial(item.no);
		if (material == null)
		{
			if (list.Count >= ReefDefine.maxGrowMaterial) 
				return -2;
			// A new material starts at count 0 and is counted up below once it is accepted.
			list.Add(material = new GrowMaterial(item));
		}

		// The slot's stock must exceed the amount already used. With cnt 3 and count 3 the call
		// returns -1.
		if (item.cnt <= material.count)
			return -1;

		// A matching element gives full exp; otherwise the exp is halved and truncated. For
		// example, exp 25 with a mismatched element adds 12.
		int addExp = (int)(item.exp * (character.CheckElement(item.data.element) ? 1f : .5f));
		// A press applies the exp at once and levels up on the spot, stopping at max level.
		if (press)
		{
			aExp += addExp;
			while (normalizedExp >= 1f)
			{
				if (isMaxLevel) break;
				aLevel++;
				if (onAddLevelUp != null) onAddLevelUp();
			}
		}
		else
		{
			// end is captured so the complete callback can set the exact total after update steps
			// have truncated the float.
			int start = aExp, end = aExp + addExp;
			expUp = LeanTween.value(start, end, .5f).setOnUpdate((float val) =>
			{
				aExp = (int)val;
				if (isMaxLevel) return;
				while (normalizedExp >= 1f)
				{
					if (isMaxLevel) break;
					aLevel++;
					if (onAddLevelUp != null) onAddLevelUp();
				}
				if (onAddUpdate != null) onAddUpdate();
			
			}).setOnComplete(() => {

				// Setting end here means a cancel that runs this callback, as at the top of both
				// calls, still lands the full amount.
				aExp = end;
				while (normalizedExp >= 1f)
				{
					if (isMaxLevel) break;
					aLevel++;
					if (onAddLevelUp != null) onAddLevelUp();
				}
				
				if (onAddEnd != null) onAddEnd();
				expUp = null;
			});
		}
		material.count++;
		return 1;
	}

	//리턴값 - true : 글로우 체크 제외 보장, false : 아니면.. 안해도되지만 혹시 몰라..
	public bool SubMaterial(UIGrowItemSlot slot)
	{
		// Returns true only when the last unit is taken back. In that case the slot count is reset
		// to the item's full stock and the entry leaves the list.
		if (slot == null || slot.item == null) return false;
		var item = slot.item as GrowItem;
		var material = GetMaterial(item.no);
		if (material == null) return false;

		if (expUp != null)
		{
			LeanTween.cancel(expUp.uniqueId, true);
		}

		// Takes back the same element-adjusted amount AddMaterial gave, and one of the count.
		aExp -= (int)(item.exp * (character.CheckElement(item.data.element) ? 1f : .5f));
		while (normalizedExp < 0f) aLevel--;
		material.count--;

		if (material.count <= 0)
		{
			slot.cnt = slot.item.cnt;
			list.Remove(material);
			return true;
		}
		return false;
	}
}
