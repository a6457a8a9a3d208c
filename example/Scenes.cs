// The three scenes by build index, each built with just the objects, components, names, tags and inspector
// values that the scripts read. Art is a blank placeholder: a material, sprite or clip is only a name.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// Menu makes a level button for each level, level1 to level10, and Gameplay makes a spawn
	/// point for each, spawn1 to spawn10.
	/// </summary>
	public const int Levels = 10;

	/// <summary>
	/// Positions the object after parenting it, at the parent's world position plus the offset on
	/// world axes, so the parent's rotation is ignored: a bus at (50, 0, 0) puts cameraPos at (50,
	/// 8, -12). While a scene is being built, SetActive wakes nothing, because Engine.loading is
	/// set.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true) {
		GameObject o = new GameObject (name) { tag = tag };
		o.SetActive (active);
		o.transform.parent = parent?.transform;
		o.transform.position = (parent == null ? new Vector3 () : parent.transform.position) + new Vector3 (x, y, z);
		return o;
	}

	/// <summary>
	/// Program's drive command sends this collider to the bus's OnTriggerEnter, so the tag tells
	/// which kind of place the bus entered.
	/// </summary>
	static GameObject Trigger (string name, GameObject parent, string tag, float x = 0, float y = 0, float z = 0) {
		GameObject o = Make (name, parent, x, y, z, tag);
		o.AddComponent<Collider> ().isTrigger = true;
		return o;
	}

	static GameObject[] Route (string name, params float[] xz) {
		// Reads the numbers as x, z pairs at y 0: Route ("publicPoint", 100, -100, 150, -100)
		// gives publicPoint0 at (100, 0, -100) and publicPoint1 at (150, 0, -100).
		return Enumerable.Range (0, xz.Length / 2).Select (i => Make (name + i, null, xz [2 * i], 0, xz [2 * i + 1])).ToArray ();
	}

	public static void Splash () {
		Make ("nextScene").AddComponent<nextScene> ();
	}

	public static void Menu () {
		// Fills the menu script's fields; every panel under Canvas starts inactive, so mainmenu
		// decides which one shows.
		GameObject o = Make ("mainmenu");
		mainmenu menu = o.AddComponent<mainmenu> ();
		menu.audio = o.AddComponent<AudioSource> ();
		menu.Buttonaudiclip = new AudioClip { name = "button" };
		Make ("Main Camera", tag: "MainCamera").AddComponent<Animator> ();
		menu.cars = Make ("cars");
		for (int i = 0; i < 4; i++) {
			// Only car0 shows at first; CarPrices pairs each car with its price by index, with
			// car0 free.
			Make ("car" + i, menu.cars, active: i == 0);
		}
		menu.CarPrices = new List<int> { 0, 500, 1000, 2000 };
		GameObject canvas = Make ("Canvas");
		menu.mainPanel = Make ("mainPanel", canvas, active: false);
		menu.TotalCoins = Make ("TotalCoins", menu.mainPanel).AddComponent<Text> ();
		menu.soundBtn = Make ("soundBtn", menu.mainPanel);
		menu.soundBtn.AddComponent<Image> ();
		menu.soundONOff = new[] { new Sprite { name = "soundOn" }, new Sprite { name = "soundOff" } };
		menu.CarSelectionPanel = Make ("CarSelectionPanel", canvas, active: false);
		menu.ScoreText = Make ("ScoreText", menu.CarSelectionPanel).AddComponent<Text> ();
		menu.playButtonCar = Make ("playButtonCar", menu.CarSelectionPanel);
		menu.BuyButton = Make ("BuyButton", menu.CarSelectionPanel, active: false);
		// Locks exist for cars 1 to 3 only, so lockButton [0] belongs to car1.
		menu.lockButton = new[] { 1, 2, 3 }.Select (i => Make ("lock" + i, menu.CarSelectionPanel)).ToArray ();
		menu.LevelSelectionPanel = Make ("LevelSelectionPanel", canvas, active: false);
		menu.lvls = Make ("lvls", menu.LevelSelectionPanel);
		for (int i = 1; i <= Levels; i++) {
			Make ("level" + i, menu.lvls).AddComponent<Button> ().interactable = false;
		}
		menu.quitPanel = Make ("quitPanel", canvas, active: false);
		menu.notEnoughCoinsPanel = Make ("notEnoughCoinsPanel", canvas, active: false);
		menu.LoadingScreenPanel = Make ("LoadingScreenPanel", canvas, active: false);
	}

	// Spawn points lie 50 units apart along x; the parkings, gas station, border and water far from them.
	public static void Gameplay () {
		GameObject o = Make ("gameManager");
		gameManager game = o.AddComponent<gameManager> ();
		o.AddComponent<AudioSource> ();
		game.timeAddedEffect = new AudioClip { name = "timeAdded" };
		game.skyboxes = new[] { new Material { name = "skybox0" }, new Material { name = "skybox1" } };
		game.Buses = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			// All four buses start inactive and tagged bus; FindGameObjectWithTag skips inactive
			// objects, so Program's drive reaches the one the game activates.
			GameObject bus = game.Buses [i] = Make ("bus" + i, tag: "bus", active: false);
			bus.AddComponent<Rigidbody> ();
			bus.AddComponent<RCC_CarControllerV3> ();
			// The camera mount sits 8 up and 12 behind the bus, turned 30 degrees about x.
			GameObject cameraPos = Make ("cameraPos", bus, 0, 8, -12);
			cameraPos.transform.rotation = Quaternion.Euler (30, 0, 0);
			bus.AddComponent<PlayerBus> ().cameraPos = cameraPos;
			Make ("seat", bus, 0, 1, 2, "seat");
			Make ("body", bus, tag: "Player");
		}
		Make ("RCC_Car Camera", null, 0, 5, -10).AddComponent<RCC_Camera> ();
		// Spawn point i + 1 sits at x = 50 i, so spawn1 is at the origin and spawn10 at (450, 0,
		// 0).
		game.BusesPositions = Enumerable.Range (0, Levels).Select (i => Make ("spawn" + (i + 1), null, 50 * i)).ToArray ();
		game.Parkings = new GameObject[10];
		for (int i = 0; i < 10; i++) {
			// Ten hidden parkings sit at z 200, 20 apart along x. Each has a spot 2 units further
			// along x as its first child, which the tests read, and a trigger tagged parking;
			// parking3's spot is at (62, 0, 200).
			game.Parkings [i] = Make ("parking" + i, null, 20 * i, 0, 200, active: false);
			Make ("spot", game.Parkings [i], 2);
			Trigger ("parkingTrigger", game.Parkings [i], "parking");
		}
		game.Pasenger = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			game.Pasenger [i] = Make ("passenger" + i, active: false);
			game.Pasenger [i].AddComponent<Animator> ();
			game.Pasenger [i].AddComponent<Rigidbody> ();
			game.Pasenger [i].AddComponent<CapsuleCollider> ();
			PassnegerScript walk = game.Pasenger [i].AddComponent<PassnegerScript> ();
			walk.passengerSpeed = 2;
			walk.enabled = false;
		}
		game.gasStationObj = Make ("gasStation", null, 0, 0, -200, active: false);
		Trigger ("gasTrigger", game.gasStationObj, "gasStation");
		game.gasfuelObj = Make ("fuel", null, 0, 0, -200, active: false);
		game.borders = new[] { Make ("border0", null, 300), Make ("border1", null, -300) };
		foreach (GameObject border in game.borders) {
			// Border animators start disabled; the border test expects the border trigger to
			// enable them.
			border.AddComponent<Animator> ().enabled = false;
		}
		Trigger ("borderTrigger", null, "border", 300);
		Trigger ("water", null, "aqua", 0, 0, -400);
		game.brakesLight = new[] { Make ("brakeLight") };
		game.brakesLight [0].AddComponent<Animator> ();
		// Traffic: the car starts within 20 units of level 1's spawn point, so there it holds until the bus leaves.
		carLocomotion car = Make ("car", null, 0, 0, 15).AddComponent<carLocomotion> ();
		// The waypoints are carPoint0 at (0, 0, 15), carPoint1 at (0, 0, 60) and carPoint2 at (40,
		// 0, 60); the car starts on carPoint0.
		car.points = Route ("carPoint", 0, 15, 0, 60, 40, 60);
		car.wheelies = Enumerable.Range (0, 4).Select (i => Make ("wheel" + i, car.gameObject)).ToArray ();
		car.speed = 10;
		publicLocomotion traffic = Make ("publicCar", null, 100, 0, -100).AddComponent<publicLocomotion> ();
		traffic.points = Route ("publicPoint", 100, -100, 150, -100);
		traffic.speed = 10;
		Make ("RCC_ResetScene").AddComponent<RCC_ResetScene> ();
		GameObject canvas = Make ("Canvas");
		// Only the time text and settingControls start active on this Canvas, so the first screen
		// shows just the timer.
		game.crntTime = Make ("time", canvas).AddComponent<Text> ();
		game.PausePanel = Make ("PausePanel", canvas, active: false);
		game.CompPanel = Make ("CompPanel", canvas, active: false);
		game.FailPanel = Make ("FailPanel", canvas, active: false);
		game.watchVidBtn = Make ("watchVideo", game.FailPanel);
		game.RateUsPanel = Make ("RateUsPanel", canvas, active: false);
		game.settingControls = Make ("settingControls", canvas);
		game.settingControls.AddComponent<Animator> ();
	}
}
