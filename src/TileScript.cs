/*
 * Sets up and animates one map tile that is drawn twice, as a pair of copies (renderers, level and
 * Grass1 for the first; renderers2, level2 and Grass2 for the second), each turned by its own
 * orientation from the MManager on the MGMT object. Start picks random looks by tile type and
 * assigns sorting orders from each copy's level. While the GameManager is in Prepare, Update keeps
 * reapplying those orders, heights and rotations; in Game it snaps the first copy's rotation and
 * runs the grass state timer. Grass tiles read their tag once to arm birds, brambles or a poison
 * tint, and birdOn and doBlade are public one-shot effects.
 */
using UnityEngine;
using System.Collections;

public class TileScript : MonoBehaviour {

	private GameManager GM;
	private MManager MM;

	/// <summary>
	/// Chooses which Start and Update branches run; Water has no branch here, so water tiles get no
	/// setup or per-frame work from this script.
	/// </summary>
	public enum TType {
		Grass,
		Water,
		Block,
		Bush
	};
	public TType tileType;

	/// <summary>
	/// Index of the one active object in GrassStates1 and GrassStates2 (0 to 3). Start only picks 0
	/// or 1, the timer in Update steps 2 down to 1 and 1 down to 0, and the visibility icon treats
	/// 3 as fully visible.
	/// </summary>
	public int grassState;
	/// <summary>
	/// While true in Game state, Update accumulates backToState and after 8 seconds lowers
	/// grassState one step, clears bloodied and resets this flag.
	/// </summary>
	public bool switching;

	public Vector2 pos;

	/// <summary>
	/// Height band of the first copy: sorting orders are level*10 plus a small offset, so each
	/// level owns ten orders. level2 does the same for the second copy.
	/// </summary>
	public int level;
	public int level2;

	public Animation tileAnim;
	/// <summary>
	/// The index layout is fixed: grass tiles use indices 0 to 13 and block tiles 0 to 4, each
	/// given a particular offset inside the level's band.
	/// </summary>
	public SpriteRenderer[] renderers;
	public SpriteRenderer[] renderers2;
	public GameObject[] GrassStates1;
	public GameObject[] GrassStates2;
	public GameObject Grass1;
	public GameObject Grass2;

	/// <summary>
	/// For grass, false means the tag-driven setup in Update is still pending; for blocks, true
	/// lets the Game branch snap Grass1's rotation once before clearing it.
	/// </summary>
	public bool ready;
	public bool bloodied;
	/// <summary>
	/// Armed by the Birds tag and consumed by birdOn, so birds fly from a tile at most once.
	/// </summary>
	public bool birds;
	public GameObject[] Brambles;

	public ParticleSystem blades1;
	public ParticleSystem blades2;
	public Color poisonColor;

	public AudioSource asource;
	public AudioClip aclip;

	public GameObject BirdObj;

	public int tileTrace;
	public string dirEnter;
	public float stayTime;

	public string a0to1;
	public string a1to2;
	public string a2to3;

	public Sprite[] bushes;
	public SpriteRenderer brushFront;
	public SpriteRenderer brushFront2;
	public SpriteRenderer tell;
	public SpriteRenderer tell2;
	public Sprite[] tells;
	/// <summary>
	/// Seconds spent switching, compared against 8 in Update.
	/// </summary>
	private float backToState;

	/// <summary>
	/// Makes a decorated block draw from specialSprites (six choices) instead of bushes.
	/// </summary>
	public bool special;
	public Sprite[] specialSprites;

