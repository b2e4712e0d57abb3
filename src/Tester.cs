using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Galrarel;

public class Tester : MonoBehaviour
{
    string baseUri;
    // Use this for initialization
    IEnumerator Start()
    {
        baseUri = Application. persistentDataPath;
        // The bundles come from the patch server into the local folder, as the patch scene sets them.
        PatchServer.uri = ReefSettings.patchServerUri;
        LocalPath.path = baseUri;
        yield return AssetBundleManager.Initialize(true);
        if (AssetBundleManager.isError)
        {
            Debug.LogError(AssetBundleManager.error);
        }

        // This runs even when Initialize reported an error.
        AssetLoader level = new SceneLoader("maps/world01_field01_map01", "world01_field01_map01");
        yield return level;

        // Releases the map bundle and its dependencies after the scene has loaded.
        AssetBundleManager.RemoveAssetBundle("maps/world01_field01_map01");
    }
    
}
