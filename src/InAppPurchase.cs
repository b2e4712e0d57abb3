using System.Collections;
using Galrarel;
using UnityEngine;

/// <summary>
/// One real-money purchase of a store item: getStoreKey gives the key, which goes to the store
/// as the purchase payload; the receipt ProcessPurchase hands the worker goes with the key to
/// setBuyStore, and what the player gets comes from that reply. A store that declines leaves
/// error set and sends nothing.
/// </summary>
[Version("v4")]
public class InAppPurchase : CustomYieldInstruction
{
	bool done;
	public string error;
	public SetBuyStoreResponse response;

	public bool isError
	{
		get { return !string.IsNullOrEmpty(error); }
	}

	public override bool keepWaiting
	{
		get { return !done; }
	}

	public static InAppPurchase Buy(InApp store, StoreItemResponse item)
	{
		var purchase = new InAppPurchase();
		CoroutineRunner.Start(store, purchase.DoWork(store, item));
		return purchase;
	}

	IEnumerator DoWork(InApp store, StoreItemResponse item)
	{
		var keyReq = Reef.GetStoreKey(item);
		yield return keyReq;
		if (keyReq.isError)
		{
			Finish(keyReq.displayError);
			yield break;
		}

		var worker = InApp.CreateWorker(keyReq.response.key);
		if (worker == null)
		{
			Finish("purchase in progress");
			yield break;
		}
		store.BuyProduct(item.product_id, worker.payload);
		yield return worker;
		InApp.ReleaseWorker();
		if (worker.isError)
		{
			Finish(worker.error);
			yield break;
		}

		var buyReq = Reef.SetBuyStore(keyReq.response.key, worker.data);
		yield return buyReq;
		if (buyReq.isError)
		{
			Finish(buyReq.displayError);
			yield break;
		}
		response = buyReq.response;
		Finish(null);
	}

	void Finish(string error)
	{
		this.error = error;
		done = true;
	}
}
