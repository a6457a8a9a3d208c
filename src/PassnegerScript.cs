/*
 * Walks a passenger toward a target picked in Start: the seat-tagged object on odd levels, the
 * first child of the chosen parking on even ones. Each frame it faces the target and steps toward
 * it. Within 0.5 units it sets the animator's "up" flag on odd levels or clears "walking" on even
 * ones.
 */
using UnityEngine;

public class PassnegerScript : MonoBehaviour
{

		public float passengerSpeed;
		private Transform passengerTransform;
		private Transform targetTransform;
		private float distance;



		void Start ()
		{
				passengerTransform = this.transform;

				targetTransform = GameObject.FindGameObjectWithTag ("Player").transform;
		if (mainmenu.currentlevel % 2 == 1) {
			targetTransform = GameObject.FindGameObjectWithTag ("seat").transform;
		} else {
			// parkingnum is chosen in gameManager.Awake, so it is already set when this Start
			// runs.
			targetTransform = gameManager.inst.Parkings [gameManager.inst.parkingnum].transform.GetChild (0).transform;
		}

		}

		void Update ()
		{

		passengerTransform.transform.LookAt (targetTransform);

				// Speed is in units per second, and MoveTowards never overshoots, so the passenger
				// stops exactly on the target.
				passengerTransform.position = Vector3.MoveTowards (passengerTransform.position, targetTransform.position, passengerSpeed * Time.deltaTime);
				distance = Vector3.Distance (passengerTransform.position, targetTransform.position);
		if ((distance < 0.5f) && (mainmenu.currentlevel % 2 == 1)) {

						GetComponent<Animator> ().SetBool ("up", true);


				}
		if (distance < 0.5 && mainmenu.currentlevel % 2 == 0) {
			GetComponent<Animator> ().SetBool ("walking", false);
		}
				}
    

}
