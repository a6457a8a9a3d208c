/*
 * Loads the next scene by build index three seconds after starting.
 */
using UnityEngine;

public class nextScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke ("UpdateScene", 3f);
	}
	
	void UpdateScene () {

						Application.LoadLevel (Application.loadedLevel + 1);
	
				}
}
