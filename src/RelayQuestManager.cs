/*
 * Tracks progress on the current relay quest. Setting relay_quest_no looks up the sheet row for
 * the following number and keeps it as nowData. SetRelayQuestProgress adds counts only for events
 * of that row's type. Progress is stored in PlayerPrefs under "relay_quest_progress", so it
 * persists across sessions.
 */
using SimpleJSON;
using Galrarel;
using UnityEngine;

[Version("v4")]
public class RelayQuestManager
{
    RelayQuestData nowData;

    #region 영구
    SecInt m_relay_quest_no = 0;
    SecInt m_relay_quest_progress = 0;
    public int relay_quest_no
    {
        get { return m_relay_quest_no; }
        set
        {
            m_relay_quest_no = value;
            // Looks up the number plus one; for example, relay_quest_no 3 loads row 4. When the
            // sheet has no such row, nowData keeps its previous row.
            RelayQuestData data = RelayQuestSheet.sheet.GetItem(m_relay_quest_no + 1);
            if (data != null)
                nowData = data;
        }
    }
    public int relay_quest_progress
    {
        get
        {
            // Re-reads PlayerPrefs on every get, so the stored value replaces whatever the field
            // held.
            m_relay_quest_progress = PlayerPrefs.GetInt("relay_quest_progress", 0);
            return m_relay_quest_progress;
        }
        private set 
        {
            m_relay_quest_progress = value;
            PlayerPrefs.SetInt("relay_quest_progress", m_relay_quest_progress);
        }
    }
    #endregion

    #region 동작 함수

    public void SetRelayQuestProgress(RelayQuestType type, int cnt, string target = null)
    {
        if (type == RelayQuestType.None)
            return;

        if (nowData == null)
            return;

        if (nowData.type == (int)type)
        {
            if (type == RelayQuestType.TargetBattleClear)
            {
                // TargetBattleClear counts only when target is non-empty and exactly equals the
                // row's target. Other matching types count unconditionally.
                if (!string.IsNullOrEmpty(target) && string.Equals(nowData.target, target))
                {
                    relay_quest_progress += cnt;
                }
            }
            else
            {
                relay_quest_progress += cnt;
            }
        }
    }

    public void ResetRelayQuestProgress()
    {
        relay_quest_progress = 0;
    }

    public bool IsClearRelayQuest()
    {
        // Requires nowData to have been set. For example, progress 2 with goal 3 returns false,
        // and after adding 1 it returns true.
        return relay_quest_progress >= nowData.goal;
    }
    #endregion
}
