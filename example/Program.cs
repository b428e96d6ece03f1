/*
 * Builds the menu scene, runs it, then acts out each command-line argument in turn and prints what
 * changed after each one. Every scene load goes through Built, which records whether each object
 * is on or off as built. Report compares objects against those records and the watched values
 * against their last readings, printing only differences. An argument is one of four things: a
 * wait ("wait 1.5"), a saved integer ("T=3"), a splash-screen object, or otherwise the name of a
 * button method to call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The host's part: opens build index 0, runs frames, and presses in order the buttons it is given.
var shown = new Dictionary<string, bool> ();
// Joins names from the root down, e.g. "Canvas/GaragePanel/TruckSelectionPanel", so two objects
// with the same path share one entry in shown.
string Path (Transform t) => t.parent == null ? t.name : Path (t.parent) + "/" + t.name;
LevelManager Level () => UnityEngine.Object.FindObjectOfType<LevelManager> ();

// Each scene's objects are remembered as built, so that what its scripts turn on or off is told.
void Built (Action build) {
	build ();
	// Inactive objects are included, so panels built switched off get a record; Report prints a
	// change only for paths already recorded. This runs while the scene is being built, before
	// Awake or OnEnable, so whatever those do shows up in the next Report.
	foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform> (true))
		shown[Path (t)] = t.gameObject.activeSelf;
}

var watch = new (string name, Func<object> read)[] {
	("build index", () => Application.loadedLevel),
	("T", () => PlayerPrefs.GetInt ("T")),
	("LevelNo", () => LevelsController.LevelNo),
	("timeScale", () => Time.timeScale),
	("volume", () => AudioListener.volume),
	("skybox", () => RenderSettings.skybox),
	("ambient intensity", () => RenderSettings.ambientIntensity),
	("light intensity", () => UnityEngine.Object.FindObjectOfType<Light> ().intensity),
	("terrain", () => string.Join (" ", UnityEngine.Object.FindObjectOfType<Terrain> ().terrainData.splatPrototypes.Select (p => p.texture))),
	("first road", () => Level ().roads[0].GetComponent<MeshRenderer> ().material),
	("vehicle position", () => Level ().player.transform.position),
	("vehicle mass", () => Level ().player.GetComponent<Rigidbody> ().mass),
	("camera height, distance, target", () => {
		var c = UnityEngine.Object.FindObjectOfType<RCCCarCamera> ();
		return c.height + ", " + c.distance + ", " + c.playerCar;
	}),
	("music", () => Level ().Music.GetComponent<AudioSource> ().clip),
	("steering", () => {
		var c = Level ().player.GetComponent<RCCCarControllerV2> ();
		return "accelerometer " + c.useAccelerometerForSteer + ", wheel " + c.steeringWheelControl;
	}),
	("banner", () => GoogleMobileAdsManager.Instance.Bannerview),
	("large banner", () => GoogleMobileAdsManager.Instance.LargeBannerview),
	("isVideoWatched", () => UnityAdsManager.Instance.isVideoWatched),
	("menu camera", () => {
		var t = UnityEngine.Object.FindObjectOfType<cameraRotator> ().transform;
		return t.position + " " + t.rotation;
	}),
};
// A null value reads as "none" and a NullReferenceException as "-", e.g. "first road" in the menu
// scene, where Level () finds no LevelManager; any other exception propagates.
string Read (Func<object> read) {
	try {
		return read ()?.ToString () ?? "none";
	} catch (NullReferenceException) {
		return "-";
	}
}
// Runs before any scene opens, so the first Report shows each value moving from its pre-start
// reading.
var values = watch.Select (w => Read (w.read)).ToArray ();

void Report () {
	foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform> (true)) {
		var path = Path (t);
		// An object not seen before is recorded silently. Entries for destroyed objects stay in
		// shown and are never reported.
		if (shown.TryGetValue (path, out var was) && was != t.gameObject.activeSelf)
			Console.WriteLine ((was ? "  off: " : "  on: ") + path);
		shown[path] = t.gameObject.activeSelf;
	}
	for (int w = 0; w < watch.Length; w++) {
		var now = Read (watch[w].read);
		// Compared as strings, so a change shows only if the printed form changes, e.g. a position
		// shown to one decimal.
		if (now != values[w]) Console.WriteLine ("  " + watch[w].name + ": " + values[w] + " -> " + now);
		values[w] = now;
	}
}

// A button calls a public method of a script in the open scene.
void Press (string name) {
	const BindingFlags button = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
	// Only scripts on active objects are searched, and the first one in creation order that
	// declares a matching public, parameterless method wins; a method inherited from a base class
	// does not count.
	var (script, method) = UnityEngine.Object.FindObjectsOfType<MonoBehaviour> ()
		.Select (s => (s, s.GetType ().GetMethod (name, button, Type.EmptyTypes))).FirstOrDefault (found => found.Item2 != null);
	if (method == null) {
		Console.WriteLine ("  no button calls " + name + " in this scene");
		return;
	}
	// DoNotWrapExceptions lets an exception thrown by the button surface as itself rather than as
	// a TargetInvocationException.
	method.Invoke (script, BindingFlags.DoNotWrapExceptions, null, null, null);
	Host.Run (2);
}

Host.Scenes[0] = () => Built (Scenes.Menu);
Host.Scenes[1] = () => Built (Scenes.Level);
Console.WriteLine ("> start");
Host.Open (0);
Host.Run (2);
Report ();
for (int i = 0; i < args.Length; i++) {
	Console.WriteLine ("> " + args[i]);
	// "wait" consumes the next argument, but a trailing "wait" with nothing after it falls through
	// to Press and prints "no button calls wait". "T=3" stores 3 under T; a value that is not an
	// integer makes int.Parse throw.
	if (args[i] == "wait" && i + 1 < args.Length)
		Host.Run (float.Parse (args[++i], CultureInfo.InvariantCulture));
	else if (args[i].Contains ('='))
		PlayerPrefs.SetInt (args[i].Split ('=')[0], int.Parse (args[i].Split ('=')[1]));
	else if (args[i] == "splash")
		new GameObject ("Splash").AddComponent<loadingToMain> ();
	else
		Press (args[i]);
	Report ();
}
