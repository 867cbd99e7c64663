/*
 * Builds each round's grid of cell objects in two steps, driven by GameManager's state. In Setup2,
 * Update sizes the grid and makes the random choices. In Setup3, makeMap fills the grid, either
 * from a handmade layout string or from random rock and river coordinate lists. It then retags
 * random cells as birds, brambles and poison, and moves to Setup4 once the matching flags are set.
 * Ground tiles get a pos and two level values worked out from MManager's two orientations. exec,
 * Bexec and Pexec are shared between makeMap and the run methods.
 */
using UnityEngine;
using System.Collections.Generic;

public class Grid : MonoBehaviour {
	public GameObject tile;
	public GameObject tile2;

	public GameObject tile3;

	public GameObject block;
	public GameObject river;

	/// <summary>
	/// Supplies startPos and the two orientations read here; MManager fills them in Setup1, which
	/// hands over to Setup2 before this script reads them.
	/// </summary>
	public MManager mgmt;

	public int width;

	public int length;

	public List<GameObject> tileList = new List<GameObject> ();
	public int bushNum;

	private int startTilex;

	private int startTiley;

	/// <summary>
	/// Filled with random coordinates by makeMap and shrunk as cells consume matching values.
	/// </summary>
	public List<int> rivX = new List<int>();
	public List<int> rivY = new List<int>();
	public List<int> rockX = new List<int>();
	public List<int> rockY = new List<int>();
	public int rockNum;
	public int birdNum;

	public int rivNum;

	public enum Style {None, Hideout,Landmark,Birds};
	public Style style;

	public int brambleNum;
	public bool brambles;
	/// <summary>
	/// Set by runBirds, runLandMark and runHideOut and cleared in Setup2; makeMap cannot leave
	/// Setup3 while it is false.
	/// </summary>
	public bool exec;
	private bool Bexec;

	public bool poison;
	private bool Pexec;

	public int poisonNum;



	/// <summary>
	/// Indexed [x, y] with x below width and y below length; makeMap stores every cell object it
	/// places here.
	/// </summary>
	public GameObject[,] grid;
	public GameObject[] outposts;

	public int whichMap;

	public int whichPlain;

	public GameObject swampStuff;

	private string[] mapLines;
	public string levelName;
	private string slines;

	public GameObject Rock1;
	public GameObject Rock2;
	public GameObject[] Shadows1;
	public GameObject[] Shadows2;

	private int specialX;
	private int specialY;

	// Use this for initialization
	void Awake(){
		
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (GameManager.ins.state == GameManager.GameState.Setup2) {
			// Random.Range with ints excludes the maximum, so a mapWidth of 10 gives specialX from
			// 2 to 8.
			specialX = Random.Range (2, GameManager.ins.mapWidth - 1);
			specialY = Random.Range (2, GameManager.ins.mapHeight - 1);
			exec = false;
				width = GameManager.ins.mapWidth; //changes the width
				length = GameManager.ins.mapHeight; //changes the length
				grid = new GameObject[width, length]; //sets up the appropriate grid
				whichMap = Random.Range (0, 3); //chooses which of the handmade maps will be in the rounds

			whichPlain = Random.Range(0,1);//chooses which plain of tiles will be used for the map
			GameManager.ins.state = GameManager.GameState.Setup3; //goes to the next phase.
			}
		else if (GameManager.ins.state == GameManager.GameState.Setup3) {
			// Called on the frame Setup3 is seen; if its flags complete it switches to Setup4, so
			// later frames do not rebuild the map.
			makeMap ();
			if (GameManager.ins.map == GameManager.Map.Handmade) {
				switch (whichMap) {
				case 0:
					GameObject rockn1 = Instantiate (Rock1);
					GameObject rockn2 = Instantiate (Rock2);
					// Orientations run 1 to 4, so they index the shadow arrays 0 to 3.
					// GetComponentsInChildren includes the root, so the whole copy moves to the
					// layer: 8 for orientation 1 and 9 for orientation 2, matching the 7 + id
					// layers PianoLine gives players 1 and 2.
					GameObject tempSH1 = Instantiate (Shadows1 [mgmt.mapOrientation1 - 1]);
					for (int b = 0; b < tempSH1.GetComponentsInChildren<Transform> ().Length; b++) {
						tempSH1.GetComponentsInChildren<Transform> () [b].gameObject.layer = 8;
					}
					GameObject tempSH2 = Instantiate (Shadows1 [mgmt.mapOrientation2 - 1]); 
					for (int c = 0; c < tempSH2.GetComponentsInChildren<Transform> ().Length; c++) {
						tempSH2.GetComponentsInChildren<Transform> () [c].gameObject.layer = 9;
					}
					break;
				case 1:
					GameObject tempSH3 = Instantiate (Shadows2 [mgmt.mapOrientation1 - 1]);
					for (int c = 0; c < tempSH3.GetComponentsInChildren<Transform> ().Length; c++) {
						tempSH3.GetComponentsInChildren<Transform> () [c].gameObject.layer = 8;
					}
					GameObject tempSH4 = Instantiate (Shadows2 [mgmt.mapOrientation2 - 1]);
					for (int c = 0; c < tempSH4.GetComponentsInChildren<Transform> ().Length; c++) {
						tempSH4.GetComponentsInChildren<Transform> () [c].gameObject.layer = 9;
					}
					break;
				default:
					break;
				
				}
			}
		}
	}

