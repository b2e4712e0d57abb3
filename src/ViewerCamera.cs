/*
 * An orbit camera that keeps a player character in view and can frame a second, target character.
 * Each frame it computes a focus point from both characters' chest heights. In normal mode it
 * derives its angles from the distance between them, then moves toward a point on a sphere around
 * the player (normal) or around the focus (top_fix) and looks at the focus. Setting the type
 * resets the limits, distance and field of view. Drag offsets from the controller are added on top
 * of the clamped angles.
 */
using UnityEngine;

public class ViewerCamera : MonoBehaviour
{
	public bool lerp = true;
	public ViewerCharacter player;
	public ViewerCharacter target;

	public float distance;

	public float horizontalDeg;
	public float verticalDeg;
	public float speed;
	public float heightConstant = 2f;

	public float minVerticalDeg;
	public float maxVerticalDeg;
	
	public float minHorizontalDeg;
	public float maxHorizontalDeg;

	public float focusConstant = 0.5f;

	public float normalSpeed = 3f;
	
	Vector3 focus;
	Vector3 targetPos;

	public bool right = false;

	public float horizontalDegOffset = 0f;
	public float verticalDegOffset = 0f;

	/// <summary>
	/// Setting the type overwrites the angle limits, distance, focusConstant and field of view, and
	/// top_fix also resets the angles to 45 and 0. The object needs a Camera component.
	/// </summary>
	public BattleCameraType type
	{
		get
		{
			return m_type;
		}
		set
		{
			m_type = value;
			switch (m_type)
			{
				case BattleCameraType.normal:
					minHorizontalDeg = 0;
					maxHorizontalDeg = 60;

					minVerticalDeg = 0;
					maxVerticalDeg = 20;

					distance = 6f;

					focusConstant = 0f;

					GetComponent<Camera>().fieldOfView = 30f;
					break;
				case BattleCameraType.top_fix:
					minHorizontalDeg = 0;
					maxHorizontalDeg = 360;

					minVerticalDeg = 15;
					maxVerticalDeg = 75;

					distance = 8f;

					verticalDeg = 45f;
					horizontalDeg = 0f;

					focusConstant = 0f;

					GetComponent<Camera>().fieldOfView = 50f;
					break;
			}
		}
	}
	BattleCameraType m_type;

	void Start()
	{
		type = BattleCameraType.normal;
	}

	void Update()
    {
		// Only player is checked, but target must also be set because MoveFocusDynamic reads it.
		if (player == null)
		{
			return;
		}

		// The focus and the angles are updated first because UpdatePositionDynamic reads both.
		MoveFocusDynamic();
		SetDegDynamic();
		UpdatePositionDynamic(Time.deltaTime);
    }

	public void ChangeType()
	{
		switch (type)
		{
			case BattleCameraType.normal:
				type = BattleCameraType.top_fix;
				break;
			case BattleCameraType.top_fix:
				type = BattleCameraType.normal;
				break;
		}
	}

	public void Swap()
	{
		ViewerCharacter t = player;
		player = target;
		target = t;
	}

	void MoveFocusDynamic()
	{
		float p_point = 0f;
		// Uses the chest height, but never less than 80% of the cached head height. With height 2
		// and the chest at 1.2, this gives 1.6.
		if (player.chest.position.y < player.height * 0.8f)
		{
			p_point = player.height * 0.8f;
		}
		else
		{
			p_point = player.chest.position.y;
		}

		float e_point = 0f;
		if (target.chest.position.y < target.height * 0.8f)
		{
			e_point = target.height * 0.8f;
		}
		else
		{
			e_point = target.chest.position.y;
		}

		// A focusConstant of 0 focuses only on the player and 1 only on the target; both camera
		// types set it to 0.
		focus = (target.transform.position + Vector3.up * e_point) * focusConstant + (player.transform.position + Vector3.up * p_point) * (1f - focusConstant);
	}

	public void UpdatePositionDynamic(float delta)
	{
		Vector3 dir = GetDir(player.transform.eulerAngles.y).normalized;
		if (type != BattleCameraType.top_fix)
		{
			float p_point = 0f;
			if (player.chest.position.y < player.height * 0.8f)
			{
				p_point = player.height * 0.8f;
			}
			else
			{
				p_point = player.chest.position.y;
			}

			targetPos = player.transform.position + Vector3.up * p_point + dir * distance;
		}
		else
		{
			targetPos = focus + dir * distance;
		}

		if (lerp)
		{
			// The step is delta*speed, clamped at 1. For example, speed 3 at 60 fps covers about
			// 5% of the remaining gap each frame.
			transform.position = Vector3.Lerp(transform.position, targetPos, delta * speed);
		}
		else
		{
			transform.position = Vector3.Slerp(transform.position, targetPos, delta * speed);
		}
		transform.LookAt(focus);
	}

	private void SetDegDynamic()
	{
		if (type != BattleCameraType.normal)
		{
			return;
		}

		float d = Vector3.Distance(player.transform.position, target.transform.position);
		
		// With the range 0–20, d=0 gives 20, d=3 gives 10 and d of 6 or more gives 0. The
		// horizontal range 0–60 likewise gives 60, 30 and 0. So close characters raise the camera
		// and swing it to the side.
		verticalDeg = Mathf.Clamp((d - 6f) * (maxVerticalDeg - minVerticalDeg) / -6f, minVerticalDeg, maxVerticalDeg);
		horizontalDeg = Mathf.Clamp(d * (maxHorizontalDeg - minHorizontalDeg) / -6f  + maxHorizontalDeg, minHorizontalDeg, maxHorizontalDeg);
	}

	private Vector3 GetDir(float deg)
	{
		float vDeg = Mathf.Clamp(verticalDeg, minVerticalDeg, maxVerticalDeg) + verticalDegOffset;
		// The +180 places the camera behind the facing direction, and right mirrors the angle.
		// Offsets are added after clamping, so dragging can go past the limits.
		float hDeg = (Mathf.Clamp(horizontalDeg, minHorizontalDeg, maxHorizontalDeg) + 180f) * (right ? -1 : 1) + horizontalDegOffset;

		if (type == BattleCameraType.top_fix)
		{
			// Ignores the player's yaw, so the top view stays aligned to the world.
			deg = 0f;
		}

		// A negative pitch tilts the forward vector upward, which puts the camera above its
		// anchor.
		var rotation = Quaternion.Euler(new Vector3(-vDeg, hDeg + deg, 0));
		return rotation * Vector3.forward;
	}

	public void ResetOffset()
	{
		horizontalDegOffset = 0f;
		verticalDegOffset = 0f;
	}
}
