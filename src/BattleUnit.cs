using System.Collections.Generic;

/// <summary>
/// The monsters of one battle, each with its level and its place in the enemy line.
/// </summary>
public class BattleUnit
{
    public class Mon
    {
        public CharacterData mon;
        public int lv;
        public int position;
    }

    public List<Mon> mons = new List<Mon>();

    public void Add(string monNo, int lv, int position)
    {
        Mon m = new Mon();
        m.mon = CharacterSheet.sheet.GetItem(monNo);
        m.lv = lv;
        m.position = position;
        mons.Add(m);
    }

    public int monCount
    {
        get { return mons.Count; }
    }

    /// <summary>
    /// The monsters' mean level, rounded down; 0 without monsters.
    /// </summary>
    public int meanLv
    {
        get
        {
            if (mons.Count == 0)
            {
                return 0;
            }
            int sum = 0;
            foreach (Mon m in mons)
            {
                sum += m.lv;
            }
            return sum / mons.Count;
        }
    }
}
