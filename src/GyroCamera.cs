/*
 * Tilts the object by the gyroscope. Each frame it subtracts 0.3 times the rotation rate, then
 * clamps x and y within limit of the starting angles while holding z.
 */
using UnityEngine;

public class GyroCamera : MonoBehaviour
{
	Vector3 eulerAngles;
	Gyroscope gyro;
	public Vector3 limit;

	bool convertX, convertY;

	void Awake()
	{
		gyro = Input.gyro;
		gyro.enabled = true;
		eulerAngles = transform.eulerAngles;
		// When the lower bound is negative, angles over 180 are read as negative. With start 10
		// and limit 20, 350 becomes -10.
		convertX = eulerAngles.x - limit.x < 0;
		convertY = eulerAngles.y - limit.y < 0;
	}

	void Update()
	{
		Vector3 current = transform.eulerAngles;
		if (convertX)
		{
			if (current.x > 180f) current.x -= 360f;
		}
		if (convertY)
		{
			if (current.y > 180f) current.y -= 360f;
		}

		Vector3 euler = current - Input.gyro.rotationRate * .3f;
		transform.eulerAngles = new Vector3(
			Mathf.Clamp(euler.x, eulerAngles.x - limit.x, eulerAngles.x + limit.x),
			Mathf.Clamp(euler.y, eulerAngles.y - limit.y, eulerAngles.y + limit.y), eulerAngles.z);
	}
}
