// For randomizing the maps, and setting up initial player start pos
using UnityEngine;

/*
 * This manager takes care of 2 things, concerned with the gameplay map. One is randomizing between the choices in the makemap() function.
 * The other is setting up the initial play areas based on how many players are playing.
 */
public class MManager : MonoBehaviour {
	public GameManager GM;

	public int mapStart;
	public int mapOrientation1;
	public int mapOrientation2;
	public Vector3[] startPos;
	public bool randomOri;
	public Quaternion[] Rotations;

	// Use this for initialization
	void Start () {
	
	}

	void Update(){
		// Chooses start spots and facings once, then hands over to Grid in Setup2.
		if (GameManager.ins.state == GameManager.GameState.Setup1) { //this order of states comes into play in gameManager later.
			startPos = new Vector3[2]; //creates 2 3d vectors and puts them in an array.

				// Highest cell indexes; a width of 10 gives 9.
				int maxX = GameManager.ins.mapWidth - 1;
				int maxY = GameManager.ins.mapHeight - 1;

			if (GameManager.ins.map == GameManager.Map.Handmade || GameManager.ins.map == GameManager.Map.Procedural) {
				// The first round always uses the same layout and facings. Later rounds draw
				// mapStart from 2 to 6.
				if (GameManager.ins.currentRound == 0) {
					mapStart = 2;
				} else {
					mapStart = Random.Range (2, 7); //selects a number which corresponds to a unique step in the switch statement below
				}
				switch (mapStart) {
					case 1:
						// z 15 is the depth Grid compares against to keep rocks and water off
						// start cells.
						startPos [0] = new Vector3 (maxX/2, maxY, 15); //top mid
						startPos [1] = new Vector3 (maxX/2, 0, 15); //bottom mid
						break;
					case 2: //top right
						startPos [0] = new Vector3 (maxX, maxY, 15);
						startPos [1] = new Vector3 (0, 0, 15);
						break;
					case 3: //bottom left
						startPos [0] = new Vector3 (0, 0, 15);
						startPos [1] = new Vector3 (maxX, maxY, 15);
						break;
					case 4: //left mid top, right mid bottom
						startPos [0] = new Vector3 (0, 5, 15);
						startPos [1] = new Vector3 (maxX, maxY/2, 15);
						break;
					case 5: //bottom left, top left
						startPos [0] = new Vector3 (0, 0, 15);
						startPos [1] = new Vector3 (0, maxY, 15);
						break;
					case 6: //top left, top right
						startPos [0] = new Vector3 (0, maxY, 15);
						startPos [1] = new Vector3 (maxX, maxY, 15);
						break;

					default:
						break;
					}
				}
			// Facings are 1 to 4 and always differ between the players. Grid subtracts one to
			// index the shadow arrays.
			if (randomOri){
				if (GameManager.ins.currentRound == 0) {
					mapOrientation1 = 4;
					mapOrientation2 = 1;
				} else {
					mapOrientation1 = Random.Range (1, 5);
					mapOrientation2 = Random.Range (1, 5);
					while (mapOrientation1 == mapOrientation2) {
						mapOrientation2 = Random.Range (1, 5);
					}
				}
			}
			GameManager.ins.state = GameManager.GameState.Setup2; //finished setup is now state 2.
			}
		}
}
