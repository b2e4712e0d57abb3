/*
 * Popup listing abilities to level up, one job at a time. ShowPopup loads and opens it, and Init
 * then picks job 1 with the first toggle lit. OnClickJob reloads the list for another job, while
 * OnClickJobToggle only lights the tapped toggle, so a job switch needs both calls to keep the
 * list and toggles in step.
 */
using Galrarel;
using UnityEngine;

[Version("v4")]
public class PopupAbilityLevelup : Popup<PopupAbilityLevelup> {

    public UIToggle[] jobToggle;
    public int job;

    public UIAbilityLevelupList list;

    public static PopupAbilityLevelup ShowPopup() {
        PopupAbilityLevelup popup = _Show("popup ability levelup");
        popup.Init();
        return popup;
    }

    public void Init() {
        job = 1;
        for (int i = 0; i < jobToggle.Length; i++) {
            jobToggle[i].isOn = (i == 0) ? true : false;
        }

        list.SetList(job);
    }

    public void OnClickJob(int job) {
        this.job = job;
        list.SetList(job);
    }

    public void OnClickJobToggle(UIToggle toggle) {
        foreach (UIToggle t in jobToggle) {
            t.isOn = (t == toggle) ? true : false;
        }
    }

    /// <summary>
    /// The popup is shown when it comes to the front and hidden when it moves to the background.
    /// </summary>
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
