// Stands in for Google Mobile Ads' (AdMob) BannerView, AdSize and AdPosition: LoadAd loads the banner,
// Show and Hide show and hide it (log lines).
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		string adUnitId;
		AdPosition position;

		public BannerView (string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			this.position = position;
		}

		public void LoadAd (AdRequest request)
		{
			Debug.Log("BannerView.LoadAd " + adUnitId + " " + position);
		}

		public void Show ()
		{
			Debug.Log("BannerView.Show " + position);
		}

		public void Hide ()
		{
			Debug.Log("BannerView.Hide " + position);
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition
	{
		Top,
		Bottom
	}
}
