using UnityEngine;

public class Rotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns 5 degrees per second about Z, whatever the frame rate.
		transform.Rotate(0,0,5*Time.deltaTime);
	}
}
