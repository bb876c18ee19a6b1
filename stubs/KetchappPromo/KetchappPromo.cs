// Stand-in for the Ketchapp promo SDK (KetchappPromo, KetchappPromoDelegate): plain and offline, so every
// promotion fails to load, answered to the listener on the next frame as the network would.
using System;
using System.Collections.Generic;
using MovementEffects;

public static class KetchappPromo
{
	public static void RequestKetchappPromo() => Timing.RunCoroutine(FailToLoad());

	static IEnumerator<float> FailToLoad()
	{
		yield return 0f;
		KetchappPromoDelegate.instance.listener?.Invoke("PromotionDidFailToLoad");
	}

	// Offline: no square is fetched, so none shows.
	public static void FetchKetchappSquare() { }

	public static void ShowKetchappSquare(float x, float y) { }

	public static void RemoveKetchappSquare() { }
}

public class KetchappPromoDelegate
{
	public static readonly KetchappPromoDelegate instance = new KetchappPromoDelegate();

	public Action<string> listener;

	public static implicit operator bool(KetchappPromoDelegate promoDelegate) => promoDelegate != null;
}
