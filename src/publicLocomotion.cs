/*
 * Moves an object around a loop of waypoints at speed units per second, facing the next point.
 * Within 0.5 units of a point it advances, wrapping to the first after the last.
 */
using UnityEngine;

public class publicLocomotion : MonoBehaviour {
	
	public GameObject[] points ;
	private int totalpoints ;
	private int current ;
	public float speed ;
	
	// Use this for initialization
	void Start () {
		
		totalpoints = points.Length;
		current =0 ;
		
	}
	
	
	void Update() {
		
		if (Vector3.Distance (transform.position, points [current].transform.position) < 0.5f) {
			current++;
		}
		
		if (current == totalpoints) {

                       current = 0;
			
		}
		transform.LookAt (points [current].transform);

		transform.position = Vector3.MoveTowards (transform.gameObject.transform.position, points [current].transform.position, speed * Time.deltaTime);
		
	}
	
}
