/*
 * Lazily created singleton table of tower floors read from tower_info.txt. Each row is parsed in a
 * fixed column order: floor, open, map, reward group, sound and penalty number. Floor and map are
 * parsed as integers, and the floor is the lookup key.
 */
using Version = Galrarel.Version;

public class TowerData : Galrarel.IBaseData<int> {
    private int _floor;
    public string open;
    public int map;
    public string fixItemRewardNo;
    public string sound;
    public string penalty_no;

    public string[] items {
        set {
            int idx = 0;
            _floor = int.Parse(value[idx++]);
            open = value[idx++];
            map = int.Parse(value[idx++]);
            fixItemRewardNo = value[idx++];
            sound = value[idx++];
            penalty_no = value[idx++];
        }
    }

    public int no {
        get { return _floor; }
    }
}

public class TowerSheet : Galrarel.DataBox<int, TowerData> {
    private static TowerSheet _this;
    private TowerSheet() : base("tower_info.txt") {
        TowerSheet._this = this;
    }

    public static TowerSheet sheet {
        get {
            if (TowerSheet._this == null)
                TowerSheet._this = new TowerSheet();
            return TowerSheet._this;
        }
    }
}
