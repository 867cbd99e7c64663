/*
 * During Prepare, keeps a bramble sprite's sorting order on its parent tile's level for this id.
 * Once Game starts, it plays the "bramble" animation and swaps the sprite a single time, unless
 * the tile is tagged "TrapTile".
 */
using UnityEngine;

public class brambleScript : MonoBehaviour {

	public int id;
	private int levels;
	public Sprite bramble2;

	private TileScript myTile;
	private SpriteRenderer brambleRenderer;
	private Animation myAnim;
	private bool changed;

	// Use this for initialization
	void Start () {
		myTile = gameObject.GetComponentInParent<TileScript> ();
		brambleRenderer = gameObject.GetComponent<SpriteRenderer> ();
		myAnim = gameObject.GetComponent<Animation> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (GameManager.ins.state == GameManager.GameState.Prepare) {
			if (id == 1) {
				levels = myTile.level;
			} else if (id == 2) {
				levels = myTile.level2;
			}
			// Level 2 gives order 28; an id other than 1 or 2 keeps levels at 0, giving 8.
			brambleRenderer.sortingOrder = levels * 10 + 8;
		} else if (GameManager.ins.state == GameManager.GameState.Game && myTile.gameObject.tag != "TrapTile" && !changed) {

			myAnim.Play ("bramble");
			brambleRenderer.sprite = bramble2;
			changed = true;
			}
	}
}
