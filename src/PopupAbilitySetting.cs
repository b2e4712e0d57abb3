/*
 * Popup for arranging abilities by group and job and showing the soulpieces in use. Init starts at
 * group 1 and job 1 with the first toggles lit. Every change of group or job reloads the list and
 * the soulpiece line, which shows the amount used in the current group over the user's limit.
 */
using Galrarel;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[Version("v4")]
public class PopupAbilitySetting : Popup<PopupAbilitySetting> {

    public UIAbilitySettingList list;

    public TextMeshProUGUI soulpiece;

    public UIToggle[] jobToggle;
    public UIToggle[] groupToggle;

    [HideInInspector]
    public int group;
    [HideInInspector]
    public int job;

    public static PopupAbilitySetting ShowPopup() {
        PopupAbilitySetting popup = _Show("popup ability setting");
        popup.Init();
        return popup;
    }

    public void Init() {
        group = 1; job = 1;
        for (int i = 0; i < groupToggle.Length; i++) {
            groupToggle[i].isOn = (i == 0) ? true : false;
        }

        for (int i = 0; i < jobToggle.Length; i++) {
            jobToggle[i].isOn = (i == 0) ? true : false;
        }

        list.SetList(group, job);

        UpdateUsingSoulpiece();
    }

    public void OnClickNextGroup() {
        group = group + 1;
        list.SetList(group, job);

        for (int i = 0; i < groupToggle.Length; i++) {
            // Toggles light where index + 1 equals group, e.g. group 2 lights toggle 1; a group
            // outside their range lights none.
            groupToggle[i].isOn = ((i + 1) == group) ? true : false;
        }

        UpdateUsingSoulpiece();
    }

    public void OnClickPrevGroup() {
        group = group - 1;
        list.SetList(group, job);

        for (int i = 0; i < groupToggle.Length; i++) {
            groupToggle[i].isOn = ((i + 1) == group) ? true : false;
        }

        UpdateUsingSoulpiece();
    }

    /// <summary>
    /// Changing job keeps the current group and does not touch the job toggles, which
    /// OnClickJobToggle lights separately.
    /// </summary>
    public void OnClickJob(int job) {
        this.job = job;
        list.SetList(group, job);

        UpdateUsingSoulpiece();
    }

    public void OnClickJobToggle(UIToggle toggle) {
        foreach (UIToggle t in jobToggle) {
            t.isOn = (t == toggle) ? true : false;
        }
    }

    public void UpdateUsingSoulpiece() {
        // Renders as the colored amount used over the limit with a P suffix, e.g. 12 / 30P.
        soulpiece.text = string.Format("<size=24><color=#FFD48CFF>{0}</color></size> / {1}P",
            Reef.user.ability.GetUsingSoulpiece(group), Reef.user.ability.limitSoulpiece);
    }

    protected override void OnCallForeground() {
        Show();
    }

    protected override void OnCallBackground() {
        Hide();
    }

    public override bool IsInited() {
        return true;
    }

    public override bool OnEscape() {
        OnClickClose();
        return true;
    }

    public void OnClickClose() {
        Destroy(gameObject);
    }

}
