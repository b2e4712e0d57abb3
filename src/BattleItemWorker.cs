using System.Collections.Generic;

/// <summary>
/// Uses a battle item: the item puts its option (its number, turns and value) on the fighters
/// its target type names (1 the user, 2 the user's side, 3 the other side, 4 everyone). An item
/// whose option brings the fallen back (13005) is used on the user's fallen. An option number
/// with no option class has no worker. On the field, between battles, only the items that heal
/// (13003 by their value, 13004 by that share of the hp max) or bring back (13005, by that share)
/// work, each on a hero that needs it.
/// </summary>
public class BattleItemWorker
{
    const int healOption = 13003;
    const int healRateOption = 13004;
    const int rebirthOption = 13005;
    readonly int optionNo;

    BattleItemWorker(int optionNo)
    {
        this.optionNo = optionNo;
    }

    public static BattleItemWorker GetWorker(int optionNo)
    {
        return BattleOption.Create(optionNo) == null ? null : new BattleItemWorker(optionNo);
    }

    public List<BattlePlayer> SelectTargets(BattleManager battle, BattleItem item)
    {
        var ret = new List<BattlePlayer>();
        BattlePlayer user = battle.turnPlayer;
        if (user == null)
        {
            return ret;
        }
        if (optionNo == rebirthOption)
        {
            ret.AddRange(user.team.deadPlayers);
            return ret;
        }
        switch ((OptionTargetType)item.detail.target)
        {
            case OptionTargetType.me:
                ret.Add(user);
                break;
            case OptionTargetType.ally:
                ret.AddRange(user.team.livingPlayers);
                break;
            case OptionTargetType.enemy:
                ret.AddRange(user.team.enemy.livingPlayers);
                break;
            case OptionTargetType.all:
                ret.AddRange(user.team.livingPlayers);
                ret.AddRange(user.team.enemy.livingPlayers);
                break;
        }
        return ret;
    }

    public void Work(BattlePlayer target, OptionInfo opt)
    {
        target.OnOption(opt);
    }

    public bool CanUseTarget(FieldPlayer player)
    {
        FieldCharacter c = player.character;
        switch (optionNo)
        {
            case healOption:
            case healRateOption:
                return c.hp > 0 && c.hp < c.stat.hpMax;
            case rebirthOption:
                return c.hp <= 0;
        }
        return false;
    }

    public void Work(FieldPlayer player, float val)
    {
        if (!CanUseTarget(player))
        {
            return;
        }
        FieldCharacter c = player.character;
        int amount = optionNo == healOption ? (int)val : (int)(c.stat.hpMax * val);
        c.hp = UnityEngine.Mathf.Clamp(c.hp + amount, 0, c.stat.hpMax);
    }
}
