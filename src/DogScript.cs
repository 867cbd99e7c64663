/*
 * Runs a dog that steps across the tile grid one cell at a time, biased toward the enemy player,
 * until it stands on a tile the enemy owns or occupies. Then it barks, faces the enemy, draws a
 * line to it and removes itself ten seconds later. Update works only in the Game state:
 * newDirection sets randomWalk and getNew, and the Walk coroutine reads randomWalk, moves one
 * cell, then clears getNew and isMoving after a cooldown so the next step can start. Grid
 * directions are turned into screen facings through myOri, the map orientation for the dog's id.
 */
using UnityEngine;
using System.Collections;

public class DogScript : MonoBehaviour {

	public int id, eid;
	private GameManager GM;
	private MManager MM;
	private int myOri;
	public Grid gridScript;
	private int gridWidth;
	private int gridHeight;
	public PlayerScript owner;
	public PlayerScript enemy;
	private Vector2 ownerPos;
	private Vector2 enemyPos;
	private Vector3 startPosition;
	private Vector3 endPosition;
	private Quaternion newRot;
	private float t;
	public float factor;
	public float moveSpeed;
	private Animation meAnim;
	public float coolDown;
	private int randomWalk;
	private int lastDir;
	public bool isMoving;
	public GameObject tileObj;
	public TileScript tScript;
	/// <summary>
	/// The cell size in world units; moveSpeed / gridSize gives how fast lerp progress advances per
	/// second.
	/// </summary>
	private float gridSize = 1f; 
	private bool efound;
	private LineRenderer lineRenderer;
	public SpriteRenderer[] myRenderers;
	private float deathCount;
	private bool getNew;
	private AudioSource asource;
	public AudioClip barkSound;
	private Facing face;
	public bool bark;
	public Sprite[] barkSprites;
	public GameObject dogSprite;
	enum Facing
	{
		left,
		right,
		up,
		down
	}
	private float moveNow;
	private float runTimer;
	public GameObject ripple;
	private float barkTimer;
	
	
	
	void Awake()
	{
		
	}
	
	// Use this for initialization
	void Start () 
	{
		GM = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		MM = GameObject.Find ("MGMT").GetComponent<MManager>();
		gridScript = GameObject.Find ("World").GetComponent<Grid> ();
		meAnim = GetComponent<Animation> ();
		asource = GetComponent<AudioSource> ();
		gridWidth = gridScript.width;
		gridHeight = gridScript.length;
		
		lineRenderer = this.gameObject.GetComponent<LineRenderer>();
		lineRenderer.sortingOrder = 200;
	
		for (int i =0; i < myRenderers.Length; i++)
		{
			// The renderers go on layer 8 for id 1 and layer 9 for id 2.
			myRenderers[i].gameObject.layer = 7 + id;
		}
		// The orientation comes from the map of the matching id. Any other id leaves myOri at 0,
		// which matches no facing case below.
		switch (id) {
		case 1:
			myOri = MM.mapOrientation1;
			break;
		case 2:
			myOri = MM.mapOrientation2;
			break;
		}
		// isMoving starts true so no step begins until the start delay in Update clears it.
		isMoving = true;
	}
	
