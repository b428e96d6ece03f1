/*
 * Handles the in-level buttons: pause, resume, restart, home, next level and steering mode. Each
 * exit resets Time.timeScale to 1 before loading, because pausing sets it to 0 and the value is
 * global. The static nextLevel flag tells MainMenuUI which panel to open after scene 0 loads. The
 * static player object must be assigned before pausing or switching controls.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayUI : MonoBehaviour {
	/// <summary>
	/// Set to 1 by onNext, then read and cleared by MainMenuUI. Start resets it to 0 on every level
	/// load.
	/// </summary>
	public static int nextLevel = 0;
	public GameObject pausePanel, RCCCanvas;
	public static GameObject player;
	void Start () {
		GoogleMobileAdsManager.Instance.HideBanner ();
		GoogleMobileAdsManager.Instance.LargeBannerview.SetPosition (GoogleMobileAds.Api.AdPosition.TopLeft);
		GoogleMobileAdsManager.Instance.ShowBanner ();
		nextLevel = 0;
        busContrlSwitch = 0;
        Invoke("Delay", 0.5f);
    }

    public void onNext(){
		GoogleMobileAdsManager.Instance.HideBanner ();
		Time.timeScale =1;
		Application.LoadLevel(0);
		// MainMenuUI.Start in scene 0 reads this flag to open level selection instead of the main
		// menu.
		nextLevel = 1;

	}

	public void onHome(){
		GoogleMobileAdsManager.Instance.LargeBannerview.SetPosition (GoogleMobileAds.Api.AdPosition.TopRight);
		GoogleMobileAdsManager.Instance.HideBanner ();
		Time.timeScale =1;
		Application.LoadLevel(0);
	}
	public void onRestart(){
		
        Time.timeScale =1;
		Application.LoadLevel(Application.loadedLevel);
	}

	public void onResume(){
		GoogleMobileAdsManager.Instance.HideBanner ();
		GoogleMobileAdsManager.Instance.ShowBanner ();
		Time.timeScale =1;
		pausePanel.SetActive (false);
		RCCCanvas.SetActive (true);
        // A value of 1 means the steering-wheel mode chosen by the first BusControls press, so
        // that mode is restored after onPause turned the wheel off.
        if (busContrlSwitch == 1)
        {
            player.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
            player.GetComponent<RCCCarControllerV2>().steeringWheelControl = true;

        }

    }
	public void onPause(){
		GoogleMobileAdsManager.Instance.HideBanner ();
		GoogleMobileAdsManager.Instance.ShowLargeBanner ();
		Time.timeScale =0;
		pausePanel.SetActive (true);
		player.GetComponent<RCCCarControllerV2>().steeringWheelControl=false;
		RCCCanvas.SetActive (false);
	}
    /// <summary>
    /// Control-mode counter that cycles 0, 1, 2, 0. A press at 0 turns on the steering wheel, a
    /// press at 1 switches to accelerometer steering, and a press at 2 turns both off.
    /// </summary>
    public int busContrlSwitch;
    public void BusControls()
    {
        if (busContrlSwitch == 0)
        {
            player.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
            player.GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
            busContrlSwitch = busContrlSwitch + 1;
        }
        else if (busContrlSwitch == 1)
        {
            player.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
            player.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
            busContrlSwitch = busContrlSwitch + 1;
        }
        else
        {
            player.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
            player.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
            busContrlSwitch = 0;
        }
    }

}
