/*
 * Moves an indicator sprite to follow a player within a camera taken from that player's oppScript.
 * When the player is outside the viewport, the sprite becomes visible, spins, and is clamped to
 * the screen edge on the line from the viewport centre.
 */
using UnityEngine;

public class Listen : MonoBehaviour {
	public int id;
	public GameObject playerObj;
	private PlayerScript playerScript;
	Camera myCam;
	Rect rect;
	Vector2 center;
	Vector3 p;
	Vector3 np;

	public SpriteRenderer[] kidSound;

	SpriteRenderer myRenderer;
	// Use this for initialization
	void Start () {
		rect = new Rect(0,0,1,1);
		myRenderer= gameObject.GetComponent<SpriteRenderer>();
		playerScript = playerObj.GetComponent<PlayerScript>();
	}
	
	// Update is called once per frame
	void Update () {
		
		center = new Vector2(.5f, .5f);
		if (GameManager.ins.state == GameManager.GameState.Game) {

			// The camera is fetched once, on the first Game frame.
			if (myCam == null) {
				myCam = playerObj.GetComponent<PlayerScript> ().oppScript.myCamera;
			}
			p = myCam.WorldToViewportPoint (playerObj.transform.position);
			if (!rect.Contains (p)) {
				myRenderer.color = new Color (1, 1, 1, 1);
				transform.Rotate (Vector3.forward * (10 * Time.deltaTime));
			} else {
				myRenderer.color = new Color (1, 1, 1, 0);
			}
			if (p.x < 0) {
				// Scales the offset from the centre so the point lands on the edge along the same
				// line. For example, p = (-0.5, 1.0) gives a factor of 0.5 and becomes (0, 0.75).
				p = new Vector3 (0, 0.5f / (-p.x + 0.5f) * (p.y - 0.5f) + 0.5f, p.z);
			} else if (p.x > 1) {
				p = new Vector3 (1, 0.5f / (p.x - 0.5f) * (p.y - 0.5f) + 0.5f, p.z);
			}
			if (p.y < 0) {
				np = new Vector3 (0.5f / (-p.y + 0.5f) * (p.x - 0.5f) + 0.5f, 0, p.z);
				// Near a corner both edges may apply, so the projection closer to the centre is
				// kept.
				if (Vector2.Distance (np, center) < Vector2.Distance (p, center)) {
					p = np;
				}
			}
			if (p.y > 1) {
				np = new Vector3 (0.5f / (p.y - 0.5f) * (p.x - 0.5f) + 0.5f, 1, p.z);
				if (Vector2.Distance (np, center) < Vector2.Distance (p, center)) {
					p = np;
				}
			}
			// Once the player has won or died, the indicator stays where it was last placed.
			if (playerScript.astate != PlayerScript.ActiveStatus.Won && playerScript.astate != PlayerScript.ActiveStatus.Dead) {
				transform.position = myCam.ViewportToWorldPoint (p);
			}
		}
	}
}
