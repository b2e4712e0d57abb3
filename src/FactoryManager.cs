/*
 * Runs the character test scene. Start sets the paths, loads asset bundles and all data sheets,
 * prepares the model and effect pools, builds the character and effect lookups, and fills the
 * dropdown. Choosing an entry only records its number; MakeCharacter loads that character,
 * replaces the previous one and loads its effect prefabs. The action methods forward to the
 * current character and reset the message panel, while OnEffect places effect instances. Awake
 * sets me, and FactoryCharacter and FactoryCharListUI reach this object through it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Text;
using Galrarel;

public class FactoryManager : MonoBehaviour
{
    /// <summary>
    /// Frame count, at 30 frames per second, after which a special intro triggers slow motion; 0
    /// turns it off.
    /// </summary>
    public int slowFrame;
    public static FactoryManager me;
    public FactoryCharListUI charListUI;
    public Text desc;
    FactoryCharacter m_character;
    /// <summary>
    /// Assigning destroys the previous character's GameObject before storing the new one, so a new
    /// selection replaces the old model.
    /// </summary>
    public FactoryCharacter character
    {
        get { return m_character; }
        set
        {
            if (m_character != null)
            {
                Destroy(m_character.gameObject);
                m_character = null;
            }
            m_character = value;
        }
    }
    public FactoryCharacter enemy;
    public Camera normal;
    public Camera illust;
    public Camera special;

    /// <summary>
    /// Keyed by character no; for duplicate numbers the first row wins.
    /// </summary>
    public Dictionary<string, CharacterData> characterDB;
    /// <summary>
    /// Keyed by character_no, then action_no; the first row for each pair wins.
    /// </summary>
    public Dictionary<string, Dictionary<int, EffectData>> effectDB;

    void Awake()
    {
        me = this;
    }

    IEnumerator Start()
    {
        PatchServer.uri = ReefSettings.patchServerUri;
        LocalPath.path = ReefSettings.localPath;
        DBPath.path = ReefSettings.localPath;

        GameString.Initialize();

        yield return StartCoroutine(AssetBundleManager.Initialize(ReefSettings.simulatorMode));

        // Order matters: the sheets load after the bundle manager, and SetDB and the enemy's
        // effect points come only after the sheets and pools are ready.
        yield return StartCoroutine(LoadDB());

        yield return ModelPool.Prepare();
        yield return EffectPool.Prepare();

        SetDB();

        // The enemy gets its effect points here without Init, so with no unit its weapon point
        // stays unset.
        enemy.SetEffectPoint();
    }

    IEnumerator LoadDB()
    {
        DBHelper helper = new DBHelper();
        yield return helper.Initialize();

        List<IDataBox> sheetList = new List<IDataBox>
        {
            JobSheet.sheet, ExpSheet.sheet, WorldSheet.sheet, FieldSheet.sheet,
            AreaSheet.sheet, MapSheet.sheet, ItemSheet.sheet, BattleItemSheet.sheet,
            CharacterSheet.sheet, CharacterDetailSheet.sheet, RandomMonGroupSheet.sheet, FixMonGroupSheet.sheet,
            EffectSheet.sheet, OptionSheet.sheet, EnhanceSheet.sheet,
            SkillSheet.sheet, SkillDetailSheet.sheet, SkillUpgradeSheet.sheet,
            OpenLimitGroupSheet.sheet, ThrowobjectSheet.sheet,
        };

        int total = sheetList.Count;
        for (int i = 0; i < total; i++)
        {
            // Each sheet loads and then initializes, one after another in list order.
            yield return sheetList[i].Load(helper);
            sheetList[i].Init();
        }
    }

    void SetDB()
    {
        SetCharacterDB();
        SetEffectDB();
    }

    void SetCharacterDB()
    {
        characterDB = new Dictionary<string, CharacterData>();
        foreach (CharacterData data in CharacterSheet.sheet.GetAllItems())
        {
            // A duplicate number keeps the first row and adds only one dropdown entry. Init runs
            // once, after all entries are in.
            if (!characterDB.ContainsKey(data.no))
            {
                characterDB.Add(data.no, data);
                charListUI.Add(data.no, data.displayName);
            }
        }
        charListUI.Init();
    }

    void SetEffectDB()
    {
        effectDB = new Dictionary<string, Dictionary<int, EffectData>>();
        foreach (EffectData data in EffectSheet.sheet.GetAllItems())
        {
            string key = data.character_no;
            if (!effectDB.ContainsKey(key)) effectDB.Add(key, new Dictionary<int, EffectData>());
            if (!effectDB[key].ContainsKey(data.action_no)) effectDB[key].Add(data.action_no, data);
        }
    }

    string selectedCharacterNo;
    public void SelectCharacter(string no)
    {
        selectedCharacterNo = no;
    }

    /// <summary>
    /// Does nothing until a known number is selected. Loads the model asynchronously; the callback
    /// initializes it, swaps it into character and only then loads its effects.
    /// </summary>
    public void MakeCharacter()
    {
        string key = selectedCharacterNo;
        if (!characterDB.ContainsKey(key)) return;

        Character unit = new Character(characterDB[key], RankType.SSR, 1);
        CoroutineRunner.Start(ReefUtil.LoadCharacter<FactoryCharacter>(unit, p =>
        {
            p.Init(unit);
            character = p;
            LoadEffect();
        }));
    }

    public Dictionary<string, Dictionary<int, GameObject>> effects;
    void LoadEffect()
    {
        // The same dictionary is reused and cleared for each character. If there are no effect
        // rows for the base character, effects stays empty.
        if (effects == null) effects = new Dictionary<string, Dictionary<int, GameObject>>();
        else effects.Clear();

        if (!effectDB.ContainsKey(character.unit.data.baseCharNo))
        {
            Debug.LogErrorFormat("[{0}] 이펙트 데이터 없음", character.unit.data.baseCharNo);
            return;
        }

        CoroutineRunner.Start(_LoadEffect());
    }

    IEnumerator _LoadEffect()
    {
        // All effects of a character come from one bundle: effect/ followed by the character's
        // model_01.
        string bundle = "effect/" + CharacterSheet.sheet.GetItem(character.unit.data.baseCharNo).model_01;
        foreach (EffectData data in effectDB[character.unit.data.baseCharNo].Values)
        {
            string name = data.effect_name;
            AssetLoader loader = AssetBundleManager.LoadAsset(bundle, name);
            yield return loader;

            if (loader.isError) Debug.LogError(loader.error);
            else
            {
                GameObject prefab = loader.GetAsset();

                if (!effects.ContainsKey(data.character_no)) effects.Add(data.character_no, new Dictionary<int, GameObject>());
                if (!effects[data.character_no].ContainsKey(data.action_no)) effects[data.character_no].Add(data.action_no, prefab);

                // Each loaded prefab is instantiated for one frame and then destroyed; the stored
                // prefab itself is kept.
                GameObject go = Instantiate(prefab);
                yield return null;
                Destroy(go);
            }
        }
    }

    /// <summary>
    /// no is reduced to its low four digits, so 2010003 becomes action 3, paired with the
    /// character's baseCharNo; 0 means no effect.
    /// </summary>
    public void OnEffect(int no, FactoryCharacter character)
    {
        if (no == 0) return;

        int action_no = no % 10000;
        string char_no = character.unit.data.baseCharNo;

        OnEffect(char_no, action_no, character);
    }

    /// <summary>
    /// Both keys must exist in effects and effectDB, or the lookups throw KeyNotFoundException.
    /// </summary>
    public void OnEffect(string character_no, int action_no, FactoryCharacter character)
    {
        if (action_no == 0 || character_no == "0") return;

        GameObject newEffect = Instantiate(effects[character_no][action_no]);
        EffectData data = effectDB[character_no][action_no].Clone();

        // bothhands spawns two instances: the left-hand copy uses data, and a second uses a clone
        // whose point is set to righthand.
        if (data.point == EffectPoint.bothhands)
        {
            data.point = EffectPoint.lefthand;
            EffectData r = data.Clone();
            r.point = EffectPoint.righthand;

            GameObject new2 = Instantiate(effects[character_no][action_no]);
            SetEffect(character, new2, r);
        }

        SetEffect(character, newEffect, data);
    }

    /// <summary>
    /// on_skill_center places the effect over the enemy at the world height of the enemy's point,
    /// e.g. 1.6 with the enemy at 0 and its head at 1.6, or 0.05 for ground and root. Camera
    /// parents it to the special camera, and ground drops it at the player's feet plus 0.05. Any
    /// other point parents it to that player bone, with root raised 0.05.
    /// </summary>
    void SetEffect(FactoryCharacter player, GameObject newEffect, EffectData data)
    {
        if (data.on_skill_center)
        {
            Vector3 pos = enemy.transform.position + Vector3.up * enemy.effectPoint[(int)data.point].position.y;
            if (data.point == EffectPoint.ground || data.point == EffectPoint.root) pos.y = 0.05f;
            newEffect.transform.position = pos;
            newEffect.transform.rotation = Quaternion.LookRotation(player.transform.forward);
        }
        else if(data.point == EffectPoint.camera)
        {
            newEffect.transform.SetParent(special.transform);
            newEffect.transform.localPosition = Vector3.zero;
            newEffect.transform.localEulerAngles = Vector3.zero;
        }
        else if (data.point != EffectPoint.ground)
        {
            newEffect.transform.SetParent(player.effectPoint[(int)data.point]);
            newEffect.transform.localPosition = Vector3.zero;

            if (data.point == EffectPoint.root) newEffect.transform.localPosition = Vector3.up * 0.05f;
            newEffect.transform.localEulerAngles = Vector3.zero;
        }
        else
        {
            Vector3 pos = player.transform.position + Vector3.up * 0.05f;
            newEffect.transform.position = pos;
            newEffect.transform.rotation = player.transform.rotation;
        }
        // Scale is reset after any parenting, so it is one in the new local space.
        newEffect.transform.localScale = Vector3.one;

        foreach (EffectOffset t in newEffect.GetComponentsInChildren<EffectOffset>()) t.Init(player.transform);

        newEffect.SetLayer("Player");
        newEffect.gameObject.SetActive(true);
    }

    /// <summary>
    /// After each of the three camera calls, exactly one camera object is active, and the call
    /// returns it.
    /// </summary>
    public Camera OnNormalCam()
    {
        normal.gameObject.SetActive(true);
        illust.gameObject.SetActive(false);
        special.gameObject.SetActive(false);
        return normal;
    }

    public Camera OnIllustCam()
    {
        normal.gameObject.SetActive(false);
        illust.gameObject.SetActive(true);
        special.gameObject.SetActive(false);
        return illust;
    }

    public Camera OnSpecialCam()
    {
        normal.gameObject.SetActive(false);
        illust.gameObject.SetActive(false);
        special.gameObject.SetActive(true);
        return special;
    }

    /// <summary>
    /// append false clears the panel first. The action methods below start fresh, while
    /// FactoryCharacter handlers append under them.
    /// </summary>
    public void DisplayMsg(string msg, bool append)
    {
        if (append == false) desc.text = string.Empty;
        StringBuilder s = new StringBuilder(desc.text);
        s.Append(msg).Append("\n");
        desc.text = s.ToString();
    }

    public void Idle()
    {
        character.Idle();
        DisplayMsg("Idle", false);
    }

    public void Win()
    {
        character.Win();
        DisplayMsg("Win", false);
    }

    public void Lose()
    {
        character.Lose();
        DisplayMsg("Lose", false);
    }

    public void Item()
    {
        character.Item();
        DisplayMsg("Item", false);
    }

    public void Forward()
    {
        character.OnForward();
        DisplayMsg("Forward", false);
    }
    public void Back()
    {
        character.OnBack();
        DisplayMsg("Back", false);
    }
    public void Right()
    {
        character.OnRight();
        DisplayMsg("Right", false);
    }
    public void Left()
    {
        character.OnLeft();
        DisplayMsg("Left", false);
    }

    public void Backstep()
    {
        character.Backstep();
        DisplayMsg("Backstep", false);
    }
    public void Rightstep()
    {
        character.Rightstep();
        DisplayMsg("Rightstep", false);
    }
    public void Leftstep()
    {
        character.Leftstep();
        DisplayMsg("Leftstep", false);
    }

    public void Intro()
    {
        character.Intro();
        DisplayMsg("Intro", false);
    }

    public void Attack(int n)
    {
        character.Attack(n);
        DisplayMsg("Attack " + n.ToString(), false);
    }
    public void Magic()
    {
        character.Magic();
        DisplayMsg("Magic", false);
    }
    public void Skill()
    {
        character.Skill();
        DisplayMsg("Skill", false);
    }
    public void MainSkill()
    {
        character.MainSkill();
        DisplayMsg("MainSkill", false);
    }
    public void BossSkill()
    {
        character.BossSkill();
        DisplayMsg("BossSkill", false);
    }
    public void Run()
    {
        character.Run();
        DisplayMsg("Run", false);
    }
    public void Tagaction()
    {
        character.Tagaction();
        DisplayMsg("Tagaction", false);
    }
    public void Damaged(int n)
    {
        character.Damaged(n);
        DisplayMsg("Damaged " + n.ToString(), false);
    }
    public void Knockdown()
    {
        character.Knockdown();
        DisplayMsg("Knockdown", false);
    }
    public void Groggy()
    {
        character.Groggy();
        DisplayMsg("Groggy", false);
    }
    public void Die()
    {
        character.Die();
        DisplayMsg("Die", false);
    }
    public void Rebirth()
    {
        character.Rebirth();
        DisplayMsg("Rebirth", false);
    }
    public void Guard()
    {
        character.Guard();
        DisplayMsg("Guard", false);
    }
    public void GuardBreak()
    {
        character.GuardBreak();
        DisplayMsg("GuardBreak", false);
    }

    string currentLevel = string.Empty;
    public void LoadMap()
    {
        // Unloads the scene loaded last, if any, before loading a random map.
        if (!string.IsNullOrEmpty(currentLevel)) SceneManager.UnloadScene(currentLevel);
        CoroutineRunner.Start(_LoadMap());
    }

    IEnumerator _LoadMap()
    {
        var data = MapSheet.sheet.GetRandomItem();
        yield return AssetBundleManager.LoadCachedLevel(data.bundle, data.res);
        Scene s = SceneManager.GetSceneByName(data.res);
        while (!SceneManager.SetActiveScene(s)) yield return null;
        currentLevel = data.res;
    }
}
