/*
 * Hides the top layer as soon as it is created; Undo shows it again.
 */
using UnityEngine;

[Version("v4")]
public class TopLayerHide
{
	bool undo;

	public TopLayerHide()
	{
		MainUI.DisableTopLayer();
	}

	public void Undo()
	{
		undo = true;
		MainUI.EnableTopLayer();
	}
}
