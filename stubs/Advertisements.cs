// Stand-in for the Unity Ads SDK (an ad service, not rebuilt here): Initialize makes it initialized, an ad
// is ready once initialized, and a shown ad runs to its end and reports Finished.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported => true;
		public static bool isInitialized { get; internal set; }
		public static bool IsReady () => isInitialized;
		public static bool IsReady (string placementId) => isInitialized;
		public static void Show () => Show ("video", new ShowOptions ());

		public static void Initialize (string gameId, bool testMode)
		{
			isInitialized = true;
			Debug.Log ("Unity Ads initialized with " + gameId);
		}

		public static void Show (string placementId, ShowOptions showOptions)
		{
			Debug.Log ("Unity Ads shows " + placementId + " to its end");
			showOptions.resultCallback?.Invoke (ShowResult.Finished);
		}
	}
}
