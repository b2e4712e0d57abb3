/// <summary>
/// The party tab of the week dungeon gate: the party changer picks the party that goes in.
/// </summary>
public class UIWeekPartyInfo : UIWeekContents
{
	public UIPartyChanger changer;
}
