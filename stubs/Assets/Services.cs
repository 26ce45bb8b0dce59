// Stand-ins for the ad network, the app store's billing and the device's share sheet. None can be had
// here: no ad is ever ready and every purchase answers unpaid, unless a test sets it; a share is logged.
using System;
using UnityEngine;

public enum ShowResult { Failed, Finished }

public class ShowOptions
{
	public Action<ShowResult> resultCallback;
}

public static class Advertisement
{
	public static bool ready;

	public static bool IsReady(string placementId)
	{
		return ready;
	}

	public static void Show(string placementId, ShowOptions options)
	{
		Debug.Log("Advertisement.Show: " + placementId);
		if (options != null && options.resultCallback != null)
			options.resultCallback(ready ? ShowResult.Finished : ShowResult.Failed);
	}
}

public static class Billing
{
	public static bool paid;

	public static void Purchase(string productId, Action<bool> result)
	{
		Debug.Log("Billing.Purchase: " + productId);
		result(paid);
	}
}

public static class DeviceShare
{
	public static void Share(string text)
	{
		Debug.Log("Share: " + text);
	}
}
