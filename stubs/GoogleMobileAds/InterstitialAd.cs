// Stands in for Google Mobile Ads' (AdMob) InterstitialAd: LoadAd loads it, Show shows it once (a log
// line) and it must be loaded again.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
		string adUnitId;
		bool loaded;

		public InterstitialAd (string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd (AdRequest request)
		{
			Debug.Log("InterstitialAd.LoadAd " + adUnitId);
			loaded = true;
		}

		public bool IsLoaded ()
		{
			return loaded;
		}

		public void Show ()
		{
			if (loaded) Debug.Log("InterstitialAd.Show " + adUnitId);
			loaded = false;
		}
	}
}
