using System.Collections;
using UnityEngine;

using Galrarel;

/// <summary>
/// The last cell is passed: the end is reported (rewards come with the reply) and shown, then the
/// player goes back to the area select.
/// </summary>
[Version("v4")]
public class AreaStateClearDialog : AreaStateWork
{
	public AreaStateClearDialog(AreaScene scene) : base(scene, AreaState.ClearDialog)
	{
	}

	protected override IEnumerator DoWork()
	{
		Area area = AreaScene.area;

		yield return NetworkCheck.Check();
		var req = Reef.SetAreaEnd(area.world.no, area.field.no, area.no, scene.rno, scene.party.idx);
		yield return req;
		if (req.isError) {
			yield return Refused(req);
			yield break;
		}

		ReefScreen.FadeIn();
		bool closed = false;
		var popup = PopupItemResponseReward.ShowPopup(req.response.listItem, area.detail.displayName, GameString.GetString("msg_area_clear"));
		popup.onClose = delegate {
			closed = true;
		};
		while (closed == false) {
			yield return null;
		}

		// A box that dropped into an empty slot is told of, then shown landing on the box shelf.
		BoxResponse dropped = req.response.boxes.Find(b => b.isNew);
		if (dropped != null) {
			closed = false;
			BoxItem box = Reef.user.boxes.GetBox(dropped.idx);
			PopupDropBox.Show(box).onClose = delegate {
				scene.newBox.gameObject.SetActive(true);
				scene.newBox.box = box;
				scene.newBox.onClose = delegate { closed = true; };
			};
			while (closed == false) {
				yield return null;
			}
		}

		SceneUtility.LoadScene(ReefScene.SELECT, true);
	}
}
