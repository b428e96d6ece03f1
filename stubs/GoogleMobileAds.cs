// Stand-in for the rest of the Google Mobile Ads plugin (an ad service, not rebuilt here): no ad is fetched;
// each ad keeps whether it is loaded or shown, and where, and prints a line when that changes.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build () => new AdRequest ();
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize (), MediumRectangle = new AdSize ();
	}

	public class AdFailedToLoadEventArgs : EventArgs { }
	public class CustomNativeEventArgs : EventArgs { }

	public class BannerView
	{
		readonly string adUnitId;
		public bool shown { get; private set; }
		public AdPosition position { get; private set; }

		public BannerView (string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			this.position = position;
		}

		public void LoadAd (AdRequest request) => Debug.Log ("Banner " + adUnitId + " loaded");
		public void Show () => Change (true, position);
		public void Hide () => Change (false, position);
		public void SetPosition (AdPosition adPosition) => Change (shown, adPosition);

		void Change (bool show, AdPosition where)
		{
			if (show == shown && where == position) return;
			shown = show;
			position = where;
			Debug.Log ("Banner " + this);
		}

		public override string ToString () => adUnitId + (shown ? " shown" : " hidden") + " at " + position;
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;
		public InterstitialAd (string adUnitId) { this.adUnitId = adUnitId; }
		public bool IsLoaded () => loaded;

		public void LoadAd (AdRequest request)
		{
			loaded = true;
			Debug.Log ("Interstitial " + adUnitId + " loaded");
		}

		public void Show ()
		{
			loaded = false;
			Debug.Log ("Interstitial " + adUnitId + " shown");
		}
	}
}
