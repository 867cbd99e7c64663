/*
 * Collects the objects tagged "Player"+id, takes the one at currentChar as the active character,
 * enables its PlayerScript and hands it to that player's camera as PObj.
 */
using UnityEngine;

public class Characters : MonoBehaviour {

	public PlayerScript p;
	public Controller controller;
	public GameObject currentP;
	public int id;
	public GameObject[] chars;
	public GameObject cam;

	public Transform FOV;

	// Use this for initialization
	static int currentChar = 0;
	void Start () {
		chars = GameObject.FindGameObjectsWithTag ("Player"+id);
		p = chars [currentChar].GetComponent<PlayerScript> ();
		controller = chars [currentChar].GetComponent<Controller> ();

		currentP = chars [currentChar];
		cam = GameObject.Find ("Player" + id + "Cam");
		cam.GetComponent<CameraScript> ().PObj = currentP;

		p.enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		currentP = chars [currentChar];
	}
}