	public void makeMap(){
		if (GameManager.ins.map == GameManager.Map.Handmade) {
			if (whichMap == 1) {
				swampStuff.SetActive (true);
			}
				switch (whichMap) {
				case 0:
					// Each '.'-separated segment is a row y and each character is a column x: 'x'
					// places a block, 'w' a river and 'o' a ground tile. Rows are ten characters
					// and there are ten of them, so width and length must both be at least 10.
					slines = "oooooooooo.oooxoooooo.oooooooooo.oooooooooo.wwwwooooxo.ooowwooooo.oooooowwoo.ooxoooowww.oooooooooo.ooooooxooo";
					break;
				case 1:
					slines = "ooowwwwooo.ooowwwwooo.ooooowwooo.oooooooooo.oowwoooooo.ooooooowoo.oooooowwoo.oooooooooo.ooowwwwooo.ooowwwwooo";
				break;
			case 2:
					slines = "oooooooooo.oooooooooo.oooowwoooo.ooooowoooo.oooooooooo.oooooooooo.oowooooooo.ooowoooooo.oooooooooo.oooooooooo";
				break;
			case 3:
					slines = "oooooowooo.owwwwooooo.oooooooooo.oooooooooo.owooooowwo.oooooooooo.oooooowwwo.oooooooooo.ooowwwoooo.oooooooooo";
				break;
				default:
					
				break;

				}
				mapLines = slines.Split ('.');
				for (int j = 0; j < mapLines.Length; j++) {
					for (int i = 0; i < mapLines[j].Length; i++) {
					if (mapLines[j] [i].ToString () == "x") {
						GameObject tempBlock = Instantiate (block);
						tempBlock.transform.position = new Vector3 (i, j,0);
						tempBlock.transform.parent = this.transform;
						grid [i ,j ] = tempBlock;
					} else if (mapLines[j] [i].ToString () == "w") {
						GameObject tempRiver = Instantiate (river);
						tempRiver.transform.position = new Vector3 (i, j, 15.5f);
						tempRiver.transform.parent = this.transform;
						grid [i ,j ] = tempRiver;
					} else if (mapLines[j] [i].ToString () == "o") {
						// Gives a value from 0 to 5: 0 picks tile2 and 1 picks tile3 (one in six
						// each), and the other four values pick tile.
						int tileRoll = Random.Range (0, 6);
						GameObject tempTile = null;
						if (tileRoll == 0) {
							tempTile = tile2;
						} else if (tileRoll == 1) {
							tempTile = tile3;
						} else {
							tempTile = tile;
						}
						GameObject finalTile = Instantiate (tempTile);
						finalTile.transform.position = new Vector3 (i, j, 0);
						finalTile.transform.parent = this.transform;
						grid [i ,j ] = finalTile;
						tileList.Add (finalTile);
						TileScript script = finalTile.GetComponent<TileScript> ();
						script.pos = new Vector2 (i, j);
						// Level counts cells from one edge. For width and length of 10 and cell
						// (3, 7), orientation 1 gives 2, orientation 2 gives 7, 3 gives 6 and 4
						// gives 3. Any other value leaves level untouched.
						switch (mgmt.mapOrientation1) {
						case 4:
							script.level = i;
							break;
						case 1:
							script.level = length -1-j;
							break;
						case 2:
							script.level = j;
							break;
						case 3:
							script.level = width - 1 - i;
							break;
						}
						switch (mgmt.mapOrientation2) {
						case 4:
							script.level2 = i;
							break;
						case 1:
							script.level2 = length - 1 - j;
							break;
						case 2:
							script.level2 = j;
							break;
						case 3:
							script.level2 = width - 1 - i;
							break;
						}
					}
				}
			}
		} else if (GameManager.ins.map == GameManager.Map.Procedural) {

			// Coordinates fall between 2 and width-3 or length-3, since the maximum is excluded.
			for (int d = 0; d < rivNum; d++) {
				rivX.Add(Random.Range(2, width - 2));
				rivY.Add(Random.Range(2, length - 2));
			}
		for (int d = 0; d < rockNum; d++) {
			rockX.Add(Random.Range(2, width-2));
			rockY.Add(Random.Range(2, length - 2));
		}
		for (int i = 0; i < width; i++) {//for the ith item in the width of the grid,
			for (int j = 0; j < length; j++) {//for the jth item in the length of the grid,
				// && binds tighter than ||, so the special cell always becomes a block. Otherwise
				// j must appear in rockX and i in rockY, each matched on its own. rockNum must be
				// above zero, and the cell must differ from both start positions, which MManager
				// stores with z 15.
				if (rockX.Contains (j) && rockY.Contains (i) && rockNum > 0 && mgmt.startPos[0] != new Vector3(i,j,15) && mgmt.startPos[1] != new Vector3(i,j,15) || (i == specialX && j == specialY)) {
						GameObject obj = Instantiate (block); //create a new block object
					obj.transform.position = new Vector3 (i, j, 0); //change the position of the block
					obj.transform.parent = this.transform; //move the block under this grid object
					grid [i, j] = obj; //adds the object to the grid
						// Remove drops only the first occurrence, so each drawn value produces at
						// most one block. If the special cell's values are not in the lists,
						// Remove does nothing.
						rockX.Remove(j);
						rockY.Remove(i);
						// Blocks get level values and the special flag, but no pos, and they stay
						// out of tileList.
						TileScript script = obj.GetComponent<TileScript>();
						if (i == specialX && j == specialY) {
							script.special = true;
						}
						switch (mgmt.mapOrientation1) {
						case 4:
							script.level = i;
							break;
						case 1:
							script.level = length -1-j;
							break;
						case 2:
							script.level = j;
							break;
						case 3:
							script.level = width - 1 - i;
							break;
						}
						switch (mgmt.mapOrientation2) {
						case 4:
							script.level2 = i;
							break;
						case 1:
							script.level2 = length - 1 - j;
							break;
						case 2:
							script.level2 = j;
							break;
						case 3:
							script.level2 = width - 1 - i;
							break;
						}
				}else if (rivX.Contains (j) && rivY.Contains (i) && rivNum > 0 && mgmt.startPos[0] != new Vector3(i,j,15) && mgmt.startPos[1] != new Vector3(i,j,15)) {

					GameObject obj = Instantiate (river);
					obj.transform.position = new Vector3 (i, j, 15.5f);
					obj.transform.parent = this.transform;
					grid [i, j] = obj;
					rivX.Remove(j);
					rivY.Remove(i);
				}
					else {
						//create a tile at position
					int tileRoll = Random.Range (0, 6);
					GameObject tempTile = null;
					if (tileRoll == 0) {
						tempTile = tile2;
					} else if (tileRoll == 1) {
						tempTile = tile3;
					} else {
						tempTile = tile;
					}
					GameObject finalTile = Instantiate (tempTile);
					finalTile.transform.position = new Vector3 (i, j, 0);
					finalTile.transform.parent = this.transform;
					grid [i, j] = finalTile;
					tileList.Add (finalTile);
					TileScript script = finalTile.GetComponent<TileScript> ();
					script.pos = new Vector2 (i, j);
					switch (mgmt.mapOrientation1) {
					case 4:
						script.level = i;
						break;
					case 1:
						script.level = length -1-j;
						break;
					case 2:
						script.level = j;
						break;
					case 3:
						script.level = width - 1 - i;
						break;
					}
					switch (mgmt.mapOrientation2) {
					case 4:
						script.level2 = i;
						break;
					case 1:
						script.level2 = length - 1 - j;
						break;
					case 2:
						script.level2 = j;
						break;
					case 3:
						script.level2 = width - 1 - i;
						break;
					}
				}
			}
		}
		}
		// Poison also retags Birds tiles, so it must follow runBirds. Procedural maps always get
		// three birds and three brambles.
		if (!exec) {
			if (GameManager.ins.map == GameManager.Map.Procedural) {
				runBirds (3);
			} else {
				runBirds (birdNum);
			}
			}
		if (brambles&&!Bexec) {
			if (GameManager.ins.map == GameManager.Map.Procedural) {
				runBrambles (3);
			} else {
				runBrambles (brambleNum);
			}
			}
		if (poison && !Pexec) {
			runPoison (poisonNum);
		}
		// Setup4 is reached only when exec is set and, for each of brambles and poison that is
		// enabled, its own flag is also set.
		if (exec){
			if (brambles) {
				if (Bexec) {
					if (poison) {
						if (Pexec) {
							GameManager.ins.state = GameManager.GameState.Setup4; //if all executes are done, time to go to the next phase.
						}
					}else {
						GameManager.ins.state = GameManager.GameState.Setup4;
					}
				}
			} else if (!brambles) {
				if (poison) {
					if (Pexec) {
						GameManager.ins.state = GameManager.GameState.Setup4; //if all executes are done, time to go to the next phase.
					}
				}else {
					GameManager.ins.state = GameManager.GameState.Setup4;
				}
			}
		}
	}

