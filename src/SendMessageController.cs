/*
 * Queues Unity SendMessage calls and delivers them from FixedUpdate through a lazily created
 * singleton that survives scene loads. An entry is sent once its target is active in the
 * hierarchy. Destroyed targets are dropped and inactive ones wait. Awake and OnDestroy keep the
 * static reference on the live instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class SendMessageController : MonoBehaviour
{
	private static SendMessageController _controller;

	private List<ISm> list = new List<ISm>();

	static SendMessageController controller
	{
		get
		{
			// AddComponent runs Awake, which also assigns _controller.
			if (_controller == null)
			{
				var go = new GameObject();
				go.name = "(singleton) SendMessageController";
				DontDestroyOnLoad(go);
				_controller = go.AddComponent<SendMessageController>();
			}
			return _controller;
		}
	}

	public static void SendMessage(GameObject go, string m, object p, SendMessageOptions o)
	{
		if (go == null)
		{
			Debug.LogWarning("don't send messsage to null gameobject.");
			return;
		}
		controller.list.Add(new SMDataWithParam(go, m, p, o));
	}

	public static void SendMessage(GameObject go, string m, SendMessageOptions o)
	{
		if (go == null)
		{
			Debug.LogWarning("don't send messsage to null gameobject.");
			return;
		}
        controller.list.Add(new SMData(go, m, o));
	}

	void Awake()
	{
		_controller = this;
	}

	void OnDestroy()
	{
		_controller = null;
	}

	void FixedUpdate()
	{
		// count is cached and lowered on each removal, and i steps back, so the entry that shifts
		// into the removed slot is still checked. Removing index 1 of 3 leaves count 2 and
		// rechecks index 1.
		var count = list.Count;
		if (count == 0) return;
		
		for (var i = 0; i < count; ++i)
		{
			var sm = list[i];
			if (sm.Send())
			{
				list.RemoveAt(i--);
				count--;
			}
		}
	}

	struct SMData : ISm
	{
		public GameObject target;
		public string method;
		public SendMessageOptions option;

		public SMData(GameObject go, string m, SendMessageOptions o)
		{
			target = go;
			method = m;
			option = o;
		}

		public bool Send()
		{
			// A destroyed target counts as delivered, so it leaves the queue.
			if (target == null)
				return true;

			// The target must be active in the hierarchy, parents included. An inactive target
			// keeps the message for the next step.
			if (!target.activeInHierarchy)
				return false;
			target.SendMessage(method, option);
			return true;
		}
	}

	struct SMDataWithParam : ISm
	{
		public GameObject target;
		public string method;
		public object param;
		public SendMessageOptions option;

		public SMDataWithParam(GameObject go, string m, object p, SendMessageOptions o)
		{
			target = go;
			method = m;
			param = p;
			option = o;
		}

		public bool Send()
		{
			if (target == null)
				return true;

			if (!target.activeInHierarchy)
				return false;
			target.SendMessage(method, param, option);
			return true;
		}
	}

	private interface ISm
	{
		bool Send();
	}
}
