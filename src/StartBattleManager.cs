/*
 * Runs a battle with a fixed setup. Awake loads the map scene and common effects, then enters
 * SELECTMEMBER, and picking a character through SetAllyCharacter moves it to PREPARE. SetMe and
 * SetMonster build auto-controlled ally and enemy parties from the configured ids. StartBattle
 * forces speed 1, auto play and the normal camera, and zeroes every living player's skill turn
 * counters. CheckGameEnd goes to EXIT with a Win or Lose result once a side is wiped out. GetCard
 * sends the first ally id to the server and then loads the checker scene.
 */
using System.Collections;
using System.Collections.Generic;
using Galrarel;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

[Version("v4")]
public class StartBattleManager : BattleManager
{
    /// <summary>
    /// Character ids looked up in CharacterSheet. SetAllyCharacter replaces the list with a single
    /// id, and GetCard and the end state read index 0.
    /// </summary>
    public List<string> allyCharacters;
    /// <summary>
    /// Enemy ids, each built by SetMonster as an Enemy with RankType.SSR and 100.
    /// </summary>
    public List<string> enemyCharacters;
    /// <summary>
    /// Key into MapSheet that gives the bundle and scene name LoadMap loads.
    /// </summary>
    public int mapNumber;
    /// <summary>
    /// Copied into the BattleInfo that Loading creates once the map and effects are in.
    /// </summary>
    public string sound;

    /// <summary>
    /// This battle has no pocket, so the property always returns null.
    /// </summary>
    public override BattlePocket pocket { get { return null; } }

    protected override void Awake()
    {
        base.Awake();
        // Stores this instance in _me after the base Awake has run.
        _me = this;
        // Loading runs as a coroutine, so SELECTMEMBER is entered only after the map scene and
        // common effects have loaded.
        CoroutineRunner.Start(Loading());
    }

    /// <summary>
    /// Pausing the application has no effect in this battle.
    /// </summary>
    protected override void OnApplicationPause(bool pause) { }

    /// <summary>
    /// Registers one state object per BattleState. The two StartBattle states handle SELECTMEMBER
    /// and EXIT, and the shared battle states handle the rest.
    /// </summary>
    protected override void InitializeState()
    {
        AddState(new BattleStateNone(this));
        AddState(new StartBattleStateSelectMember(this));
        AddState(new BattleStatePrepare(this));
        AddState(new BattleStateLoading(this));
        AddState(new BattleStateIntro(this));
        AddState(new BattleStateIntroEnd(this));
        AddState(new BattleStateInit(this));

        AddState(new BattleStateWaveStart(this));
        AddState(new BattleStateTurnInit(this));
        AddState(new BattleStateTurnEnd(this));
        AddState(new BattleStateCheckAction(this));
        AddState(new BattleStateActionStart(this));
        AddState(new BattleStateCommand(this));
        AddState(new BattleStateAction(this));
        AddState(new BattleStateActionEnd(this));
        AddState(new BattleStateCheckBattle(this));
        AddState(new StartBattleStateEnd(this));      
        AddState(new BattleStateWaveEnd(this));
        // Starts idle, and Loading later moves the state on to SELECTMEMBER.
        state = BattleState.NONE;
    }


    /// <summary>
    /// Shows an ad through AdManager, then replaces any earlier pick so that the party holds
    /// exactly one character, then moves to PREPARE.
    /// </summary>
    public void SetAllyCharacter(string characterNo)
    {
        AdManager.Show();
        allyCharacters.Clear();
        allyCharacters.Add(characterNo);

        state = BattleState.PREPARE;
    }

    IEnumerator Loading()
    {
        yield return LoadMap();
        yield return Singleton<EffectManager>.Instance.LoadCommonEffect();
        // info is created only here, so CheckGameEnd, which writes info.result, and currentTurn,
        // which reads info.useTurn, rely on Loading having finished.
        info = new BattleInfo();
        info.sound = sound;
        state = BattleState.SELECTMEMBER;
    }

    public override void SetMe()
    {
        user = AddUser(true);
        // The ally side is auto-controlled, so the chosen character fights without input.
        user.controlType = ControlType.Auto;

        var list = new List<FieldCharacter>();
        for (int i = 0; i < allyCharacters.Count; i++)
        {
            var characterNo = allyCharacters[i];
            var data = CharacterSheet.sheet.GetItem(characterNo);
            // Each ally is built with RankType.SSR and 50, and FieldCharacter gets null as its
            // second argument.
            var character = new Character(data, RankType.SSR, 50);
            list.Add(new FieldCharacter(character, null));
        }

        var heroes = new BattleParty(list);
        // The party is only queued in nextParties, and Build applies it.
        user.nextParties.Add(heroes);


        user.Build();
    }

