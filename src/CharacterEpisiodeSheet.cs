/*
 * Lazily created singleton sheet of character episodes loaded from character_episode.txt.
 */
using System;
using Galrarel;

[Version("v4")]
public class CharacterEpisiodeSheet : DataBox<string, CharacterEpisodeData>
{
  private static CharacterEpisiodeSheet _this = null;
  CharacterEpisiodeSheet() : base("character_episode.txt")
  {
    _this = this;
  }
  
  public static CharacterEpisiodeSheet sheet
  {
    get
    {
      if (_this == null)
      {
        _this = new CharacterEpisiodeSheet();
      }
      return _this;
    }
  }

  public CharacterEpisodeData GetEpisodeData(string char_no, int order)
  {
    // The key matches CharacterEpisodeData.no, which joins char_no and order with an underscore:
    // char_no "c1" and order 2 give "c1_2". A missing key returns null.
    string key = string.Format("{0}_{1}", char_no, order);
    if (_this.datas.ContainsKey(key))
      return datas[key];
    
    return null;

  }
}