	// Update is called once per frame
	void Update() {

		if (GM.state == GameManager.GameState.Game) {
			// moveNow counts up, and the first frame it lands between 2 and 4 seconds clears
			// isMoving and jumps to 5, so the start delay fires only once.
			if (moveNow > 2f && moveNow  < 4f) {
				isMoving = false;	
				moveNow = 5f;
			} else {
				moveNow += Time.deltaTime;
			}

			// The position is truncated to grid indices, so the dog must stay inside the grid.
			// Walk's bounds check keeps it there.
			tileObj = gridScript.grid [(int)transform.position.x, (int)transform.position.y];
			tScript = tileObj.GetComponent<TileScript> (); 
			enemyPos = enemy.gameObject.transform.position;

			if (id == 1) {
				for (int i = 0; i < myRenderers.Length; i++) {
					// Sorting order is 10 * level + 3; for example, level 2 gives 23. id 1 reads
					// level and id 2 reads level2.
					myRenderers[i].sortingOrder = 10 * tScript.level + 3;
				}
			} else if (id == 2) {
				for (int i = 0; i < myRenderers.Length; i++) {
					myRenderers[i].sortingOrder = 10 * tScript.level2 + 3;
				}
			}

			// getNew makes newDirection run once per step; Walk clears it when the step's cooldown
			// ends.
			if (!getNew) {
				#region Walking
				newDirection ();
				#endregion

			}
			if (efound && !GM.gameOver) {
				#region Run Towards
				enemyFound ();
				#endregion
				deathCount += Time.deltaTime;
			}
			// Detection sticks: once efound is true, only killSelf clears it.
			if (enemy.myTiles.Contains (tScript) || tileObj == enemy.tileObj) {
				efound = true;
			}
			// The x comparison is checked first, so the y comparison decides the facing only when
			// the dog and enemy share an x position.
			if (efound && !isMoving) {
				//find where other player is.
				if (transform.position.x < enemyPos.x) {
					
					switch (myOri) {
					case 1:
						face = Facing.right;
						break;
					case 2:
						face = Facing.left;
						break;
					case 3:
						face = Facing.up;
						break;
					case 4:
						face = Facing.down;
						break;
					}
					
				} else if (transform.position.x > enemyPos.x) {
					switch (myOri) {
					case 1:
						face = Facing.left;
						break;
					case 2:
						face = Facing.right;
						break;
					case 3:
						face = Facing.down;
						break;
					case 4:
						face = Facing.up;
						break;
					}
					
				} else if (transform.position.y > enemyPos.y) {
					switch (myOri) {
					case 1:
						face = Facing.down;
						break;
					case 2:
						face = Facing.up;
						break;
					case 3:
						face = Facing.right;
						break;
					case 4:
						face = Facing.left;
						break;
					}
					
				} else if (transform.position.y < enemyPos.y) {
					switch (myOri) {
					case 1:
						face = Facing.up;
						break;
					case 2:
						face = Facing.down;
						break;
					case 3:
						face = Facing.left;
						break;
					case 4:
						face = Facing.right;
						break;
					
					}
				}
				// Facing right or left flips dogSprite and toggles the bark frame between
				// barkSprites 0 and 1. The threshold is redrawn between 0.2 and 0.5 seconds every
				// frame, so the toggle timing varies.
				switch (face) {
				case Facing.right:
					dogSprite.transform.localScale = new Vector3(-1, 1, 1);
					dogSprite.transform.localPosition = new Vector3(3.78f, 2.7f, 0);
					myRenderers[2].sprite = barkSprites[5];
					float sec = Random.Range (.2f, .5f);
					barkTimer += Time.deltaTime;
					if (barkTimer >= sec) {
						if (myRenderers[0].sprite == barkSprites[1]) {
							myRenderers [0].sprite = barkSprites [0];
						} else if (myRenderers[0].sprite == barkSprites[0]) {
							myRenderers[0].sprite = barkSprites[1];
						} else {
							myRenderers[0].sprite = barkSprites[0];
						}
						barkTimer = 0f;
					}
					meAnim.Play("dogBark");
					break;
				case Facing.left:
					dogSprite.transform.localScale = new Vector3(1, 1, 1);
					dogSprite.transform.localPosition = new Vector3(-4f, 2.7f, 0f);
					myRenderers[2].sprite = barkSprites[3];
					float sec1 = Random.Range (.2f, .5f);
					barkTimer += Time.deltaTime;
					if (barkTimer >= sec1) {
						if (myRenderers[0].sprite == barkSprites[1]) {
							myRenderers [0].sprite = barkSprites [0];
						} else if (myRenderers[0].sprite == barkSprites[0]) {
							myRenderers[0].sprite = barkSprites[1];
						} else {
							myRenderers[0].sprite = barkSprites[0];
						}
						barkTimer = 0f;
					}
					meAnim.Play("dogBark");
					break;
				case Facing.down:
					
					float sec2 = Random.Range (.2f, .5f);
					barkTimer += Time.deltaTime;
					if (barkTimer >= sec2) {
						
						if (myRenderers[4].sprite == barkSprites[4]) {
							myRenderers [4].sprite = barkSprites [2];
						} else if (myRenderers[4].sprite == barkSprites[2]) {
							myRenderers[4].sprite = barkSprites[4];
						} else {
							myRenderers[4].sprite = barkSprites[2];
						}
						barkTimer = 0f;
					}
					meAnim.Play("dogBarkDown");
					break;
				case Facing.up:
					
					meAnim.Play ("dogUpIdle");
					break;
				}
				
			}
			
			// A new step starts only when the dog is idle, undetected and not barking. Walk sets
			// isMoving at once, so only one step coroutine runs at a time.
			if (!isMoving && !efound && !bark) {
				StartCoroutine (Walk (this.transform));
				switch (face) {
				case Facing.right:
					dogSprite.transform.localScale = new Vector3(-1, 1, 1);
					dogSprite.transform.localPosition = new Vector3(3.78f, 2.7f, 0);
					myRenderers[2].sprite = barkSprites[5];
					meAnim.Play("dogIdle");
					break;
				case Facing.left:
					dogSprite.transform.localScale = new Vector3(1, 1, 1);
					dogSprite.transform.localPosition = new Vector3(-4f, 2.7f, 0f);
					myRenderers[2].sprite = barkSprites[3];
					meAnim.Play("dogIdle");
					break;
				case Facing.down:
					meAnim.Play ("dogDownIdle");
					break;
				case Facing.up:
					meAnim.Play ("dogUpIdle");
					break;
				}
			}
			
			
			// deathCount grows only after detection, so the dog removes itself about ten seconds
			// after finding the enemy. killSelf is then called every frame until it destroys the
			// object.
			if (deathCount > 10) {
				
				killSelf();
			}
		}
	}
	
	
	
	
	IEnumerator Chase(Transform transform)
	{
		isMoving = true;
		moveSpeed = 10f;
		factor = 1f;
		coolDown = Random.Range (.3f, .7f);
		startPosition = transform.position;
		t = 0;
		while (t < 1f) {
			
			// At moveSpeed 10 and gridSize 1 the lerp completes in about 0.1 s. The target, the
			// enemy's first owned tile, is re-read every frame, so myTiles must not be empty.
			t += Time.deltaTime * (moveSpeed / gridSize) * factor;
			transform.position = Vector3.Lerp (startPosition, enemy.myTiles [0].transform.position, t);
			yield return null;
		}
		yield return new WaitForSeconds (coolDown);
		isMoving = false;
		yield return 0;
	}
	