    public override void SetMonster()
    {
        monster = AddUser(false);
        monster.controlType = ControlType.Auto;

        var list = new List<FieldEnemy>();
        for (int i = 0; i < enemyCharacters.Count; i++)
        {
            var characterNo = enemyCharacters[i];
            var data = CharacterSheet.sheet.GetItem(characterNo);
            // Each enemy is built with RankType.SSR and 100, unlike the allies' 50.
            var character = new Enemy(data, RankType.SSR, 100);
            list.Add(new FieldEnemy(character));
        }

        var minions = new BattleParty(list);

        monster.nextParties.Add(minions);

        monster.Build();
    }

    IEnumerator LoadMap()
    {
        // Loads the cached level bundle, then retries SetActiveScene once per frame until it
        // returns true.
        MapData data = MapSheet.sheet.GetItem(mapNumber);
        yield return AssetBundleManager.LoadCachedLevel(data.bundle, data.res);
        Scene s = SceneManager.GetSceneByName(data.res);
        while (!SceneManager.SetActiveScene(s))
        {
            yield return null;
        }
    }

    public void OnCharacterSelector()
    {
        mainUI.OnCharacterSelector();
    }

    public void OnCharacterSelectorContents()
    {
        mainUI.OnCharacterSelectorContents();
    }

    public void OffCharacterSelector()
    {
        mainUI.OffCharacterSelector();
    }

    public override void StartBattle()
    {
        base.StartBattle();
        // Speed, auto play and camera are reset here, so earlier settings do not carry into the
        // fight.
        SetBattleSpeed(1f);
        SetAuto(true);
        cameraType = BattleCameraType.normal;
        SetBattleCamera();

        // turn 리셋
        foreach (var player in ally.livingPlayers)
        {
            foreach (var skill in player.skills)
            {
                // Empty skill slots are skipped, on both sides.
                if (skill == null) continue;
                skill.turn = 0;
            }
        }
        foreach (var player in enemy.livingPlayers)
        {
            foreach (var skill in player.skills)
            {
                if (skill == null) continue;
                skill.turn = 0;
            }
        }
    }

    public override BattleState CheckGameEnd()
    {
          // Enemies are checked first, so if both sides are wiped out together the result is Win.
          if (enemy.isAllDead)
        {
            info.result = BattleResultType.Win;
            return BattleState.EXIT;
        }
        else if (ally.isAllDead)
        {
            info.result = BattleResultType.Lose;
            return BattleState.EXIT;
        }
        // While both sides still have living players, the battle goes on to CHECK_ACTION.
        return BattleState.CHECK_ACTION;
    }

    /// <summary>
    /// Builds the request that StartBattleStateSelectMember yields before it opens the character
    /// selector.
    /// </summary>
    public SetGameInfoRequest SetBattleStart()
    {
        return Reef.SetStartStartBattle();
    }

    public SetGameInfoRequest SetBattleEnd()
    {
        return Reef.SetEndStartBattle();
    }

    public void GetCard()
    {
        CoroutineRunner.Start(_GetCard());
    }

    /// <summary>
    /// Waits for the network check and a fade-out, then asks the server for the first ally. On
    /// error it runs SessionCheck first, and on both paths it loads the checker scene.
    /// </summary>
    IEnumerator _GetCard()
    {
        yield return NetworkCheck.Check();
        yield return ReefScreen.FadeOut();
        var req = Reef.GetCardStartBattle(allyCharacters[0]);
        yield return req;
        if (req.isError)
        {
            yield return SessionCheck.Check(req.errorCode);
            SceneUtility.LoadScene("02.1 new char checker");
            yield break;
        }
        SceneUtility.LoadScene("02.1 new char checker");
    }

    /// <summary>
    /// Monster skill turns do nothing in this battle.
    /// </summary>
    public override void OnMonsterSkillTurn()
    {
    }

    /// <summary>
    /// Reads info.useTurn and casts it to int.
    /// </summary>
    public override int currentTurn => (int)info.useTurn;
}
