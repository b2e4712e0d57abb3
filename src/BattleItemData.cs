/*
 * Parses one battle item row, keyed by item number, into integer flags and stats plus a float
 * option value. That value is read with the invariant culture, so a decimal point parses the same
 * under every device locale.
 */
using UnityEngine;
using System;

using Galrarel;
using System.Globalization;

[Version("v4")]
public class BattleItemData : IBaseData<string>
{
  string itemNo;
  
  public int onlyBattle;
  public int target;
  public int atk;
  public int ele;
  public int type;
  public int optionNo;
  public int optionTurn;
  public float optionVal;
  public string[] items
	{
		set
		{
		  int index = 0;
		  this.itemNo = value[index++];
      this.onlyBattle = int.Parse(value[index++]);
      this.target = int.Parse(value[index++]);
      this.atk = int.Parse(value[index++]);
      this.ele = int.Parse(value[index++]);
      this.type = int.Parse(value[index++]);
		  // The file lists the option turn before the option number, unlike the field order above.
		  this.optionTurn = int.Parse(value[index++]);
		  this.optionNo = int.Parse(value[index++]);
      this.optionVal = float.Parse(value[index++], CultureInfo.InvariantCulture);
    }
  }
	
	public string no
	{
		get{ return this.itemNo; }
  }
}