	public Sprite[] shadowSprites;
	public SpriteRenderer shadowRenderer1;
	public SpriteRenderer shadowRenderer2;
	// Use this for initialization
	void Start () {
		GM = GameManager.ins;
		MM = GameObject.Find("MGMT").GetComponent<MManager>();
		if(tileType == TType.Grass){
			// Random.Range with ints excludes the upper bound, so new grass starts in state 0 or 1
			// only; the loop then shows that state's object in both copies and hides the other
			// three.
			grassState = Random.Range(0, 2);
			for(int i = 0; i < 4; i++){
				if(i != grassState){
					GrassStates1[i].SetActive(false);
					GrassStates2[i].SetActive(false);
				}else if(i == grassState){
					GrassStates1[i].SetActive(true);
					GrassStates2[i].SetActive(true);}
			}//end i for
			bloodied = false;
			ready = false;
			if(GameManager.ins.map == GameManager.Map.Procedural){
				// Range 0 to 10 gives eleven values, so about one Procedural grass tile in eleven
				// shows a tell; the same sprite, from the first 38 tells, goes on both copies at
				// band offset 3.
				int x = Random.Range (0, 11);
				if(x == 10){
					int y = Random.Range(0, 38);
					tell.enabled = true;
					tell.sprite = tells[y];
					tell.sortingOrder = (level*10)+3;
					tell2.enabled = true;
					tell2.sprite = tells[y];
					tell2.sortingOrder = (level2*10)+3;
				}//end x10;
			}//end spring;
			// The brush sits at offset 10, the first order of the next level's band, so it draws
			// over every piece of this level; level 2 gives 30 against pieces at 21 to 29.
			brushFront.sortingOrder = (level*10)+10;
			brushFront2.sortingOrder = (level2*10)+10;
			// Only levels above 0 are reordered, so level-0 tiles keep the orders their renderers
			// already have. Offsets 1 and 2 draw under offset 9; level 1 gives 11, 12 and 19.
			if(level > 0){
				renderers[13].sortingOrder = (level*10)+9;
				renderers[0].sortingOrder = (level*10)+1;
				renderers[3].sortingOrder = (level*10)+1;
				renderers[7].sortingOrder = (level*10)+1;
				renderers[11].sortingOrder = (level*10)+1;
				renderers[1].sortingOrder = (level*10)+2;
				renderers[4].sortingOrder = (level*10)+2;
				renderers[8].sortingOrder = (level*10)+2;
				renderers[2].sortingOrder = (level*10)+9;
				renderers[5].sortingOrder = (level*10)+9;
				renderers[9].sortingOrder = (level*10)+9;
				renderers[12].sortingOrder = (level*10)+9;
				renderers[6].sortingOrder = (level*10)+9;
				renderers[10].sortingOrder = (level*10)+9;
			}//end level > 0
			if(level2 > 0){
				renderers2[13].sortingOrder = (level2*10)+9;
				renderers2[0].sortingOrder = (level2*10)+1;
				renderers2[3].sortingOrder = (level2*10)+1;
				renderers2[7].sortingOrder = (level2*10)+1;
				renderers2[11].sortingOrder = (level2*10)+1;
				renderers2[1].sortingOrder = (level2*10)+2;
				renderers2[4].sortingOrder = (level2*10)+2;
				renderers2[8].sortingOrder = (level2*10)+2;
				renderers2[2].sortingOrder = (level2*10)+9;
				renderers2[5].sortingOrder = (level2*10)+9;
				renderers2[9].sortingOrder = (level2*10)+9;
				renderers2[12].sortingOrder = (level2*10)+9;
				renderers2[6].sortingOrder = (level2*10)+9;
				renderers2[10].sortingOrder = (level2*10)+9;
			}//end level2 > 0
			// Both copies share one shadow sprite picked from the first three.
			if(GM.map == GameManager.Map.Procedural){
				int sh = Random.Range(0, 3);
				shadowRenderer1.enabled = true;
				shadowRenderer2.enabled = true;
				shadowRenderer1.sprite = shadowSprites[sh];
				shadowRenderer2.sprite = shadowSprites[sh];
			}//spring
		}//end t grass
		else if(tileType == TType.Bush){
			SpriteRenderer[] rs = gameObject.GetComponentsInChildren<SpriteRenderer>();
			// Starts at 1, so bushes[0] is never used for bush tiles, and every child renderer
			// gets the same sprite.
			int ran = Random.Range(1, 4);
			for(int r = 0; r < rs.Length; r++){
				rs[r].sprite = bushes[ran];
			}//end r
			// Relies on the first two child renderers, in GetComponentsInChildren order, belonging
			// to the first and second copy.
			rs[0].sortingOrder = (level*10)+9;
			rs[1].sortingOrder = (level2*10)+9;
		}//end ttype bush
		else if(tileType == TType.Block){
			brushFront.sortingOrder = (level*10)+10;
			brushFront2.sortingOrder = (level2*10)+10;
			// Decorated blocks show in hide-and-seek mode or on the Procedural map; in normal mode
			// every sprite renderer in the block is hidden.
			if(GM.mode == GameManager.GameMode.HideSeek || GM.map == GameManager.Map.Procedural){
				if(!special){
					// Any of the first 28 bush sprites; the same pick goes to renderers[2] of both
					// copies so they match.
					int x = Random.Range(0, 28);
					renderers[2].sprite = bushes[x];
					renderers2[2].sprite = bushes[x];
				}else{
					int x = Random.Range (0, 6);
					renderers[2].sprite = specialSprites[x];
					renderers2[2].sprite = specialSprites[x];
				}
				///rand shadow
				int sh = Random.Range(0, 3);
				shadowRenderer1.enabled = true;
				shadowRenderer2.enabled = true;
				shadowRenderer1.sprite = shadowSprites[sh];
				shadowRenderer2.sprite = shadowSprites[sh];
				// Blocks use five renderers: offsets 1 and 2, offset 8 for the decor sprite, and 9
				// for the last two.
				if(level > 0){
					renderers[0].sortingOrder = (level*10)+1;
					renderers[1].sortingOrder = (level*10)+2;
					renderers[2].sortingOrder = (level*10)+8;
					renderers[3].sortingOrder = (level*10)+9;
					renderers[4].sortingOrder = (level*10)+9;
					}//end level > 0
				if(level2 > 0){
					renderers2[0].sortingOrder = (level2*10)+1;
					renderers2[1].sortingOrder = (level2*10)+2;
					renderers2[2].sortingOrder = (level2*10)+8;
					renderers2[3].sortingOrder = (level2*10)+9;
					renderers2[4].sortingOrder = (level2*10)+9;
					}//end level2 > 0
			}else if(GM.mode == GameManager.GameMode.Normal){
				// A mode that is neither HideSeek nor Normal, off the Procedural map, fails both
				// tests and leaves the block's renderers as they are.
				SpriteRenderer[] rs = GetComponentsInChildren<SpriteRenderer>();
				for(int y = 0; y < rs.Length; y++){
					rs[y].enabled = false;
				}
			}
		}//end block type
	}//end start

