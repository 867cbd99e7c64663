/*
 * Drives the visibility icon above one player's camera view: the player is found by the tag
 * "Player" plus the parent CameraScript's id. On each Game frame the icon's animation and height
 * follow that player's visibility. The icon hides at End and shows the invisible pose during
 * Setup4 and Prepare.
 */
using UnityEngine;

public class VisibilityIconScript : MonoBehaviour {

	private GameManager GM;
	public PlayerScript myPlayer;
	private CameraScript myCam;
	private Animation myAnim;
	private SpriteRenderer[] myRenderers;
	// Use this for initialization
	void Start () {
		GM = GameManager.ins;
		myCam = GetComponentInParent<CameraScript>();
		myPlayer = GameObject.FindWithTag("Player"+myCam.id).GetComponent<PlayerScript>();
		myAnim = GetComponent<Animation>();
		myRenderers = GetComponentsInChildren<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		if(GM.state == GameManager.GameState.Game){
			//in grass;
			if(myPlayer.visibility == 0 && myPlayer.tScript.grassState != 3 && myPlayer.strikeRange != 2 && !myPlayer.visible){
				myAnim.CrossFade("uiInvisible", 5f);
			}else if(myPlayer.visibility == 1 && myPlayer.tScript.grassState != 3 && myPlayer.strikeRange != 2 && !myPlayer.visible){
				myAnim.CrossFade("uiStanding", 5f);
				//standing and discolored;
			}else if(myPlayer.visibility == 2 || myPlayer.tScript.grassState == 3 || myPlayer.strikeRange == 2 || myPlayer.visible){
				myAnim.CrossFade("uiVisible", 5f);
			}
			
			if(myPlayer.getClose){
				// Each frame moves 5% of the remaining distance toward height 1.17 when close,
				// 1.97 when invisible, or 2.1 otherwise.
				gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition, new Vector3(gameObject.transform.localPosition.x, 1.17f, gameObject.transform.localPosition.z), .05f);
			}else if(myPlayer.visibility == 0){
				gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition, new Vector3(gameObject.transform.localPosition.x, 1.97f, gameObject.transform.localPosition.z), .05f);
			}else{
				gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition, new Vector3(gameObject.transform.localPosition.x, 2.1f, gameObject.transform.localPosition.z), .05f);}
		}else if(GM.state == GameManager.GameState.End){
			for(int i = 0; i < myRenderers.Length; i++){
				myRenderers[i].enabled = false;
			}
		}else if(GM.state == GameManager.GameState.Setup4 || GM.state == GameManager.GameState.Prepare){
			myAnim.Play ("uiInvisible");
		}
	}//end update;
}//end class
