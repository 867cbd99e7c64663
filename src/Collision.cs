/*
 * Handles this player's trigger contacts during the Game state. Entering grass tiles advances
 * their grassState and animation. Leaving a tile records it in me.myTiles, eases the animation
 * back and, during an attack, starts the tile's blade coroutine. Entering or leaving the river
 * spawns two ripples, one on each player's layer.
 */
using UnityEngine;

public class Collision : MonoBehaviour {

	public GameManager GM;
	public GameObject[] PlayerObjs;
	public PlayerScript me;
	public PlayerScript them;
	public bool closeSight;
	public int id;
	public GameObject theirSound;
	public GameObject ripple;
	private float rippleTime;

	// Use this for initialization
	void Start () {
		GM = GameManager.ins;
		id = me.id;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter2D(UnityEngine.Collider2D col) {
		if (GameManager.ins.state == GameManager.GameState.Game) {
			if (col.tag == "Tile" || col.tag == "Birds" || col.tag == "Poison" || col.tag == "Different") {
				TileScript ts = col.GetComponent<TileScript> ();
				// A tile is trampled only if the player is visible (visibility 1), poisoned,
				// attacking or striking.
				if (me.visibility == 1 || me.pstate == PlayerScript.PassiveStatus.Poisoned || me.astate == PlayerScript.ActiveStatus.Attacking || me.astate == PlayerScript.ActiveStatus.Striking) {
					// The crossfade is chosen from the state before it advances, so state 0 plays
					// a0to1. State 3 neither animates nor advances.
					if (ts.grassState == 0) {
						ts.tileAnim.CrossFade (ts.a0to1, 0.1f);
					} else if (ts.grassState == 1) {
						ts.tileAnim.CrossFade (ts.a1to2, 0.1f);
					} else if (ts.grassState == 2) {
						ts.tileAnim.CrossFade (ts.a2to3, 0.1f);
					}
					if (ts.grassState == 0) {
						ts.grassState = 1;
					} else if (ts.grassState == 1) {
						ts.grassState = 2;
					} else if (ts.grassState == 2) {
						ts.grassState = 3;
					}
					// A bleeding player marks each tile it tramples as bloodied.
					if (me.pstate == PlayerScript.PassiveStatus.Bleeding) {
						ts.bloodied = true;
					}
					ts.switching = true;
				}
			} else if (col.tag == "River") {
				GameObject myRipple = (GameObject)Instantiate (ripple, this.gameObject.transform.position, this.gameObject.transform.localRotation);
				GameObject oppRipple = (GameObject)Instantiate (ripple, this.gameObject.transform.position, me.opp.transform.localRotation);
				// Both ripples come from the same prefab, so myRipple's child count indexes both.
				// The layer is the player id plus 7, so id 1 gets layer 8 and id 2 gets layer 9.
				for (int i = 0; i < myRipple.GetComponentsInChildren<Transform> ().Length; i++) {
					myRipple.GetComponentsInChildren<Transform> () [i].gameObject.layer = id + 7;
					oppRipple.GetComponentsInChildren<Transform> () [i].gameObject.layer = me.eid + 7;
				}

			}
		}
	}

	void OnTriggerExit2D(UnityEngine.Collider2D col) {
		if (GameManager.ins.state == GameManager.GameState.Game) {
			if (col.tag == "Tile" || col.tag == "Birds" || col.tag == "Poison" || col.tag == "Different") {
				TileScript ts = col.GetComponent<TileScript> ();
				me.myTiles.Add (ts);
				// Tiles in state 1 or 2 crossfade back over 0.5 s. Tiles in state 3 keep their
				// animation.
				if (ts.grassState == 2) {
					ts.tileAnim.CrossFade ("221", 0.5f);
				} else if (ts.grassState == 1) {
					ts.tileAnim.CrossFade ("120", 0.5f);
				}
				if (me.astate == PlayerScript.ActiveStatus.Attacking || me.astate == PlayerScript.ActiveStatus.Striking) {
					StartCoroutine (ts.doBlade ());
				}
			} else if (col.tag == "River") {
				GameObject myRipple = (GameObject)Instantiate (ripple, this.gameObject.transform.position, this.gameObject.transform.localRotation);
				GameObject oppRipple = (GameObject)Instantiate (ripple, this.gameObject.transform.position, me.opp.transform.localRotation);
				for (int i = 0; i < myRipple.GetComponentsInChildren<Transform> ().Length; i++) {
					myRipple.GetComponentsInChildren<Transform> () [i].gameObject.layer = id + 7;
					oppRipple.GetComponentsInChildren<Transform> () [i].gameObject.layer = me.eid + 7;
				}
			}
		}
	}
}
