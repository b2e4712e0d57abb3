/*
 * PackageItem passes its arguments to Item unchanged. UserLabItem keeps only type; its other
 * members return fixed values, and lv ignores assignment.
 */
using System;

public class PackageItem : Item
{
	public PackageItem(ItemResponse r, ItemData d) : base(r, d) { }
}

[Obsolete("[v4]리뉴얼 필요 또는 삭제")]
public class UserLabItem
{
	public UserLabType type;
	
	public UserLabItem(UserLabType type, int lv)
	{
		this.type = type;
		this.lv = lv;
	}

	public bool isMaxLv { get { return true; } }
	public int lv { get { return 1; } set { } }
	public int val { get { return 0; } }
	public int gType { get { return 0; } }
	public int price { get { return 0; } }
}
