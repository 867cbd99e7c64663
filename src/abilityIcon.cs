/*
 * Slides an ability icon toward one of three local heights and, during play, grows a charge circle
 * while the owning player holds the ability input. The owner is the object tagged "Player" plus
 * the id of the CameraScript above this object.
 */
using UnityEngine;

public class abilityIcon : MonoBehaviour {

	public PlayerScript myPlayer;
	private CameraScript myCam;
	public GameObject circle;
	public SpriteRenderer[] icons;

	void Start () {
		myCam = GetComponentInParent<CameraScript> ();
		myPlayer = GameObject.FindWithTag ("Player" + myCam.id).GetComponent<PlayerScript> ();
	}
	
	void Update () {
		// Each frame closes 5% of the gap to the target height, which is 1.01 when getClose, 0.12
		// at zero visibility, and 0 otherwise.
		if (myPlayer.getClose){
			gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition,new Vector3 (gameObject.transform.localPosition.x, 1.01f, gameObject.transform.localPosition.z), .05f);
		} else if (myPlayer.visibility == 0) {
			gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition,new Vector3 (gameObject.transform.localPosition.x, .12f, gameObject.transform.localPosition.z), .05f);
		} else {
			gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition,new Vector3 (gameObject.transform.localPosition.x, 0f, gameObject.transform.localPosition.z), .05f);
		}
		if (GameManager.ins.state == GameManager.GameState.Game) {
			if (myPlayer.input_ability && myPlayer.abilScript.oneOff) {
				if (!icons [0].enabled) {
					icons [0].enabled = true;
					icons [1].enabled = true;
					icons [2].enabled = true;
				}
				if (myPlayer.astate == PlayerScript.ActiveStatus.Ready){
					if (myPlayer.power != PlayerScript.Power.Hitwoman) {
						// Growth stops once x reaches 0.08, taking about two seconds at 0.04 per
						// second, or one second for a Hitwoman at 0.08.
						if (circle.transform.localScale.x < .08f) {
							circle.transform.localScale = new Vector3 (circle.transform.localScale.x + 0.04f * Time.deltaTime, circle.transform.localScale.y + 0.04f * Time.deltaTime, circle.transform.localScale.z);
						}
					} else {
						if (circle.transform.localScale.x < .08f) {
							circle.transform.localScale = new Vector3 (circle.transform.localScale.x + 0.08f * Time.deltaTime, circle.transform.localScale.y + 0.08f * Time.deltaTime, circle.transform.localScale.z);
						}
					}
				}
			} else if( !myPlayer.input_ability && myPlayer.abilScript.oneOff || myPlayer.astate != PlayerScript.ActiveStatus.Ready) {
				circle.transform.localScale = new Vector3 (0f, 0f, 0f);
			} else if(!myPlayer.abilScript.oneOff || myPlayer.astate != PlayerScript.ActiveStatus.Ready){
				icons [0].enabled = false;
				icons [1].enabled = false;
				icons [2].enabled = false;
			}
		} else if (GameManager.ins.state == GameManager.GameState.End) {
			icons [0].enabled = false;
			icons [1].enabled = false;
			icons [2].enabled = false;
		}
	}
}
