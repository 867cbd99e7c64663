/*
 * Keeps a rock sprite turned to match one player's map orientation and layered correctly against
 * that player's sprite. While the game state is Prepare, Update rotates the rock toward the
 * MManager rotation for the orientation of player id and records that orientation. It eases the
 * turn in tutorial mode 1 and snaps it in mode 2. On the first Game frame it looks up the player
 * object and its mySprite once. From then on, each frame it compares the player's position with
 * the rock's position along the axis the orientation picks. That decides whether the rock draws at
 * a fixed high sorting order or just beneath the player's body.
 */
using UnityEngine;

public class River3Rocks : MonoBehaviour {

	private GameManager GM;
	private MManager MM;
	
	/// <summary>
	/// Only 1 and 2 are handled; id picks both the MManager orientation field and the "Player"+id
	/// tag searched in the Game state.
	/// </summary>
	public int id;
	/// <summary>
	/// Orientation value 1 to 4 that picks the comparison axis and direction; other values leave
	/// sortingOrder untouched.
	/// </summary>
	private int myOri;
	
	public GameObject myP;
	public mySprite myS;
	/// <summary>
	/// Set after the one-time lookup on the first Game frame and never cleared, so later
	/// orientation changes are not picked up in Game.
	/// </summary>
	private bool got;
	
	void Start () {
		GM = GameObject.Find("GameManager").GetComponent<GameManager>();
		MM = GameObject.Find("MGMT").GetComponent<MManager>();
	}
	
