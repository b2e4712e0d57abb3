/*
 * Groups tower monster rows by floor. Each row names a floor, a wave and a fixed monster group
 * number, and TowerMonGroupSheet.Init collects the rows into TowerMonGroup objects keyed by wave.
 * Wave lookups resolve the group number through FixMonGroupSheet. GetLimitTurn totals the turn
 * values of every monster across all of a floor's waves.
 */
using System.Collections.Generic;
using UnityEngine;
using Version = Galrarel.Version;

public class TowerMonGroupData : Galrarel.IBaseData<int> {
    private int _floor;
    public int wave;
    public string fixMonGroupNo;

    public string[] items {
        set {
            int idx = 0;
            // Column order is floor, wave, group number; the first two must parse as integers.
            _floor = int.Parse(value[idx++]);
            wave = int.Parse(value[idx++]);
            fixMonGroupNo = value[idx++];
        }
    }

    public int no {
        get { return _floor; }
    }

    public FixMonGroup GetMonGroup() {
        return FixMonGroupSheet.sheet.GetGroup(fixMonGroupNo);
    }
}

public class TowerMonGroup {
    private int _floor;
    public TowerMonGroup(int floor) {
        this.floor = floor;
        this.waves = new Dictionary<int, TowerMonGroupData>();
    }

    public int floor {
        get { return _floor; }
        private set { _floor = value; }
    }

    public Dictionary<int, TowerMonGroupData> waves
    {
        get;
        private set;
    }

    public int waveCnt {
        get { return waves.Count; }
    }

    public void AddData(TowerMonGroupData d) {
        int key = d.wave;
        // A repeated wave on one floor is logged and ignored, so the first row is kept.
        if (waves.ContainsKey(key)) {
            Debug.LogErrorFormat("증복된 몬스터 정보 데이터({0}-{1})가 있습니다. 확인해주세요.", floor, key);
            return;
        }
        waves.Add(key, d);
    }

    public FixMonGroup GetMonGroup(int w) {
        if (!waves.ContainsKey(w)) {
            return null;
        }
        return waves[w].GetMonGroup();
    }

    /// <summary>
    /// For example, wave 1 with monsters of turn 3 and 2 plus wave 2 with one monster of turn 4
    /// gives 9; a floor with no waves gives 0.
    /// </summary>
    public int GetLimitTurn() {
        int turn = 0;
        foreach(TowerMonGroupData data in waves.Values) {
            foreach(FixMonGroupData fixData in data.GetMonGroup().mons) {
                turn += fixData.turn;
            }
        }
        return turn;
    }
}

public class TowerMonGroupSheet : Galrarel.DataList<int, TowerMonGroupData> {
    private static TowerMonGroupSheet _this;
    private Dictionary<int, TowerMonGroup> floors;

    private TowerMonGroupSheet() : base("tower_mon_group.txt") {
        TowerMonGroupSheet._this = this;
    }

    public static TowerMonGroupSheet sheet {
        get {
            if (TowerMonGroupSheet._this == null)
                TowerMonGroupSheet._this = new TowerMonGroupSheet();
            return TowerMonGroupSheet._this;
        }
    }

    /// <summary>
    /// Rows sharing a floor go into one TowerMonGroup. floors is created only here, so this must
    /// run before GetMonGroup.
    /// </summary>
    public override void Init() {
        floors = new Dictionary<int, TowerMonGroup>();
        List<TowerMonGroupData> list = GetAllItems();
        for (int i = 0, cnt = list.Count; i < cnt; i++) {
            TowerMonGroupData data = list[i];
            if (!floors.ContainsKey(data.no)) {
                floors.Add(data.no, new TowerMonGroup(data.no));
            }
            floors[data.no].AddData(data);
        }
    }

    /// <summary>
    /// An unknown floor gives null.
    /// </summary>
    public TowerMonGroup GetMonGroup(int floor) {
        if (floors.ContainsKey(floor)) {
            return floors[floor];
        }
        return null;
    }
}
