/*
 * Shows the selected character's stats and a scenario button for the character's next episode, the
 * one at ep_reward + 1. The button is visible when that episode exists and its rank requirement is
 * met, and its label depends on whether the episode has a dialog. Clicking it either plays the
 * episode through StartDialog or explains that a rank-up is needed. StartDialog fades out, shows
 * the dialog, claims the episode on the server and shows its rewards.
 */
using Galrarel;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ModuleStat : ModuleCharacter {

    public PopupMemberInfo popup;
    public UICharacterStat stat;

    public Button scenarioBtn;
    public TextMeshProUGUI scenarioBtnText;

    protected override void UpdateModule() {
        base.UpdateModule();

        stat.SetInfo(selectedChar, true);

        SetEpisodeBtn();
    }

    void SetEpisodeBtn() {
        if (selectedChar == null || scenarioBtn == null) {
            return;
        }

        scenarioBtn.gameObject.SetActive(IsEpisodeDataExist());

        if (scenarioBtnText == null) {
            return;
        }

        if (IsDialogExist()) {
            scenarioBtnText.text = GameString.GetString("label_scenario");
        } else {
            scenarioBtnText.text = GameString.GetString("label_rankup_reward");
        }
    }

    bool IsEpisodeDataExist() {
        // Looks up the next unclaimed episode, e.g. ep_reward 2 looks up order 3. That episode's
        // rank must not exceed the character's rank cast to int.
        int showOrder = selectedChar.ep_reward + 1;
        CharacterEpisodeData data = CharacterEpisiodeSheet.sheet.GetEpisodeData(selectedChar.charNo, showOrder);
        if (data == null) {
            return false;
        }

        if (data.rank > (int)selectedChar.rank) {
            return false;
        }

        return true;
    }

    bool IsDialogExist() {
        int showOrder = selectedChar.ep_reward + 1;
        CharacterEpisodeData data = CharacterEpisiodeSheet.sheet.GetEpisodeData(selectedChar.charNo, showOrder);
        if (data == null) {
            return false;
        }

        // A dlg value of "0" marks an episode with no dialog to play.
        if (data.dlg == "0") {
            return false;
        }

        return true;
    }

    public void OnClickScenario() {
        // The episode is playable while fewer episodes are claimed than the rank order, e.g. 1
        // claimed at rank order 2.
        if (selectedChar.ep_reward < ReefUtil.GetRankOrder(selectedChar.rank)) {
            CoroutineRunner.Start(StartDialog());
        } else {
            if (IsDialogExist()) {
                SystemLayer.ShowAlarm(GameString.GetString("title_alarm"), GameString.GetString("msg_episode_rankup"));
            } else {
                SystemLayer.ShowAlarm(GameString.GetString("title_alarm"), GameString.GetString("msg_need_rankup"));
            }
        }
    }

    IEnumerator StartDialog() {
        int showOrder = selectedChar.ep_reward + 1;
        CharacterEpisodeData data = CharacterEpisiodeSheet.sheet.GetEpisodeData(selectedChar.charNo, showOrder);
        if (data == null) {
            Toast.Show(GameString.GetString("msg_episode_nodata"), 3);
            yield break;
        }

        yield return ReefScreen.FadeOut();

        // The top layer is turned off for the dialog and turned back on in both the error path and
        // the success path.
        if (MainUI.IsActiveTopLayer) {
            MainUI.DisableTopLayer();
        }

        string dlg = data.dlg;

        // Without a dialog the screen stays faded out until the request finishes. With one, the
        // screen fades in and the code waits for the dialog to end.
        if (dlg != "0") {
            DialogRequest dr = new DialogRequest(false);
            PopupDialog.ShowPopup(dlg, DialogType.episode, dr);
            yield return ReefScreen.FadeIn();
            yield return dr;
        }

        yield return NetworkCheck.Check();

        var req = Reef.SetCharEpisode(selectedChar.charNo, showOrder);
        yield return req;

        // On failure the error is only logged and the screen is restored; no reward popup appears.
        if (req.isError) {
            yield return SessionCheck.Check(req.errorCode);

            Debug.LogError(req.displayError);
            MainUI.EnableTopLayer();
            if (ReefScreen.IsFadeOut()) {
                yield return ReefScreen.FadeIn();
            }
            yield break;
        }

        // The character is read again so the popup renewal uses the server's updated data.
        selectedChar = Reef.user.characters[selectedChar.charNo];

        popup.RenewCharacter();

        if (!MainUI.IsActiveTopLayer) {
            MainUI.EnableTopLayer();
        }

        PopupItemResponseReward.ShowPopup(req.response.i_list,
            GameString.GetString("title_episode_reward"), GameString.GetString("msg_episode_reward"));

        if (ReefScreen.IsFadeOut()) {
            yield return ReefScreen.FadeIn();
        }
    }

}
