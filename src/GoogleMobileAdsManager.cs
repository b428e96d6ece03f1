using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Singleton kept across scenes, like UnityAdsManager. The banner, the large banner and the
/// interstitial are made and loaded in Awake, so the other scripts can show them from their Start.
/// </summary>
public class GoogleMobileAdsManager : MonoBehaviour {

	[SerializeField]
	private string bannerID = "YOUR_ADMOB_BANNER_ID";

	[SerializeField]
	private string largeBannerID = "YOUR_ADMOB_LARGE_BANNER_ID";

	[SerializeField]
	private string interstitialID = "YOUR_ADMOB_INTERSTITIAL_ID";

	[HideInInspector]
	public BannerView Bannerview, LargeBannerview;
	InterstitialAd interstitial;
	public static GoogleMobileAdsManager Instance;
	void Awake(){
		if(Instance != null) {
			Destroy (gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);

		Bannerview = new BannerView (bannerID, AdSize.Banner, AdPosition.Top);
		Bannerview.LoadAd (new AdRequest.Builder ().Build ());
		LargeBannerview = new BannerView (largeBannerID, AdSize.MediumRectangle, AdPosition.TopRight);
		LargeBannerview.LoadAd (new AdRequest.Builder ().Build ());
		RequestInterstitial ();
	}

	void RequestInterstitial(){
		interstitial = new InterstitialAd (interstitialID);
		interstitial.LoadAd (new AdRequest.Builder ().Build ());
	}

	/// <summary>
	/// Hides both banners; every caller then shows the one it wants.
	/// </summary>
	public void HideBanner(){
		Bannerview.Hide ();
		LargeBannerview.Hide ();
	}

	public void ShowBanner(){
		Bannerview.Show ();
	}

	public void ShowLargeBanner(){
		LargeBannerview.Show ();
	}

	/// <summary>
	/// Shows the interstitial only when one has loaded, then loads the next.
	/// </summary>
	public void ShowInterstitial(){
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
			RequestInterstitial ();
		}
	}
}
