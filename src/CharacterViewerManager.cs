/*
 * Drives a character viewer scene. Awake stores the instance in a static singleton. The Start
 * coroutine points the patch, local and DB paths at ReefSettings, initializes asset bundles, loads
 * the map table and then loads a random map. It then wires the camera to the two ViewerCharacters,
 * moves both onto the Battle layer and sets the player character idling. The methods after
 * _LoadMap each pass one animation request to the player character.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.SceneManagement;

public class CharacterViewerManager : MonoBehaviour {
	private static CharacterViewerManager _me;

	public ViewerCharacter character;
	public ViewerCharacter enemy;
	public ViewerCamera cam;
	public static CharacterViewerManager me { get { return CharacterViewerManager._me; } }
	

	private string currentLevel = string.Empty;
	
	private void Awake() {
		CharacterViewerManager._me = this;
	}
	
	private IEnumerator Start() {
		Galrarel.PatchServer.uri = ReefSettings.patchServerUri;
		Galrarel.LocalPath.path = ReefSettings.localPath;
		Galrarel.DBPath.path = ReefSettings.localPath;
		
		yield return StartCoroutine(Galrarel.AssetBundleManager.Initialize(ReefSettings.simulatorMode));
		yield return StartCoroutine(LoadDB());
		
		// LoadMap is not awaited because it hands the load to CoroutineRunner, so the camera and
		// layers are set up while the scene is still loading.
		LoadMap();

		cam.player = character;
		cam.target = enemy;
		
		Galrarel.Extension.SetLayer(character.gameObject, "Battle", true);
		Galrarel.Extension.SetLayer(enemy.gameObject, "Battle", true);
		character.Idle();
	}
	
	/// <summary>
	/// Each sheet must Load before its Init; only the map table is needed here because _LoadMap
	/// draws from it.
	/// </summary>
	IEnumerator LoadDB() {
		Galrarel.DBHelper helper = new Galrarel.DBHelper();
		yield return helper.Initialize();
		
		var list = new System.Collections.Generic.List<Galrarel.IDataBox> {
			MapSheet.sheet,
		};
		var total = list.Count;
		for(int i = 0; i < total; ++i) {
			yield return list[i].Load(helper);
			list[i].Init();
		}
	}

	/// <summary>
	/// Unloading the previously recorded scene first keeps only one map loaded when this is called
	/// again.
	/// </summary>
	public void LoadMap() {
		if (!string.IsNullOrEmpty(currentLevel))
			SceneManager.UnloadScene(currentLevel);
		
		Galrarel.CoroutineRunner.Start(_LoadMap());
	}
	
	IEnumerator _LoadMap() {
		MapData data = MapSheet.sheet.GetRandomItem();
		yield return Galrarel.AssetBundleManager.LoadCachedLevel(data.bundle, data.res);
		Scene s = SceneManager.GetSceneByName(data.res);
		
		// SetActiveScene returns false until the loaded scene is ready, so this polls once per
		// frame.
		while (!SceneManager.SetActiveScene(s)) {
			yield return null;
		}
		
		// The name is recorded only after activation, so the next LoadMap knows which scene to
		// unload.
		currentLevel = data.res;
	}
	
	public void Idle() {
		character.Idle();
	}
	
	public void Win() {
		character.Win();
	}
	
	public void Lose() {
		character.Lose();
	}
	
	public void Item() {
		character.Item();
	}
	
	public void Forward() {
		character.OnForward();
	}
	
	public void Back() {
		character.OnBack();
	}
	
	public void Right() {
		character.OnRight();
	}
	
	public void Left() {
		character.OnLeft();
	}
	
	public void Backstep() {
		character.Backstep();
	}
	
	public void Rightstep() {
		character.Rightstep();
	}
	
	public void Leftstep() {
		character.Leftstep();
	}
	
	public void Intro() {
		character.Intro();
	}
	
	public void AttackAll() {
		character.AttackAll();
	}
	
	public void Attack(int n) {
		character.Attack(n);
	}
	
	public void Magic() {
		character.Magic();
	}
	
	public void Skill() {
		character.Skill();
	}
	
	public void MainSkill() {
		character.MainSkill();
	}
	
	public void BossSkill() {
		character.BossSkill();
	}
	
	public void Run() {
		character.Run();
	}
	
	public void Tagaction() {
		character.Tagaction();
	}
	
	public void Damaged(int n) {
		character.Damaged(n);
	}
	
	public void Knockdown() {
		character.Knockdown();
	}
	
	public void Groggy() {
		character.Groggy();
	}
	
	public void Die() {
		character.Die();
	}
	
	public void Rebirth() {
		character.Rebirth();
	}
	
	public void Guard() {
		character.Guard();
	}
	
	public void GuardBreak() {
		character.GuardBreak();
	}
	
	public void FieldWait() {
		character.FieldWait();
	}
	
	public void FieldWalk() {
		character.FieldWalk();
	}
	
	public void FieldRun() {
		character.FieldRun();
	}
	
	public void Emotion() {
		character.Emotion();
	}
}
