/*
 * Keeps one Unity Ads manager alive across scenes, starts the SDK with the serialized game ID, and
 * exposes flags for ad readiness and completed rewarded videos. Awake destroys any later copy, so
 * Instance stays on the first one loaded.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsManager : MonoBehaviour {

	[SerializeField]
	private bool enableTestMode = false;

	[SerializeField]
	private string androidGameID = "YOUR_UNITY_ADS_GAME_ID";

	[HideInInspector]
	public bool isVideoWatched,isVideoReady;
	public static UnityAdsManager Instance;
	void Awake(){
		if(Instance != null) {
			Destroy (gameObject);
		}
		else {
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}


	}
	// Use this for initialization
	void Start () {
		string gameID = androidGameID;


		// A null or empty ID logs an error and skips initialization, but Update still polls
		// readiness every frame.
		if (string.IsNullOrEmpty(gameID)){
			Debug.LogError("Failed to initialize Unity Ads. Game ID is null or empty.");
			return;
		}
		
		if (Advertisement.isSupported) {
			if (Advertisement.isInitialized) {
				Debug.Log("Unity Ads is already initialized.");
			}
			else {
				Debug.Log("Initialize Unity Ads using Game ID " + gameID + " with Test Mode " + (enableTestMode ? "enabled" : "disabled") + ".");
				Advertisement.Initialize(gameID, enableTestMode);
			} 
		} else {
			Debug.LogWarning("Unable to initialize Unity Ads. Platform not supported.");
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Polled every frame so other scripts can read isVideoReady without calling the SDK
		// themselves.
		if (Advertisement.IsReady())
		{
			isVideoReady = true;
		}else{
			isVideoReady = false;
		}
	}
	public void ShowUnityVideoAd(){
		if (Advertisement.IsReady()) {
			Advertisement.Show();
		}

	}
	/// <summary>
	/// Only the rewardedVideo placement reports results. When it isn't ready, nothing is shown and
	/// no callback runs.
	/// </summary>
	public void ShowUnityRewardedVideoAd(){
	ShowOptions options = new ShowOptions();
		options.resultCallback = HandleShowResult;

		if (Advertisement.IsReady("rewardedVideo")) {
			Advertisement.Show("rewardedVideo", options);
		}
	}
	
	
	void HandleShowResult(ShowResult result) {
		switch (result) {
		case ShowResult.Finished:
			Debug.Log("Video completed. User rewarded " + 250 + " credits.");
			// Only a finished video sets this flag, and this class never clears it, so it stays
			// true until other code resets it.
			isVideoWatched = true;
			break;
		case ShowResult.Skipped:
			Debug.LogWarning("Video was skipped.");
			break;
		case ShowResult.Failed:
			Debug.LogError("Video failed to show.");
			break;
		}
	}
	


}
