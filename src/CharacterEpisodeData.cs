/*
 * Parses one character episode row and builds its key from the character number and order. This
 * keeps each of a character's episodes distinct in a string-keyed sheet.
 */
using UnityEngine;
using System;

using Galrarel;

[Version("v4")]
public class CharacterEpisodeData : IBaseData<string>
{
  public string char_no;
  public int order;
  public int rank;
  public string dlg;
  public string fix_reward;
  
  public string[] items
	{
		set
		{
		  int index = 0;
      char_no = value[index++];
      this.order = int.Parse(value[index++]);
      this.rank = int.Parse(value[index++]);
      dlg = value[index++];
      fix_reward = value[index++];
    }
  }
	
	public string no
	{
		get{ return string.Format("{0}_{1}", char_no, order); }
  }
}
