using UnityEngine;

public class TimerText : MonoBehaviour {

	private GameManager GM;
	private int timerr;
	private TextMesh tmesh;

	// Use this for initialization
	void Start () {
		GM = GameObject.Find ("GameManager").GetComponent<GameManager>();
		tmesh = gameObject.GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void Update () {
		// Casting to int truncates, so 2.9 becomes 2. Values 0 to 4 count down as 5 to 1.
		timerr = (int)GM.turnTimer;
		switch (timerr) {
		case 0:
				timerr = 5;
				break;
		case 1:
				timerr = 4;
				break;
		case 2:
				timerr = 3;
				break;
		case 3:
				timerr = 2;
				break;
		case 4:
				timerr = 1;
				break;
		}
		// Values outside 0 to 4 are shown unchanged.
		tmesh.text = ""+timerr;
	}//end update
}//end class
