using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Moves to nextScene once the patcher finishes; an empty name keeps the scene.
/// </summary>
public class PatchTester : MonoBehaviour
{
    public Galrarel.Patcher patcher;
    public string nextScene;
    // Use this for initialization
    IEnumerator Start()
    {
        // The scene's patcher, started as the patch scene and its panel start theirs.
        patcher = new Galrarel.Patcher();
        Galrarel.PatchServer.uri = ReefSettings.patchServerUri;
        Galrarel.LocalPath.path = ReefSettings.localPath;
        yield return Galrarel.AssetBundleManager.Initialize(ReefSettings.simulatorMode);
        patcher.BuildPatchList();
        yield return patcher.DoPatch();
    }

    // Update is called once per frame
    void Update()
    {
        if (!patcher.isDone)
        {
            return; 
        }

        if (!string.IsNullOrEmpty(nextScene))
        {
            SceneManager.LoadScene(nextScene);
        }
    }
}
