/*
 * Coroutine helpers that submit item equip changes. Each overload waits on a network check, then
 * yields the request from Reef.SetItemUsing until it finishes. On error it waits on a session
 * check for the error code and then shows the request's error text as a three-second toast.
 */
using System.Collections.Generic;
using Galrarel.Network;

/// <summary>
/// 아이템 장착 해제
/// </summary>
public class SetItemUsing
{
	public SetItemUsing()
	{
	}
	
	public System.Collections.IEnumerator Work(Item item)
	{
		yield return NetworkCheck.Check();
		
		Request req = Reef.SetItemUsing(item, false);
		yield return req;
		if(req.isError)
		{
			yield return SessionCheck.Check(req.errorCode);
			Toast.Show(req.displayError, 3.0f);
			yield break;
		}
	}
	
	public System.Collections.IEnumerator Work(List<ItemUseDataForm> items)
	{
		// An empty list returns before any network check or request is made.
		if(items.Count == 0)
		{
			yield break;
		}
		
		yield return NetworkCheck.Check();
		
		Request req = Reef.SetItemUsing(items);
		yield return req;
		if(req.isError)
		{
			yield return SessionCheck.Check(req.errorCode);
			Toast.Show(req.displayError, 3.0f);
			yield break;
		}
	}
	
	public System.Collections.IEnumerator Work(BattlePocket pocket)
	{
		List<ItemUseData> list = pocket.GetUsedItems();
		if(list.Count == 0)
		{
			yield break;
		}
		
		yield return NetworkCheck.Check();
		
		Request req = Reef.SetItemUsing(list);
		yield return req;
		if(req.isError)
		{
			yield return SessionCheck.Check(req.errorCode);
			Toast.Show(req.displayError, 3.0f);
			yield break;
		}
	}
}
