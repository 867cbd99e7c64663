/*
 * When this trigger enters a River-tagged collider, it spawns a ripple at this object's position
 * with the script's rotation, then sets the layer on every ripple transform.
 */
using UnityEngine;

public class dogRipple : MonoBehaviour {
	
	public GameObject ripple;
	private float rippleTimer;

	public DogScript script;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D col) {
		if (col.tag == "River") {
				GameObject r = (GameObject)Instantiate(ripple,gameObject.transform.position,script.transform.localRotation);
				for (int i = 0; i < r.GetComponentsInChildren<Transform>().Length; i++){
					// Layer is id plus 7; for example, id 1 gives layer 8. The root transform is
					// included.
					r.GetComponentsInChildren<Transform>()[i].gameObject.layer = script.id+7;
				}
		}
	}
}
