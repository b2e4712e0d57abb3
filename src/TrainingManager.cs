/// <summary>
/// The player's training slots (user.training), numbered 1 to 3 as the replies number them.
/// </summary>
public class TrainingManager
{
	TrainingItem[] slots = { new TrainingItem(1), new TrainingItem(2), new TrainingItem(3) };

	public int count { get { return slots.Length; } }

	public TrainingItem GetSlot(int idx) { return slots[idx - 1]; }

	public void SetSlot(TrainingResponse r)
	{
		GetSlot(r.idx).Set(r);
		Reef.user.characters.UpdateCharacterStatus();
	}

	public bool IsTraining(Character c)
	{
		for (int i = 0; i < slots.Length; i++)
		{
			if (slots[i].char_no == c.charNo) return true;
		}
		return false;
	}
}
