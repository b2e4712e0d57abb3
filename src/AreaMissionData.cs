/*
 * Holds one row of the area mission table: items reads four columns in order, the area name and
 * then the order, type and value as integers.
 */
using UnityEngine;
using System;
using Galrarel;

[Version("v4")]
public class AreaMissionData : IBaseData<int>
{
  public string area;
  public int order;
  public int type;
  public int val;

  public string[] items
	{
		set
		{
		  int index = 0;
		  this.area = value[index++];
		  this.order = int.Parse(value[index++]);
		  this.type = int.Parse(value[index++]);
      this.val = int.Parse(value[index++]);
    }
  }
	
	public int no
	{
		get{ return 0; }
  }
}
