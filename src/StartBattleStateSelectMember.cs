/*
 * SELECTMEMBER state. On entry it registers the battle start with the server, then opens the
 * character selector and fades in. Users whose start_step is below 1 first see two tutorial
 * dialogs, with the selector contents appearing between them, and others get the contents at once.
 * Leaving the state closes the selector and fades out.
 */
using System.Collections;
using Httper;
using Galrarel;


public class StartBattleStateSelectMember : StartBattleStateImpl
{
    public StartBattleStateSelectMember(StartBattleManager battle) : base(battle, BattleState.SELECTMEMBER)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
        CoroutineRunner.Start(Init());
    }

    IEnumerator Init()
    {
        bool isShowDialog = true;
        if (Reef.user.start_step >= 1)
        {
            isShowDialog = false;
        }

        yield return NetworkCheck.Check();
        var req = battle.SetBattleStart();
        yield return req;
        if (req.isError)
        {
            yield return SessionCheck.Check(req.errorCode);
            // On a request error the selector is never opened.
            yield break;
        }

        battle.OnCharacterSelector();
        ReefScreen.FadeIn();

        if (!isShowDialog)
        {
            battle.OnCharacterSelectorContents();
            yield break;
        }
        else
        {
            var dr = new DialogRequest(false);
            PopupSystemDialog.ShowPopup("q_1000001_s", DialogType.tutorial, dr);
            yield return dr;

            battle.OnCharacterSelectorContents();
            dr = new DialogRequest(false);
            PopupSystemDialog.ShowPopup("q_1000002_s", DialogType.tutorial, dr);
            yield return dr;

            // Only the tutorial path turns the camera manager on here.
            battle.cameraManager.SetActive(true);
        }
    }

    public override void OnExit()
    {
        base.OnExit();
        battle.OffCharacterSelector();
        ReefScreen.FadeOut();
    }
}
