// Stand-in for the ad and billing services: ads print what they would show, the rewarded video ends at once
// and hands its reward to the scene that asked, and the store answers every deal unpaid.
using System;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

public class _ads_manager {
	public static readonly _ads_manager Instance = new _ads_manager ();

	public void hideBanner () { Console.WriteLine ("ad: banner hidden"); }
	public void _show_admob_Banner (AdPosition position) { Console.WriteLine ("ad: banner " + position); }
	public void _show_admob_interstitial_Ad () { Console.WriteLine ("ad: interstitial"); }
	public void _level_pause_ads () { Console.WriteLine ("ad: level pause"); }
	public void _level_complete_ads () { Console.WriteLine ("ad: level complete"); }
	public void _level_fail_ads () { Console.WriteLine ("ad: level fail"); }

	public void _Show_unity_rewarded_Ad () {
		Console.WriteLine ("ad: rewarded video watched");
		if (SceneManager.GetActiveScene ().buildIndex == 2) {
			gameManager.inst.AddRewardTimer ();
		} else {
			mainmenu.instance.GettheReward ();
		}
	}

	public void inAppDeals (int deal) {
		Console.WriteLine ("billing: deal " + deal + " not bought");
	}
}
