using UnityEngine;

/// <summary>
/// A scene of the opening test: shown with SetActive, it ends its wait when it has played for its length.
/// </summary>
public class Scene1 : MonoBehaviour
{
	public float length = 3f;
	public SceneWait wait = new SceneWait();
	float played;

	public void SetActive(bool active)
	{
		played = 0f;
		gameObject.SetActive(active);
	}

	void Update()
	{
		played += Time.deltaTime;
		if (played >= length)
			wait.end = true;
	}
}
