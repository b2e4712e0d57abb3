/*
 * Keeps running totals of game events in PlayerPrefs and forwards each event to relay quests,
 * achievements and tutorials. The constructor loads a total for every GameReportType value. Each
 * report updates the in-memory total, notifies the three managers on Reef.user, and then writes
 * only that one key back. The coroutine variant does the same work but waits for the achievement
 * check to finish before saving.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

[Version("v4")]
public class GameReporter
{
    Dictionary<GameReportType, int> reports;

    public GameReporter()
    {
        LoadReports();
    }

    /// <summary>
    /// Adds cnt to the stored total, or replaces the total when isOverride is set. Quests and
    /// achievements receive cnt, not the new total; e.g. a total of 7 plus cnt 2 stores 9 but
    /// forwards 2.
    /// </summary>
    // GachaScene reports a draw without a count: one is counted.
    public void SetGameReport(GameReportType type, int cnt = 1, string target = null, bool isOverride = false)
    {
        // LoadReports already adds every declared enum value, so this branch only runs for a value
        // cast from an undeclared number.
        if (!reports.ContainsKey(type))
        {
            reports.Add(type, 0);
        }

        if (isOverride)
        {
            reports[type] = cnt;
        }
        else
        {
            reports[type] += cnt;
        }

        CheckRelayQuest(type, cnt, target);
        CheckAchievement(type, cnt, isOverride);
        CheckTutorial(type);
        SaveReport(type);
    }

    public IEnumerator SetGameReportCoroutine(GameReportType type, int cnt, string target = null, bool isOverride = false)
    {
        if (!reports.ContainsKey(type))
        {
            reports.Add(type, 0);
        }

        if (isOverride)
        {
            reports[type] = cnt;
        }
        else
        {
            reports[type] += cnt;
        }

        CheckRelayQuest(type, cnt, target);
        CheckTutorial(type);
        // SaveReport runs only after this achievement coroutine finishes, so the new total reaches
        // PlayerPrefs only at that point.
        yield return CheckAchievementCoroutine(type, cnt, isOverride);
        SaveReport(type);
    }

    void CheckRelayQuest(GameReportType type, int cnt, string target)
    {
        // A battle clear counts twice: once toward plain battle clears and once toward clears of
        // the given target. Every other type goes through the numeric mapping.
        if(type == GameReportType.BattleClear)
        {
            Reef.user.relayQuestMgr.SetRelayQuestProgress(RelayQuestType.BattleClear, cnt, null);
            Reef.user.relayQuestMgr.SetRelayQuestProgress(RelayQuestType.TargetBattleClear, cnt, target);
        }
        else
        {
            Reef.user.relayQuestMgr.SetRelayQuestProgress(GetRelayTypeByReportType(type), cnt, null);
        }
    }

    void CheckAchievement(GameReportType type, int cnt, bool isOverride)
    {
        Reef.user.achieveMgr.AchieveDone(GetAchieveKindByReportType(type), isOverride, cnt);
    }
    
    IEnumerator CheckAchievementCoroutine(GameReportType type, int cnt, bool isOverride)
    {
        yield return Reef.user.achieveMgr.AchieveDoneCoroutine(GetAchieveKindByReportType(type), isOverride, cnt);
    }

    void CheckTutorial(GameReportType type)
    {
        Reef.user.tutorialMgr.CheckTutorial(GetTutorialType(type));
    }

    /// <summary>
    /// Casts through the underlying integer, so each GameReportType must share its numeric value
    /// with the matching RelayQuestType.
    /// </summary>
    RelayQuestType GetRelayTypeByReportType(GameReportType reportType)
    {
        return (RelayQuestType)((int)reportType);
    }
    AchieveKind GetAchieveKindByReportType(GameReportType reportType)
    {
        switch(reportType)
        {
            case GameReportType.BattleClear: return AchieveKind.AreaClear;
            case GameReportType.Rankup: return AchieveKind.RankUp;
            case GameReportType.Enhance: return AchieveKind.Enhance;
            case GameReportType.Craft: return AchieveKind.TryCraft;
            case GameReportType.UseBattleItem: return AchieveKind.UseBattelItem;
            case GameReportType.SkillUp: return AchieveKind.SkillUp;
            case GameReportType.AbilityUp: return AchieveKind.AbilityLevelUp;
            case GameReportType.Login: return AchieveKind.Login;
            case GameReportType.PlayerLevel: return AchieveKind.PlayerLevel;
            case GameReportType.UseSpecialShop: return AchieveKind.UseSpecialShop;
            case GameReportType.WeekDungeonClear: return AchieveKind.WeekDungeonClear;
            case GameReportType.BoxOpen: return AchieveKind.BoxOpen;
            case GameReportType.Gacha: return AchieveKind.Gacha;
            case GameReportType.Expedition: return AchieveKind.Expedition;
            case GameReportType.TowerClearFloor: return AchieveKind.TowerClearFloor;

            case GameReportType.DayAchieve: return AchieveKind.DayAchieve;
            case GameReportType.WeekAchieve: return AchieveKind.WeekAchieve;
            case GameReportType.MonthAchieve: return AchieveKind.MonthAchieve;
        }

        // Report types not listed above, such as Grow, map to AchieveKind.None.
        return AchieveKind.None;
    }

    TutorialType GetTutorialType(GameReportType reportType)
    {
        switch(reportType)
        {
            case GameReportType.Expedition: return TutorialType.ExpeditionEnd;
            case GameReportType.Grow: return TutorialType.Grow;
            case GameReportType.Rankup: return TutorialType.Rankup;
        }

        return TutorialType.None;
    }

    void SaveReport(GameReportType type)
    {
        PlayerPrefs.SetInt(MakeKeyString(type), reports[type]);
    }

    /// <summary>
    /// Writes every entry at once, as opposed to the single key SaveReport writes.
    /// </summary>
    void SaveReports()
    {
        Dictionary<GameReportType, int>.Enumerator e = reports.GetEnumerator();

        while (e.MoveNext())
        {
            PlayerPrefs.SetInt(MakeKeyString(e.Current.Key), e.Current.Value);
        }
    }

    void LoadReports()
    {
        if (reports == null)
        {
            reports = new Dictionary<GameReportType, int>();
        }
        else
        {
            reports.Clear();
        }

        // An entry is created for every enum value, including those never saved, which default to
        // 0. That is why a later lookup of a declared type always finds a key.
        GameReportType[] values = Enum.GetValues(typeof(GameReportType)) as GameReportType[];
        for (int i = 0, count = values.Length; i < count; ++i)
        {
            GameReportType type = values[i];
            string key = MakeKeyString(type);
            int val = PlayerPrefs.GetInt(key, 0);

            reports.Add(type, val);
        }
    }

    string MakeKeyString(GameReportType type)
    {
        // For example, the Gacha report is stored under "gameReport.Gacha".
        return "gameReport." + type.ToString();
    }

    /// <summary>
    /// Builds a flat JSON object of enum name to total, in dictionary order, such as
    /// {"Login":3,"Gacha":1}.
    /// </summary>
    public string ToJson()
    {
        StringBuilder sb = new StringBuilder("{");
        bool first = true;
        foreach (KeyValuePair<GameReportType, int> kv in reports)
        {
            if (!first)
            {
                sb.Append(',');
            }
            first = false;
            sb.Append('"').Append(kv.Key.ToString()).Append("\":").Append(kv.Value);
        }
        sb.Append('}');
        return sb.ToString();
    }
}
