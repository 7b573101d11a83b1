using GoogleMobileAds.Api;

/// <summary>
/// One bottom banner, created and requested once, and an interstitial that is requested ahead and
/// again after each show.
/// </summary>
public class AdsManager {

	private const string BANNER_ID 			= 	"YOUR_BANNER_ID";
	private const string INTERSTITIAL_ID 	= 	"YOUR_INTERSTITIAL_ID";

	private static BannerView banner;
	private static InterstitialAd interstitial;

	static AdsManager(){
		RequestInterstitial();
	}

	public static void ShowBanner(){
		if(banner == null){
			banner = new BannerView(BANNER_ID, AdSize.Banner, AdPosition.Bottom);
			banner.LoadAd(new AdRequest.Builder().Build());
		}
		banner.Show();
	}

	public static void HideBanner(){
		if(banner != null){
			banner.Hide();
		}
	}

	public static void ShowInterstitialAd(){
		if(interstitial.IsLoaded()){
			interstitial.Show();
			RequestInterstitial();
		}
	}

	private static void RequestInterstitial(){
		interstitial = new InterstitialAd(INTERSTITIAL_ID);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}
}
