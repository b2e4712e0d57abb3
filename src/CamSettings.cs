using UnityEngine;

/// <summary>
/// A field camera setting (its offset from the party and its field of view), taken from the camera
/// or given, and put back with SetProp.
/// </summary>
[Version("v4")]
public class CamSettings
{
	Vector3 offset;
	float fov = 45f;

	public CamSettings(FieldCamera cam)
	{
		offset = cam.offset;
		fov = cam.GetComponent<Camera>().fieldOfView;
	}

	public CamSettings(Vector3 offset)
	{
		this.offset = offset;
	}

	public void SetProp(FieldCamera cam)
	{
		cam.offset = offset;
		cam.GetComponent<Camera>().fieldOfView = fov;
	}
}
