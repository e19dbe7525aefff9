// Stand-ins for the ad services (Unity Ads and the Google Mobile Ads demo script): they show no ads, they print which would show.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool initialized;
		public static void Initialize(string gameId) { initialized = true; }
		public static bool IsReady(string placementId = null) { return initialized; }
		public static void Show(string placementId = null) { Console.WriteLine("Advertisement.Show " + (placementId ?? "default ad")); }
	}
}

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public void ShowInterstitial() { print("GoogleMobileAds: interstitial shows"); }
}
