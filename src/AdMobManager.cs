using GoogleMobileAds.Api;

/// <summary>
/// The game's side of the ad service: a banner, and an interstitial that is always loaded ahead.
/// </summary>
public class AdMobManager {

	public static readonly AdMobManager Instance = new AdMobManager ();

	// Placeholder ad unit ids.
	const string bannerId = "BANNER_AD_UNIT_ID";
	const string interstitialId = "INTERSTITIAL_AD_UNIT_ID";

	BannerView bannerView;
	InterstitialAd interstitial;

	AdMobManager(){
		RequestInterstitial ();
	}

	public void RequestBanner(){
		bannerView = new BannerView (bannerId, AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd (new AdRequest ());
		bannerView.Show ();
	}

	void RequestInterstitial(){
		interstitial = new InterstitialAd (interstitialId);
		interstitial.LoadAd (new AdRequest ());
	}

	/// <summary>
	/// Shows the loaded interstitial and loads the next; false when none is loaded.
	/// </summary>
	public bool ShowInterstitial(){
		if (!interstitial.IsLoaded ())
			return false;
		interstitial.Show ();
		RequestInterstitial ();
		return true;
	}
}
