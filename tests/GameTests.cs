/*
 * Restarts the game before each test: it resets the host and the scripts' statics, registers the
 * example's scene builders, opens the menu and runs one second. The tests then call button methods
 * directly or through Press, and run frames so that delays, coroutines and scene loads finish.
 * They check panels, saved values, ad state and printed output. Field and On read objects by name
 * through reflection, and Printed captures whatever the stubs write to the console.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Each test starts the game afresh on the menu scene built by the example, and presses what a player
/// presses. The scripts share statics, so the tests stay in this one class and run one at a time.
/// </summary>
public class GameTests {

	/// <summary>
	/// Host.Reset leaves the scripts' own statics alone, so LevelNo and nextLevel are cleared here.
	/// The one second runs Awake, Start and the menu's half-second lock update before any test
	/// looks.
	/// </summary>
	public GameTests () {
		Host.Reset ();
		LevelsController.LevelNo = 0;
		PlayUI.nextLevel = 0;
		Host.Scenes[0] = Scenes.Menu;
		Host.Scenes[1] = Scenes.Level;
		Host.Open (0);
		Host.Run (1);
	}

	static T Find<T> () => Object.FindObjectOfType<T> ();
	static MainMenuUI Menu => Find<MainMenuUI> ();
	static GoogleMobileAdsManager Ads => GoogleMobileAdsManager.Instance;
	/// <summary>
	/// Used where the field name is built from a number, e.g. "truck" + 3 + "Unlock". A name that
	/// matches no field throws NullReferenceException, and a field that holds something other than
	/// a GameObject fails the cast.
	/// </summary>
	static GameObject Field (object script, string name) => (GameObject) script.GetType ().GetField (name).GetValue (script);
	/// <summary>
	/// The child must exist as a direct child, or this throws NullReferenceException.
	/// </summary>
	static bool On (GameObject parent, string child) => parent.transform.Find (child).gameObject.activeSelf;

	/// <summary>
	/// The stubs' Debug.Log writes to Console, so swapping Console.Out captures it. The finally
	/// block puts the real writer back even if act throws.
	/// </summary>
	static string Printed (Action act) {
		var console = Console.Out;
		var output = new StringWriter ();
		Console.SetOut (output);
		try {
			act ();
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	/// <summary>
	/// The two seconds cover the level button's delayed load, which happens between 1.4 and 1.6
	/// seconds after the press.
	/// </summary>
	static void Press (object script, string button) {
		script.GetType ().GetMethod (button).Invoke (script, null);
		Host.Run (2);
	}

	// The garage saved the truck and earlier play saved the level; its button opens it.
	static LevelManager Play (int level, int truck = 1) {
		PlayerPrefs.SetInt ("T", truck);
		PlayerPrefs.SetInt ("Level" + level, 1);
		Press (Find<LevelsController> (), "On" + level);
		return Find<LevelManager> ();
	}

	[Fact]
	public void MenuOpensOnTheMainPanelWithTheLargeBannerAtTopRight () {
		Assert.True (Menu.MainMenuPanel.activeSelf);
		Assert.False (Menu.LevelSelectionPanel.activeSelf);
		Assert.True (Ads.LargeBannerview.shown);
		Assert.Equal (AdPosition.TopRight, Ads.LargeBannerview.position);
	}

	[Fact]
	public void PlayOpensTheGarageOnTruckOneAndStopsTheCamera () {
		Menu.onPlay ();
		Host.Run (1);
		Assert.Equal (1, PlayerPrefs.GetInt ("T"));
		Assert.True (Menu.truck01.activeSelf && Menu.GaragePanel.activeSelf && Ads.Bannerview.shown);
		Assert.False (Menu.MainMenuPanel.activeSelf || Ads.LargeBannerview.shown);
		Assert.Equal (Menu.camTruck01.transform.position, Menu.maincam.transform.position);
		Assert.Equal (Menu.camTruck01.transform.rotation, Menu.maincam.transform.rotation);
		// Going back to the main menu and pressing Play again starts over at truck 1, even after
		// moving to truck 2.
		Menu.NextTruck ();
		Menu.SelectionBack ();
		Menu.onPlay ();
		Assert.True (Menu.TruckDots[1].activeSelf);
		Menu.NextTruck ();
		Assert.True (Menu.TruckDots[2].activeSelf && Menu.truck02.activeSelf);
	}

	[Theory]
	[InlineData (2, "Level3")]
	[InlineData (3, "Level6")]
	[InlineData (4, "Level9")]
	[InlineData (5, "Level15")]
	public void ATruckStaysLockedUntilItsLevelIsSaved (int truck, string key) {
		// Moves to the given truck, e.g. three presses of NextTruck reach truck 4. While that
		// truck's level is unsaved, its lock shows, Next is hidden and T stays 1. Once the key is
		// saved, stepping away and back applies the change, because the check runs only when a
		// truck is shown.
		Menu.onPlay ();
		for (int i = 1; i < truck; i++)
			Menu.NextTruck ();
		var unlock = Field (Menu, "truck" + truck + "Unlock");
		Assert.True (Field (Menu, "truck0" + truck).activeSelf && Menu.TruckDots[truck].activeSelf && unlock.activeSelf);
		Assert.False (Menu.nextButton.activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("T"));
		PlayerPrefs.SetInt (key, 1);
		Menu.PreviousTruck ();
		Menu.NextTruck ();
		Assert.False (unlock.activeSelf);
		Assert.True (Menu.nextButton.activeSelf);
		Assert.Equal (truck, PlayerPrefs.GetInt ("T"));
	}

	[Fact]
	public void TheCarouselWrapsBothWays () {
		Menu.onPlay ();
		// Going back from truck 1 wraps to truck 5, and going forward from 5 wraps to 1.
		Menu.PreviousTruck ();
		Assert.True (Menu.truck05.activeSelf && Menu.TruckDots[5].activeSelf);
		Assert.False (Menu.truck01.activeSelf || Menu.TruckDots[1].activeSelf);
		Assert.Equal (Menu.camTruck05.transform.position, Menu.maincam.transform.position);
		Menu.NextTruck ();
		Assert.True (Menu.truck01.activeSelf && Menu.TruckDots[1].activeSelf);
		Assert.False (Menu.truck05.activeSelf || Menu.TruckDots[5].activeSelf);
	}

	[Fact]
	public void TheGarageLeadsToLevelSelectionAndBack () {
		Menu.onPlay ();
		Menu.onNextGarage ();
		Assert.True (Menu.LevelSelectionPanel.activeSelf);
		Assert.False (Menu.TruckSelectionPanel.activeSelf || Menu.truck01.activeSelf || Ads.Bannerview.shown);
		Menu.TruckBack ();
		Assert.True (Menu.TruckSelectionPanel.activeSelf && Menu.truck01.activeSelf && Ads.Bannerview.shown);
		Assert.False (Menu.LevelSelectionPanel.activeSelf);
		Menu.SelectionBack ();
		Assert.True (Menu.MainMenuPanel.activeSelf && Ads.LargeBannerview.shown);
		Assert.False (Menu.TruckSelectionPanel.activeSelf || Menu.truck01.activeSelf || Ads.Bannerview.shown);
	}

	[Fact]
	public void SavedLevelsLoseTheirLockHalfASecondAfterTheMenuOpens () {
		// Level2 maps to locks[0] and Level20 to locks[18]. The load takes effect at the end of
		// the first frame, so the locks are still on at 0.4 seconds and only the two saved ones
		// are off by 0.6 seconds; indices 1 to 17 stay on.
		PlayerPrefs.SetInt ("Level2", 1);
		PlayerPrefs.SetInt ("Level20", 1);
		SceneManager.LoadScene (0);
		Host.Run (0.4f);
		var locks = Find<LevelsController> ().locks;
		Assert.True (locks.All (l => l.activeSelf));
		Host.Run (0.2f);
		Assert.False (locks[0].activeSelf || locks[18].activeSelf);
		Assert.True (locks.Skip (1).Take (17).All (l => l.activeSelf));
	}

	[Fact]
	public void ALockedLevelDoesNothingAndAnUnlockedOneOpensAfterTheInterstitial () {
		var levels = Find<LevelsController> ();
		// Without Level3 saved, the button changes nothing even after two seconds. Once saved, it
		// sets LevelNo, shows loading, hides both banners and shows the interstitial at once. The
		// scene switches between 1.4 and 1.6 seconds.
		levels.On3 ();
		Host.Run (2);
		Assert.Equal (0, LevelsController.LevelNo);
		Assert.False (levels.loading.activeSelf);
		Assert.Equal (0, Application.loadedLevel);
		PlayerPrefs.SetInt ("Level3", 1);
		var printed = Printed (() => { levels.On3 (); Host.Run (1.4f); });
		Assert.Equal (3, LevelsController.LevelNo);
		Assert.True (levels.loading.activeSelf);
		Assert.False (Ads.Bannerview.shown || Ads.LargeBannerview.shown);
		Assert.Contains ("Interstitial YOUR_ADMOB_INTERSTITIAL_ID shown", printed);
		Assert.Equal (0, Application.loadedLevel);
		Host.Run (0.2f);
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void SoundGoesOffAndOn () {
		Menu.OnsoundOff ();
		Assert.Equal (0, AudioListener.volume);
		Menu.soundOn ();
		Assert.Equal (1, AudioListener.volume);
	}

	[Fact]
	public void QuitAsksFirst () {
		Menu.QUIT ();
		Assert.True (Menu.QuitPanel.activeSelf);
		Menu.QuitNo ();
		Assert.False (Menu.QuitPanel.activeSelf);
		// The Quit button in the level-selection view goes through LevelsController.Exit, not
		// MainMenuUI.
		Assert.Contains ("Application.Quit", Printed (Menu.QuitYes));
		Assert.Contains ("Application.Quit", Printed (Find<LevelsController> ().Exit));
	}

	[Fact]
	public void StoreAndPrivacyLinksOpen () {
		Assert.Contains ("OpenURL https://play.google.com/store/apps/developer?id=", Printed (Menu.onMore));
		Assert.Contains ("OpenURL https://play.google.com/store/apps/details?id=com.example.truckdriving", Printed (Menu.onRateUS));
		Assert.Contains ("OpenURL https://privacy.example/privacy-policy/", Printed (Menu.Privacy));
	}

	[Fact]
	public void ShareSendsTheStoreLinkAsPlainTextFromTheCurrentActivity () {
		// The stub's AndroidJavaObject prints its chain of recorded calls when startActivity is
		// given the intent, so the intent's action, type and extras all appear in one line.
		var printed = Printed (Find<Share> ().shareText);
		Assert.Contains ("currentActivity.startActivity(android.content.Intent.setAction(android.content.Intent.ACTION_SEND).setType(text/plain)", printed);
		Assert.Contains ("putExtra(android.content.Intent.EXTRA_SUBJECT, Real Truck Driving Simulator)", printed);
		Assert.Contains ("putExtra(android.content.Intent.EXTRA_TEXT, https://play.google.com/store/apps/details?id=com.example.truckdriving)", printed);
	}

	[Fact]
	public void TheSplashOpensBuildIndexOneAfterFiveSeconds () {
		// Build index 1 is the level builder, so the splash leads to a level scene between 4.9 and
		// 5.1 seconds.
		new GameObject ("Splash").AddComponent<loadingToMain> ();
		Host.Run (4.9f);
		Assert.Equal (0, Application.loadedLevel);
		Host.Run (0.2f);
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void TheMenuCameraTurns () {
		var before = Menu.maincam.transform.rotation;
		Host.Run (1);
		Assert.NotEqual (before, Menu.maincam.transform.rotation);
	}

	[Fact]
	public void UnityAdsKeepsOneInstanceAndRewardsOnlyAFinishedVideo () {
		var ads = UnityAdsManager.Instance;
		Assert.True (ads.isVideoReady);
		// HandleShowResult is private, so it is reached through reflection; a Skipped result gives
		// no reward. The plain video ad also gives no reward, because the stub runs every ad to
		// Finished at once.
		typeof (UnityAdsManager).GetMethod ("HandleShowResult", BindingFlags.NonPublic | BindingFlags.Instance).Invoke (ads, new object[] { ShowResult.Skipped });
		Assert.False (ads.isVideoWatched);
		Assert.Contains ("Unity Ads shows video", Printed (ads.ShowUnityVideoAd));
		Assert.False (ads.isVideoWatched);
		ads.ShowUnityRewardedVideoAd ();
		Assert.True (ads.isVideoWatched);
		// Reloading the menu builds a second UnityAdsManager, and the first one, kept across the
		// load, must remain the only instance left.
		SceneManager.LoadScene (0);
		Host.Run (1);
		Assert.Same (ads, UnityAdsManager.Instance);
		Assert.Single (Object.FindObjectsOfType<UnityAdsManager> ());
	}

	[Fact]
	public void AdMobKeepsOneInstanceHidesBothBannersAndShowsEachLoadedInterstitial () {
		var ads = Ads;
		ads.ShowBanner ();
		ads.HideBanner ();
		Assert.False (ads.Bannerview.shown || ads.LargeBannerview.shown);
		// The stub loads each new interstitial at once, so showing twice in a row prints "shown"
		// twice.
		var printed = Printed (() => { ads.ShowInterstitial (); ads.ShowInterstitial (); });
		Assert.Equal (2, printed.Split ("Interstitial YOUR_ADMOB_INTERSTITIAL_ID shown").Length - 1);
		SceneManager.LoadScene (0);
		Host.Run (1);
		Assert.Same (ads, GoogleMobileAdsManager.Instance);
		Assert.Single (Object.FindObjectsOfType<GoogleMobileAdsManager> ());
	}

	/// <summary>
	/// The columns are: level, index of the root in levels (level 10 maps to 0 and level 11 to 10
	/// because of the builder's naming), cargo child, start point number, skybox name or null,
	/// ground prefix, rain, heavy, and ambient intensity. For example, level 4 uses levels[4],
	/// BigCargo and Pos5, with an evening sky, muddy ground, rain, a heavy load and ambient 0.07.
	/// </summary>
	[Theory]
	[InlineData (1, 1, "Barrels", 1, "dayOne", "Greenery", true, false, 1)]
	[InlineData (2, 2, "Wood", 2, "nightOne", "Greenery", true, false, 1)]
	[InlineData (3, 3, "WoodenCrate", 3, "EveningOne", "Muddy", false, false, 1)]
	[InlineData (4, 4, "BigCargo", 5, "EveningOne", "Muddy", true, true, 0.07f)]
	[InlineData (5, 5, "SandBag", 6, "EveningOne", "Muddy", false, false, 0.07f)]
	[InlineData (6, 6, "BigCargo", 1, null, "Muddy", true, true, 1)]
	[InlineData (7, 7, "SandBag", 7, "SnowyOne", "Snowy", false, false, 1)]
	[InlineData (8, 8, "Wood", 9, "SnowyOne", "Snowy", false, false, 1)]
	[InlineData (9, 9, "SandBag", 10, "SnowyOne", "Snowy", false, false, 1)]
	[InlineData (10, 0, "WoodenCrate", 1, "dayOne", "Greenery", false, false, 1)]
	[InlineData (11, 10, "Barrels", 11, null, "Muddy", true, false, 1)]
	[InlineData (12, 11, "Wood", 12, "dayOne", "Greenery", true, false, 1)]
	[InlineData (13, 12, "WoodenCrate", 13, "EveningOne", "Muddy", true, false, 0.07f)]
	[InlineData (14, 13, "BigCargo", 14, "SnowyOne", "Snowy", false, false, 1)]
	[InlineData (15, 14, "SandBag", 15, "EveningOne", "Muddy", false, false, 0.07f)]
	[InlineData (16, 15, "Wood", 16, null, "Muddy", false, false, 1)]
	[InlineData (17, 16, "SandBag", 17, null, "Muddy", false, false, 1)]
	[InlineData (18, 17, "SandBag", 18, null, "Muddy", false, false, 1)]
	[InlineData (19, 18, "Wood", 19, null, "Muddy", false, false, 1)]
	[InlineData (20, 19, "SandBag", 20, null, "Muddy", false, false, 1)]
	public void EachLevelSetsUpItsRootCargoWeatherGroundAndStart (int level, int root, string cargo, int start, string sky, string ground, bool rain, bool heavy, float ambient) {
		var setup = Play (level);
		var player = setup.player;
		// Exactly one of the twenty roots may be on.
		Assert.Equal (new[] { root }, Enumerable.Range (0, 20).Where (i => setup.levels[i].activeSelf));
		Assert.True (player.activeSelf && On (player, cargo));
		Assert.Equal (Field (setup, "Pos" + start).transform.position, player.transform.position);
		Assert.Equal (Field (setup, "Pos" + start).transform.rotation, player.transform.rotation);
		Assert.Equal (sky, RenderSettings.skybox?.name);
		Assert.Equal (ambient, RenderSettings.ambientIntensity);
		// The headlights ("FL") and a 0.1 sun both follow a night or evening sky.
		Assert.Equal (sky == "nightOne" || sky == "EveningOne", On (player, "FL") && setup.dirlight.intensity == 0.1f);
		Assert.Equal (ground + "Texture1", setup.trn.terrainData.splatPrototypes[0].texture.name);
		// roads[5] is the last road; snowy ground uses SnowRoad, every other ground grassRoad.
		Assert.Same (ground == "Snowy" ? setup.SnowRoad : setup.grassRoad, setup.roads[5].GetComponent<MeshRenderer> ().material);
		Assert.Equal (ground == "Snowy", On (player, "Snow"));
		Assert.Equal (rain, On (player, "Rain") && setup.rain.activeSelf);
		Assert.Equal (heavy ? 5000 : 2000, player.GetComponent<Rigidbody> ().mass);
		// On light levels the camera keeps the stub's default of 0 for distance and height.
		Assert.Equal (heavy ? 6.92f : 0, Find<RCCCarCamera> ().distance);
		Assert.Equal (heavy ? 6.34f : 0, Find<RCCCarCamera> ().height);
	}

	[Theory]
	[InlineData (1, "player")]
	[InlineData (2, "player2")]
	[InlineData (3, "player3")]
	[InlineData (4, "player4")]
	[InlineData (5, "player5")]
	public void TheSavedTruckIsDrivenAndTheLevelIsSetUpOnce (int truck, string vehicle) {
		// The saved T chooses the vehicle. The camera target, PlayUI.player and
		// LevelManager.playerSTAT must all be that same vehicle. Only one active controller may be
		// found, because the other vehicles stay off.
		var setup = Play (1, truck);
		Assert.Equal (vehicle, setup.player.name);
		Assert.Same (setup.player.transform, Find<RCCCarCamera> ().playerCar);
		Assert.Same (setup.player, PlayUI.player);
		Assert.Same (setup.player, LevelManager.playerSTAT);
		Assert.Single (Object.FindObjectsOfType<RCCCarControllerV2> ());
		// Changing LevelNo after the level is set up must not switch on another root, which shows
		// the setup does not repeat every frame.
		LevelsController.LevelNo = 5;
		Host.Run (1);
		Assert.False (setup.levels[5].activeSelf);
	}

	[Fact]
	public void EachMusicButtonPlaysItsClipAndClosesThePanel () {
		var setup = Play (1);
		for (int i = 1; i <= 3; i++) {
			// Each pass reopens the panel, then presses onMusic1, onMusic2 and onMusic3 in turn;
			// two seconds are run after each press.
			setup.onSelectMusicButton ();
			Assert.True (setup.selectMusicPanel.activeSelf);
			Press (setup, "onMusic" + i);
			Assert.Equal ("music" + i, setup.Music.GetComponent<AudioSource> ().clip.name);
			Assert.False (setup.selectMusicPanel.activeSelf);
		}
	}

	[Fact]
	public void PauseAndResumeStopTimeAndSwapThePanelsAndBanners () {
		Play (1);
		var ui = Find<PlayUI> ();
		Assert.True (Ads.Bannerview.shown);
		// In a level, the large banner is moved to TopLeft; the menu test expects TopRight again
		// after returning home.
		Assert.Equal (AdPosition.TopLeft, Ads.LargeBannerview.position);
		ui.onPause ();
		Assert.Equal (0, Time.timeScale);
		Assert.True (ui.pausePanel.activeSelf && Ads.LargeBannerview.shown);
		Assert.False (ui.RCCCanvas.activeSelf || Ads.Bannerview.shown);
		ui.onResume ();
		Assert.Equal (1, Time.timeScale);
		Assert.True (ui.RCCCanvas.activeSelf && Ads.Bannerview.shown);
		Assert.False (ui.pausePanel.activeSelf || Ads.LargeBannerview.shown);
	}

	[Fact]
	public void SteeringCyclesWheelAccelerometerNoneAndResumeRestoresOnlyTheWheel () {
		Play (1);
		var ui = Find<PlayUI> ();
		var steer = PlayUI.player.GetComponent<RCCCarControllerV2> ();
		// Each BusControls press moves wheel to accelerometer to none and back to wheel. Pausing
		// always turns wheel steering off, and resuming restores wheel steering only when wheel is
		// the chosen mode.
		foreach (var (accelerometer, wheel) in new[] { (false, true), (true, false), (false, false), (false, true) }) {
			ui.BusControls ();
			ui.onPause ();
			Assert.False (steer.steeringWheelControl);
			ui.onResume ();
			Assert.Equal ((accelerometer, wheel), (steer.useAccelerometerForSteer, steer.steeringWheelControl));
		}
	}

	[Fact]
	public void RestartReloadsTheLevelAndHomeOpensTheMainMenu () {
		// Restarting after a pause loads a new LevelManager for the same level and sets time
		// running again.
		var setup = Play (3);
		Find<PlayUI> ().onPause ();
		Find<PlayUI> ().onRestart ();
		Host.Run (1);
		Assert.NotSame (setup, Find<LevelManager> ());
		Assert.True (Find<LevelManager> ().levels[3].activeSelf);
		Assert.Equal (1, Time.timeScale);
		Find<PlayUI> ().onPause ();
		Find<PlayUI> ().onHome ();
		Host.Run (1);
		Assert.Equal (0, Application.loadedLevel);
		Assert.Equal (1, Time.timeScale);
		Assert.True (Menu.MainMenuPanel.activeSelf && Ads.LargeBannerview.shown);
		Assert.Equal (AdPosition.TopRight, Ads.LargeBannerview.position);
	}

	[Fact]
	public void NextOpensTheMenuOnLevelSelectionOnce () {
		Play (1);
		Find<PlayUI> ().onNext ();
		Host.Run (1);
		Assert.True (Menu.LevelSelectionPanel.activeSelf);
		Assert.False (Menu.MainMenuPanel.activeSelf || Ads.LargeBannerview.shown);
		SceneManager.LoadScene (0);
		Host.Run (1);
		Assert.True (Menu.MainMenuPanel.activeSelf);
		Assert.False (Menu.LevelSelectionPanel.activeSelf);
	}

	[Fact]
	public void TiresSpinForTwoSecondsAfterEachEnable () {
		// Tires spin for two seconds after each enable: they still turn between 1 and 1.5 seconds
		// and have stopped between 2.5 and 3.5 seconds. Showing the truck again by stepping away
		// and back re-enables the tire, so it spins once more.
		Menu.onPlay ();
		var tire = Menu.truck01.transform.Find ("Tire");
		Host.Run (1);
		var turning = tire.rotation;
		Host.Run (0.5f);
		Assert.NotEqual (turning, tire.rotation);
		Host.Run (1);
		var stopped = tire.rotation;
		Host.Run (1);
		Assert.Equal (stopped, tire.rotation);
		Menu.NextTruck ();
		Menu.PreviousTruck ();
		Host.Run (0.5f);
		Assert.NotEqual (stopped, tire.rotation);
	}

	[Fact]
	public void LevelPropsBatchOnceAndWheelsCopyTheirRealWheel () {
		// Combine runs for Props while the level loads, and afterwards no active StaticBatcher is
		// left.
		Assert.Contains ("StaticBatchingUtility.Combine Props", Printed (() => Play (1)));
		Assert.Empty (Object.FindObjectsOfType<StaticBatcher> ());
		var real = PlayUI.player.transform.Find ("RealWheel");
		real.rotation = Quaternion.Euler (30, 0, 0);
		// A single frame is enough for the wheel to copy the rotation of its real wheel.
		Host.Frame (Host.Step);
		Assert.Equal (real.rotation, PlayUI.player.transform.Find ("Wheel").rotation);
	}
}
