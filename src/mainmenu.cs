/*
 * Runs the menu scene: main, car selection, level selection, quit and not-enough-coins panels,
 * with camera animations and delayed Invokes between them. Choices are kept in static fields
 * (currentlevel, currentCar, currentTime, levleselect), which outlive the scene load and are read
 * by gameManager in the level scene. Coins, owned cars, the highest finished level and the sound
 * setting live in PlayerPrefs. Start restores the UI from those values, and Buttons dispatches
 * most button presses by name. levelselection starts the delayed load of the level scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using GoogleMobileAds.Api ;


public class mainmenu : MonoBehaviour {

	/// <summary>
	/// Level length in seconds, set by levelTime and copied into gameManager.LevelTime.
	/// </summary>
	public static float currentTime ;
	/// <summary>
	/// Starts at 1 because gameManager uses currentlevel - 1 as an index into bus start positions.
	/// </summary>
	public static int currentlevel = 1;
	/// <summary>
	/// Index into gameManager.Buses, taken from index when a car is confirmed.
	/// </summary>
	public static int currentCar ;
	public GameObject playButton , playButtonCar , BuyButton;
	public Text ScoreText ;
	public GameObject mainPanel , CarSelectionPanel , LevelSelectionPanel , quitPanel , notEnoughCoinsPanel , LoadingScreenPanel;
	public GameObject soundBtn;
	public Text TotalCoins;
	

	public List<int> CarPrices;
	/// <summary>
	/// Car shown in the selector, from 0 to 3. leftRight wraps it, and Buy prices it from
	/// CarPrices.
	/// </summary>
	public int index;
	
	public static bool isSound;
	public AudioSource audio;
	public AudioClip Buttonaudiclip;
	public Sprite[] soundONOff;

	public GameObject lvls;
	public GameObject[] lockButton;
	public GameObject cars;

	/// <summary>
	/// Set by gameManager.Next so that returning from a level opens level selection directly; Start
	/// clears it once it has been used.
	/// </summary>
	public static bool levleselect;

	public static mainmenu instance;

	void Start () {

		Time.timeScale = 1 ;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		instance = this;


		if (levleselect)
		{
			mainPanel.SetActive (false);
			CarSelectionPanel.SetActive (false);
			LevelSelectionPanel.SetActive (true);
		}
		else
		{
			mainPanel.SetActive (true);
		}


		index = 0 ;
		// Keys Car1 to Car3 map to lockButton 0 to 2; car 0 has no lock button.
		if (PlayerPrefs.GetInt ("Car1") == 1) {
			lockButton [0].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Car2") == 1) {
			lockButton [1].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Car3") == 1) {
			lockButton [2].SetActive (false);
		}

		ScoreText.text = PlayerPrefs.GetInt ("coins").ToString ();
		TotalCoins.text = PlayerPrefs.GetInt ("coins",0).ToString ();
		// A stored 0 means sound on, so with no saved value the sound starts on.
		isSound = (PlayerPrefs.GetInt ("sound",0) == 0) ? true : false;
		if (isSound)
		{
			soundBtn.GetComponent<Image>().sprite = soundONOff[0];
		}
		else
		{
			soundBtn.GetComponent<Image>().sprite = soundONOff[1];
			print("sound off");
		}
		AudioListener.pause = !isSound;

		// Car 0 is always owned.
		PlayerPrefs.SetInt ("Car0", 1);
		// The loop is inclusive, so one more button than the saved level is enabled. With nothing
		// saved, only the first is. After the last level there is no next button to enable.
		for (int i = 0; i <= PlayerPrefs.GetInt ("level") && i < lvls.transform.childCount; i++)
		{
			lvls.transform.GetChild (i).GetComponent<Button> ().interactable = true;
		}
		levleselect = false;
		_ads_manager.Instance.hideBanner();

		_ads_manager.Instance._show_admob_Banner (GoogleMobileAds.Api.AdPosition.Bottom);
	}
	void OnPlay()
	{
		CarSelectionPanel.SetActive (true);
		_ads_manager.Instance._show_admob_Banner (GoogleMobileAds.Api.AdPosition.TopLeft);
	}
	void OnCarSBack()
	{
		mainPanel.SetActive (true);
		_ads_manager.Instance._show_admob_Banner (GoogleMobileAds.Api.AdPosition.Bottom);
	}
	void  OnLevelSBack()
	{
		CarSelectionPanel.SetActive (true);
		_ads_manager.Instance._show_admob_Banner (GoogleMobileAds.Api.AdPosition.TopLeft);
	}
	
	/// <summary>
	/// Handles each menu button by its name string; a name with no branch does nothing.
	/// </summary>
	public void Buttons(string btn_name )
	{
		if (btn_name == "play") {
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent <Animator>().SetBool ("busAnim", true);
			gameObject.GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip, 1f);
			// OnPlay shows car selection after 2.5 s, letting the camera animation play first.
			Invoke ("OnPlay", 2.5f);
			mainPanel.SetActive (false);
		} else if (btn_name == "back") {
			gameObject.GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip, 1f);
			// Back closes the first active panel in this order: main (which opens quit), car
			// selection, level selection, not-enough-coins.
			if (mainPanel.activeSelf) {
				mainPanel.SetActive (false);
				quitPanel.SetActive (true);
				_ads_manager.Instance._show_admob_interstitial_Ad ();
			} 
			else if (CarSelectionPanel.activeSelf) {
				CarSelectionPanel.SetActive (false);
				GameObject.FindGameObjectWithTag ("MainCamera").GetComponent <Animator>().SetBool ("busAnim", false);
				Invoke ("OnCarSBack", 2.5f);
				quitPanel.SetActive (false);
			} 
			else if (LevelSelectionPanel.activeSelf) {
				LevelSelectionPanel.SetActive (false);
				quitPanel.SetActive (false);
				GameObject.FindGameObjectWithTag ("MainCamera").GetComponent <Animator>().SetBool ("busAnim", true);
				Invoke ("OnLevelSBack", 2.5f);
			
			} 
			else if (notEnoughCoinsPanel.activeSelf) {
				notEnoughCoinsPanel.SetActive (false);
				CarSelectionPanel.SetActive (true);
				_ads_manager.Instance._show_admob_Banner (GoogleMobileAds.Api.AdPosition.TopLeft);
			}
		} else if (btn_name == "quitYes") {
			gameObject.GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip, 1f);
			Application.Quit ();
		} else if (btn_name == "quitNo") {
			gameObject.GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip, 1f);

			quitPanel.SetActive (false);
			mainPanel.SetActive (true);
		} else if (btn_name == "Ok") {
			audio.PlayOneShot (Buttonaudiclip, 1f);
			notEnoughCoinsPanel.SetActive (false);
			print ("not enough coins closed");
		} else if (btn_name == "Buy") {
			audio.PlayOneShot (Buttonaudiclip, 1f);
			print ("Buy Button should be active");
			// The price comes from CarPrices[index], so the list needs one entry per car. When
			// coins run short, the not-enough-coins panel replaces car selection.
			if (PlayerPrefs.GetInt ("coins") >= CarPrices [index]) {
				PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") - CarPrices [index]);
				// Marks car index as owned; leftRight and Start read this key.
				PlayerPrefs.SetInt ("Car" + index, 1);
				
				ScoreText.text = PlayerPrefs.GetInt ("coins").ToString ();
				if (PlayerPrefs.GetInt ("Car1") == 1) {
					lockButton [0].SetActive (false);
				}
				if (PlayerPrefs.GetInt ("Car2") == 1) {
					lockButton [1].SetActive (false);
				}
				if (PlayerPrefs.GetInt ("Car3") == 1) {
					lockButton [2].SetActive (false);
				}
				playButtonCar.SetActive (true);
				BuyButton.SetActive (false);
			} else {
				notEnoughCoinsPanel.SetActive (true);
				CarSelectionPanel.SetActive (false);
				_ads_manager.Instance._show_admob_Banner (GoogleMobileAds.Api.AdPosition.Bottom);
				print ("not enough coins pannel");
			}
		} else if (btn_name == "rateUs") {
			gameObject.GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip, 1f);
			print ("RateButton Pressed");
			//use for production
			Application.OpenURL ("https://play.google.com/store/apps/details?id="+ Application.identifier);
		} else if (btn_name == "more") {
			gameObject.GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip, 1f);
			print ("MoreButton Pressed");
		} else if (btn_name == "inapp") {
			notEnoughCoinsPanel.SetActive (true);
			CarSelectionPanel.SetActive (false);
			_ads_manager.Instance._show_admob_Banner (GoogleMobileAds.Api.AdPosition.Bottom);
		} else if (btn_name == "sound") {
			gameObject.GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip, 1f);
			// Flips the setting, saves it with the inverted 0/1 encoding read in Start, and pauses
			// all audio when sound is off.
			isSound = !isSound;
			if (isSound)
			{
				PlayerPrefs.SetInt ("sound", 0);
				soundBtn.GetComponent<Image>().sprite = soundONOff[0];
			} else
			{
				PlayerPrefs.SetInt ("sound", 1);
				soundBtn.GetComponent<Image>().sprite = soundONOff[1];
				print("sound off");
			}
			AudioListener.pause = !isSound;
		} else if (btn_name == "CarPanelPlay") {
			CarSelectionPanel.SetActive (false);
			LevelSelectionPanel.SetActive (true);
		}
		
	}

	/// <summary>
	/// Stores the level length in seconds for gameManager.Awake to read.
	/// </summary>
	public void levelTime ( float time) {
		currentTime = time ;
	} 
	
	public void levelselection(int level)
	{
		// Set before the load so the next scene's gameManager.Awake sees the chosen level.
		currentlevel =level;
		LoadingScreenPanel.SetActive (true);
		gameObject.GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip, 1f);
		StartCoroutine("loadLevel");
		_ads_manager.Instance._show_admob_Banner (GoogleMobileAds.Api.AdPosition.TopLeft);
		_ads_manager.Instance._show_admob_interstitial_Ad ();
		print (currentlevel);
		
	}
	

	public IEnumerator loadLevel()
	{
		// WaitForSeconds uses scaled time, which Start set to 1. The level scene is the build
		// index after the menu.
		yield return new WaitForSeconds (3.0f);
		Application.LoadLevel (Application.loadedLevel + 1);
		Time.timeScale = 1;
	}


	public void share_thisGame()
	{
		string url= "https://play.google.com/store/apps/details?id="+ Application.identifier;
		
		// Builds an Android ACTION_SEND intent of plain text carrying the store link, then starts
		// it from Unity's current activity.
		AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
	
		intentObject.Call<AndroidJavaObject> ("setAction",intentClass.GetStatic<string> ("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject> ("setType","text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra",intentClass.GetStatic<string>("EXTRA_TEXT"),url);
		
		AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
		currentActivity.Call ("startActivity", intentObject);
	}

	public void Carselection(){

		GameObject.FindGameObjectWithTag ("MainCamera").GetComponent <Animator>().SetBool ("busAnim", false);
		audio.PlayOneShot (Buttonaudiclip, 1f);
		// Copies the shown car into the static field the level scene reads.
		currentCar = index;
		// The 2.5 s delay lets the camera animation finish before levelSelection shows the level
		// panel.
		Invoke("levelSelection",2.5f);
		CarSelectionPanel.SetActive (false);
		print (currentCar);
	}

	void levelSelection()
	{
		LevelSelectionPanel.SetActive (true);
		_ads_manager.Instance._show_admob_Banner (GoogleMobileAds.Api.AdPosition.BottomRight);
	}

	public void leftRight (string direction)
	{
		if (direction == "right") {
			audio.PlayOneShot (Buttonaudiclip, 1f);
			
			index++;
		} else if (direction == "left") {
			audio.PlayOneShot (Buttonaudiclip, 1f);
		
			index--;
		}
		// Wraps 0 to 3: right from 3 gives 4 and becomes 0; left from 0 gives -1 and becomes 3.
		if (index > 3) {
			index= 0 ;}
		else if( index< 0 ) { index = 3; }

		// Only the chosen child of cars stays visible, so cars needs at least four children.
		foreach (Transform car in cars.transform)
		{
			car.gameObject.SetActive (false);

		}
		cars.transform.GetChild (index).gameObject.SetActive (true);

		if (PlayerPrefs.GetInt ("Car" + index) == 1) {
			playButtonCar.SetActive (true);
			BuyButton.SetActive (false);
			// All locks are hidden first; the current car's lock is shown again only if that car
			// is not owned.
			foreach (GameObject lB in lockButton) {
				lB.SetActive (false);
			}
			print ("playtrue" + index);
		} else {
			BuyButton.SetActive (true);
			playButtonCar.SetActive (false);
			foreach (GameObject lB in lockButton) {
				lB.SetActive (false);
			}
			// Car 1 uses lockButton 0. Index 0 never reaches this branch, because Start always
			// saves Car0 as owned.
			lockButton [index-1].SetActive (true);
			print ("buytrue" + index);
		}
	}
	public void RemoveAds()
	{
		// Each of these handlers passes its own deal number to the ad manager.
		_ads_manager.Instance.inAppDeals (0);
	}
	public void UnlockLevels()
	{
		_ads_manager.Instance.inAppDeals (1);
	}
	public void UnlockBuses()
	{
		_ads_manager.Instance.inAppDeals (2);
	}
	public void watchvideo()
	{
		_ads_manager.Instance._Show_unity_rewarded_Ad ();
	}
	public void GettheReward()
	{
		// Adds 150 coins and refreshes the total-coins text.
		PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") + 150);
		TotalCoins.text = PlayerPrefs.GetInt ("coins").ToString ();
	}

}
