/*
 * Parses one colosseum settings row, keyed by class number, into twelve values read in fixed
 * column order. They include limits, timing, the battle turn count, grade down and up values as
 * invariant-culture floats, the ranking table and default entry count, a music name, a money type
 * and two re-search values.
 */
using UnityEngine;

using Galrarel;
using System.Globalization;

public class ColosseumData : IBaseData<int>
{
  public int classNum;
  public int buyLimit;
  public int initTiming;
  public int battleTurn;
  public float gradeDown;
  public float gradeUp;
  public int rankingTable;
  public int defaultEnterCount;
  public string bgm;
  public MoneyType reSearchMoneyType;
  public int reSearchSVal;
  public int reSearchEVal;
  
  public string[] items
	{
		set
		{
		  int index = 0;
		  this.classNum = int.Parse(value[index++]);
		  this.buyLimit = int.Parse(value[index++]);
		  this.initTiming = int.Parse(value[index++]);
		  this.battleTurn = int.Parse(value[index++]);
		  this.gradeDown = float.Parse(value[index++], CultureInfo.InvariantCulture);
		  this.gradeUp = float.Parse(value[index++], CultureInfo.InvariantCulture);
		  this.rankingTable = int.Parse(value[index++]);
		  this.defaultEnterCount = int.Parse(value[index++]);
      this.bgm = value[index++];
      // The column holds the enum's integer value, and the cast also accepts numbers outside the
      // enum's defined members.
      this.reSearchMoneyType = (MoneyType)int.Parse(value[index++]);
      this.reSearchSVal = int.Parse(value[index++]);
      this.reSearchEVal = int.Parse(value[index++]);

    }
  }
	
	public int no
	{
		get{ return this.classNum; }
  }
}
