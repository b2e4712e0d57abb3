using UnityEngine;

/// <summary>
/// How a hero list is filtered (element, job, kind) and ordered (order1 by rarity, order2 by
/// level; 0 leaves the order alone). A sort read with a save type other than NoSave is kept in
/// PlayerPrefs under that type, so each list keeps its own.
/// </summary>
public class MemberSort
{
	MemberSortSaveType type;
	Element m_element = Element.ALL;
	JobType m_job = JobType.all;
	CharacterKind m_kind = CharacterKind.all;
	int m_order1;
	int m_order2;

	public Element element { get { return m_element; } set { m_element = value; Save(); } }
	public JobType job { get { return m_job; } set { m_job = value; Save(); } }
	public CharacterKind kind { get { return m_kind; } set { m_kind = value; Save(); } }
	public int order1 { get { return m_order1; } set { m_order1 = value; Save(); } }
	public int order2 { get { return m_order2; } set { m_order2 = value; Save(); } }

	static string Key(MemberSortSaveType type, string name)
	{
		return string.Format("key.member.sort.{0}.{1}", type, name);
	}

	/// <summary>
	/// The saved sort of the type; with reset, the saved one is dropped and every filter starts
	/// open.
	/// </summary>
	public static MemberSort Read(MemberSortSaveType type, bool reset = false)
	{
		MemberSort s = new MemberSort();
		s.type = type;
		if (type == MemberSortSaveType.NoSave) return s;
		if (reset)
		{
			Delete(type);
			return s;
		}
		s.m_element = (Element)PlayerPrefs.GetInt(Key(type, "element"), (int)Element.ALL);
		s.m_job = (JobType)PlayerPrefs.GetInt(Key(type, "job"), (int)JobType.all);
		s.m_kind = (CharacterKind)PlayerPrefs.GetInt(Key(type, "kind"), (int)CharacterKind.all);
		s.m_order1 = PlayerPrefs.GetInt(Key(type, "order1"), 0);
		s.m_order2 = PlayerPrefs.GetInt(Key(type, "order2"), 0);
		return s;
	}

	void Save()
	{
		if (type == MemberSortSaveType.NoSave) return;
		PlayerPrefs.SetInt(Key(type, "element"), (int)m_element);
		PlayerPrefs.SetInt(Key(type, "job"), (int)m_job);
		PlayerPrefs.SetInt(Key(type, "kind"), (int)m_kind);
		PlayerPrefs.SetInt(Key(type, "order1"), m_order1);
		PlayerPrefs.SetInt(Key(type, "order2"), m_order2);
	}

	static void Delete(MemberSortSaveType type)
	{
		foreach (string name in new string[] { "element", "job", "kind", "order1", "order2" })
			PlayerPrefs.DeleteKey(Key(type, name));
	}

	/// <summary>
	/// Forgets the party selector's saved sort.
	/// </summary>
	public static void DeletePartySave()
	{
		Delete(MemberSortSaveType.Party);
	}
}
