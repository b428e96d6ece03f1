/*
 * Builds the menu and level object trees in code, wiring script fields directly or by field name
 * through Set. Everything is made while the host is building, so no Awake or OnEnable runs until
 * the host wakes the scene's active roots. The menu has four panels under Canvas, five trucks each
 * with a camera mount, and the level locks. The level has twenty level roots, five vehicles with
 * cargo and weather children, materials, ground textures, music and start points.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds each scene's objects in code, the way the scene holds them: build index 0 is the menu, 1 a level.
/// </summary>
public static class Scenes {

	/// <summary>
	/// The parent is set before SetActive, and SetActive wakes nothing during building. A new
	/// object starts active, so SetActive (true) does nothing.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true) {
		var made = new GameObject (name);
		if (parent != null) made.transform.parent = parent.transform;
		made.SetActive (active);
		return made;
	}

	// A mount or start point, each at its own place.
	static GameObject Mount (string name, float x) {
		var mount = Make (name);
		mount.transform.position = new Vector3 (x, 2, -5);
		mount.transform.rotation = Quaternion.Euler (10, x, 0);
		return mount;
	}

	// Fills a field by name, as the scene's Inspector does.
	static void Set (object script, string field, object value) {
		// Only public fields are found; a misspelt name makes GetField return null, and SetValue
		// then throws NullReferenceException.
		script.GetType ().GetField (field).SetValue (script, value);
	}

	public static void Menu () {
		var cam = Make ("Main Camera");
		cam.AddComponent<cameraRotator> ();
		var menu = Make ("MainMenu").AddComponent<MainMenuUI> ();
		menu.maincam = cam;
		var canvas = Make ("Canvas");
		// The four panels start off under Canvas; Set puts each into the MainMenuUI field of the
		// same name.
		foreach (var panel in new[] { "MainMenuPanel", "GaragePanel", "LevelSelectionPanel", "QuitPanel" })
			Set (menu, panel, Make (panel, canvas, false));
		menu.TruckSelectionPanel = Make ("TruckSelectionPanel", menu.GaragePanel);
		menu.nextButton = Make ("nextButton", menu.TruckSelectionPanel);
		// Six dots, indexed 0 to 5; the trucks use indices 1 to 5, and only dot 1 starts on.
		menu.TruckDots = Enumerable.Range (0, 6).Select (i => Make ("TruckDot" + i, menu.TruckSelectionPanel, i == 1)).ToArray ();
		for (int i = 1; i <= 5; i++) {
			var truck = Make ("truck0" + i, null, false);
			Make ("Tire", truck).AddComponent<TireRotateMain> ();
			Set (menu, "truck0" + i, truck);
			Set (menu, "camTruck0" + i, Mount ("camTruck0" + i, i * 10));
			// Only trucks 2 to 5 get a lock, made inactive under TruckSelectionPanel; truck 1 has
			// none.
			if (i > 1) Set (menu, "truck" + i + "Unlock", Make ("truck" + i + "Unlock", menu.TruckSelectionPanel, false));
		}
		var levels = Make ("LevelsController").AddComponent<LevelsController> ();
		// Range (2, 19) yields Lock2 to Lock20, so locks[0] is level 2 and locks[18] is level 20.
		levels.locks = Enumerable.Range (2, 19).Select (n => Make ("Lock" + n, menu.LevelSelectionPanel)).ToArray ();
		levels.loading = Make ("Loading", canvas, false);
		Make ("Share").AddComponent<Share> ();
		Make ("UnityAdsManager").AddComponent<UnityAdsManager> ();
		Make ("GoogleMobileAdsManager").AddComponent<GoogleMobileAdsManager> ();
	}

	public static void Level () {
		var cam = Make ("RCC Camera");
		cam.tag = "RccMainCamera";
		cam.AddComponent<RCCCarCamera> ();
		var level = Make ("LevelManager").AddComponent<LevelManager> ();
		// levels[0] is level 10's root; the others follow levels 1 to 9 and 11 to 20.
		level.levels = Enumerable.Range (0, 20).Select (i => Make ("Level" + (i == 0 ? 10 : i < 10 ? i : i + 1))).ToArray ();
		for (int i = 1; i <= 5; i++) {
			// Names "player" and "player2" to "player5" match LevelManager fields. Each vehicle
			// and all its cargo and weather children start off, so the level's script chooses what
			// to show.
			var vehicle = Make (i == 1 ? "player" : "player" + i, null, false);
			foreach (var part in new[] { "Barrels", "Wood", "WoodenCrate", "BigCargo", "SandBag", "FL", "Rain", "Snow" })
				Make (part, vehicle, false);
			// 2000 is the ordinary mass; the tests expect 5000 on heavy levels.
			vehicle.AddComponent<Rigidbody> ().mass = 2000;
			vehicle.AddComponent<RCCCarControllerV2> ();
			Make ("Wheel", vehicle).AddComponent<wheelrotate> ().realWheel = Make ("RealWheel", vehicle);
			Set (level, vehicle.name, vehicle);
		}
		level.dirlight = Make ("Directional Light").AddComponent<Light> ();
		foreach (var material in new[] { "dayOne", "nightOne", "EveningOne", "SnowyOne", "SnowRoad", "grassRoad" })
			Set (level, material, new Material { name = material });
		level.rain = Make ("RainFX", null, false);
		foreach (var ground in new[] { "GreeneryTexture", "MuddyTexture", "SnowyTexture" })
			Set (level, ground, Enumerable.Range (1, 2).Select (i => new Texture2D { name = ground + i }).ToArray ());
		level.trn = Make ("Terrain").AddComponent<Terrain> ();
		level.roads = Enumerable.Range (1, 6).Select (i => Make ("Road" + i)).ToArray ();
		foreach (var road in level.roads)
			road.AddComponent<MeshRenderer> ().material = level.grassRoad;
		level.Music = Make ("Music");
		level.Music.AddComponent<AudioSource> ();
		for (int i = 1; i <= 3; i++)
			Set (level, "music" + i, new AudioClip { name = "music" + i });
		level.selectMusicPanel = Make ("selectMusicPanel", null, false);
		for (int i = 1; i <= 20; i++)
			if (typeof (LevelManager).GetField ("Pos" + i) != null) Set (level, "Pos" + i, Mount ("Pos" + i, i * 100));
		var play = Make ("PlayUI").AddComponent<PlayUI> ();
		play.pausePanel = Make ("pausePanel", null, false);
		play.RCCCanvas = Make ("RCCCanvas");
		var props = Make ("Props");
		Make ("Fence", props);
		Make ("Barn", props);
		props.AddComponent<StaticBatcher> ();
	}
}
