/*
 * Loads area mission rows from area_mission_info.txt through a lazily created singleton. Init
 * groups the rows by area name and keeps their file order within each area. Lookups read those
 * per-area lists. The field and world counts walk the area and field sheets and add up the sizes
 * of the matching per-area lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Galrarel;

[Version("v4")]
public class AreaMissionSheet : DataList<int, AreaMissionData>
{
  private static AreaMissionSheet _this = null;
  AreaMissionSheet() : base("area_mission_info.txt")
  {
    _this = this;
	}
  
  public static AreaMissionSheet sheet
	{
		get
		{
      if (_this == null)
      {
        _this = new AreaMissionSheet();
      }
			return _this;
		}
	}

  /// <summary>
  /// This is null until Init runs, so every lookup below needs Init to have been called first.
  /// </summary>
  private Dictionary<string, List<AreaMissionData>> areaMission;
  public override void Init()
  {
    areaMission = new Dictionary<string, List<AreaMissionData>>();
    List<AreaMissionData> missions = GetAllItems();
    foreach (AreaMissionData mission in missions)
    {
      if (!areaMission.ContainsKey(mission.area))
        areaMission.Add(mission.area, new List<AreaMissionData>());
      
      areaMission[mission.area].Add(mission);
    }
  }
  
  /// <summary>
  /// order is 1-based, so order 1 returns the first row listed for the area. An unknown area
  /// returns null, and so does an order larger than that area's list size.
  /// </summary>
  public AreaMissionData GetAreaMission(string area, int order)
  {
    if (!areaMission.ContainsKey(area))
    {
      return null;
    }
    if (order > areaMission[area].Count)
    {
      return null;
    }
    return areaMission[area][order - 1];
  }
  
  /// <summary>
  /// Returns the stored list itself, so a caller that edits it also changes the grouping.
  /// </summary>
  public List<AreaMissionData> GetAreaMission(string area)
  {
    if (!areaMission.ContainsKey(area))
    {
      return null;
    }
    return areaMission[area];
  }
  
  int GetAreaMissionCnt(string area)
  {
    if (!areaMission.ContainsKey(area))
      return 0;
    return areaMission[area].Count;
  }
  
  public int GetFieldMissionCnt(string field)
  {
    int cnt = 0;
    var areas = AreaSheet.sheet.GetAllItems();
    int size = areas.Count;
    // Only areas whose hard_mode matches the current mode (1 for hard, 0 otherwise) are counted.
    // For example, three matching areas with 2, 0 and 4 missions give 6.
    int hard = Reef.hardMode? 1: 0;
    for (int i=0; i<size; ++i)
    {
      if (areas[i].fno.Equals(field) && areas[i].hard_mode == hard)
      {
        cnt += GetAreaMissionCnt(areas[i].ano);
      }
    }
    
    return cnt;
  }
  
  public int GetWorldMissionCnt(string world)
  {
    int cnt = 0;
    var fields = FieldSheet.sheet.GetAllItems();
    for (int i=0; i<fields.Count; ++i)
    {
      if (fields[i].worldNo.Equals(world))
      {
        cnt += GetFieldMissionCnt(fields[i].no);
      }
    }

    return cnt;
  }
}
