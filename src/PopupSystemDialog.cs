/*
 * Plays a scripted dialog with the same step logic as PopupDialog, on a SystemPopup base. Its
 * ShowPopup opens the "popup dialog" prefab through SystemPopup.Show and returns a PopupDialog. In
 * this class, Init loads the script and sets the skip button, Show fades in before the first step,
 * and OnNext walks through entries and their texts. SetNextDialog routes each step by numeric type
 * to reusable views created on first use. Music pauses while the popup is alive, and the static
 * working flag marks it as open.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

[Version("v4")]
public class PopupSystemDialog : SystemPopup
{
	/// <summary>
	/// Static and separate from PopupDialog.working; raised in Awake and cleared in OnCallDestroy.
	/// </summary>
	public static bool working = false;

	DialogRequest request;
	Dialog dialog;
	/// <summary>
	/// Entry on screen; each OnNext consumes one of its texts until HasText is false.
	/// </summary>
	DialogData current;
	/// <summary>
	/// Taken from each newly fetched entry and cleared once read, so only the entry's first text
	/// gets the image and effect.
	/// </summary>
	string illust;
	string effect;

	public DialogBg bg;
	public DialogItem left;
	public DialogItem right;
	public DialogText center;
	public DialogScene scene;

	DialogType type;

	RectTransform m_rt;
	public Button next;
	public Button skip;
	bool inited = false;
	public RectTransform viewport;

	/// <summary>
	/// Views created on first use and reused for every later line.
	/// </summary>
	DialogBg cBg;
	DialogItem cLeft;
	DialogItem cRight;
	DialogText cText;
	DialogScene cScene;

	public static PopupDialog ShowPopup(string dlg, DialogType type, DialogRequest request)
	{
		PopupDialog p = SystemPopup.Show<PopupDialog>("popup dialog", false);
		p.Init(dlg, type, request);
		return p;
	}

	public RectTransform rectTransform
	{
		get
		{
			// Resolved from transform the first time it is read and cached after that.
			if (m_rt == null)
				m_rt = transform as RectTransform;
			return m_rt;
		}
	}

	void Awake()
	{
		working = true;
	}

	protected override void Start()
	{
		base.Start();
		Galrarel.SoundControl.PauseBgm(true);
	}

	protected override void OnCallDestroy()
	{
		Galrarel.SoundControl.ResumeBgm(true);
		working = false;
	}

	public override bool IsInited()
	{
		return true;
	}

	public void Init(string dlg, DialogType type, DialogRequest request = null)
	{
		// Until the fade in Show finishes, OnNext returns without doing anything.
		inited = false;
		this.type = type;

		// Types other than these three keep the skip button's prefab state.
		switch (type)
		{
		case DialogType.quest:
			skip.gameObject.SetActive(true);
			break;

		case DialogType.episode:
		case DialogType.tutorial:
			skip.gameObject.SetActive(false);
			break;
		}

		this.request = request;

		dialog = new Dialog(dlg, type, null);
		if (dialog == null)
		{
			OnClose();
			return;
		}
	}

	public override void Show()
	{
		SetActive(true);
		if (canvas == null)
			return;

		canvas.alpha = 0f;
		// When the 0.4 second fade completes, input is allowed and the first step appears.
		LeanTween.alphaCanvas(canvas, 1f, 0.4f).setOnComplete(() =>
		{
			inited = true;
			OnNext();
		});
	}

	void SetNextDialog()
	{
		// Local copies keep the values for this step only; a later text from the same entry sees
		// null image and effect.
		string nillust = this.illust;
		string neffect = this.effect;

		this.illust = null;
		this.effect = null;

		Galrarel.SoundControl.PlayFxs(current.sound, 1f);

		// Types -1, 0, 1, 2, 10 and 100 map to background, left speaker, right speaker, centered
		// text, scene and effect; any other value advances at once. Background steps and
		// unrecognised effects move on without a click.
		if (current.type == -1)
			Galrarel.CoroutineRunner.Start(SetBg(bg, nillust));

		else if (current.type == 0)
			Galrarel.CoroutineRunner.Start(AddLeftDialog(left, nillust, current.name, current.NextText(), neffect));

		else if (current.type == 1)
			Galrarel.CoroutineRunner.Start(AddRightDialog(right, nillust, current.name, current.NextText(), neffect));

		else if (current.type == 2)
			AddText(center, current.name, current.NextText(), neffect);

		else if (current.type == 10)
			Galrarel.CoroutineRunner.Start(AddScene(scene, nillust, current.name, current.NextText(), neffect));

		else if (current.type == 100)
		{
			// False means nothing played, so the next step is taken immediately.
			if (!SetEffect(neffect))
				OnNext();
		}
		else
		{
			OnNext();
			return;
		}
	}

	void SetBackground(DialogUnit item)
	{
		if (item != null)
			item.SetBackground();
	}

	void SetDisable(DialogUnit item)
	{
		if (item != null)
			item.SetActive(false);
	}

	/// <summary>
	/// The given background object is reused directly and placed first under the viewport so it
	/// renders behind everything; advancing after the image loads chains straight into the next
	/// step.
	/// </summary>
	public IEnumerator SetBg(DialogBg bg, string illust)
	{
		if (cBg == null)
		{
			cBg = bg;
			cBg.rt.SetParent(viewport, false);
			cBg.rt.SetAsFirstSibling();
			cBg.rt.localScale = Vector3.one;
		}
		yield return cBg.SetImage(illust);

		cBg.SetActive(true);
		OnNext();
	}

	public IEnumerator AddLeftDialog(DialogItem pref, string illust, string name, string text, string effect)
	{
		// The right speaker is set to background rather than hidden, while the scene and centered
		// text are turned off.
		SetBackground(cRight);
		SetDisable(cScene);
		SetDisable(cText);

		if (cLeft == null)
		{
			cLeft = Instantiate(pref);
			cLeft.rt.SetParent(viewport, false);
			cLeft.SetFullScreen();
			cLeft.rt.localScale = Vector3.one;
		}
		yield return cLeft.SetImage(illust);

		cLeft.SetData(name, text);
		cLeft.SetForeground();
		if (!string.IsNullOrEmpty(effect))
			cLeft.SetEffect(effect);
		cLeft.SetActive(true);
		cLeft.SetLast();
	}

	public IEnumerator AddRightDialog(DialogItem pref, string illust, string name, string text, string effect)
	{
		// Mirror of the left case: the left speaker is set to background and stays on screen.
		SetBackground(cLeft);
		SetDisable(cScene);
		SetDisable(cText);

		if (cRight == null)
		{
			cRight = Instantiate(pref);
			cRight.rt.SetParent(viewport, false);
			cRight.SetFullScreen();
			cRight.rt.localScale = Vector3.one;
		}
		yield return cRight.SetImage(illust);

		cRight.SetData(name, text);
		cRight.SetForeground();
		if (!string.IsNullOrEmpty(effect))
			cRight.SetEffect(effect);
		cRight.SetActive(true);
		cRight.SetLast();
	}

	public void AddText(DialogText pref, string name, string text, string effect)
	{
		// Runs synchronously; both speakers stay behind the text in background state and only the
		// scene is turned off.
		SetBackground(cLeft);
		SetBackground(cRight);
		SetDisable(cScene);

		if (cText == null)
		{
			cText = Instantiate(pref);
			cText.rt.SetParent(viewport, false);
			cText.SetFullScreen();
			cText.rt.localScale = Vector3.one;
		}

		if (!string.IsNullOrEmpty(effect))
			cText.SetEffect(effect);

		cText.SetData(name, text);
		cText.SetActive(true);
		cText.SetLast();
	}

	IEnumerator AddScene(DialogScene pref, string illust, string title, string text, string effect)
	{
		// Turns off both speakers and the text so the scene stands alone over the background.
		SetDisable(cLeft);
		SetDisable(cRight);
		SetDisable(cText);

		if (cScene == null)
		{
			cScene = Instantiate(pref);
			cScene.rt.SetParent(viewport, false);
			cScene.SetFullScreen();
			cScene.rt.localScale = Vector3.one;
		}
		yield return cScene.SetImage(illust);

		if (!string.IsNullOrEmpty(effect))
			cScene.SetEffect(effect);

		cScene.SetData(title, text);
		cScene.SetActive(true);
		cScene.SetLast();
	}

	/// <summary>
	/// Each of the four recognised names starts a coroutine and returns true; anything else returns
	/// false.
	/// </summary>
	public bool SetEffect(string effect)
	{
		if (string.IsNullOrEmpty(effect))
			return false;

		switch (effect)
		{
		case "shake":
			Galrarel.CoroutineRunner.Start(Shake(rt, 1, 5f));
			return true;

		case "left out":
			Galrarel.CoroutineRunner.Start(SetLeftOut());
			return true;

		case "right out":
			Galrarel.CoroutineRunner.Start(SetRightOut());
			return true;

		case "all out":
			Galrarel.CoroutineRunner.Start(SetAllOut());
			return true;
		}
		return false;
	}

	IEnumerator SetLeftOut()
	{
		if (cLeft != null)
			yield return cLeft.SetOut();
	}

	IEnumerator SetRightOut()
	{
		if (cRight != null)
			yield return cRight.SetOut();
	}

	IEnumerator SetAllOut()
	{
		// Started separately so the left exit runs alongside the right one that this coroutine
		// waits on.
		Galrarel.CoroutineRunner.Start(SetLeftOut());
		yield return SetRightOut();
	}

	/// <summary>
	/// Saves the position after the frame ends, offsets it vertically by a random amount within
	/// plus or minus gap each frame until dur seconds of RealTime pass, then puts it back;
	/// SetEffect uses 1 second and 5 units.
	/// </summary>
	IEnumerator Shake(RectTransform rt, float dur, float gap = 1f)
	{
		yield return new WaitForEndOfFrame();
			
		Vector2 p = rt.anchoredPosition;
			
		float time = 0f;
		while (time < dur)
		{
			time += RealTime.deltaTime;

			rt.anchoredPosition = p + new Vector2(0, 1) * Random.Range(-gap, gap);
			yield return null;
		}
		rt.anchoredPosition = p;
	}
		
	/// <summary>
	/// Setting skip before closing leaves both flags set on the request.
	/// </summary>
	public void OnSkip() 
	{
		if (request != null)
			request.skip = true;
		OnClose();
	}

	/// <summary>
	/// There is no click handler with a sound in this class, so this is the method that advances
	/// the dialog; with no entries left it closes.
	/// </summary>
	public void OnNext()
	{
		if (!inited)
			return;

		if (current == null || false == current.HasText())
		{
			current = dialog.NextDialog();
			if (current == null)
			{
				OnClose();
				return;
			}
			illust = current.illust;
			effect = current.effect;
		}

		SetNextDialog();
	}

	/// <summary>
	/// Back always sets skip but closes only for episode dialogs, and it reports the key as handled
	/// either way.
	/// </summary>
	public override bool OnEscape()
	{
		if (request != null)
			request.skip = true;
		if (type == DialogType.episode)
			OnClose();
		return true;
	}

	/// <summary>
	/// The caller sees closed set before the object is destroyed and music resumes.
	/// </summary>
	public void OnClose()
	{
		if (request != null)
			request.closed = true;
		Destroy(gameObject);
	}
}
