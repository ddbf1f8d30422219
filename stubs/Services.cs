// Stand-ins for the ad and analytics services (DMAD, RALNELOR, AdsCalling, Firebase Analytics), not
// the services themselves: each call is logged, interstitials and promotions show nothing, and the
// rate-us and more-games calls answer with the store page address that the menus open.
using UnityEngine;

public class DMAD
{
	public static DMAD Instance { get; } = new DMAD();

	public void LogEvent(string name) => Debug.Log(GetType().Name + ".LogEvent " + name);

	public string ShowRateUs()
	{
		Debug.Log(GetType().Name + ".ShowRateUs");
		return StorePage.RateUs;
	}

	public string ShowMoreFun()
	{
		Debug.Log(GetType().Name + ".ShowMoreFun");
		return StorePage.MoreGames;
	}
}

public class RALNELOR : DMAD
{
	public static new RALNELOR Instance { get; } = new RALNELOR();

	public void ShowCustomMoreFun() => Debug.Log("RALNELOR.ShowCustomMoreFun");

	public void HideCustomMoreFun() => Debug.Log("RALNELOR.HideCustomMoreFun");
}

public class AdsCalling
{
	public static AdsCalling Instance { get; } = new AdsCalling();

	public void ShowInterstitial() => Debug.Log("AdsCalling.ShowInterstitial");

	public void ShowCrossPromotion() => Debug.Log("AdsCalling.ShowCrossPromotion");
}

static class StorePage
{
	public const string RateUs = "market://details?id=com.example.surgery";

	public const string MoreGames = "market://search?q=pub:example";
}

namespace Firebase.Analytics
{
	/// <summary>ChestTreatment names the namespace and calls nothing in it.</summary>
	public static class FirebaseAnalytics
	{
	}
}
