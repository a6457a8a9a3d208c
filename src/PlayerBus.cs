/*
 * Reacts to the bus's trigger contacts. Reaching the parking stops the bus and swings the camera
 * to a fixed view. The passenger then walks, and the level completes 2 s later. A fuel stop
 * freezes the bus for 8 s, then adds a minute and shows the parking. A border enables the Animator
 * on each border, and water fails the level. The lerping flag, set by both stops, drives the
 * camera move each frame.
 */
using UnityEngine;

public class PlayerBus : MonoBehaviour {
	public GameObject cameraPos;
	/// <summary>
	/// True while the camera is eased toward cameraPos instead of following the bus.
	/// </summary>
	bool lerping;
	// Use this for initialization


	void Start () {
		lerping =false;
		}
	
	// Update is called once per frame
	void Update () {
	

			if(lerping) {
		
				lerpingCam();
		
				}



	}

	void OnTriggerEnter(Collider col)
	{
						if (col.tag == "parking") {
				print("parking agai");
                  
                // Hiding the parking's parent means this trigger can't fire again during the 0.5 s
                // delay.
                col.transform.parent.gameObject.SetActive(false);
				
				Invoke ("stopBus", 0.5f);
						}
		if (col.tag == "border") {
			foreach (GameObject b in gameManager.inst.borders) {
				b.GetComponent<Animator>().enabled=true;
		
			}

		}


		if (col.tag == "gasStation") {
			col.transform.parent.gameObject.SetActive(false);
			GameObject.Find("RCC_Car Camera").GetComponent<RCC_Camera>().enabled=false;
			// Kinematic freezes the bus in place for the 8 s stop; newStop undoes each of these
			// steps.
			gameManager.inst.Buses[mainmenu.currentCar].GetComponent<Rigidbody>().isKinematic = true;
			gameManager.inst.Buses[mainmenu.currentCar].GetComponent<RCC_CarControllerV3>().KillOrStartEngine();
			lerping=true;
			Invoke("newStop",8f);
			gameManager.inst.gasfuelObj.SetActive(true);

			}
		if (col.gameObject.tag == "aqua") {
			// Hiding the watch-video button after FailLevel keeps the time reward from being
			// offered for this failure.
			gameManager.inst.FailLevel();
			gameManager.inst.watchVidBtn.SetActive(false);
		}
	}

	void newStop()
	{
		GameObject.Find("RCC_Car Camera").GetComponent<RCC_Camera>().enabled=true;
		gameManager.inst.gasfuelObj.SetActive(false);
		gameManager.inst.Buses[mainmenu.currentCar].GetComponent<Rigidbody>().isKinematic = false;
		gameManager.inst.Buses[mainmenu.currentCar].GetComponent<RCC_CarControllerV3>().KillOrStartEngine();
		gameManager.inst.Parkings[gameManager.inst.parkingnum].SetActive(true);
		lerping =false;
		// Adds 60 seconds to gameManager's running countdown.
		gameManager.inst.LevelTime += 60;
		gameManager.inst.TimeAddedVoice();
		
		gameManager.inst.Parkings [gameManager.inst.parkingnum].SetActive (true);
	}

	void lerpingCam()
	{
		// Rotation turns at most 5 degrees per frame, not scaled by frame time. Position closes a
		// deltaTime fraction of the gap each frame, about a sixtieth at 60 fps, so the move slows
		// as it nears cameraPos.
		GameObject.Find("RCC_Car Camera").gameObject.transform.rotation = Quaternion.RotateTowards(GameObject.Find("RCC_Car Camera").transform.rotation,cameraPos.transform.rotation,5f);
		GameObject.Find("RCC_Car Camera").gameObject.transform.position = Vector3.Lerp(GameObject.Find("RCC_Car Camera").transform.position,cameraPos.transform.position,1f * Time.deltaTime);
	}


	void stopBus ()
	{
				GameObject.Find("RCC_Car Camera").GetComponent<RCC_Camera>().enabled=false;
		gameManager.inst.Buses[mainmenu.currentCar].GetComponent<RCC_CarControllerV3>().KillOrStartEngine();
				  lerping = true;



		// On even levels the passenger steps out from the bus. On odd levels they are placed back
		// at the spot chosen in gameManager.Awake (shown here too, as fuel-stop levels left them hidden).
		gameManager.inst.Pasenger [gameManager.inst.randomNum].SetActive (true);
		if (mainmenu.currentlevel % 2 == 0) {
			gameManager.inst.Pasenger [gameManager.inst.randomNum].transform.position = gameManager.inst.Buses [mainmenu.currentCar].transform.position;
		}
		else
		{
			gameManager.inst.Pasenger [gameManager.inst.randomNum].transform.position = gameManager.inst.Parkings [gameManager.inst.parkingnum].transform.GetChild (0).transform.position;
		}
		gameManager.inst.Pasenger [gameManager.inst.randomNum].GetComponent<PassnegerScript> ().enabled = true;



			
		gameManager.inst.Pasenger [gameManager.inst.randomNum].GetComponent <Animator> ().SetBool ("walking", true);

		// No gravity and a trigger collider let the passenger walk through the bus without being
		// pushed.
		gameManager.inst.Pasenger[gameManager.inst.randomNum].GetComponent<Rigidbody>().useGravity =false;
		gameManager.inst.Pasenger[gameManager.inst.randomNum].GetComponent<CapsuleCollider>().isTrigger = true;
		GetComponent<Rigidbody>().isKinematic=true;
		Invoke ("Levelcomplete", 2f);



	}
	void Levelcomplete()
	{
		gameManager.inst.CompleteLevel ();
	}
}