	IEnumerator Walk(Transform transform)
	{
		isMoving = true;
		moveSpeed = 3f;
		factor = 1f;
		coolDown = Random.Range (.3f, .7f);
		startPosition = transform.position;
		t = 0;
		// randomWalk values 1 to 4 mean +x, +y, -x and -y on the grid, and myOri decides which
		// screen facing each one shows.
		switch (randomWalk) {
		case 1:
			switch (myOri) {
			case 1:
				face = Facing.right;
				break;
			case 2:
				face = Facing.left;
				break;
			case 3:
				face = Facing.up;
				break;
			case 4:
				face = Facing.down;
				break;
			}
			endPosition = new Vector3(transform.position.x +1, transform.position.y,transform.position.z);
			break;
		case 2:
			switch (myOri) {
			case 1:
				face = Facing.up;
				break;
			case 2:
				face = Facing.down;
				break;
			case 3:
				face = Facing.left;
				break;
			case 4:
				face = Facing.right;
				break;
			}
			endPosition = new Vector3(transform.position.x, transform.position.y +1, transform.position.z);
			break;
		case 3:
			switch (myOri) {
			case 1:
				face = Facing.left;
				break;
			case 2:
				face = Facing.right;
				break;
			case 3:
				face = Facing.down;
				break;
			case 4:
				face = Facing.up;
				break;
			}
			endPosition = new Vector3(transform.position.x -1, transform.position.y, transform.position.z);
			break;
		case 4:
			switch (myOri) {
			case 1:
				face = Facing.down;
				break;
			case 2:
				face = Facing.up;
				break;
			case 3:
				face = Facing.right;
				break;
			case 4:
				face = Facing.left;
				break;
			}
			endPosition = new Vector3(transform.position.x, transform.position.y -1, transform.position.z);
			break;
		}
		// && binds tighter than ||, so each bounds test applies only to its own direction. A
		// target that is off-map, River or Block triggers a new direction, and the dog stays put
		// for the cooldown.
		if ((randomWalk == 1) && (endPosition.x > gridWidth - 1) ||
		    (randomWalk == 2) && (endPosition.y > gridHeight - 1) ||
		    (randomWalk == 3) && (endPosition.x < 0) ||
		    (randomWalk == 4) && (endPosition.y < 0) ||
		    gridScript.grid[(int)endPosition.x,(int)endPosition.y].tag == "River" ||
		    gridScript.grid[(int)endPosition.x,(int)endPosition.y].tag == "Block") 
		{
			//Destination off-map. Recalculate destination
			newDirection();
		} else {
			while (t < 1f) {
				
				// At moveSpeed 3 and gridSize 1, one cell takes about a third of a second.
				t += Time.deltaTime * (moveSpeed / gridSize) * factor;
				transform.position = Vector3.Lerp (startPosition, endPosition, t);
				yield return null;
			}
		}
		// Each step ends with a pause of 0.3 to 0.7 seconds before getNew and isMoving are
		// cleared.
		yield return new WaitForSeconds (coolDown);
		getNew = false;
		isMoving = false;
		yield return 0;
	}
	
