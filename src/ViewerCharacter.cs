/*
 * Drives one character model in a viewer. Each public action calls InitPos to reset the shared
 * camera and the character's position, then sets Animator parameters, mainly an integer State plus
 * SkillNumber, ChainNumber, SideStep or DamagedNumber, to pick a clip. Walks and steps set a
 * velocity that Update applies every frame. Start looks up named bones as effect points;
 * ViewerCamera reads height and chest from them. Intro and BossSkill disable ViewerCamera and
 * attach the manager's camera to a child of this model, and the next InitPos undoes that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Galrarel;


public class ViewerCharacter : MonoBehaviour
{
	Animator m_animator;
	Animator animator
	{
		get
		{
			if (m_animator == null)
			{
				m_animator = GetComponent<Animator>();
			}
			return m_animator;
		}
	}


	Transform m_body;
	protected Transform body
	{
		get
		{
			if (m_body == null)
			{
				// Bones are searched under the first child only.
				m_body = transform.GetChild(0);
			}
			return m_body;
		}
	}

	public Transform[] effectPoint;

	float m_height = 0f;
	public float height
	{
		get
		{
			// Read from the head's world y on first use, so SetEffectPoint must already have run.
			// A value of 0 counts as unset, so a head at y 0 is read again on every call.
			if(m_height == 0f)
			{
				m_height = head.position.y;
			}
			return m_height;
		}
	}


	void Start()
    {
		SetEffectPoint();
	}

	void Update()
    {
		// The velocity persists until Stop or another move sets it, so a walk keeps going.
		transform.position += move * Time.deltaTime;
    }

	public void SetEffectPoint()
	{
		// Ten slots are allocated and slots 0–8 are filled, by bone name apart from slot 2, which
		// is the root.
		effectPoint = new Transform[10];

		effectPoint[0] = body.FindName("Bip001 HeadNub");
		effectPoint[1] = body.FindName("Bip001 Spine");
		effectPoint[2] = transform;
		effectPoint[3] = body.FindName("Bip001 R Hand");
		effectPoint[4] = body.FindName("Bip001 L Hand");
		effectPoint[5] = body.FindName("Bip001 R Foot");
		effectPoint[6] = body.FindName("Bip001 L Foot");
		effectPoint[7] = body.FindName("special 1");
		effectPoint[8] = body.FindName("special 2");
	}

	public Transform head { get { return effectPoint[0]; } }
	public Transform chest { get { return effectPoint[1]; } }
	public Transform root { get { return effectPoint[2]; } }
	public Transform rightHand { get { return effectPoint[3]; } }
	public Transform leftHand { get { return effectPoint[4]; } }
	/// <summary>
	/// The feet fall back to the root transform when their bone slot is null.
	/// </summary>
	public Transform rightFoot { get { return effectPoint[5] == null ? root : effectPoint[5]; } }
	public Transform leftFoot { get { return effectPoint[6] == null ? root : effectPoint[6]; } }
	public Transform specialPoint1 { get { return effectPoint[7]; } }
	public Transform specialPoint2 { get { return effectPoint[8]; } }

	Coroutine coroutine_attack;

	void InitPos()
	{
		// Stops any running attack chain so it cannot overwrite ChainNumber after the new action
		// starts.
		if (coroutine_attack != null)
		{
			StopCoroutine(coroutine_attack);
		}

		CharacterViewerManager.me.cam.enabled = true;
		if (CharacterViewerManager.me.cam.type == BattleCameraType.normal)
		{
			CharacterViewerManager.me.cam.GetComponent<Camera>().fieldOfView = 30f;
		}
		else
		{
			CharacterViewerManager.me.cam.GetComponent<Camera>().fieldOfView = 50f;
		}
		// Restores full culling and the skybox, undoing BossSkill's view of the Battle layer on a
		// solid colour.
		CharacterViewerManager.me.cam.GetComponent<Camera>().cullingMask = -1;
		CharacterViewerManager.me.cam.GetComponent<Camera>().clearFlags = CameraClearFlags.Skybox;

		var cam = CharacterViewerManager.me.cam.transform;
		// Returns the camera to the manager, undoing the Intro and BossSkill parenting;
		// ViewerCamera then moves it back over the following frames.
		cam.SetParent(CharacterViewerManager.me.transform);
		// Puts the character 3 units back on z, facing the origin, with no motion.
		transform.position = new Vector3(0f, 0f, -3f);
		transform.LookAt(Vector3.zero);
		Stop();
	}

	//
	//generic
	//
	public void Idle()
	{
		InitPos();
		animator.SetInteger("State", 2);
		animator.SetFloat("WalkSpeed", 0f);
	}

	public void Win()
	{
		InitPos();
		animator.SetInteger("State", 5);
	}

	public void Lose()
	{
		InitPos();
		animator.SetInteger("State", 6);
	}

	public void Item()
	{
		InitPos();
		animator.SetInteger("State", 4);
	}

	//
	//battle
	//

	//walk
	public void OnForward()
	{
		InitPos();
		animator.SetInteger("State", 2);
		animator.SetFloat("WalkSpeed", 1.0f);
		animator.SetFloat("x", 0.0f);
		animator.SetFloat("y", 1.0f);
		// Walks at 2 units per second until another action is chosen.
		MoveForward(2f);
	}

	public void OnBack()
	{
		InitPos();
		animator.SetInteger("State", 2);
		animator.SetFloat("WalkSpeed", 1.0f);
		animator.SetFloat("x", 0.0f);
		animator.SetFloat("y", -1.0f);
		MoveBack(2f);
	}

	public void OnRight()
	{
		InitPos();
		animator.SetInteger("State", 2);
		animator.SetFloat("WalkSpeed", 1.0f);
		animator.SetFloat("x", 1.0f);
		animator.SetFloat("y", 0.0f);
		MoveRight(2f);
	}

	public void OnLeft()
	{
		InitPos();
		animator.SetInteger("State", 2);
		animator.SetFloat("WalkSpeed", 1.0f);
		animator.SetFloat("x", -1.0f);
		animator.SetFloat("y", 0.0f);
		MoveLeft(2f);
	}

	public void Backstep()
	{
		InitPos();
		animator.SetInteger("State", 105);
		animator.SetInteger("SideStep", 0);
		MoveBack(5f);

		// Moves at 5 units per second for 0.3 s, about 1.5 units, and the delayed Stop then clears
		// the motion.
		LeanTween.delayedCall(0.3f, Stop); 
	}

	public void Rightstep()
	{
		InitPos();
		animator.SetInteger("State", 105);
		animator.SetInteger("SideStep", 1);
		MoveRight(5f);

		LeanTween.delayedCall(0.3f, Stop);
	}

	public void Leftstep()
	{
		InitPos();
		animator.SetInteger("State", 105);
		animator.SetInteger("SideStep", -1);
		MoveLeft(5f);

		LeanTween.delayedCall(0.3f, Stop);
	}

	//attack
	public void Intro()
	{
		InitPos();
		// Disabling ViewerCamera stops its Update, so the camera stays at zero offset on the "boss
		// intro" point and follows its animation.
		CharacterViewerManager.me.cam.enabled = false;
		CharacterViewerManager.me.cam.GetComponent<Camera>().fieldOfView = 50f;
		CharacterViewerManager.me.cam.GetComponent<Camera>().cullingMask = -1;
		var cam = CharacterViewerManager.me.cam.transform;
		cam.SetParent(transform.FindName("boss intro"));
		cam.localPosition = Vector3.zero;
		cam.localEulerAngles = Vector3.zero;
		
		animator.SetInteger("State", 404);
	}

	public void AttackAll()
	{
		InitPos();

		List<float> clipLength = new List<float>();
		foreach(var s in animator.runtimeAnimatorController.animationClips)
		{
			// Parts 2 and 4 of each clip name, split on underscores, are read, so every clip name
			// needs at least five parts. Only non-"out" attack1–3 clips are kept, in controller
			// order.
			var tmp = s.name.Split('_');
			if(tmp[4] == "out")
			{
				continue;
			}

			if (tmp[2] == "attack1" || tmp[2] == "attack2" || tmp[2] == "attack3")
			{
			}
			else
			{
				continue;
			}
			clipLength.Add(s.length);
		}

		coroutine_attack = StartCoroutine(_AttackAll(clipLength));
	}

	IEnumerator _AttackAll(List<float> clipLength)
	{
		// Steps ChainNumber 0, 1, 2, and so on, holding each for its clip's length. Lengths [0.8,
		// 1.2] give chain 0 for 0.8 s, then chain 1 for 1.2 s.
		for(int i = 0; i < clipLength.Count; i++)
		{
			animator.SetInteger("State", 103);
			animator.SetInteger("SkillNumber", 0);
			animator.SetInteger("ChainNumber", i);

			yield return new WaitForSeconds(clipLength[i]);
		}
		// Clearing the handle lets the next InitPos skip stopping a finished coroutine.
		coroutine_attack = null;
	}

	public void Attack(int n)
	{
		InitPos();
		animator.SetInteger("State", 103);
		animator.SetInteger("SkillNumber", 0);
		animator.SetInteger("ChainNumber", n);
	}

	public void Magic()
	{
		InitPos();
		animator.SetInteger("State", 103);
		animator.SetInteger("SkillNumber", 1);
	}

	public void Skill()
	{
		InitPos();
		animator.SetInteger("State", 103);
		animator.SetInteger("SkillNumber", 2);
	}

	public void MainSkill()
	{
		InitPos();
		animator.SetInteger("State", 103);
		animator.SetInteger("SkillNumber", 3);
	}

	public void BossSkill()
	{
		InitPos();

		CharacterViewerManager.me.cam.enabled = false;
		CharacterViewerManager.me.cam.GetComponent<Camera>().fieldOfView = 50f;
		// Renders only the Battle layer, on a solid colour background.
		CharacterViewerManager.me.cam.GetComponent<Camera>().cullingMask = 1 << LayerMask.NameToLayer("Battle");
		CharacterViewerManager.me.cam.GetComponent<Camera>().clearFlags = CameraClearFlags.Color;

		var cam = CharacterViewerManager.me.cam.transform;
		cam.SetParent(transform.FindName("boss skill"));
		cam.localPosition = Vector3.zero;
		cam.localEulerAngles = Vector3.zero;

		animator.SetInteger("State", 103);
		animator.SetInteger("SkillNumber", 4);
	}

	//others
	public void Run()
	{
		InitPos();
		animator.SetInteger("State", 102);
	}

	public void Tagaction()
	{
		InitPos();
		animator.SetInteger("State", 303);
	}

	public void Damaged(int n)
	{
		InitPos();
		animator.SetInteger("State", 202);
		animator.SetInteger("DamagedNumber", n);
		animator.SetTrigger("OnDamaged");
	}

	public void Knockdown()
	{
		InitPos();
		animator.SetInteger("State", 203);
	}

	public void Groggy()
	{
		InitPos();
		animator.SetInteger("State", 401);
	}

	public void Die()
	{
		InitPos();
		animator.SetInteger("State", 204);
	}

	public void Rebirth()
	{
		InitPos();
		animator.SetInteger("State", 403);
	}

	public void Guard()
	{
		InitPos();
		animator.SetInteger("State", 205);
	}

	public void GuardBreak()
	{
		InitPos();
		// Fires only the trigger and leaves State at whatever value the previous action set.
		animator.SetTrigger("OnDamaged");
	}


	//
	//field
	//
	public void FieldWait()
	{
		InitPos();
		animator.SetInteger("State", 405);
	}

	public void FieldWalk()
	{
		InitPos();
		animator.SetInteger("State", 406);
	}

	public void FieldRun()
	{
		InitPos();
		animator.SetInteger("State", 407);
	}

	public void Emotion()
	{
		InitPos();
		animator.SetInteger("State", 408);
	}

	Vector3 move;
	void MoveForward(float speed = 1f)
	{
		// The direction is fixed at call time from the facing that InitPos has just set toward the
		// origin.
		move = transform.forward * speed;
	}

	void MoveBack(float speed = 1f)
	{
		move = -transform.forward * speed;
	}

	void MoveRight(float speed = 1f)
	{
		move = transform.right * speed;
	}

	void MoveLeft(float speed = 1f)
	{
		move = -transform.right * speed;
	}

	void Stop()
	{
		move = Vector3.zero;
	}
}
