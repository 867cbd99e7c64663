using UnityEngine;

/// <summary>
/// Sets a rock's sprite sorting order on each Game frame so it draws in front of or behind player
/// id's sprite. Start caches the player found by name, its PlayerScript, the MManager orientation
/// for that id and this object's SpriteRenderer. The player's mySprite is fetched on the first Game
/// frame, through PlayerScript.sObj. The switch on the cached orientation picks the axis and
/// direction of the position comparison, which uses a 0.9 margin.
/// </summary>
public class RockRender : MonoBehaviour {

	public int id;
	
	private GameObject myP;
	private mySprite myS;
	private bool got;
	
	private MManager mgmt;
	private int myOri;
	
	private GameManager GM;
	
	private SpriteRenderer myRenderer;
	
	private PlayerScript myPlayerScript;
	
	void Start () {
		// Lookup is by object name here, not by tag; a missing "Player"+id object makes the next
		// line fail.
		myP = GameObject.Find("Player"+id);
		myPlayerScript = myP.GetComponent<PlayerScript>();
		mgmt = GameObject.Find("MGMT").GetComponent<MManager>();
		GM = GameObject.Find("GameManager").GetComponent<GameManager>();
		
		myRenderer = gameObject.GetComponent<SpriteRenderer>();
		
		// Orientation is read only once, in Start, so later changes in MManager do not affect this
		// component.
		if(id == 1){
			myOri = mgmt.mapOrientation1;
		} else if(id == 2){
			myOri = mgmt.mapOrientation2;
		}
	}
	
	void Update () {
		if(GM.state == GameManager.GameState.Game){
			// mySprite is taken once and kept; got is never cleared.
			if(!got){
				myS = myPlayerScript.sObj.GetComponent<mySprite>();
				got = true;
			}
			
			switch(myOri){
			case 4:
				// Example: a rock at world x 5.6 truncates to 5, giving a threshold of 5.9. A
				// player at x 5.7 gets order 150, while a player at x 6.2 gets the power-based
				// order.
				if(myP.transform.position.x < (int)transform.TransformPoint(Vector3.zero).x+0.9f){
					myRenderer.sortingOrder = 150;
				} else if(myPlayerScript.power == PlayerScript.Power.Hunter){
					myRenderer.sortingOrder = myS.body.sortingOrder - 1;
				} else if(myPlayerScript.power == PlayerScript.Power.Kid){
					// Kid layers against srenders[9], so that array needs ten or more entries.
					myRenderer.sortingOrder = myS.srenders[9].sortingOrder - 1;
				} else if(myPlayerScript.power == PlayerScript.Power.Mechanic){
					myRenderer.sortingOrder = myS.body.sortingOrder - 1;
				} else if(myPlayerScript.power == PlayerScript.Power.Hitwoman){
					myRenderer.sortingOrder = myS.body.sortingOrder - 1;
				} else if(myPlayerScript.power == PlayerScript.Power.Matador){
					// Matador goes two below the body, and the other listed powers go one below.
					myRenderer.sortingOrder = myS.body.sortingOrder - 2;
				} else if(myPlayerScript.power == PlayerScript.Power.Botanist){
					// A power not named in this chain leaves sortingOrder as it was on an earlier
					// frame.
					myRenderer.sortingOrder = myS.body.sortingOrder - 1;
				}
				break;
			case 1:
				if(myP.transform.position.y > (int)transform.TransformPoint(Vector3.zero).y-0.9f){
					myRenderer.sortingOrder = 150;
				} else if(myPlayerScript.power == PlayerScript.Power.Hunter){
					myRenderer.sortingOrder = myS.body.sortingOrder - 1;
				} else if(myPlayerScript.power == PlayerScript.Power.Kid){
					myRenderer.sortingOrder = myS.srenders[9].sortingOrder - 1;
				} else if(myPlayerScript.power == PlayerScript.Power.Mechanic){
					myRenderer.sortingOrder = myS.body.sortingOrder - 1;
				} else if(myPlayerScript.power == PlayerScript.Power.Hitwoman){
					myRenderer.sortingOrder = myS.body.sortingOrder - 1;
				} else if(myPlayerScript.power == PlayerScript.Power.Matador){
					myRenderer.sortingOrder = myS.body.sortingOrder - 2;
				} else if(myPlayerScript.power == PlayerScript.Power.Botanist){
					myRenderer.sortingOrder = myS.body.sortingOrder - 1;
				}
				break;
			case 2:
				if(myP.transform.position.y < (int)transform.TransformPoint(Vector3.zero).y+0.9f){
					myRenderer.sortingOrder = 150;
				} else if(myPlayerScript.power == PlayerScript.Power.Hunter){
					myRenderer.sortingOrder = myS.body.sortingOrder - 1;
				} else if(myPlayerScript.power == PlayerScript.Power.Kid){
					myRenderer.sortingOrder = myS.srenders[9].sortingOrder - 1;
				} else if(myPlayerScript.power == PlayerScript.Power.Mechanic){
					myRenderer.sortingOrder = myS.body.sortingOrder - 1;
				} else if(myPlayerScript.power == PlayerScript.Power.Hitwoman){
					myRenderer.sortingOrder = myS.body.sortingOrder - 1;
				} else if(myPlayerScript.power == PlayerScript.Power.Matador){
					myRenderer.sortingOrder = myS.body.sortingOrder - 2;
				} else if(myPlayerScript.power == PlayerScript.Power.Botanist){
					myRenderer.sortingOrder = myS.body.sortingOrder - 1;
				}
				break;
			case 3:
				if(myP.transform.position.x > (int)transform.TransformPoint(Vector3.zero).x-0.9f){
					myRenderer.sortingOrder = 150;
				} else if(myPlayerScript.power == PlayerScript.Power.Hunter){
					myRenderer.sortingOrder = myS.body.sortingOrder - 1;
				} else if(myPlayerScript.power == PlayerScript.Power.Kid){
					myRenderer.sortingOrder = myS.srenders[9].sortingOrder - 1;
				} else if(myPlayerScript.power == PlayerScript.Power.Mechanic){
					myRenderer.sortingOrder = myS.body.sortingOrder - 1;
				} else if(myPlayerScript.power == PlayerScript.Power.Hitwoman){
					myRenderer.sortingOrder = myS.body.sortingOrder - 1;
				} else if(myPlayerScript.power == PlayerScript.Power.Matador){
					myRenderer.sortingOrder = myS.body.sortingOrder - 2;
				} else if(myPlayerScript.power == PlayerScript.Power.Botanist){
					myRenderer.sortingOrder = myS.body.sortingOrder - 1;
				}
				break;
			}
		}
	}
}