	void newDirection()
	{
		
		// When the x gap is smaller, the dog moves mostly vertically, otherwise horizontally. rn
		// from 0 to 4 picks the direction toward the enemy 3 times in 5 and each side direction
		// once. If both gaps are zero, randomWalk keeps its previous value.
		if (Vector2.Distance(new Vector2(transform.position.x,0),new Vector2(enemyPos.x,0))
		    < Vector2.Distance(new Vector2(0,transform.position.y),new Vector2(0,enemyPos.y)))
		{
			if (enemyPos.y < transform.position.y){
				int rn = Random.Range(0,5);
				switch (rn)
				{
				case 0:
				case 1:
				case 4:	
					randomWalk = 4;
					break;
				case 2:
					
					randomWalk = 1;
					break;
				case 3:
					
					randomWalk = 3;
					break;
				}
			} else if (enemyPos.y > transform.position.y){
				int rn = Random.Range(0,5);
				switch (rn)
				{
				case 0:
				case 1:
				case 4:	
					randomWalk = 2;
					
					break;
				case 2:
					
					randomWalk = 1;
					break;
				case 3:
					
					randomWalk = 3;
					break;
				}
				
				
				
			}
			
		}
		else if (enemyPos.x > transform.position.x){
			int rn = Random.Range(0,5);
			switch (rn)
			{
			case 0:
			case 1:
			case 4:
				randomWalk = 1;
				break;
			case 2:
				
				randomWalk = 2;
				break;
			case 3:
				
				randomWalk = 4;
				break;
			}
			
			
			
		}
		
		else if (enemyPos.x < transform.position.x){
			int rn = Random.Range(0,5);
			switch (rn)
			{
			case 0:
			case 1:
			case 4:		
				randomWalk = 3;
				
				break;
			case 2:
				randomWalk = 2;
				
				break;
			case 3:
				
				randomWalk = 4;
				break;
			}
			
			
			
		}
		getNew = true;
	}
	
	void enemyFound()
	{
		if (bark == false) {
			asource.PlayOneShot(barkSound);
			bark = true;
		}
		// The enemy's marker is hidden while the dog shares the enemy's tile; otherwise it is
		// shown and spun at 15 degrees per second.
		if (tileObj == enemy.tileObj) {
			enemy.here.enabled = false;
		} else {
			enemy.here.transform.Rotate(Vector3.forward * (15f * Time.deltaTime));
			enemy.here.enabled = true;
		}
		// The line runs from the dog to the enemy at a fixed z of 20.
		lineRenderer.SetPosition(0, new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y,20));
		lineRenderer.SetPosition(1, new Vector3(enemyPos.x, enemyPos.y, 20));
	}
	
	void killSelf()
	{
		bark = false;
		// killSelf is repeated every frame once deathCount passes 10, so these resets run each
		// time and only runTimer advances.
		myRenderers [0].sprite = barkSprites [6];
		enemy.here.enabled = false;
		lineRenderer.enabled = false;
		enemy.here.enabled = false;
		efound = false;
		isMoving = true;
		runTimer += Time.deltaTime;
		// dogDisappear plays until the repeated calls push runTimer past 2.5 seconds; then the dog
		// is destroyed.
		if (runTimer > 2.5) {
			Destroy(this.gameObject);
		} else {
			meAnim.Play ("dogDisappear");
		}
	}


	void OnTriggerEnter2D(Collider2D col)
	{


		// Tile-like colliders play a grass crossfade chosen by grassState 0, 1 or 2. Any other
		// state plays nothing.
		if(col.tag == "Tile"|| col.tag == "Landmark" || col.tag == "Birds" || col.tag == "Outpost" || col.tag == "Poison")
		{
			TileScript tScript = col.GetComponent<TileScript>();
			if (tScript.grassState == 0) {
				tScript.tileAnim.CrossFade ("021", .1f);
			} else if (tScript.grassState == 1) {
				tScript.tileAnim.CrossFade("122", .1f);
			} else if (tScript.grassState == 2) {
				tScript.tileAnim.CrossFade("223", .1f);
			}
		}else if (col.tag == "Player" + eid){
			// Touching the enemy while it attacks or strikes, or while it is hostile before being
			// found, removes the dog: past the ten-second lifetime, Update calls killSelf on every
			// later frame until it is gone.
			if (enemy.astate == PlayerScript.ActiveStatus.Attacking || enemy.astate == PlayerScript.ActiveStatus.Striking ||
			    (enemy.hostile == true && efound == false)) {
				deathCount = 11f;
				killSelf();
			}

		}

	}

}
