using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The fields of a world (set world), one cell each; the current one is marked. OnOpen plays the
/// opening flash while a field is being opened.
/// </summary>
public class UIFieldList : UIList
{
	public GameObject openEffect;
	public float effectTime = 1f;

	World m_world;
	List<UIFieldSlot> slots = new List<UIFieldSlot>();
	Field current;

	public World world
	{
		get { return m_world; }
		set
		{
			m_world = value;
			var fields = Reef.user.record.GetFieldList(value.no);
			slots = grid.Build<UIFieldSlot>(fields.Count);
			for (int i = 0; i < slots.Count; i++)
				slots[i].SetField(fields[i]);
			SetCurrentField(current);
			loaded = true;
		}
	}

	public void SetCurrentField(Field field)
	{
		current = field;
		foreach (var s in slots)
			s.selected = s.field == field;
	}

	public UIFieldSlot GetSlot(FieldData data)
	{
		return slots.Find(s => s.field.data == data);
	}

	public void OnOpen()
	{
		openEffect.SetActive(true);
		LeanTween.cancel(openEffect);
		LeanTween.value(openEffect, 0f, 1f, effectTime).setOnComplete(() => openEffect.SetActive(false));
	}
}