	public void runBirds(int num){
		for (int i = 0; i < num; i++) {
			// Picks from 2 to width-2. Only cells tagged Tile are retagged, so repeated or
			// non-tile picks leave fewer than num birds.
			int j = Random.Range (2, width-1); //pick a random tile
			int z = Random.Range (2, length-1);
			if (grid [j, z].tag == "Tile") {
				grid [j, z].tag = "Birds"; //tag it as a Birds tile
			}
		}
		exec = true; //signify this has run
	}

	public void runBrambles(int num){
		for (int i = 0; i < num; i++) {
			int j = Random.Range (2, width-1); //pick a random tile
			int z = Random.Range (2, length-1);
			// Uses the same picking and Tile-only rule as runBirds.
			if (grid [j, z].tag == "Tile") {
				grid [j, z].tag = "TrapTile"; //tag it as a trap tile
			}
		}
		Bexec = true;
	}
	public void runLandMark(int num){
		for (int i = 0; i < num; i++) {
			int j = Random.Range (2, width-1); //pick a random tile
			int z = Random.Range (2, length-1);
			// Retags without checking the current tag, so any kind of cell can become a Landmark.
			grid [j, z].tag = "Landmark";
		}
		exec = true; //signify this has run
	}

	public void runPoison(int num){
		for (int i = 0; i < num; i++) {
			// Picks from 1 to width-1, a wider range than the other methods. Birds and Landmark
			// cells can also turn into Different.
			int j = Random.Range (1, width); //pick a random tile
			int z = Random.Range (1, length);
			if (grid [j, z].tag == "Tile" || grid [j, z].tag == "Birds" || grid [j, z].tag == "Landmark") {
				grid [j, z].tag = "Different";
			}
		}
		Pexec = true;
	}
	/// <summary>
	/// Places up to three hideouts, each seeded in its own area. Each grows into a 2x2 to 3x3 patch
	/// towards higher x and y, cut off at the grid's edge.
	/// </summary>
	public void runHideOut(int num){
		for (int i = 0; i < num; i++){
			// For i above 2 the default case keeps the previous seed, so that patch is laid over
			// the last one again.
			switch(i){
			case 0: 
				startTilex =  Random.Range(0, width/2);
				startTiley = Random.Range(0, length);
				break;
			case 1:
				startTilex =  Random.Range(0, width);
				startTiley = Random.Range(length/2, length);
				break;
			case 2:
				startTilex =  Random.Range(width/2, width);
				startTiley = Random.Range(length/2, length);
				break;
			default:
				break;
			}
			grid[startTilex, startTiley].tag = "HideTile";
			// Gives 2 or 3, since the maximum is excluded.
			int patchWidth = Random.Range(2,4);
			int patchHeight = Random.Range(2,4);
			for(int c =0; c< patchWidth && startTilex+c < width; c++){
				for (int d = 0; d < patchHeight && startTiley+d < length; d++){
					grid[startTilex+c, startTiley+d].tag = "HideTile";
				}
			}
		}
		exec = true; //signify this has run
	}
}
