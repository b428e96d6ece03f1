/*
 * Drives the main menu, the truck garage and level selection, and switches which banner ad shows
 * on each screen. Start picks the first panel from the static PlayUI.nextLevel flag, and Delay,
 * run half a second later, clears that flag and places the banner. NextTruck and PreviousTruck
 * move currentTruck around the range 1 to 5, move the highlighted dot and call showTruck.
 * showTruck shows one truck model, moves the main camera to that truck's camera anchor, and writes
 * the truck number to PlayerPrefs key T only when that truck is unlocked. The sound and quit
 * buttons set the global listener volume and open the quit panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuUI : MonoBehaviour {

    /// <summary>
    /// Selected truck, 1 to 5. It indexes TruckDots directly, so TruckDots needs at least six
    /// entries, and entry 0 is never used.
    /// </summary>
    int currentTruck = 1;
    public GameObject truck01, truck02, truck03, truck04, truck05;
    public GameObject TruckSelectionPanel, LevelSelectionPanel, MainMenuPanel, GaragePanel, QuitPanel;
    public GameObject camTruck01, camTruck02, camTruck03, camTruck04, camTruck05;
    public GameObject truck2Unlock, truck3Unlock, truck4Unlock, truck5Unlock, nextButton;
    /// <summary>
    /// Set to 1 by OnsoundOff and to 0 by soundOn, alongside AudioListener.volume.
    /// </summary>
    public int soundOff = 0;
    public GameObject maincam;
    public GameObject[] TruckDots;

    void Start (){
		// nextLevel is 1 when PlayUI.onNext sent the player back, so the menu opens straight on
		// level selection with the truck reset to 1.
		if(PlayUI.nextLevel == 1)
		{
		GoogleMobileAdsManager.Instance.HideBanner ();
		MainMenuPanel.SetActive (false);
		LevelSelectionPanel.SetActive (true);
		currentTruck = 1;
		}
		else{
			MainMenuPanel.SetActive (true);
			LevelSelectionPanel.SetActive (false);
		}
        // Delay reads nextLevel before clearing it, so the flag has to stay unchanged for this
        // half second.
        Invoke("Delay",0.5f);
        soundOff = 0;

    }

	void Delay()
	{
		GoogleMobileAdsManager.Instance.HideBanner ();
		// PlayUI.Start moves the large banner to the top left, so each menu entry moves it back to
		// the top right before it can be shown.
		GoogleMobileAdsManager.Instance.LargeBannerview.SetPosition (GoogleMobileAds.Api.AdPosition.TopRight);
		// When coming from a level, the flag is cleared and no large banner is shown over level
		// selection.
		if (PlayUI.nextLevel == 1) {
			PlayUI.nextLevel = 0;
		} else {
			GoogleMobileAdsManager.Instance.ShowLargeBanner ();
		}
	}

	public void SelectionBack(){
		MainMenuPanel.SetActive (true);
		TruckSelectionPanel.SetActive (false);
		truck02.SetActive (false);
		truck01.SetActive (false);
		truck03.SetActive (false);
		truck04.SetActive (false);
		truck05.SetActive (false);
		GoogleMobileAdsManager.Instance.HideBanner ();
		GoogleMobileAdsManager.Instance.LargeBannerview.SetPosition (GoogleMobileAds.Api.AdPosition.TopRight);
		GoogleMobileAdsManager.Instance.ShowLargeBanner ();

	}

	public void NextTruck(){

        // The old dot is hidden before the index changes and the new one is shown after. For
        // example, from truck 5 the next truck wraps to 1.
        TruckDots[currentTruck].SetActive(false);
        if (currentTruck == 5) {
            currentTruck = 1;
        } else {
			currentTruck++;
		}
        TruckDots[currentTruck].SetActive(true);
        showTruck();
	}

	public void PreviousTruck(){
        TruckDots[currentTruck].SetActive(false);
        // From truck 1, the previous truck wraps back to 5.
        if (currentTruck == 1) {
			currentTruck = 5;
		} else {
			currentTruck--;
		}
        TruckDots[currentTruck].SetActive(true);
        showTruck();
	}

	/// <summary>
	/// Each case shows only its own truck and its own lock overlay, and copies its camera anchor's
	/// position and rotation to the main camera. A value outside 1 to 5 changes nothing.
	/// </summary>
	void showTruck(){
		switch(currentTruck){
		case 1:
			// Truck 1 has no lock, so T is always set and the next button is always shown.
			PlayerPrefs.SetInt ("T", 1);
			truck2Unlock.SetActive (false);
			truck3Unlock.SetActive (false);
			truck4Unlock.SetActive (false);
			truck5Unlock.SetActive (false);

			truck01.SetActive (true);
			truck02.SetActive (false);
			truck03.SetActive (false);
			truck04.SetActive (false);
			nextButton.SetActive (true);
			truck05.SetActive (false);
			maincam.transform.position = camTruck01.transform.position ;
			maincam.transform.rotation = camTruck01.transform.rotation ;
			break;
		case 2:
			
			// Truck 2 counts as unlocked when PlayerPrefs key Level3 holds 1. Otherwise its lock
			// overlay shows, the next button hides, and T keeps its earlier value, so a locked
			// truck can't be picked. Trucks 3, 4 and 5 follow the same rule with keys Level6,
			// Level9 and Level15.
			if (PlayerPrefs.GetInt ("Level3") == 1) {
				PlayerPrefs.SetInt ("T", 2);
				truck2Unlock.SetActive (false);
				nextButton.SetActive (true);
			} else {
				truck2Unlock.SetActive (true);
				nextButton.SetActive (false);
			}
			truck3Unlock.SetActive (false);
			truck4Unlock.SetActive (false);
			truck5Unlock.SetActive (false);
			truck02.SetActive (true);
			truck01.SetActive (false);
			truck03.SetActive (false);
			truck04.SetActive (false);
			truck05.SetActive (false);
			maincam.transform.position = camTruck02.transform.position ;
			maincam.transform.rotation = camTruck02.transform.rotation ;
			break;
		case 3:
			
			if (PlayerPrefs.GetInt ("Level6") == 1) {
				PlayerPrefs.SetInt ("T", 3);
				truck3Unlock.SetActive (false);
				nextButton.SetActive (true);
			} else {
				truck3Unlock.SetActive (true);
				nextButton.SetActive (false);
			}
			truck2Unlock.SetActive (false);
			truck4Unlock.SetActive (false);
			truck5Unlock.SetActive (false);
			truck03.SetActive (true);
			truck01.SetActive (false);
			truck02.SetActive (false);
			truck04.SetActive (false);
			truck05.SetActive (false);
			maincam.transform.position = camTruck03.transform.position ;
			maincam.transform.rotation = camTruck03.transform.rotation ;
			break;
		case 4:
			
			if (PlayerPrefs.GetInt ("Level9") == 1) {
				PlayerPrefs.SetInt ("T", 4);
				truck4Unlock.SetActive (false);
				nextButton.SetActive (true);
			} else {
				truck4Unlock.SetActive (true);
				nextButton.SetActive (false);
			}
			truck2Unlock.SetActive (false);
			truck3Unlock.SetActive (false);
			truck5Unlock.SetActive (false);
			truck04.SetActive (true);
			truck03.SetActive (false);
			truck01.SetActive (false);
			truck02.SetActive (false);
			truck05.SetActive (false);
			maincam.transform.position = camTruck04.transform.position ;
			maincam.transform.rotation = camTruck04.transform.rotation ;
			break;
		case 5:
			
			if (PlayerPrefs.GetInt ("Level15") == 1) {
				PlayerPrefs.SetInt ("T", 5);
				truck5Unlock.SetActive (false);
				nextButton.SetActive (true);
			} else {
				truck5Unlock.SetActive (true);
				nextButton.SetActive (false);
			}
			truck4Unlock.SetActive (false);
			truck2Unlock.SetActive (false);
			truck3Unlock.SetActive (false);
			truck05.SetActive (true);
			truck04.SetActive (false);
			truck03.SetActive (false);
			truck01.SetActive (false);
			truck02.SetActive (false);
			maincam.transform.position = camTruck05.transform.position ;
			maincam.transform.rotation = camTruck05.transform.rotation ;
			break;
		default:
			break;
		}

	
	}

	/// <summary>
	/// Moves on to level selection with whichever truck T last saved, hiding every truck model and
	/// the banner.
	/// </summary>
	public void onNextGarage(){
		TruckSelectionPanel.SetActive (false);
		LevelSelectionPanel.SetActive (true);
		truck02.SetActive (false);
		truck01.SetActive (false);
		truck03.SetActive (false);
		truck04.SetActive (false);
		truck05.SetActive (false);
		GoogleMobileAdsManager.Instance.HideBanner ();
	}
			

	/// <summary>
	/// Coming back from level selection redraws the truck for currentTruck, so the lock overlay,
	/// next button and camera match it again.
	/// </summary>
	public void TruckBack(){
		TruckSelectionPanel.SetActive (true);
		LevelSelectionPanel.SetActive (false);
		showTruck();
		GoogleMobileAdsManager.Instance.HideBanner ();
		GoogleMobileAdsManager.Instance.ShowBanner ();
	}

	/// <summary>
	/// Entering the garage always restarts at truck 1. It saves T as 1 and moves the highlighted
	/// dot from the previous truck to the first.
	/// </summary>
	public void onPlay(){
		GoogleMobileAdsManager.Instance.HideBanner ();
		GoogleMobileAdsManager.Instance.ShowBanner ();
		PlayerPrefs.SetInt ("T", 1);
		TruckDots[currentTruck].SetActive (false);
		currentTruck = 1;
		TruckDots[currentTruck].SetActive (true);
		truck01.SetActive (true);
		MainMenuPanel.SetActive (false);
		GaragePanel.SetActive (true);
		maincam.transform.position = camTruck01.transform.position ;
		maincam.transform.rotation = camTruck01.transform.rotation ;
		maincam.GetComponent<cameraRotator>().enabled = false;

	}

	public void OnsoundOff(){
		soundOff = 1;
		// AudioListener.volume is global, so muting here holds in every scene until soundOn sets
		// it back to 1.
		AudioListener.volume = 0;
	}
	public void soundOn(){
		soundOff = 0;
		AudioListener.volume = 1;
	}

	/// <summary>
	/// Opens a confirmation panel; QuitYes and QuitNo answer it.
	/// </summary>
	public void QUIT(){
		QuitPanel.SetActive (true);
	}

	public void QuitYes(){
		Application.Quit ();
	}
	public void QuitNo(){
		QuitPanel.SetActive (false);
	}

	/// <summary>
	/// The store and policy pages open through Application.OpenURL, outside the game.
	/// </summary>
	public void onMore() {
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample+Developer&hl=en");
	}

	public void onRateUS() {
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.truckdriving");
	}
	public void Privacy() {
		Application.OpenURL ("https://privacy.example/privacy-policy/");
	}

}
