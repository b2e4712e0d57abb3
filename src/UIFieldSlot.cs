/// <summary>
/// A field of the field select popup: closed, open or cleared; a tap reports OnSelectField(field).
/// </summary>
public class UIFieldSlot : UIOpenSlot
{
	public Field field { get; private set; }

	public void SetField(Field f)
	{
		field = f;
		Set(f.displayName, f.isOpen, f.isClear || f.isPerfect);
		onClick = s => UIOwner.Report(this, field, "OnSelectField");
	}
}
