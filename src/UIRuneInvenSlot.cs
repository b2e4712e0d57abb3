/// <summary>
/// A cell of the rune inventory: an item cell whose stars show the rune's grade.
/// </summary>
public class UIRuneInvenSlot : UIItemSlot
{
}
