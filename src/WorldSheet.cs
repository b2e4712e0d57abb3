/*
 * Lazily created singleton table of worlds from world_info.txt, keyed by a world number stored as
 * a numeric string.
 */
using Version = Galrarel.Version;

public class WorldData : Galrarel.IBaseData<string> {
	private string _no;
	private string _name;
	public string open;
	public string image_on;
	public string image_off;
	public string bg;

	public string[] items {
		set {
			int idx = 0;
			_no = value[idx++];
			_name = value[idx++];
			open = value[idx++];
			image_on = value[idx++];
			image_off = value[idx++];
			bg = value[idx++];
		}
	}

	public string no {
		get { return _no; }
	}

	public int idx {
		// Takes the last two digits of the number, so "203" gives 3. A non-numeric number makes
		// int.Parse throw.
		get { return int.Parse(no) % 100; }
	}

	public string displayName {
		get { return _name; }
	}
}

public class WorldSheet : Galrarel.DataBox<string, WorldData> {
	private static WorldSheet _this;

	private WorldSheet() : base("world_info.txt") {
		WorldSheet._this = this;
	}

	public static WorldSheet sheet {
		get {
			if (WorldSheet._this == null)
				WorldSheet._this = new WorldSheet();
			return WorldSheet._this;
		}
	}
}
