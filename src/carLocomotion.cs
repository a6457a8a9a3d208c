/*
 * Drives a car around a loop of waypoints while spinning its wheels, and halts it while the
 * bus-tagged object is within 20 units. On coming within 0.5 units of a point it targets the next,
 * wrapping to the first after the last.
 */
using UnityEngine;

public class carLocomotion : MonoBehaviour {
	
	public GameObject[] points;
	 int totalpoints;
	 int current;
	public GameObject[] wheelies;
	public float speed;
	
	
	void Start () {
		
		totalpoints =points.Length;
		current= 0;
		
	}
	
	
	void Update () 
	{
		if (Vector3.Distance (transform.position, GameObject.FindGameObjectWithTag("bus").transform.position) < 20) {
			foreach (GameObject wheel in wheelies) 
				{
					wheel.transform.Rotate (0, 0, 0);
		
				}
		} else {
			foreach (GameObject wheel in wheelies)
			{
				wheel.transform.Rotate (5, 0, 0);
		
			}
			if(Vector3.Distance(transform.position, points[current].transform.position)<0.5f)
			{
				current++;
			}
		
			if(current == totalpoints)
			{
				current=0;
			}
			transform.LookAt (points [current].transform);
		
			transform.position = Vector3.MoveTowards (transform.gameObject.transform.position, points [current].transform.position, speed * Time.deltaTime);
		}
		
	}
}
