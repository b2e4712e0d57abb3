using System.Collections.Generic;

/// <summary>
/// The player's heroes (user.characters), by char_no. "0" and numbers not held give null, as
/// empty party slots send "0".
/// </summary>
public class Characters
{
	Dictionary<string, Character> map = new Dictionary<string, Character>();
	List<Character> list = new List<Character>();

	public Character this[string charNo] { get { return FindCharacter(charNo); } }

	public Character FindCharacter(string charNo)
	{
		Character c;
		if (charNo == null || !map.TryGetValue(charNo, out c)) return null;
		return c;
	}

	public bool ContainsCharacter(string charNo)
	{
		return charNo != null && map.ContainsKey(charNo);
	}

	public int Count { get { return list.Count; } }

	public List<Character> GetAllCharacters()
	{
		return new List<Character>(list);
	}

	/// <summary>
	/// Adds the hero, or updates the held one from the reply; isNew flags a hero just obtained.
	/// </summary>
	public Character AddOrUpdate(CharacterResponse r, bool isNew)
	{
		Character c = FindCharacter(r.char_no);
		if (c == null)
		{
			c = new Character(r);
			c.isNew = isNew;
			map.Add(c.charNo, c);
			list.Add(c);
		}
		else
		{
			c.Set(r);
		}
		return c;
	}

	public void ClearNewTag()
	{
		for (int i = 0; i < list.Count; i++) list[i].isNew = false;
	}

	/// <summary>
	/// Works out again where each hero is seated: the normal, colosseum and tower parties, the
	/// expedition parties and the training slots.
	/// </summary>
	public void UpdateCharacterStatus()
	{
		User user = Reef.user;
		for (int i = 0; i < list.Count; i++)
		{
			Character c = list[i];
			c.isJoinNormalParty = user.parties.GetPartyCharacterJoinOrNull(c) != null;
			c.isOnExpedition = user.expedition.IsCharacterOnExpedition(c);
			c.isTraining = user.training.IsTraining(c);
			c.isJoinAnyParty = c.isJoinNormalParty || c.isOnExpedition
				|| user.colosseumParty.IsCharacterInParty(c) || user.towerParty.IsCharacterInParty(c);
		}
	}
}
