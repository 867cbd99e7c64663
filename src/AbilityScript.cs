/*
 * Runs the player's special power during a game, once PlayerScript's ability flag is set.
 * Depending on p.power, it either spawns a dog, flash bulb, bull or fern prefab at the player's
 * tile, or starts a timed zoom that turns on sound rings and nudges a look marker toward the
 * opponent. The oneOff flag lets each power fire only once per arming. In HideSeek mode, the flag
 * is re-armed after 60 seconds. Start must run before Update, because Update reads the
 * PlayerScript and Listen references cached there.
 */
using UnityEngine;

public class AbilityScript : MonoBehaviour {

	private PlayerScript p;
	public GameObject dogObj; //dog
	public GameObject flashObj; //flash bulb
	public GameObject bullObj; //bull
	public GameObject fernObj; //fern
	public bool kidZoomed; //whether a kid is zoomed on another player
	private float kidCounter; //countdown until kid ability is done
	private Listen sndscr;

	public enum Shoot { None, Right, Left, Up, Down} //shooting directions
	public Shoot gunDirection;

	/// <summary>
	/// Nothing in this class sets this back to true outside HideSeek mode, so there a power fires
	/// at most once.
	/// </summary>
	public bool oneOff = true; //turn to false when you do your timed ability so it doesn't keep activating
	/// <summary>
	/// Accumulates seconds only while oneOff is false in HideSeek mode.
	/// </summary>
	private float hideSeekCounter; //how long until top beast gets ability back
	// Use this for initialization
	void Start () {
		p = GetComponent<PlayerScript>();
		sndscr = p.mySound.GetComponent<Listen>();
	}
	
