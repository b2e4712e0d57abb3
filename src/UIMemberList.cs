using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hero grid: the heroes of the given kind (or the given list) that pass the sort's element,
/// job and kind filters, ordered by rarity (order1) then level (order2); positive is ascending,
/// negative descending, 0 leaves that key out. A tap selects the hero and reports
/// OnClickMember(hero) to the owner. The sort is the owner's MemberSort, which keeps the choice.
/// </summary>
public class UIMemberList : UIList
{
	MemberSort m_sort;
	CharacterKind kind;
	List<Character> given;
	List<Character> shown = new List<Character>();
	List<UICharacterSlot> slots = new List<UICharacterSlot>();
	Character m_selected;

	public MemberSort sort
	{
		get
		{
			if (m_sort == null) m_sort = MemberSort.Read(MemberSortSaveType.NoSave);
			return m_sort;
		}
		set { m_sort = value; }
	}

	public Character selected
	{
		get { return m_selected; }
		set
		{
			m_selected = value;
			foreach (var s in slots)
				s.selected = value != null && s.character == value;
		}
	}

	public void SetList(CharacterKind kind)
	{
		this.kind = kind;
		given = null;
		RefreshGrid();
	}

	public void SetList(List<Character> list)
	{
		given = list;
		RefreshGrid();
	}

	/// <summary>
	/// Reads the roster again (after a hero left or changed) and redraws.
	/// </summary>
	public void UpdateList()
	{
		RefreshGrid();
	}

	public void SetFilter(JobType job)
	{
		sort.job = job;
		RefreshGrid();
	}

	public void SetFilter(Element element)
	{
		sort.element = element;
		RefreshGrid();
	}

	public void SetSort(int order1, int order2)
	{
		sort.order1 = order1;
		sort.order2 = order2;
		RefreshGrid();
	}

	public void RefreshGrid()
	{
		List<Character> source = given;
		if (source == null)
		{
			source = new List<Character>();
			foreach (var c in Reef.user.characters.GetAllCharacters())
				if ((c.data.kind & kind) != 0)
					source.Add(c);
		}
		shown = new List<Character>();
		foreach (var c in source)
			if (Pass(c))
				shown.Add(c);
		int byRare = sort.order1, byLevel = sort.order2;
		StableSort(shown, (a, b) => {
			int r = Order(byRare, a.data.rare, b.data.rare);
			return r != 0 ? r : Order(byLevel, a.level, b.level);
		});
		slots = grid.Build<UICharacterSlot>(shown.Count);
		for (int i = 0; i < slots.Count; i++)
		{
			slots[i].character = i < shown.Count ? shown[i] : null;
			slots[i].onClick = OnClickSlot;
		}
		if (m_selected != null && !shown.Contains(m_selected)) m_selected = null;
		selected = m_selected;
		loaded = true;
	}

	/// <summary>
	/// A hero with no element in its sheet row counts as Element.NONE.
	/// </summary>
	bool Pass(Character c)
	{
		Element element = c.data.element == 0 ? Element.NONE : c.data.element;
		return (element & sort.element) != 0 && (c.data.job & sort.job) != 0 && (c.data.kind & sort.kind) != 0;
	}

	void OnClickSlot(UISlot cell)
	{
		var hero = ((UICharacterSlot)cell).character;
		if (hero == null)
			return;
		selected = hero;
		Report(hero, "OnClickMember");
	}
}
