// Stands in for Google Mobile Ads' (AdMob) BannerView: the game only keeps references to banners.
namespace GoogleMobileAds.Api
{
	public class BannerView
	{
	}
}
