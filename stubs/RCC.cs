// Stand-in for the car-controller package: the camera behaviour, the engine switch and the shared control settings.
using UnityEngine;

public class RCC_Camera : MonoBehaviour { }

public class RCC_CarControllerV3 : MonoBehaviour {
	public bool engineRunning = true;

	public void KillOrStartEngine () {
		engineRunning = !engineRunning;
		print ("engine " + (engineRunning ? "started" : "killed"));
	}
}

public class RCC_Settings {
	public static readonly RCC_Settings Instance = new RCC_Settings ();
	public bool useSteeringWheelForSteering;
	public bool useAccelerometerForSteering;
}
