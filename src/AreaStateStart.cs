using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

using Galrarel;

/// <summary>
/// Draws the area's battles, reports the start (the area's AP cost is paid), then loads the
/// field into this scene and lets it walk from the entry cell. A refused start goes back.
/// </summary>
[Version("v4")]
public class AreaStateStart : AreaStateWork
{
	public AreaStateStart(AreaScene scene) : base(scene, AreaState.Start)
	{
	}

	protected override IEnumerator DoWork()
	{
		Area area = AreaScene.area;
		scene.am = new AreaManager(area);

		yield return NetworkCheck.Check();
		var req = Reef.SetAreaStart(area.world.no, area.field.no, area.no, scene.am, scene.party.idx, area.detail.ap, Reef.user.epic_quest_order);
		yield return req;
		if (req.isError) {
			yield return Refused(req);
			yield break;
		}

		scene.rno = req.response.r_no;

		yield return SceneManager.LoadSceneAsync(ReefScene.FIELD, LoadSceneMode.Additive);

		scene.field = FieldManager.me;
		scene.field.scene = scene;
		scene.field.area = area;
		scene.state = AreaState.Field;
		scene.field.state = FieldState.Init;
	}
}
