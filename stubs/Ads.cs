// Stand-ins for the ad services (Unity Ads and the Google Mobile Ads demo script): they show no ads, they print which would show.
// An ad ends as showResult says: watched to the end unless a test sets it otherwise.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool initialized;
		public static void Initialize(string gameId) { initialized = true; }
		/// <summary>
		/// Ready at once here; Unity Ads needs an ad loaded.
		/// </summary>
		public static bool IsReady(string placementId = null) { return initialized; }
		public static ShowResult showResult = ShowResult.Finished;
		public static void Show(string placementId = null, ShowOptions options = null)
		{
			Console.WriteLine("Advertisement.Show " + (placementId ?? "default ad"));
			options?.resultCallback?.Invoke(showResult);
		}
	}

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}
}

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public void ShowInterstitial() { print("GoogleMobileAds: interstitial shows"); }
}
