/*
 * Drives the menu scene through Play, which feeds text commands to a fresh start and returns one
 * printed screen per command, with the start's own screen at index 0. Each test asserts on those
 * screens, and on PlayerPrefs, scene objects and the audio listener left behind. Play.Run clears
 * saved prefs before seeding the given keys, while Play.Again keeps the previous run's prefs, so
 * Again tests persistence.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests {

	[Fact]
	public void Splash_goes_to_the_menu_after_3_seconds () {
		// The two waits add up to 3 seconds. The screen after 2.9 seconds still shows scene 0, and
		// the screen after the extra 0.1 shows scene 1.
		string[] s = Play.Run ("wait 2.9\nwait 0.1\n");
		Assert.Contains ("scene 0", s [1]);
		Assert.Contains ("scene 1", s [2]);
	}

	[Fact]
	public void Menu_opens_on_the_saved_coins_sound_levels_and_cars () {
		// CarPanel issues three commands (wait 3, play, wait 2.5), so s[1] to s[3] are their
		// screens. A saved sound value of 1 means off, which is why the listener is paused.
		string[] s = Play.Run (Play.CarPanel, ("coins", 700), ("level", 2), ("Car2", 1), ("sound", 1));
		Assert.Contains ("mainPanel: TotalCoins \"700\" soundBtn (soundOff)", s [1]);
		Assert.True (AudioListener.pause);
		// With level 2 saved, levels 1 to 3 are interactable and level 4 is not.
		Assert.Equal (new[] { true, true, true, false }, Enumerable.Range (1, 4).Select (i => Play.Find ("level" + i).GetComponent<Button> ().interactable));
		Assert.Contains ("CarSelectionPanel: ScoreText \"700\" playButtonCar lock1 lock3\n", s [3]);
		// Saving level 9 and then finishing level 10 leaves all ten level buttons on when Next
		// reopens level selection.
		s = Play.Run (Play.Level (10) + "drive parkingTrigger\nwait 2.5\ngameManager Next\n", ("level", 9));
		Assert.Contains ("ad: banner Bottom\nscene 1\n  Canvas\n    LevelSelectionPanel\n      lvls: level1[on]", s [^1]);
		Assert.Contains ("level10[on]\n", s [^1]);
		Assert.False (mainmenu.levleselect);
	}

	[Fact]
	public void Next_opens_the_menu_on_level_selection_once () {
		string[] s = Play.Run (Play.Level (1) + "gameManager Next\n");
		Assert.Contains ("scene 1\n  Canvas\n    LevelSelectionPanel", s [^1]);
		s = Play.Again (Play.Menu);
		Assert.Contains ("mainPanel", s [1]);
	}

	[Fact]
	public void Play_and_back_move_through_the_panels () {
		// Command order gives the indices. s[3] is 2.4 seconds after play, with no panel yet. s[4]
		// follows another 0.1 seconds, s[5] is CarPanelPlay, s[7] and s[9] come after back plus
		// 2.5 seconds, s[10] is back on the main panel, and s[11] is quitNo.
		string[] s = Play.Run (Play.Menu + "mainmenu Buttons play\nwait 2.4\nwait 0.1\nmainmenu Buttons CarPanelPlay\nmainmenu Buttons back\nwait 2.5\n"
			+ "mainmenu Buttons back\nwait 2.5\nmainmenu Buttons back\nmainmenu Buttons quitNo\n");
		Assert.DoesNotContain ("Panel", s [3]);
		Assert.Contains ("CarSelectionPanel", s [4]);
		Assert.Contains ("LevelSelectionPanel", s [5]);
		Assert.Contains ("CarSelectionPanel", s [7]);
		Assert.False (GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Animator> ().bools ["busAnim"]);
		Assert.Contains ("mainPanel", s [9]);
		Assert.Contains ("ad: interstitial", s [10]);
		Assert.Contains ("Canvas: quitPanel\n", s [10]);
		Assert.Contains ("mainPanel", s [11]);
	}

	[Fact]
	public void QuitYes_ends_the_run () {
		string[] s = Play.Run (Play.Menu + "mainmenu Buttons back\nmainmenu Buttons quitYes\nmainmenu Buttons play\n");
		// Four commands would give five screens. Only four come back, so the play after quitYes
		// never runs.
		Assert.Equal (4, s.Length);
		Assert.EndsWith ("quit\n", s [3]);
	}

	[Fact]
	public void Cars_wrap_and_show_Play_or_Buy_with_their_lock () {
		// Going left from the first car wraps to car 3, which is locked. Going right returns to
		// car 0 and then moves to car 1.
		string[] s = Play.Run (Play.CarPanel + "mainmenu leftRight left\nmainmenu leftRight right\nmainmenu leftRight right\n");
		Assert.Contains ("CarSelectionPanel: ScoreText \"0\" BuyButton lock3\n", s [4]);
		Assert.Contains ("CarSelectionPanel: ScoreText \"0\" playButtonCar\n", s [5]);
		Assert.Contains ("CarSelectionPanel: ScoreText \"0\" BuyButton lock1\n", s [6]);
		Assert.Equal (new[] { false, true, false, false }, Enumerable.Range (0, 4).Select (i => Play.Find ("car" + i).activeSelf));
	}

	[Fact]
	public void Buy_takes_the_price_or_opens_the_not_enough_coins_panel () {
		// From 600 coins, buying car 1 leaves 100, so it costs 500. Car 2 then costs more than
		// 100, which opens the not-enough-coins panel. Ok closes that panel, inapp reopens it, and
		// back returns to car selection.
		string[] s = Play.Run (Play.CarPanel + "mainmenu leftRight right\nmainmenu Buttons Buy\nmainmenu leftRight right\nmainmenu Buttons Buy\n"
			+ "mainmenu Buttons Ok\nmainmenu Buttons inapp\nmainmenu Buttons back\n", ("coins", 600));
		Assert.Contains ("CarSelectionPanel: ScoreText \"100\" playButtonCar\n", s [5]);
		Assert.Equal (1, PlayerPrefs.GetInt ("Car1"));
		Assert.Contains ("Canvas: notEnoughCoinsPanel\n", s [7]);
		Assert.Equal (100, PlayerPrefs.GetInt ("coins"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Car2"));
		Assert.DoesNotContain ("Panel", s [8]);
		Assert.Contains ("notEnoughCoinsPanel", s [9]);
		Assert.Contains ("CarSelectionPanel", s [10]);
	}

	[Fact]
	public void The_chosen_car_level_and_time_start_gameplay () {
		// Screens s[4] and s[5] select car 2, which is owned. s[6] is Carselection and s[7]/s[8]
		// the waits. s[9] sets 60 seconds, s[10] picks level 4 and shows loading, and s[11]/s[12]
		// are the last two waits.
		string[] s = Play.Run (Play.CarPanel + "mainmenu leftRight right\nmainmenu leftRight right\nmainmenu Carselection\nwait 2.4\nwait 0.1\n"
			+ "mainmenu levelTime 60\nmainmenu levelselection 4\nwait 2.9\nwait 0.1\n", ("Car2", 1));
		Assert.DoesNotContain ("LevelSelectionPanel", s [7]);
		Assert.Contains ("LevelSelectionPanel", s [8]);
		Assert.Contains ("LoadingScreenPanel", s [10]);
		Assert.Contains ("scene 1", s [11]);
		// A 60-second limit shows as 01:00.
		Assert.Contains ("Canvas: time \"01:00\"", s [12]);
		GameObject bus = GameObject.FindGameObjectWithTag ("bus");
		Assert.Equal ("bus2", bus.name);
		Assert.Equal (Play.Find ("spawn4").transform.position, bus.transform.position);
	}

	[Fact]
	public void Sound_toggles_and_is_kept () {
		string[] s = Play.Run (Play.Menu + "mainmenu Buttons sound\n");
		Assert.Contains ("soundBtn (soundOff)", s [2]);
		// Again keeps the prefs, so this start opens with sound off and the toggle turns it back
		// on, storing 0.
		s = Play.Again (Play.Menu + "mainmenu Buttons sound\n");
		Assert.Contains ("soundBtn (soundOff)", s [1]);
		Assert.Contains ("soundBtn (soundOn)", s [2]);
		Assert.False (AudioListener.pause);
		Assert.Equal (0, PlayerPrefs.GetInt ("sound"));
	}

	[Fact]
	public void Rate_more_and_share_reach_the_store_address () {
		string[] s = Play.Run (Play.Menu + "mainmenu Buttons rateUs\nmainmenu Buttons more\nmainmenu share_thisGame\n");
		// Rating and sharing both point at the store page built from the app identifier.
		string url = "https://play.google.com/store/apps/details?id=" + Application.identifier;
		Assert.Contains ("open: " + url + "\n", s [2]);
		Assert.Contains ("MoreButton Pressed", s [3]);
		Assert.Contains ("startActivity: setAction android.intent.action.SEND, setType text/plain, android.intent.extra.TEXT " + url + "\n", s [4]);
	}

	[Fact]
	public void A_rewarded_video_adds_150_coins () {
		string[] s = Play.Run (Play.Menu + "mainmenu watchvideo\n", ("coins", 20));
		// 20 saved coins plus the 150 reward gives 170, both on screen and in prefs.
		Assert.Contains ("TotalCoins \"170\"", s [2]);
		Assert.Equal (170, PlayerPrefs.GetInt ("coins"));
	}

	[Fact]
	public void In_app_deals_are_not_bought_and_grant_nothing () {
		// Deals 0, 1 and 2 come from RemoveAds, UnlockLevels and UnlockBuses in that order.
		string[] s = Play.Run (Play.Menu + "mainmenu RemoveAds\nmainmenu UnlockLevels\nmainmenu UnlockBuses\n", ("coins", 20));
		Assert.Contains ("billing: deal 0 not bought", s [2]);
		Assert.Contains ("billing: deal 1 not bought", s [3]);
		Assert.Contains ("billing: deal 2 not bought", s [4]);
		Assert.Equal (new[] { 20, 0, 0, 0, 0 }, new[] { "coins", "level", "Car1", "Car2", "Car3" }.Select (k => PlayerPrefs.GetInt (k)));
	}
}