	// Update is called once per frame
	void Update () {

		if (GameManager.ins.state == GameManager.GameState.Game) {
			if(GameManager.ins.mode == GameManager.GameMode.HideSeek) {
			   if(oneOff == false) {
					hideSeekCounter += Time.deltaTime;
					// This check runs before the power switch below, so the same frame cannot fire
					// again: p.ability is cleared along with re-arming oneOff.
					if(hideSeekCounter > 60f) {
						oneOff = true;
						p.ability = false;
						hideSeekCounter = 0;
					}
				}
			}

			switch(p.power) {
			case PlayerScript.Power.Hunter:
				if(oneOff) {
					if(p.ability) {
						// The spawn point uses the player's pX and pY but keeps this object's own
						// z.
						GameObject newDog = (GameObject)Instantiate(dogObj, new Vector3(p.pX, p.pY, gameObject.transform.position.z), transform.localRotation);
						
						DogScript dogScr = newDog.GetComponent<DogScript>();
	                	dogScr.id = p.id;
						dogScr.eid = p.eid;
						dogScr.owner = p;
						dogScr.enemy = p.oppScript;	
						
						// The layer is offset by the player id, so id 1 gives layer 8; the bull
						// below uses the same rule.
						newDog.layer = (7 + p.id);
						oneOff = false;
					}
				}
				break;
			case PlayerScript.Power.Kid:
				if(oneOff) {
					if(p.ability) {
						// Resetting the counter gives each zoom its full duration in kidZoom.
						kidCounter = 0.0f;
					    kidZoomed = true;
					    oneOff = false;
					}
				}
				if(kidZoomed) {
					kidZoom();
				}
				else {
				    // While no zoom is active, all three kid sound rings are switched off every
				    // frame.
				    sndscr.kidSound[0].enabled = false;
				    sndscr.kidSound[1].enabled = false;
				   	sndscr.kidSound[2].enabled = false;
				}
				break;
			case PlayerScript.Power.Mechanic:
				if(oneOff) {
					if(p.ability) {
						GameObject newFlash = (GameObject)Instantiate(flashObj, new Vector3(p.pX, p.pY, gameObject.transform.position.z), transform.localRotation);
						newFlash.GetComponent<abilObjScript>().id = p.id;
						newFlash.GetComponent<abilObjScript>().eid = p.eid;
						// Sorting is relative to the right leg: the flash draws 3 above it, while
						// the fern below draws 1 behind it.
						newFlash.GetComponent<SpriteRenderer>().sortingOrder = p.myS.rleg.sortingOrder + 3;
						oneOff = false;
					}
				}
				break;
			// Hitwoman has no behaviour in this class.
			case PlayerScript.Power.Hitwoman:
				break;
			case PlayerScript.Power.Matador:
				if(oneOff) {
					if(p.ability) {
						GameObject newBull = (GameObject)Instantiate(bullObj, new Vector3(p.pX, p.pY, gameObject.transform.position.z), transform.localRotation);
						newBull.GetComponent<abilObjScript>().id = p.id;
						newBull.GetComponent<abilObjScript>().eid = p.eid;
					    newBull.layer = (7 + p.id);
						oneOff = false;
					}
				}
				break;
			case PlayerScript.Power.Botanist:
				if(oneOff) {
					if(p.ability) {
						GameObject newFern = (GameObject)Instantiate(fernObj, new Vector3(p.pX, p.pY, gameObject.transform.position.z), transform.localRotation);
						newFern.GetComponent<abilObjScript>().id = p.id;
						newFern.GetComponent<abilObjScript>().eid = p.eid;
						newFern.GetComponent<SpriteRenderer>().sortingOrder = p.myS.rleg.sortingOrder - 1;
						oneOff = false;
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Called every frame while kidZoomed is true: it advances the timer, sets the camera size,
	/// chooses how many rings sound by distance, steers the look marker, and finally ends the zoom.
	/// </summary>
	private void kidZoom() {
		kidCounter += Time.deltaTime;
		p.cameraSize = 1.4f;
		// The opponent's tile position is truncated to int before being compared with the player's
		// pX and pY.
		int oppX = (int)p.oppTileObj.transform.position.x;
		int oppY = (int)p.oppTileObj.transform.position.y;

		// A distance above 8 enables one ring, above 4 up to 8 enables two, and 4 or less enables
		// three; for example, a distance of 6 turns on rings 0 and 1.
		if(Vector3.Distance(p.opp.transform.position, p.transform.position) > 8) {
			sndscr.kidSound[0].enabled = true;
			sndscr.kidSound[1].enabled = false;
			sndscr.kidSound[2].enabled = false;
		}
		else if(Vector3.Distance(p.opp.transform.position, p.transform.position) > 4 && Vector3.Distance(p.opp.transform.position, p.transform.position) <= 8) {
			sndscr.kidSound[0].enabled = true;
			sndscr.kidSound[1].enabled = true;
				sndscr.kidSound[2].enabled = false;
			}

		else if (Vector3.Distance(p.opp.transform.position, p.transform.position) <= 4) {
			sndscr.kidSound[0].enabled = true;
			sndscr.kidSound[1].enabled = true;
			sndscr.kidSound[2].enabled = true;
		}

		// Each ring spins about z at its own rate of 10, -20 and 15 degrees per second.
		sndscr.kidSound[0].transform.Rotate(Vector3.forward * (10 * Time.deltaTime));
		sndscr.kidSound[1].transform.Rotate(Vector3.forward * (-20 * Time.deltaTime));
		sndscr.kidSound[2].transform.Rotate(Vector3.forward * (15 * Time.deltaTime));

		// Each frame the marker moves halfway toward a point 0.3 units from the player in the
		// opponent's direction; an opponent up and to the right gives (pX+0.3, pY+0.3), and a
		// shared tile gives the player's own point.
		if(oppX > p.pX && oppY == p.pY) {
			p.lookMarker.transform.position = Vector3.Lerp(p.lookMarker.transform.position, 
            	                                           new Vector3(p.pX + 0.3f, p.pY, 0), 0.5f);

		}
		else if(oppX < p.pX && oppY == p.pY) {
			p.lookMarker.transform.position = Vector3.Lerp(p.lookMarker.transform.position, 
			                                               new Vector3(p.pX - 0.3f, p.pY, 0), 0.5f);
		}
		else if(oppX == p.pX && oppY == p.pY) {
			p.lookMarker.transform.position = Vector3.Lerp(p.lookMarker.transform.position, 
			                                               new Vector3(p.pX, p.pY, 0), 0.5f);
		}
		else if(oppX == p.pX && oppY < p.pY) {
			p.lookMarker.transform.position = Vector3.Lerp(p.lookMarker.transform.position, 
			                                               new Vector3(p.pX, p.pY - 0.3f, 0), 0.5f);
		}
		else if(oppX == p.pX && oppY > p.pY) {
			p.lookMarker.transform.position = Vector3.Lerp(p.lookMarker.transform.position, 
			                                               new Vector3(p.pX, p.pY + 0.3f, 0), 0.5f);
		}
		else if(oppX > p.pX && oppY > p.pY) {
			p.lookMarker.transform.position = Vector3.Lerp(p.lookMarker.transform.position, 
			                                               new Vector3(p.pX + 0.3f, p.pY + 0.3f, 0), 0.5f);
		}
		else if(oppX < p.pX && oppY < p.pY) {
			p.lookMarker.transform.position = Vector3.Lerp(p.lookMarker.transform.position, 
			                                               new Vector3(p.pX - 0.3f, p.pY - 0.3f, 0), 0.5f);
		}
		else if(oppX > p.pX && oppY < p.pY) {
			p.lookMarker.transform.position = Vector3.Lerp(p.lookMarker.transform.position, 
			                                               new Vector3(p.pX + 0.3f, p.pY - 0.3f, 0), 0.5f);
		}
		else if(oppX < p.pX && oppY > p.pY) {
			p.lookMarker.transform.position = Vector3.Lerp(p.lookMarker.transform.position, 
			                                               new Vector3(p.pX - 0.3f, p.pY + 0.3f, 0), 0.5f);
		}
		// The zoom ends once the counter reaches 5 seconds in Normal mode or 3 in HideSeek;
		// cameraSize is left at 1.4 here.
		switch (GameManager.ins.mode) {
		case GameManager.GameMode.Normal:
			if (kidCounter >= 5) {
				kidZoomed = false;
			}
			break;

		case GameManager.GameMode.HideSeek:
			if (kidCounter >= 3) {
				kidZoomed = false;
			}
			break;
		}
	}
}
