/*
 * Only the common reply fields handled by ReefResponse are parsed. No extra keys are read.
 */
using System.Collections.Generic;
using Galrarel;
using Galrarel.Network;
using Galrarel.XML;
using UnityEngine;

[Version("v4")]
public class DisUserResponse : ReefResponse
{
	protected override void FromJson(Dictionary<string, object> json)
	{
		base.FromJson(json);
	}
}
