/*
 * Drives a placed ability object whose behaviour is chosen by obj. A Flashbang waits until the
 * player named "Player" plus eid comes near, blinds that player once, shows smoke and destroys
 * itself after three seconds. A Bull shakes the grass of one random in-range tile per press while
 * its owner holds the ability input. A Fern only tags its owner's tScript object "Poison" at
 * Start. Start needs objects named "World" and "Player" plus the id or eid to exist.
 */
using UnityEngine;

public class abilObjScript : MonoBehaviour {

	public enum objectType{Flashbang,Bull,Fern};

	public objectType obj;
	public int id;
	public int eid;
	private Grid gridScript;

	private PlayerScript enemy;
	private PlayerScript player;
	private ParticleSystem smoke;
	private float countDown;
	private Animator myAnim;
	private ParticleSortingLayerFix layerFix;
	private int parentOrder;
	private TileScript tscript;
	private SpriteRenderer[] srenderers;
	private bool shook;
	private bool oneOff = true;

	// Use this for initialization
	void Start () {
		gridScript = GameObject.Find ("World").GetComponent<Grid> ();
		switch(obj){
		case(objectType.Flashbang):
			// The layer is 7 plus the owner id, so owner 1 draws on layer 8.
			gameObject.layer = 7 + id;
			enemy = GameObject.Find ("Player" + eid).GetComponent<PlayerScript> ();
			smoke = GetComponentInChildren<ParticleSystem> ();
			smoke.gameObject.layer = 7 + id;
			layerFix = smoke.GetComponent<ParticleSortingLayerFix> ();
			parentOrder = GetComponent<SpriteRenderer> ().sortingOrder;
			break;
		case(objectType.Bull):
			player = GameObject.Find ("Player" + id).GetComponent<PlayerScript> ();
			myAnim = GetComponent<Animator> ();
			srenderers = GetComponentsInChildren<SpriteRenderer> ();
			for (int s=0; s<srenderers.Length; s++) { 
				srenderers[s].gameObject.layer = 7 + id;
				// Every bull renderer takes the owner's rleg sorting order so it draws at the same
				// depth as that leg.
				srenderers[s].sortingOrder = (player.myS.rleg.sortingOrder);
			}
			tscript = player.tScript;
			break;
		case(objectType.Fern):
			gameObject.layer = 7 + id;
			GetComponentInChildren<ParticleSystem> ().gameObject.layer = 7 + id;
			player = GameObject.Find ("Player" + id).GetComponent<PlayerScript> ();
			tscript = player.tScript;
			tscript.tag = "Poison";
			break;
		}
	}

	// Update is called once per frame
	void Update () {
		switch(obj){
		case(objectType.Flashbang):
			// The flashbang triggers when the enemy comes within 2 units (oneOff is then spent),
			// and Explode then runs every frame until the object is destroyed.
			if (!oneOff || Vector2.Distance (gameObject.transform.position, enemy.transform.position) < 2) {
				Explode ();
			}
			break;
		case(objectType.Bull):
			// shook lets one held press shake only once; releasing the input or losing the ability
			// clears it for the next press.
			if (player.ability && player.input_ability) {
				BullShake ();
			} else {
				shook = false;
			}
			break;
		case(objectType.Fern):
			break;
		}
	}

	public void Explode(){
		// countDown grows by frame time on every call, so the object is removed on the first call
		// after more than three seconds have accumulated.
		countDown += Time.deltaTime;
		if (oneOff) {
			enemy.pstate = PlayerScript.PassiveStatus.Blinded;
			oneOff = false;
		}
		// The smoke draws one sorting step below the flashbang sprite.
		layerFix.order = parentOrder - 1;
		smoke.emissionRate = 15;
		if (countDown > 3f) {
			Destroy (gameObject);
		}
	}

	public void BullShake(){
		// These first random values are always replaced inside the loop before use.
		int x = Random.Range (-1, 2);
		int y = Random.Range (-1, 2);
		int xPos = (int)tscript.pos.x;
		int yPos = (int)tscript.pos.y;
		GameObject target = null;

		if (!shook) {
			// Tries random offsets from -1 to 1 on each axis, which may pick the player's own
			// tile, until the target is in range.
			while (target == null) {
				x = Random.Range (-1, 2);
				y = Random.Range (-1, 2);
				if (xPos + x > -1 && xPos + x < gridScript.width && yPos + y > -1 && yPos + y < gridScript.length) {
					target = gridScript.grid [xPos + x, yPos + y];
				} else {
					target = null;
				} 
			}

			TileScript targetScript = target.GetComponent<TileScript> ();
			myAnim.SetTrigger ("BullShake");
			// grassState 0 and 1 each advance one step, while 2 and 3 both play a2to3. Any other
			// value only plays the bull animation.
			if (targetScript.grassState == 0) {
				targetScript.tileAnim.CrossFade (targetScript.a0to1, .1f);
			} else if (targetScript.grassState == 1) {
				targetScript.tileAnim.CrossFade (targetScript.a1to2, .1f);
			} else if (targetScript.grassState == 2 || targetScript.grassState == 3) {
				targetScript.tileAnim.CrossFade (targetScript.a2to3, .1f);
			}

			shook = true;
		}
	}
}
