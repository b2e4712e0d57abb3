using System.Collections.Generic;
using UnityEngine;

public class MapSheet : Galrarel.DataBox<int, MapData> {
	private static MapSheet _this;

	private MapSheet() : base("map_info.txt") {
		MapSheet._this = this;
	}

	public static MapSheet sheet {
		get {
			if (MapSheet._this == null)
				MapSheet._this = new MapSheet();
			return MapSheet._this;
		}
	}

	/// <summary>
	/// Any one of the maps, or null when the sheet has none.
	/// </summary>
	public MapData GetRandomItem() {
		List<MapData> list = GetAllItems();
		if (list.Count == 0)
			return null;
		return list[Random.Range(0, list.Count)];
	}
}
