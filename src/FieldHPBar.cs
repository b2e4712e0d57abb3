using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A field player's hp gauge, on the field's world canvas above the player.
/// </summary>
[Version("v4")]
public class FieldHPBar : MonoBehaviour
{
	public Image gauge;
	public Vector3 offset = new Vector3(0, 2f, 0);

	FieldPlayer player;
	bool bound;
	Transform m_cachedTransform;

	public Transform cachedTransform
	{
		get
		{
			if (m_cachedTransform == null) {
				m_cachedTransform = transform;
			}
			return m_cachedTransform;
		}
	}

	public void Init(FieldPlayer player)
	{
		this.player = player;
		bound = true;
		Refresh();
	}

	/// <summary>
	/// A bar goes with its player; one not given a player yet (the field's template) waits.
	/// </summary>
	void LateUpdate()
	{
		if (!bound) {
			return;
		}
		if (player == null) {
			Destroy(gameObject);
			return;
		}
		Refresh();
	}

	void Refresh()
	{
		FieldCharacter c = player.character;
		if (c != null && c.stat.hpMax > 0) {
			gauge.fillAmount = (float)c.hp / c.stat.hpMax;
		}
		cachedTransform.position = player.transform.position + offset;
	}
}
