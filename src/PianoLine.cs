using UnityEngine;

public class PianoLine : MonoBehaviour {
	LineRenderer line;

	public GameObject otherHand;
	public GameObject otherLine;

	public int sorting;
	public bool splash;
	// Use this for initialization
	void Start () {
		line = gameObject.GetComponent<LineRenderer> ();
		if (!splash) {
			// Player ids 1 and 2 give layers 8 and 9, the layers Grid puts each player's shadows
			// on.
			gameObject.layer = 7 + gameObject.GetComponentInParent<PlayerScript> ().id; //player 1 layer is 8 and player 2 layer is 9.
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (!splash) {
			// The LineRenderer needs at least three positions here and two on the splash screen,
			// or SetPosition indexes past its positions.
			line.SetPosition (0, new Vector3 (transform.position.x, transform.position.y, -0.5f)); //where should it draw the line starting at?
			line.SetPosition (1, new Vector3 (otherHand.transform.position.x, otherHand.transform.position.y, 0)); //what the line connects to
			line.SetPosition (2, new Vector3 (otherLine.transform.position.x, otherLine.transform.position.y, -0.5f));
		} else {
			line.SetPosition (0, new Vector3 (transform.position.x, transform.position.y, 10)); //where should it draw the line starting at?
			line.SetPosition (1, new Vector3 (otherHand.transform.position.x, otherHand.transform.position.y, 10));
		}
	}
}
