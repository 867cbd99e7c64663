using UnityEngine;

public class SunScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Moves at most 0.05 units per second toward a fixed point, keeping its own z, and stops
		// once it arrives.
		transform.position = Vector3.MoveTowards(transform.position, new Vector3(-2.7949f, .10428f, transform.position.z), .05f *Time.deltaTime);
	}
}
