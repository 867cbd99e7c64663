using UnityEngine;

public class RippleScript : MonoBehaviour {
	float timer;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Time.deltaTime is scaled, so a time scale of 0 stops the countdown. Otherwise the object
		// removes itself after just over 2 seconds.
		timer += Time.deltaTime;
		if (timer > 2) {
			Destroy (gameObject);
		}
	}
}
