using UnityEngine;

public class moveUpScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Moves at 0.05 units per second toward local y 11.36, keeping x and z, and never
		// overshoots it.
		transform.localPosition = Vector3.MoveTowards (transform.localPosition, new Vector3(transform.localPosition.x,11.36f,transform.localPosition.z), Time.deltaTime*0.05f);
	}
}
