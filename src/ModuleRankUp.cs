/*
 * Shows the cost of the selected character's next enhance step and runs the enhance request.
 * UpdateModule refreshes the panel. The panel looks up an EnhanceData row by job and current
 * enhance level, keeps it in the shared data field, fills in the gold and four item costs, and
 * then shows either the enhance button or the description. The button opens a confirm popup whose
 * OK starts EnhanceupStart. After a successful request the character is read again and the panel
 * is redrawn for the next level.
 */
using Galrarel;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ModuleRankUp : ModuleCharacter {

    public PopupMemberInfo popup;
    /// <summary>
    /// Cost row for the current enhance level. UpdatePanel sets it, and both check methods load it
    /// when it is still null.
    /// </summary>
    EnhanceData data;

    public TextMeshProUGUI level;
    public TextMeshProUGUI gold;
    /// <summary>
    /// The gold label's starting color, captured once on the first update so it can be restored
    /// after the label is painted red.
    /// </summary>
    Color goldColor;
    bool goldColorSaved;

    public Image levelCheck;

    public UINeedItem item_01;
    public UINeedItem item_02;
    public UINeedItem item_03;
    public UINeedItem item_04;

    public Button enhanceBtn;

    public TextMeshProUGUI desc;
    public GameObject msgMaxEnhance;

    public GameObject battleIntro;
    public float battleIntroTime = 1f;

    protected override void UpdateModule() {
        base.UpdateModule();
        UpdatePanel();
    }

    void UpdatePanel() {
        // The tab is switched on before it is given the hero: nothing to show until then.
        if (selectedChar == null) return;
        msgMaxEnhance.SetActive(false);
        // At or above the cap there is no next step, so the costs and button are hidden and only
        // the max message shows.
        if (selectedChar != null && selectedChar.enhance >= ReefDefine.max_enhnace_lv) {
            contents.SetActive(false);

            enhanceBtn.gameObject.SetActive(false);
            desc.gameObject.SetActive(false);
            msgMaxEnhance.SetActive(true);
            return;
        }

        data = EnhanceSheet.sheet.GetEnhanceData(selectedChar.data.job, selectedChar.enhance);
        // With no sheet row for this job and level, the costs and button are hidden instead of
        // showing stale values.
        if (data == null) {
            contents.SetActive(false);

            enhanceBtn.gameObject.SetActive(false);
            return;
        }

        gold.text = string.Format("{0:#,0}", data.gold);
        if (!goldColorSaved) {
            goldColor = gold.color;
            goldColorSaved = true;
        }
        // The label turns red when the player is short, e.g. 900 gold owned against a cost of
        // 1,000.
        if (Reef.user.gold < data.gold) {
            gold.color = Color.red;
        } else {
            gold.color = goldColor;
        }

        if (data != null) {
            item_01.SetItemInfo(data.item_01, data.item_01_count);
            item_02.SetItemInfo(data.item_02, data.item_02_count);
            item_03.SetItemInfo(data.item_03, data.item_03_count);
            item_04.SetItemInfo(data.item_04, data.item_04_count);
        }

        SetEnhanceupButtonOn();
    }

    bool CanEnhanceup() {
        if (selectedChar != null && selectedChar.enhance >= ReefDefine.max_enhnace_lv) {
            return false;
        }

        if (data == null) {
            data = EnhanceSheet.sheet.GetEnhanceData(selectedChar.data.job, selectedChar.enhance);
            if (data == null) {
                return false;
            }
        }

        // Gold and all four item slots must report enough. A single short slot hides the button
        // and shows the description instead.
        if (Reef.user.gold >= data.gold && item_01.isOverMaxCnt && item_02.isOverMaxCnt &&
            item_03.isOverMaxCnt && item_04.isOverMaxCnt) {
            return true;
        }

        return false;
    }

    void SetEnhanceupButtonOn() {
        bool on = CanEnhanceup();

        enhanceBtn.gameObject.SetActive(on);
        desc.gameObject.SetActive(!on);
    }

    public void OnClickRankUp() {
        string dlgTitle = GameString.GetString("ask_rankup");
        string dlgMsg = GameString.GetString("warning_rankup");

        SystemLayer.ShowPopup(dlgTitle, dlgMsg,
            () => {
                CoroutineRunner.Start(EnhanceupStart());
            });
    }

    IEnumerator EnhanceupStart() {
        // The module is registered with the popup for the Enhance result before the request
        // changes the character.
        popup.SetResultStat(ResultEffectType.Enhance, this);

        yield return NetworkCheck.Check();

        var req = Reef.SetEnhanceup(selectedChar.charNo);
        yield return req;

        if (req.isError) {
            yield return SessionCheck.Check(req.errorCode);

            string label = GameString.GetString("label_error");
            SystemLayer.ShowAlarm(label, req.displayError);

            yield break;
        }

        // The character is read again from the user's table by number, so the redraw below shows
        // the new enhance level's costs.
        selectedChar = Reef.user.characters[selectedChar.charNo];

        UpdateModule();

        popup.OnResultEffect(ResultEffectType.Enhance, () => { });

        Reef.user.gameReporter.SetGameReport(GameReportType.Enhance, 1);
    }

    /// <summary>
    /// Returns false when there is no character or it is at the max level. Otherwise it loads the
    /// cost row if it is missing and defers to CanEnhanceup.
    /// </summary>
    public bool CanEnhanceUp() {
        if (selectedChar == null) {
            return false;
        }

        if (selectedChar.enhance >= ReefDefine.max_enhnace_lv) {
            return false;
        }

        if (data == null) {
            data = EnhanceSheet.sheet.GetEnhanceData(selectedChar.data.job, selectedChar.enhance);
        }

        if (CanEnhanceup()) {
            return true;
        }

        return false;
    }
}