	// Update is called once per frame
	void Update () {
		if(tileType == TType.Block){
			// During Prepare the orders, heights and rotations are rewritten every frame, so any
			// change to level, level2 or the map orientations shows on the next frame.
			if(GM.state == GameManager.GameState.Prepare){
				if(level > 0){
					renderers[0].sortingOrder = (level*10)+1;
					renderers[1].sortingOrder = (level*10)+2;
					renderers[2].sortingOrder = (level*10)+8;
					renderers[3].sortingOrder = (level*10)+9;
					renderers[4].sortingOrder = (level*10)+9;
					}//end level > 0
				if(level2 > 0){
					renderers2[0].sortingOrder = (level2*10)+1;
					renderers2[1].sortingOrder = (level2*10)+2;
					renderers2[2].sortingOrder = (level2*10)+8;
					renderers2[3].sortingOrder = (level2*10)+9;
					renderers2[4].sortingOrder = (level2*10)+9;
					}//end level2 > 0
				// Local z of each copy's grass root is set to its level as a float, so level 3
				// gives z 3.
				Grass1.transform.localPosition = new Vector3(Grass1.transform.localPosition.x,Grass1.transform.localPosition.y, ((float)level));
				Grass2.transform.localPosition = new Vector3(Grass2.transform.localPosition.x,Grass2.transform.localPosition.y, ((float)level2));
					// Orientations 1 to 4 map to MM.Rotations[0] to [3], and any other value
					// leaves Grass2's rotation unchanged. The second copy always snaps.
					switch(MM.mapOrientation2){
								case 4:
									Grass2.transform.localRotation = MM.Rotations[3];
										break;
								case 1:
									Grass2.transform.localRotation = MM.Rotations[0];
										break;
								case 2:
									Grass2.transform.localRotation = MM.Rotations[1];
										break;
								case 3:
										Grass2.transform.localRotation = MM.Rotations[2];
										break;
									}//end map orientation switch
								switch(MM.mapOrientation1){
								case 4:
									// With tutorial 1, Grass1 eases toward the target by
									// Time.deltaTime * turnSpeed each frame instead of snapping.
									// This branch runs only in Prepare, so the snap below happens
									// here only when tutorial is 2; other values leave Grass1 as
									// it is.
									if(GM.tutorial == 1){
										Grass1.transform.localRotation = Quaternion.Lerp(Grass1.transform.localRotation, MM.Rotations[3], (Time.deltaTime * GM.turnSpeed));
									}else if(GM.tutorial == 2 || GM.state == GameManager.GameState.Game){
										Grass1.transform.localRotation = MM.Rotations[3];
									}
									break;
								case 1:
										if(GM.tutorial == 1){
										Grass1.transform.localRotation = Quaternion.Lerp(Grass1.transform.localRotation, MM.Rotations[0], (Time.deltaTime * GM.turnSpeed));
									}else if(GM.tutorial == 2 || GM.state == GameManager.GameState.Game){
											Grass1.transform.localRotation = MM.Rotations[0];
									}
									break;
								case 2:
									if(GM.tutorial == 1){
											Grass1.transform.localRotation = Quaternion.Lerp(Grass1.transform.localRotation, MM.Rotations[1], (Time.deltaTime * GM.turnSpeed));
									}else if(GM.tutorial == 2 || GM.state == GameManager.GameState.Game){
											Grass1.transform.localRotation = MM.Rotations[1];
									}
									break;
								case 3:
										if(GM.tutorial == 1){
											Grass1.transform.localRotation = Quaternion.Lerp(Grass1.transform.localRotation, MM.Rotations[2], (Time.deltaTime * GM.turnSpeed));
									}else if(GM.tutorial == 2 || GM.state == GameManager.GameState.Game){
											Grass1.transform.localRotation = MM.Rotations[2];
									}
										break;
								}//end map orientation switch
				}//end gamestate prepare
			else if(GM.state == GameManager.GameState.Game && GM.tutorial < 2 && ready){
					switch(MM.mapOrientation1){
					case 4:
						Grass1.transform.localRotation = MM.Rotations[3];
						break;
					case 1:
						Grass1.transform.localRotation = MM.Rotations[0];
						break;
					case 2:
						Grass1.transform.localRotation = MM.Rotations[1];
						break;
					case 3:
						Grass1.transform.localRotation = MM.Rotations[2];
						break;
					}//end map orientation switch
					ready = false;
			}//end game state
		}else if(tileType == TType.Grass){
			// One-time setup keyed on the tile's tag, done on the first frame Update runs rather
			// than in Start.
			if(!ready){
				if(tag == "Birds"){
					birds = true;
				}else if(tag == "TrapTile"){
					Brambles[0].SetActive(true);
					Brambles[1].SetActive(true);
				}else if(tag == "Different"){
					// The poison tint covers every renderer of both copies; the bloodied tint in
					// Prepare skips Different tiles, so it does not overwrite this.
					for(int x = 0; x < renderers.Length; x++){
						renderers[x].color = poisonColor;
					}
					for(int x = 0; x < renderers2.Length; x++){
						renderers2[x].color = poisonColor;
					}
				}
				ready = true;
			}//end not done prep;
			if(GM.state == GameManager.GameState.Prepare){
				//turn
				if(level > 0){
					renderers[13].sortingOrder = (level*10)+9;
					renderers[0].sortingOrder = (level*10)+1;
					renderers[3].sortingOrder = (level*10)+1;
					renderers[7].sortingOrder = (level*10)+1;
					renderers[11].sortingOrder = (level*10)+1;
					renderers[1].sortingOrder = (level*10)+2;
					renderers[4].sortingOrder = (level*10)+2;
					renderers[8].sortingOrder = (level*10)+2;
					renderers[2].sortingOrder = (level*10)+9;
					renderers[5].sortingOrder = (level*10)+9;
					renderers[9].sortingOrder = (level*10)+9;
					renderers[12].sortingOrder = (level*10)+9;
					renderers[6].sortingOrder = (level*10)+9;
					renderers[10].sortingOrder = (level*10)+9;
				}//end level > 0
			if(level2 > 0){
					renderers2[13].sortingOrder = (level2*10)+9;
					renderers2[0].sortingOrder = (level2*10)+1;
					renderers2[3].sortingOrder = (level2*10)+1;
					renderers2[7].sortingOrder = (level2*10)+1;
					renderers2[11].sortingOrder = (level2*10)+1;
					renderers2[1].sortingOrder = (level2*10)+2;
					renderers2[4].sortingOrder = (level2*10)+2;
					renderers2[8].sortingOrder = (level2*10)+2;
					renderers2[2].sortingOrder = (level2*10)+9;
					renderers2[5].sortingOrder = (level2*10)+9;
					renderers2[9].sortingOrder = (level2*10)+9;
					renderers2[12].sortingOrder = (level2*10)+9;
					renderers2[6].sortingOrder = (level2*10)+9;
					renderers2[10].sortingOrder = (level2*10)+9;
				}//end level2 > 0
			//brush
			brushFront.sortingOrder = (level*10)+10;
			brushFront2.sortingOrder = (level2*10)+10;
			Grass1.transform.localPosition = new Vector3(Grass1.transform.localPosition.x,Grass1.transform.localPosition.y, ((float)level));
			Grass2.transform.localPosition = new Vector3(Grass2.transform.localPosition.x,Grass2.transform.localPosition.y, ((float)level2));
				switch(MM.mapOrientation2){
							case 4:
								Grass2.transform.localRotation = MM.Rotations[3];
									break;
							case 1:
								Grass2.transform.localRotation = MM.Rotations[0];
									break;
							case 2:
								Grass2.transform.localRotation = MM.Rotations[1];
									break;
							case 3:
									Grass2.transform.localRotation = MM.Rotations[2];
									break;
								}//end map orientation switch
							switch(MM.mapOrientation1){
							case 4:
								if(GM.tutorial == 1){
									Grass1.transform.localRotation = Quaternion.Lerp(Grass1.transform.localRotation, MM.Rotations[3], (Time.deltaTime * GM.turnSpeed));
								}else if(GM.tutorial == 2 || GM.state == GameManager.GameState.Game){
									Grass1.transform.localRotation = MM.Rotations[3];
								}
								break;
							case 1:
									if(GM.tutorial == 1){
									Grass1.transform.localRotation = Quaternion.Lerp(Grass1.transform.localRotation, MM.Rotations[0], (Time.deltaTime * GM.turnSpeed));
								}else if(GM.tutorial == 2 || GM.state == GameManager.GameState.Game){
										Grass1.transform.localRotation = MM.Rotations[0];
								}
								break;
							case 2:
								if(GM.tutorial == 1){
										Grass1.transform.localRotation = Quaternion.Lerp(Grass1.transform.localRotation, MM.Rotations[1], (Time.deltaTime * GM.turnSpeed));
								}else if(GM.tutorial == 2 || GM.state == GameManager.GameState.Game){
										Grass1.transform.localRotation = MM.Rotations[1];
								}
								break;
							case 3:
									if(GM.tutorial == 1){
										Grass1.transform.localRotation = Quaternion.Lerp(Grass1.transform.localRotation, MM.Rotations[2], (Time.deltaTime * GM.turnSpeed));
								}else if(GM.tutorial == 2 || GM.state == GameManager.GameState.Game){
										Grass1.transform.localRotation = MM.Rotations[2];
								}
									break;
							}//end map orientation switch
				//end turn
				//grass state
				for(int i = 0; i < 4; i++){
					// Grass visuals follow grassState only here in Prepare, so a timer change made
					// during Game shows once this branch runs again.
					if(i != grassState){
						GrassStates1[i].SetActive(false);
						GrassStates2[i].SetActive(false);
					}else if(i == grassState){
						GrassStates1[i].SetActive(true);
						GrassStates2[i].SetActive(true);}
				}//end i for
				//end state
				//bloodied check:
				if(tag != "Different"){
					// Bloodied tiles get (1, 0.5, 0.5, 1), full red with green and blue halved;
					// the Vector4 converts implicitly to Color.
					if(bloodied){
						for(int r = 0; r <renderers.Length; r++){
							renderers[r].color = new Vector4(1,.5f,.5f,1);
						}//end r
						for(int r = 0; r <renderers2.Length; r++){
							renderers2[r].color = new Vector4(1,.5f,.5f,1);
						}//end r
					}//end bloodied
				}//end not discolored
			}//end game state prepare
		if(GM.state == GameManager.GameState.Game){
			// For grass, ready was already set by the tag setup, so while tutorial is below 2
			// Grass1 is snapped to its orientation on every Game frame and ready stays true.
			if(GM.tutorial < 2 && ready){
				switch(MM.mapOrientation1){
				case 4:
					Grass1.transform.localRotation = MM.Rotations[3];
					break;
				case 1:
					Grass1.transform.localRotation = MM.Rotations[0];
					break;
				case 2:
					Grass1.transform.localRotation = MM.Rotations[1];
					break;
				case 3:
					Grass1.transform.localRotation = MM.Rotations[2];
					break;
				}//end map orientation switch
				ready = true;
			}//end if ready
			//switch back after timer
			if(switching){
				backToState += Time.deltaTime;
				if(backToState > 8){
					// When backToState passes 8, grassState 2 becomes 1, a later switch takes 1 to
					// 0, and 0 or 3 stay as they are.
					if(grassState == 2){grassState = 1;}else if(grassState == 1){grassState = 0;}
					if(bloodied){bloodied = false;}
					backToState = 0;
					switching = false;
				}//end 8 seconds reached
			}//end if switching;
		}//end gamestate;
		}//end grass type
	}//end update
	//birds
	public void birdOn(){
		// Spawns two bird effects, one per copy, each taking that copy's grass rotation; does
		// nothing unless the Birds tag armed this tile.
		if(birds){
			//left
			GameObject tempB = Instantiate(BirdObj);
				tempB.transform.localRotation = new Quaternion(Grass1.transform.localRotation.x, Grass1.transform.localRotation.y, Grass1.transform.localRotation.z, Grass1.transform.localRotation.w);
				// Both are placed at this tile's local x and y with z 0, since the Vector2
				// converts with a zero z.
				tempB.transform.position = new Vector2(transform.localPosition.x, transform.localPosition.y);
				for(int c = 0; c < tempB.GetComponent<BirdScript>().birds.Length; c++){
					// Birds of the first copy go on layer 8 and those of the second on layer 9,
					// keeping each copy's effect on its own layer.
					tempB.GetComponent<BirdScript>().birds[c].gameObject.layer = 8;
				}
				
			//right
			GameObject tempB2 = Instantiate(BirdObj);
				tempB2.transform.localRotation = new Quaternion(Grass2.transform.localRotation.x, Grass2.transform.localRotation.y, Grass2.transform.localRotation.z, Grass2.transform.localRotation.w);
				tempB2.transform.position = new Vector2(transform.localPosition.x, transform.localPosition.y);
				for(int c = 0; c < tempB2.GetComponent<BirdScript>().birds.Length; c++){
					tempB2.GetComponent<BirdScript>().birds[c].gameObject.layer = 9;
				}
			asource.PlayOneShot(aclip);
			// Cleared after spawning so repeat calls do nothing.
			birds = false;
		}
	}//end birdOn
	//blades
	public IEnumerator doBlade(){
		blades1.emissionRate = 5;
		blades2.emissionRate = 5;
		yield return new WaitForSeconds(.7f);
		blades1.emissionRate = 0;
		blades2.emissionRate = 0;
		yield return 0;
	}//end blades
}//end script;
