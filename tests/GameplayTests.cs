/*
 * Plays scripted sessions of the gameplay scene and checks its state and its printed screens.
 * Play.Level (n, seconds) gives the commands that reach level n, with an optional level time, and
 * Play.Run runs them plus the test's own commands, with PlayerPrefs entries given as pairs. The
 * returned strings are read from the end: s [^1] is the screen after the last command and s [^2]
 * the one before it. The static helpers read gameManager.inst, so they refer to whatever scene the
 * latest run left.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests {
	static gameManager game { get { return gameManager.inst; } }
	static GameObject passenger { get { return game.Pasenger [game.randomNum]; } }
	/// <summary>
	/// The chosen parking's first child, which is the spot that Scenes places 2 units along x from
	/// the parking.
	/// </summary>
	static Vector3 spot { get { return game.Parkings [game.parkingnum].transform.GetChild (0).position; } }

	[Fact]
	public void An_odd_level_starts_with_its_sky_spawn_parking_waiting_passenger_and_timer () {
		// A level time of 125 s reads 02:05 on the first screen and 02:04 half a second later;
		// level 1 is odd, so skyboxes [1] is used.
		string[] s = Play.Run (Play.Level (1, 125) + "wait 0.5\n");
		Assert.Same (game.skyboxes [1], RenderSettings.skybox);
		Assert.Equal (game.BusesPositions [0].transform.position, game.Buses [0].transform.position);
		Assert.Equal (new[] { game.Parkings [game.parkingnum] }, game.Parkings.Where (p => p.activeSelf));
		Assert.True (passenger.activeSelf);
		Assert.Equal (spot, passenger.transform.position);
		Assert.Contains ("ad: banner hidden\nscene 2\n  Canvas: time \"02:05\"", s [^2]);
		Assert.Contains ("time \"02:04\"", s [^1]);
	}

	[Fact]
	public void Even_and_fuel_stop_levels_start_without_a_waiting_passenger () {
		Play.Run (Play.Level (2));
		Assert.Same (game.skyboxes [0], RenderSettings.skybox);
		Assert.Single (game.Parkings, p => p.activeSelf);
		Assert.DoesNotContain (game.Pasenger, p => p.activeSelf);
		Play.Run (Play.Level (6));
		Assert.True (game.gasStationObj.activeSelf);
		Assert.DoesNotContain (game.Parkings, p => p.activeSelf);
	}

	[Fact]
	public void On_odd_levels_the_passenger_walks_from_the_spot_into_the_bus () {
		// Screens from the end are wait 0.1, wait 1.9, show bus0 and show RCC_Car Camera, so
		// CompPanel first appears 0.5 + 1.9 + 0.1 = 2.5 s after the drive.
		string[] s = Play.Run (Play.Level (1) + "drive parkingTrigger\nwait 0.5\nshow RCC_Car Camera\nshow bus0\nwait 1.9\nwait 0.1\n");
		Assert.False (game.Parkings [game.parkingnum].activeSelf);
		Assert.Contains ("RCC_Camera: enabled False", s [^4]);
		Assert.Contains ("engineRunning False", s [^3]);
		Assert.Equal (GameObject.FindGameObjectWithTag ("seat").transform.position, passenger.transform.position);
		Assert.True (passenger.GetComponent<Animator> ().bools ["up"]);
		Assert.DoesNotContain ("CompPanel", s [^2]);
		Assert.Contains ("CompPanel", s [^1]);
	}

	[Fact]
	public void On_even_levels_the_passenger_walks_from_the_bus_to_the_spot () {
		string[] s = Play.Run (Play.Level (2) + "drive parkingTrigger\nwait 2.5\n");
		Assert.Equal (spot, passenger.transform.position);
		Assert.False (passenger.GetComponent<Animator> ().bools ["walking"]);
		Assert.Contains ("CompPanel", s [^1]);
	}

	[Fact]
	public void Completing_a_level_pays_350_saves_progress_and_stops_time () {
		// 100 saved coins plus 350 gives 450; with timeScale 0 the timer line is unchanged a
		// second later.
		string[] s = Play.Run (Play.Level (1) + "drive parkingTrigger\nwait 2.5\nwait 1\n", ("coins", 100));
		Assert.Equal (450, PlayerPrefs.GetInt ("coins"));
		Assert.Equal (1, PlayerPrefs.GetInt ("level"));
		Assert.Contains ("ad: level complete", s [^2]);
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (s [^2].Split ('\n').Last (l => l.Contains ("time")), s [^1].Split ('\n').Last (l => l.Contains ("time")));
	}

	[Fact]
	public void Every_third_level_asks_for_a_rating_first_and_never_lowers_progress () {
		// Screens from the end are HideRateUs, rateNow and wait 2.5; the saved level of 5 stays 5
		// after level 3 is completed.
		string[] s = Play.Run (Play.Level (3) + "drive parkingTrigger\nwait 2.5\ngameManager rateNow\ngameManager HideRateUs\n", ("level", 5));
		Assert.Contains ("RateUsPanel", s [^3]);
		Assert.DoesNotContain ("CompPanel", s [^3]);
		Assert.Contains ("open: https://play.google.com/store/apps/details?id=" + Application.identifier, s [^2]);
		Assert.Contains ("CompPanel", s [^1]);
		Assert.Equal (350, PlayerPrefs.GetInt ("coins"));
		Assert.Equal (5, PlayerPrefs.GetInt ("level"));
	}

	[Fact]
	public void The_fuel_stop_holds_the_bus_8_seconds_then_shows_the_parking_and_adds_60_seconds () {
		// Screens from the end are wait 8, show RCC_Car Camera, show fuel and show bus0. A level
		// time of 30 s, plus the 60 added, minus the 8 s stop, leaves about 82.
		string[] s = Play.Run (Play.Level (6, 30) + "drive gasTrigger\nshow bus0\nshow fuel\nshow RCC_Car Camera\nwait 8\n");
		Assert.Contains ("isKinematic True, useGravity True\n  RCC_CarControllerV3: engineRunning False", s [^4]);
		Assert.Contains ("fuel active", s [^3]);
		Assert.Contains ("RCC_Camera: enabled False", s [^2]);
		Assert.False (game.gasStationObj.activeSelf);
		Transform camera = GameObject.Find ("RCC_Car Camera").transform;
		Assert.True (Vector3.Distance (camera.position, game.Buses [0].GetComponent<PlayerBus> ().cameraPos.transform.position) < 1);
		Assert.True (GameObject.Find ("RCC_Car Camera").GetComponent<RCC_Camera> ().enabled);
		Assert.False (game.Buses [0].GetComponent<Rigidbody> ().isKinematic);
		Assert.True (game.Buses [0].GetComponent<RCC_CarControllerV3> ().engineRunning);
		Assert.False (game.gasfuelObj.activeSelf);
		Assert.True (game.Parkings [game.parkingnum].activeSelf);
		Assert.Contains ("sound: timeAdded", s [^1]);
		Assert.InRange (game.LevelTime, 81.9f, 82.1f);
	}

	[Fact]
	public void On_an_odd_fuel_stop_level_the_passenger_boards_after_the_stop () {
		Play.Run (Play.Level (9) + "drive gasTrigger\nwait 8\ndrive parkingTrigger\nwait 2.5\n");
		Assert.True (passenger.activeSelf);
		Assert.True (passenger.GetComponent<Animator> ().bools ["up"]);
	}

	[Fact]
	public void Running_out_of_time_fails_the_level_once () {
		// With 2 s on the clock, wait 2.1 runs the timer out; the fail ad appears on that screen
		// only, not after the further wait 1.
		string[] s = Play.Run (Play.Level (1, 2) + "wait 2.1\nwait 1\n");
		Assert.Contains ("ad: level fail", s [^2]);
		Assert.Contains ("time \"00:00\"", s [^2]);
		Assert.Contains ("FailPanel: watchVideo", s [^2]);
		Assert.DoesNotContain ("ad: level fail", s [^1]);
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void The_water_fails_the_level_without_a_video_and_a_video_continues_with_50_seconds () {
		// FailPanel printed with no leaves, four spaces in as a child of Canvas, means its
		// watchVideo child is inactive; AddTimer then sets the timer to 50 s.
		string[] s = Play.Run (Play.Level (1) + "drive water\ngameManager AddTimer\nwait 0.5\n");
		Assert.Contains ("    FailPanel\n", s [^3]);
		Assert.DoesNotContain ("FailPanel", s [^2]);
		Assert.Contains ("time \"00:50\"", s [^2]);
		Assert.Contains ("time \"00:49\"", s [^1]);
	}

	[Fact]
	public void Pause_resume_restart_and_home () {
		string[] s = Play.Run (Play.Level (1) + "gameManager PauseLevel\nwait 1\ngameManager ResumeLevel\nwait 0.5\ngameManager RestartLevel\ngameManager HomePanel\n");
		// There are six commands, so s [^5] is wait 1: the timer still reads 01:30 while paused
		// and reads 01:29 after 0.5 s of resumed play. RestartLevel rebuilds scene 2 at 01:30, and
		// HomePanel loads scene 1.
		Assert.Contains ("time \"01:30\" PausePanel", s [^5]);
		Assert.DoesNotContain ("PausePanel", s [^4]);
		Assert.Contains ("time \"01:29\"", s [^3]);
		Assert.Contains ("scene 2\n  Canvas: time \"01:30\"", s [^2]);
		Assert.Contains ("scene 1", s [^1]);
	}

	[Fact]
	public void Control_settings_set_the_steering_flags_and_close () {
		foreach (var (method, wheel, tilt) in new[] { ("Steering", true, false), ("tilt", false, true), ("arrow", false, false) }) {
			string[] s = Play.Run (Play.Level (1) + "gameManager SettingControl\nshow settingControls\ngameManager " + method + "\n");
			// show prints the Animator's bools through Value, which writes each entry as [open,
			// True].
			Assert.Contains ("[open, True]", s [^2]);
			Assert.False (game.settingControls.GetComponent<Animator> ().bools ["open"]);
			Assert.Equal ((wheel, tilt), (RCC_Settings.Instance.useSteeringWheelForSteering, RCC_Settings.Instance.useAccelerometerForSteering));
		}
	}

	[Fact]
	public void Brake_lights_follow_the_brakes () {
		string[] s = Play.Run (Play.Level (1) + "gameManager brakes\nshow brakeLight\ngameManager brakesOff\n");
		Assert.Contains ("[brakes, True]", s [^2]);
		Assert.False (game.brakesLight [0].GetComponent<Animator> ().bools ["brakes"]);
	}

	[Fact]
	public void The_border_trigger_starts_every_border_animation () {
		Play.Run (Play.Level (1) + "drive borderTrigger\n");
		Assert.All (game.borders, b => Assert.True (b.GetComponent<Animator> ().enabled));
	}

	[Fact]
	public void Traffic_holds_near_the_bus_and_loops_its_waypoints () {
		string[] s = Play.Run (Play.Level (1) + "wait 1\nshow car\ndrive borderTrigger\nwait 1\n");
		// s [^3] is show car: after 1 s on level 1 the car is still at its start, within 20 units
		// of the bus at spawn1. Once the bus is driven to x 300, one second at speed 10 takes the
		// car from z 15 to z 25.
		Assert.Contains ("car active at (0.0, 0.0, 15.0)", s [^3]);
		Assert.InRange (GameObject.Find ("car").transform.position.z, 24.9f, 25.1f);
		// Level 2 puts the bus at spawn2, (50, 0, 0), about 52 units from the car, so the car
		// moves for the whole 16 s.
		Play.Run (Play.Level (2) + "wait 16\n");
		Vector3 car = GameObject.Find ("car").transform.position;
		Assert.InRange (car.x, -0.5f, 0.5f);
		Assert.InRange (car.z, 20f, 40f);
		Assert.True (Quaternion.Angle (Quaternion.identity, GameObject.Find ("wheel0").transform.rotation) > 1);
		Assert.InRange (GameObject.Find ("publicCar").transform.position.x, 130f, 145f);
	}

	[Fact]
	public void Key_R_reloads_the_scene () {
		string[] s = Play.Run (Play.Level (1) + "wait 0.5\nkey R\n");
		// s [^1] is key R: the scene is built again, with the timer back at 01:30.
		Assert.Contains ("time \"01:29\"", s [^2]);
		Assert.Contains ("scene 2\n  Canvas: time \"01:30\"", s [^1]);
	}
}
