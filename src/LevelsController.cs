/*
 * Drives a level-select screen. Half a second after start it reads the PlayerPrefs flags "Level2"
 * to "Level20" and hides the matching lock objects. The public On handlers start a level only when
 * its flag equals 1, while level 1 is always open. Starting a level stores its number in the
 * static LevelNo, shows the loading object, hides the banner and shows an interstitial through
 * GoogleMobileAdsManager. After 1.5 seconds it loads build-index scene 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LevelsController : MonoBehaviour {
	
	/// <summary>
	/// Being static, the chosen level (1 to 20) is not tied to this object and keeps its value when
	/// the scene changes.
	/// </summary>
	public static int LevelNo;

	/// <summary>
	/// Entry i hides level i+2, so locks[0] is level 2 and locks[18] is level 20; the array needs
	/// at least 19 entries.
	/// </summary>
	public GameObject[] locks;
	public GameObject loading;


	// Use this for initialization
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// UpdateOnce runs a single time, half a second after Start, rather than every frame.
		Invoke ("UpdateOnce", .5f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void UpdateOnce(){
		// GetInt returns 0 for a missing key, so a level never saved stays locked; only exactly 1
		// unlocks it.
		if (PlayerPrefs.GetInt("Level2")== 1) {	
			locks[0].SetActive(false);
		}
		if (PlayerPrefs.GetInt("Level3")== 1) {	
			locks[1].SetActive(false);
		}
		if (PlayerPrefs.GetInt("Level4")== 1) {	
			locks[2].SetActive(false);
		}
		if (PlayerPrefs.GetInt("Level5")== 1) {	
			locks[3].SetActive(false);
		}
		if (PlayerPrefs.GetInt("Level6")== 1) {	
			locks[4].SetActive(false);
		}
		if (PlayerPrefs.GetInt("Level7")== 1) {	
			locks[5].SetActive(false);
		}
		if (PlayerPrefs.GetInt("Level8")== 1) {	
			locks[6].SetActive(false);
		}
		if (PlayerPrefs.GetInt("Level9")== 1) {	
			locks[7].SetActive(false);
		}
		if (PlayerPrefs.GetInt("Level10")== 1) {	
			locks[8].SetActive(false);
		}
		if (PlayerPrefs.GetInt("Level11")== 1) {	
			locks[9].SetActive(false);
		}
		if (PlayerPrefs.GetInt("Level12")== 1) {	
			locks[10].SetActive(false);
		}
		if (PlayerPrefs.GetInt("Level13")== 1) {	
			locks[11].SetActive(false);
		}
		if (PlayerPrefs.GetInt("Level14")== 1) {	
			locks[12].SetActive(false);
		}
		if (PlayerPrefs.GetInt("Level15")== 1) {	
			locks[13].SetActive(false);
		}
		if (PlayerPrefs.GetInt("Level16")== 1) {	
			locks[14].SetActive(false);
		}
		if (PlayerPrefs.GetInt("Level17")== 1) {	
			locks[15].SetActive(false);
		}
		if (PlayerPrefs.GetInt("Level18")== 1) {	
			locks[16].SetActive(false);
		}
		if (PlayerPrefs.GetInt("Level19")== 1) {	
			locks[17].SetActive(false);
		}
		if (PlayerPrefs.GetInt("Level20")== 1) {	
			locks[18].SetActive(false);
		}
	}

	/// <summary>
	/// Level 1 has no flag check, so it can always be started.
	/// </summary>
	public void On1(){
		LevelNo = 1;
		loadAdds ();
	}
	public void On2(){
		// This is the same check as in UpdateOnce, so tapping a still-locked level does nothing.
		if (PlayerPrefs.GetInt("Level2")== 1) {
			LevelNo = 2;
			loadAdds ();
		}
	}
	public void On3(){
		if (PlayerPrefs.GetInt("Level3")== 1) {
			LevelNo = 3;
			loadAdds ();
		}
	}
	public void On4(){
		if (PlayerPrefs.GetInt("Level4")== 1) {
			LevelNo = 4;
			loadAdds ();
		}
	}
	public void On5(){
		if (PlayerPrefs.GetInt("Level5")== 1) {
			LevelNo = 5;
			loadAdds ();
		}
	}
	public void On6(){
		if (PlayerPrefs.GetInt("Level6")== 1) {
			LevelNo = 6;
			loadAdds ();
		}
	}
	public void On7(){
		if (PlayerPrefs.GetInt("Level7")== 1) {
			LevelNo = 7;
			loadAdds ();
		}
	}
	public void On8(){
		if (PlayerPrefs.GetInt("Level8")== 1) {
			LevelNo = 8;
			loadAdds ();
		}
	}
	public void On9(){
		if (PlayerPrefs.GetInt("Level9")== 1) {
			LevelNo = 9;
			loadAdds ();
		}
	}
	public void On10(){
		if (PlayerPrefs.GetInt("Level10")== 1) {
			LevelNo = 10;
			loadAdds ();
		}
	}
	public void On11(){
		if (PlayerPrefs.GetInt("Level11")== 1) {
			LevelNo = 11;
			loadAdds ();
		}
	}
	public void On12(){
		if (PlayerPrefs.GetInt("Level12")== 1) {
			LevelNo = 12;
			loadAdds ();
		}
	}
	public void On13(){
		if (PlayerPrefs.GetInt("Level13")== 1) {
			LevelNo = 13;
			loadAdds ();
		}
	}
	public void On14(){
		if (PlayerPrefs.GetInt("Level14")== 1) {
			LevelNo = 14;
			loadAdds ();
		}
	}
	public void On15(){
		if (PlayerPrefs.GetInt("Level15")== 1) {
			LevelNo = 15;
			loadAdds ();
		}
	}
	public void On16(){
		if (PlayerPrefs.GetInt("Level16")== 1) {
			LevelNo = 16;
			loadAdds ();
		}
	}
	public void On17(){
		if (PlayerPrefs.GetInt("Level17")== 1) {
			LevelNo = 17;
			loadAdds ();
		}
	}
	public void On18(){
		if (PlayerPrefs.GetInt("Level18")== 1) {
			LevelNo = 18;
			loadAdds ();
		}
	}
	public void On19(){
		if (PlayerPrefs.GetInt("Level19")== 1) {
			LevelNo = 19;
			loadAdds ();
		}
	}
	public void On20(){
		if (PlayerPrefs.GetInt("Level20")== 1) {
			LevelNo = 20;
			loadAdds ();
		}
	}

	void loadAdds ()
	{
        loading.SetActive(true);
        GoogleMobileAdsManager.Instance.HideBanner();
		GoogleMobileAdsManager.Instance.ShowInterstitial ();
        // The coroutine is started by its name string, so renaming mainMenu means changing this
        // string too.
        StartCoroutine("mainMenu");
	}

	public void Exit(){
		Application.Quit();
	}

	IEnumerator mainMenu(){
		yield return new WaitForSeconds(1.5f);
        // This loads whichever scene sits at index 1 in the build settings, not a scene chosen by
        // LevelNo.
        SceneManager.LoadScene(1);
    }
}
