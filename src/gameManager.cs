/*
 * Runs one level. Awake reads the choices held in mainmenu's static fields to pick the skybox and
 * place the chosen bus. It then shows either the gas station or a random parking with its
 * passenger. Update counts the level timer down and fails the level at zero. The remaining methods
 * handle pause, completion, failure, steering mode and a rewarded time extension, and other
 * scripts reach them through the static inst.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class gameManager : MonoBehaviour {

	public GameObject[] Buses;
	public GameObject[] brakesLight;
	public GameObject[] BusesPositions;
	public GameObject[] Parkings;
	public GameObject[] Pasenger;
	public GameObject[] borders;
	public GameObject gasfuelObj;
	public GameObject watchVidBtn;


	public GameObject PausePanel;
	public GameObject CompPanel;
	public GameObject FailPanel;
	public GameObject RateUsPanel;
	public GameObject settingControls;
	public GameObject gasStationObj;


	public Text crntTime;
	/// <summary>
	/// Index into Pasenger, drawn from 0 to 3 in Awake, so Pasenger needs at least four entries.
	/// </summary>
	[HideInInspector]
	public int randomNum;
	/// <summary>
	/// Index into Parkings, drawn from 0 to 9 in Awake, so Parkings needs at least ten entries.
	/// </summary>
	[HideInInspector]
	public int parkingnum;
	/// <summary>
	/// Remaining seconds. It starts at mainmenu.currentTime and can grow by 60 at a fuel stop.
	/// </summary>
	public float LevelTime ;
	public AudioClip timeAddedEffect;
	public Material[] skyboxes;
	#region Singleton

	public static gameManager inst;

	void Awake() {

		if (mainmenu.currentlevel % 2 == 0)
		{
			RenderSettings.skybox = skyboxes[0];
		}
		else
		{
			RenderSettings.skybox = skyboxes[1];
		}

		Time.timeScale = 1;
		// Set in Awake so PlayerBus and PassnegerScript, which read it from Start onward, find it
		// set.
		inst = this;
		parkingnum = Random.Range(0,10);
		
		randomNum = Random.Range(0, 4);
		LevelTime =mainmenu.currentTime;
		// Level 1 uses BusesPositions[0], so BusesPositions needs one entry per level.
		Buses [mainmenu.currentCar].transform.position = BusesPositions [mainmenu.currentlevel -1].transform.position;
		Buses [mainmenu.currentCar].transform.rotation = BusesPositions [mainmenu.currentlevel -1].transform.rotation;
		Buses [mainmenu.currentCar].SetActive (true);
		// Fuel-stop levels are 6, 9, 12 and so on. They start with no parking, which
		// PlayerBus.newStop shows after the stop.
		if (mainmenu.currentlevel >= 6  && mainmenu.currentlevel % 3 == 0) {
			gasStationObj.SetActive (true);

		} else {
			Parkings[parkingnum].SetActive (true);
			if (mainmenu.currentlevel % 2 == 1)               // odd levels
			{
				Pasenger [randomNum].SetActive (true);
				Pasenger [randomNum].transform.position = Parkings [parkingnum].transform.GetChild(0).transform.position;
				Pasenger[randomNum].transform.rotation = Parkings [parkingnum].transform.GetChild(0).transform.rotation;
			}

		}
		_ads_manager.Instance.hideBanner();
	}


	#endregion
	void Update () {
		int minutes = Mathf.FloorToInt(LevelTime / 60F);
		// For 125.7 seconds this gives minutes 2 and seconds 5, shown as 02:05.
		int seconds = Mathf.FloorToInt(LevelTime - minutes * 60);
		crntTime.text = string.Format("{0:00}:{1:00}", minutes, seconds);
		if ( LevelTime > 0 ) {
			// Clamped at zero so the display never shows negative time.
			LevelTime = Mathf.Max (LevelTime - Time.deltaTime, 0);
		}

		// Checking FailPanel makes FailLevel run only once; after that timeScale is 0.
		if(LevelTime <= 0 && ! FailPanel.activeSelf )
		{
			FailLevel ();
		}
		
	}

	public void brakes()
	{
		// Only the first brake light is driven.
		brakesLight [0].GetComponent<Animator> ().SetBool("brakes", true);

	
	}

	public void brakesOff()
	{
		brakesLight [0].GetComponent<Animator> ().SetBool("brakes", false);
		
		
	}

	public void RestartLevel()
	{
		
		SceneManager.LoadScene(2);
		Time.timeScale = 1 ;
		
	}
	public void ResumeLevel()
	{
		PausePanel.SetActive (false);
		_ads_manager.Instance.hideBanner();
		Time.timeScale = 1 ;
		
		
	}
	public void PauseLevel()
	{
		PausePanel.SetActive (true);
		_ads_manager.Instance._level_pause_ads ();
		_ads_manager.Instance._show_admob_Banner (GoogleMobileAds.Api.AdPosition.BottomLeft);
		
		Time.timeScale = 0 ;
	}
	public void CompleteLevel()
	{
		// Every third level shows the rate panel first; coins and progress are then granted by
		// HideRateUs.
		if (mainmenu.currentlevel % 3 == 0) {

			RateUsPanel.SetActive (true);
				
		
		}
		else {
			CompPanel.SetActive (true);
			PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt("coins") + 350);
			// The saved level only rises; replaying an earlier level leaves it unchanged.
			if (mainmenu.currentlevel >= PlayerPrefs.GetInt ("level")) {
				PlayerPrefs.SetInt ("level", mainmenu.currentlevel);
			}
			_ads_manager.Instance._level_complete_ads ();
		}
		_ads_manager.Instance._show_admob_Banner (GoogleMobileAds.Api.AdPosition.BottomLeft);
		Time.timeScale = 0;
	}

	public void rateNow ()
	{		//use for production
		Application.OpenURL ("https://play.google.com/store/apps/details?id="+ Application.identifier);
	}
	public void HideRateUs()
	{
		RateUsPanel.SetActive (false);
		CompPanel.SetActive (true);
		PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt("coins") + 350);
		if (mainmenu.currentlevel >= PlayerPrefs.GetInt ("level")) {
			PlayerPrefs.SetInt ("level", mainmenu.currentlevel);
		}
		_ads_manager.Instance._level_complete_ads ();
	}
	public void FailLevel()
	{
		
		FailPanel.SetActive (true);
		_ads_manager.Instance._show_admob_Banner (GoogleMobileAds.Api.AdPosition.BottomLeft);
		_ads_manager.Instance._level_fail_ads ();
		Time.timeScale = 0 ;
	}

	public void Next()
	{
		mainmenu.levleselect = true;
		SceneManager.LoadScene(1);

	}
	public void HomePanel()
	{
		SceneManager.LoadScene(1);

	}

	public void SettingControl()
	{
		settingControls.GetComponent<Animator>().SetBool("open" , true);
	}

	public void Steering()
	{
		RCC_Settings.Instance.useSteeringWheelForSteering = true;
		RCC_Settings.Instance.useAccelerometerForSteering = false;
		settingControls.GetComponent<Animator>().SetBool("open" , false);
	}

	public void tilt()
	{
		RCC_Settings.Instance.useSteeringWheelForSteering = false;
		RCC_Settings.Instance.useAccelerometerForSteering = true;
		settingControls.GetComponent<Animator>().SetBool("open" , false);
	}

	public void arrow()
	{
		RCC_Settings.Instance.useSteeringWheelForSteering = false;
		RCC_Settings.Instance.useAccelerometerForSteering = false;
		settingControls.GetComponent<Animator>().SetBool("open" , false);
	}

	public void TimeAddedVoice()
	{
		gameObject.GetComponent<AudioSource>().PlayOneShot(timeAddedEffect, 1f);
	}
	public void AddRewardTimer()
	{
		Time.timeScale = 1 ;
		// Gives 50 seconds after a timeout, unpauses and closes the fail panel.
		LevelTime = 50 ;
		FailPanel.SetActive (false);
		_ads_manager.Instance.hideBanner();
		

	}
	public void AddTimer()
	{
		 _ads_manager.Instance._Show_unity_rewarded_Ad ();
	}
}
