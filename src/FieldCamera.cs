using UnityEngine;

/// <summary>
/// The field's main camera: it follows the party at its offset, looking at the party, until it is
/// disabled (the clear view sets the camera itself).
/// </summary>
[Version("v4")]
[RequireComponent(typeof(Camera))]
public class FieldCamera : MonoBehaviour
{
	static FieldCamera me;

	public Vector3 offset = new Vector3(0, 1.5f, -3);

	public static Camera main
	{
		get { return me == null ? null : me.GetComponent<Camera>(); }
	}

	void Awake()
	{
		me = this;
	}

	void OnDestroy()
	{
		if (me == this) {
			me = null;
		}
	}

	void LateUpdate()
	{
		if (FieldManager.me == null) {
			return;
		}
		Transform target = FieldManager.me.fieldParty.transform;
		transform.position = target.position + offset;
		transform.LookAt(target.position + Vector3.up);
	}
}