	void Update () {
	
		if(GM.state == GameManager.GameState.Prepare){
			// Orientation n maps to MManager.Rotations[n-1], so orientation 3 uses Rotations[2].
			// Lerp by turnSpeed each frame covers a fixed fraction of the remaining angle, so the
			// rock eases toward the target rather than reaching it in one step.
			if(GM.tutorial == 1){
				if(id == 2){
					switch(MM.mapOrientation2){
					case 4:
						transform.localRotation = Quaternion.Lerp(transform.localRotation, MM.Rotations[3], GM.turnSpeed);
						break;
					case 1:
						transform.localRotation = Quaternion.Lerp(transform.localRotation, MM.Rotations[0], GM.turnSpeed);
						break;
					case 2:
						transform.localRotation = Quaternion.Lerp(transform.localRotation, MM.Rotations[1], GM.turnSpeed);
						break;
					case 3:
						transform.localRotation = Quaternion.Lerp(transform.localRotation, MM.Rotations[2], GM.turnSpeed);
						break;
					}
				} else if(id == 1){
					switch(MM.mapOrientation1){
					case 4:
						transform.localRotation = Quaternion.Lerp(transform.localRotation, MM.Rotations[3], GM.turnSpeed);
						break;
					case 1:
						transform.localRotation = Quaternion.Lerp(transform.localRotation, MM.Rotations[0], GM.turnSpeed);
						break;
					case 2:
						transform.localRotation = Quaternion.Lerp(transform.localRotation, MM.Rotations[1], GM.turnSpeed);
						break;
					case 3:
						transform.localRotation = Quaternion.Lerp(transform.localRotation, MM.Rotations[2], GM.turnSpeed);
						break;
					}
				}
			} else if(GM.tutorial == 2){
				if(id == 2){
					switch(MM.mapOrientation2){
					case 4:
						transform.localRotation = MM.Rotations[3];
						break;
					case 1:
						transform.localRotation = MM.Rotations[0];
						break;
					case 2:
						transform.localRotation = MM.Rotations[1];
						break;
					case 3:
						transform.localRotation = MM.Rotations[2];
						break;
					}
				} else if(id == 1){
					switch(MM.mapOrientation1){
					case 4:
						transform.localRotation = MM.Rotations[3];
						break;
					case 1:
						transform.localRotation = MM.Rotations[0];
						break;
					case 2:
						transform.localRotation = MM.Rotations[1];
						break;
					case 3:
						transform.localRotation = MM.Rotations[2];
						break;
					}
				}
			}
			
			// Refreshed every Prepare frame, though the Game branch reads the orientation again
			// itself before first use.
			if(id == 1){
				myOri = MM.mapOrientation1;
			} else if(id == 2){
				myOri = MM.mapOrientation2;
			}
		} else if(GM.state == GameManager.GameState.Game){
		
			if(!got){
				// The player is found by tag, and its mySprite is reached through
				// PlayerScript.sObj, which is why this waits until the Game state.
				myP = GameObject.FindGameObjectWithTag("Player"+id);
				myS = myP.GetComponent<PlayerScript>().sObj.GetComponent<mySprite>();
				if(id == 1){
					myOri = MM.mapOrientation1;
				} else if(id == 2){
					myOri = MM.mapOrientation2;
				}
				got = true;
			}
			
			// The rock's world origin is cast with (int), which truncates toward zero, then offset
			// by 0.5. For orientation 4 with the rock at world x 7.8, the threshold is 7 + 0.5 =
			// 7.5. A player at x 7.2 gives order 150, and a player at x 8.1 falls through to the
			// power-based branches.
			switch(myOri){
			case 4:
				if(myP.transform.position.x < (int)transform.TransformPoint(Vector3.zero).x+0.5f){
					gameObject.GetComponent<SpriteRenderer>().sortingOrder = 150;
				} else if(myP.GetComponent<PlayerScript>().power == PlayerScript.Power.Hunter){
					gameObject.GetComponent<SpriteRenderer>().sortingOrder = myS.body.sortingOrder - 1;
				} else if(myP.GetComponent<PlayerScript>().power == PlayerScript.Power.Kid){
					// Kid layers against srenders[9] instead of body, so that array needs at least
					// ten entries.
					gameObject.GetComponent<SpriteRenderer>().sortingOrder = myS.srenders[9].sortingOrder - 1;
				} else if(myP.GetComponent<PlayerScript>().power == PlayerScript.Power.Matador){
					// Matador sits two below the body; Hunter and every other power sit one below.
					gameObject.GetComponent<SpriteRenderer>().sortingOrder = myS.body.sortingOrder - 2;
				} else {
					gameObject.GetComponent<SpriteRenderer>().sortingOrder = myS.body.sortingOrder - 1;
				}
				break;
			case 1:
				if(myP.transform.position.y > (int)transform.TransformPoint(Vector3.zero).y-0.5f){
					gameObject.GetComponent<SpriteRenderer>().sortingOrder = 150;
				} else if(myP.GetComponent<PlayerScript>().power == PlayerScript.Power.Hunter){
					gameObject.GetComponent<SpriteRenderer>().sortingOrder = myS.body.sortingOrder - 1;
				} else if(myP.GetComponent<PlayerScript>().power == PlayerScript.Power.Kid){
					gameObject.GetComponent<SpriteRenderer>().sortingOrder = myS.srenders[9].sortingOrder - 1;
				} else if(myP.GetComponent<PlayerScript>().power == PlayerScript.Power.Matador){
					gameObject.GetComponent<SpriteRenderer>().sortingOrder = myS.body.sortingOrder - 2;
				} else {
					gameObject.GetComponent<SpriteRenderer>().sortingOrder = myS.body.sortingOrder - 1;
				}
				break;
			case 2:
				if(myP.transform.position.y < (int)transform.TransformPoint(Vector3.zero).y+0.5f){
					gameObject.GetComponent<SpriteRenderer>().sortingOrder = 150;
				} else if(myP.GetComponent<PlayerScript>().power == PlayerScript.Power.Hunter){
					gameObject.GetComponent<SpriteRenderer>().sortingOrder = myS.body.sortingOrder - 1;
				} else if(myP.GetComponent<PlayerScript>().power == PlayerScript.Power.Kid){
					gameObject.GetComponent<SpriteRenderer>().sortingOrder = myS.srenders[9].sortingOrder - 1;
				} else if(myP.GetComponent<PlayerScript>().power == PlayerScript.Power.Matador){
					gameObject.GetComponent<SpriteRenderer>().sortingOrder = myS.body.sortingOrder - 2;
				} else {
					gameObject.GetComponent<SpriteRenderer>().sortingOrder = myS.body.sortingOrder - 1;
				}
				break;
			case 3:
				if(myP.transform.position.x > (int)transform.TransformPoint(Vector3.zero).x-0.5f){
					gameObject.GetComponent<SpriteRenderer>().sortingOrder = 150;
				} else if(myP.GetComponent<PlayerScript>().power == PlayerScript.Power.Hunter){
					gameObject.GetComponent<SpriteRenderer>().sortingOrder = myS.body.sortingOrder - 1;
				} else if(myP.GetComponent<PlayerScript>().power == PlayerScript.Power.Kid){
					gameObject.GetComponent<SpriteRenderer>().sortingOrder = myS.srenders[9].sortingOrder - 1;
				} else if(myP.GetComponent<PlayerScript>().power == PlayerScript.Power.Matador){
					gameObject.GetComponent<SpriteRenderer>().sortingOrder = myS.body.sortingOrder - 2;
				} else {
					gameObject.GetComponent<SpriteRenderer>().sortingOrder = myS.body.sortingOrder - 1;
				}
				break;
			}
		}
	}
}
