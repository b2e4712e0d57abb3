/*
 * Opens the research popup, fills its ability level-up list with SetList(0), and hides or shows
 * itself when it is sent to the background or foreground.
 */
using UnityEngine;
using Galrarel;

public class PopupResearch : Popup<PopupResearch>
{
	public UIAbilityLevelupList list;

	public static PopupResearch ShowPopup()
	{
		var popup = Popup<PopupResearch>._Show("popup research", false);
		popup.Init();
		return popup;
	}
	
	public void Init()
	{
		list.SetList(0);
	}
	
	protected override void OnCallForeground()
	{
		Show();
	}
	
	protected override void OnCallBackground()
	{
		Hide();
	}
	
	public void OnClickClose()
	{
		Destroy(gameObject);
	}
	
	public override bool IsInited() {return true;}
	
	public override bool OnEscape ()
	{
		OnClickClose ();
		return true;
	}
}
