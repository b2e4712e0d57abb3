using UnityEngine;

namespace Utility
{
	/// <summary>
	/// Spawns short-lived sparkles around the box. spawnType 0 spawns none; otherwise a sparkle
	/// appears every spawnDelay seconds at a random spot within radius, grows and fades away.
	/// </summary>
	public class UITwinkle : MonoBehaviour
	{
		public GameObject sparkle;
		public float radius = 100f;
		public float life = 0.5f;
		public float spawnDelay = 0.5f;
		public int spawnType;

		float wait;

		void Update()
		{
			if (spawnType == 0)
				return;
			wait -= Time.deltaTime;
			if (wait > 0f)
				return;
			wait = spawnDelay;
			var go = Instantiate(sparkle);
			go.transform.SetParent(transform, false);
			go.SetActive(true);
			go.transform.localPosition = new Vector3(Random.Range(-radius, radius), Random.Range(-radius, radius), 0f);
			go.transform.localScale = Vector3.zero;
			LeanTween.scale(go, Vector3.one, life * 0.5f).setLoopPingPong(1).setOnComplete(() => Destroy(go));
		}
	}
}
