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
    void Start()
    {
        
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
