/*
 * Parses one boost item row in column order: item number key, integer value type,
 * invariant-culture float value and integer life.
 */
using UnityEngine;

using Galrarel;
using System.Globalization;

public class BoostItemData : IBaseData<string>
{
  string itemNo;
  
  public int valType;
  public float val;
  public int life;
  
  public string[] items
	{
		set
		{
		  int index = 0;
		  this.itemNo = value[index++];
      this.valType = int.Parse(value[index++]);
		  this.val = float.Parse(value[index++], CultureInfo.InvariantCulture);
		  this.life = int.Parse(value[index++]);
    }
  }
	
	public string no
	{
		get{ return this.itemNo; }
  }
}
