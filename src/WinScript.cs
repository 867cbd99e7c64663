/*
 * Each frame, sets up four child sprite renderers (Down, Up, Side, Here). The opponent's power
 * selects which sprite array supplies the images. The local player's power, plus facing in some
 * pairings, selects which renderers get a sprite and which local scale, position or rotation
 * overrides apply. Start caches both PlayerScript references through spriteScript.player and its
 * oppScript, so spriteScript must already have its player set. Transform values are written
 * absolutely rather than accumulated, so repeating them every frame gives the same pose, but
 * nothing here resets a value an earlier branch set.
 */
using UnityEngine;

public class WinScript : MonoBehaviour {

	public SpriteRenderer Down;
	public SpriteRenderer Up;
	public SpriteRenderer Side;
	public SpriteRenderer Here;
	/// <summary>
	/// The branches below index each sprite array from 0 to 3, so each array needs at least four
	/// entries. Most branches put index 0 on Down, 1 on Up, 2 on Side and 3 on Here, but the
	/// face-Down Hunter branches put index 0 on Side.
	/// </summary>
	public Sprite[] Hunters;
	public Sprite[] Mechanics;
	public Sprite[] Hitwoman;
	public Sprite[] Kid;
	public Sprite[] Matador;
	public Sprite[] Botanist;
	/// <summary>
	/// Source of both player references; it is read only in Start.
	/// </summary>
	public mySprite spriteScript; 
	private int id;

	private PlayerScript myScript;
	private PlayerScript theirScript;

	// Use this for initialization
	void Start () {
		// The player id picks the render layer set below: id 1 gives layer 8 and id 2 gives layer
		// 9.
		id = spriteScript.player.id; 
		// Moves every SpriteRenderer on this object or its children onto that per-player layer;
		// the array is fetched again on each pass of the loop.
		for (int n=0; n<gameObject.GetComponentsInChildren<SpriteRenderer>().Length; n++) { 
			gameObject.GetComponentsInChildren<SpriteRenderer>()[n].gameObject.layer = 7 + id;
		}
		myScript = spriteScript.player;
		// The opponent is reached through the local player's oppScript, so its power, tScript and
		// level values are read live each frame.
		theirScript = spriteScript.player.oppScript;
	}
	
	// Update is called once per frame
	void Update () {
		// The outer switch on the opponent's power chooses the sprite set, and the inner switches
		// on the local power tune placement. An inner power with no case and no default leaves
		// every renderer as it was.
		switch (theirScript.power) {
		case( PlayerScript.Power.Hunter ):
			switch (myScript.power) {
			case( PlayerScript.Power.Hitwoman):
				// With a Hitwoman local player only Down is shrunk and given the first sprite; Up,
				// Side and Here keep their previous sprites.
				Down.transform.localScale = new Vector3(0.116f, 0.116f, 0.116f);
				Down.sprite = Hunters[0];
				break;
			case( PlayerScript.Power.Kid):
				Here.transform.localPosition = new Vector3 (0.1f, -0.2f, 0f);
				Here.transform.localRotation = new Quaternion (0f, 0f, 0.283f, 0.959f);
				Here.transform.localScale = new Vector3 (0.833f, 0.833f, 0.833f);
				// A negative x scale mirrors Side horizontally while keeping its size.
				Side.transform.localScale = new Vector3 (-1f, 1f, 1f);
				// Sorting order comes from the opponent's tile level for this player's id (level
				// for id 1, level2 for id 2), times ten plus eight, so level 3 gives 38. Any other
				// id leaves the order unchanged.
				switch (myScript.id){
				case 1:
					Down.sortingOrder = theirScript.tScript.level * 10 + 8;
					break;
				case 2:
					Down.sortingOrder = theirScript.tScript.level2 * 10 + 8;
					break;
				}
				Down.sprite = Hunters[0];
				Up.sprite = Hunters[1];
				Side.sprite = Hunters[2];
				Here.sprite = Hunters[3];
				break;
			case( PlayerScript.Power.Matador):
				// Matador enlarges only Side and Up; Down and Here keep their scale.
				Side.transform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
				Up.transform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
				Down.sprite = Hunters[0];
				Up.sprite = Hunters[1];
				Side.sprite = Hunters[2];
				Here.sprite = Hunters[3];
				break;
			case( PlayerScript.Power.Botanist):
				Side.transform.localScale = new Vector3 (-1f, 1f, 1f);
				Here.transform.localScale = new Vector3 (0.78f, 0.78f, 0.78f);
				Down.sprite = Hunters[0];
				Up.sprite = Hunters[1];
				Side.sprite = Hunters[2];
				Here.sprite = Hunters[3];
				break;
			// The default covers a local Hunter or Mechanic, which use all four sprites with no
			// transform change.
			default:
				Down.sprite = Hunters[0];
				Up.sprite = Hunters[1];
				Side.sprite = Hunters[2];
				Here.sprite = Hunters[3];
				break;
			}
			break;
		case( PlayerScript.Power.Mechanic ):
			switch (myScript.power) {
			case( PlayerScript.Power.Hitwoman):
				// Down gets a scale, a position and a rotation about z only (its x and y
				// components are zero) before taking the first sprite; the other three renderers
				// are left untouched.
				Down.transform.localScale = new Vector3(0.129f, 0.129f, 0.129f);
				Down.transform.localPosition = new Vector3 (0.12f, 0.14f, - 0.47f);
				Down.transform.localRotation = new Quaternion (0f, 0f, -0.468f, 0.883f);
				Down.sprite = Mechanics[0];
				break;
			case( PlayerScript.Power.Matador):
				Down.sprite = Mechanics[0];
				Up.sprite = Mechanics[1];
				Side.sprite = Mechanics[2];
				Here.sprite = Mechanics[3];
				// Side is mirrored by its negative x scale while all four renderers are enlarged.
				Side.transform.localScale = new Vector3 (-1.23f, 1.23f, 1.23f);
				Down.transform.localScale = new Vector3 (1.23f, 1.23f, 1.23f);
				Up.transform.localScale = new Vector3 (1.23f, 1.23f, 1.23f);
				Here.transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
				break;
			default:
				Down.sprite = Mechanics[0];
				Up.sprite = Mechanics[1];
				Side.sprite = Mechanics[2];
				Here.sprite = Mechanics[3];
				break;
			}
			break;
		// There is no default here, so a local Hitwoman facing a Hitwoman opponent changes
		// nothing.
		case( PlayerScript.Power.Hitwoman ):
			switch (myScript.power) {
			case( PlayerScript.Power.Mechanic ):
				Side.transform.localScale = new Vector3 (-0.847f, 0.847f, 0.847f);
				Side.transform.localRotation = new Quaternion (0f, 0f, 0.164f, -0.986f);

				Up.transform.localScale = new Vector3 (0.0921f, 0.0921f, 0.0921f);

				Here.transform.localScale = new Vector3 (-0.987f, 0.987f, 0.987f);
				Here.transform.localRotation = new Quaternion (0f, 0f, 0.091f, -0.996f);
				Here.transform.localPosition = new Vector3 (0f, -0.5f, 0f);

				Down.sprite = Hitwoman[0];
				Up.sprite = Hitwoman[1];
				Side.sprite = Hitwoman[2];
				Here.sprite = Hitwoman[3];
				break;
			case( PlayerScript.Power.Hunter ):
				// Facing Down shows only the first sprite, moved onto Side. Any other facing fills
				// Up, Side and Here with indices 1 to 3 and leaves Down as it was.
				if (myScript.face == PlayerScript.Facing.Down) {
					Side.sprite = Hitwoman[0];
					Side.transform.localScale = new Vector3 (-0.9f, 0.9f, 0.9f);
					Side.transform.localPosition = new Vector3 (0.38f, -0.08f, 0f);
					Side.transform.localRotation = new Quaternion (0f, 0f, 0.6785f, 0.734f);

				} else {
					Up.sprite = Hitwoman[1];
					Side.sprite = Hitwoman[2];
					Here.sprite = Hitwoman[3];
					Here.transform.localScale = new Vector3 (-0.727f, 0.727f, 0.727f);
					Here.transform.localPosition = new Vector3 (1.55f, 2.01f, 0f);
					Here.transform.localRotation = new Quaternion (0f, 0f, 0.15384f, 0.988f);
					Side.transform.localScale = new Vector3 (0.871f, 0.871f, 0.871f);
					Side.transform.localRotation = new Quaternion (0f, 0f, 0.638f, 0.769f);
				}
				break;
			case( PlayerScript.Power.Kid ):

				Here.transform.localScale = new Vector3 (-0.727f, 0.727f, 0.727f);
				Here.transform.localPosition = new Vector3 (0.85f, 0.93f, 0f);
				Here.transform.localRotation = new Quaternion (0f, 0f, 0.116f, 0.993f);
				// Both facing branches give Side the same scale and differ only in its rotation.
				if (myScript.face == PlayerScript.Facing.Up) {
					Side.transform.localScale = new Vector3 (0.775f, 0.775f, 0.775f);
					Side.transform.localRotation = new Quaternion (0f, 0f, 0.195f, 0.987f);
				} else {
					Side.transform.localScale = new Vector3 (0.775f, 0.775f, 0.775f);
					Side.transform.localRotation = new Quaternion (0f, 0f, 0.462f, 0.886f);
				}
				Down.sprite = Hitwoman[0];
				Up.sprite = Hitwoman[1];
				Side.sprite = Hitwoman[2];
				Here.sprite = Hitwoman[3];
				break;
			case( PlayerScript.Power.Matador ):
				Side.transform.localScale = new Vector3 (-1f, 1f, 1f);
				Down.sprite = Hitwoman[0];
				Up.sprite = Hitwoman[1];
				Side.sprite = Hitwoman[2];
				Here.sprite = Hitwoman[3];
				break;
			case( PlayerScript.Power.Botanist ):
				Down.sprite = Hitwoman[0];
				Up.sprite = Hitwoman[1];
				Side.sprite = Hitwoman[2];
				Here.sprite = Hitwoman[3];
				break;
			}
			break;
		// This follows the Hitwoman-opponent layout with Kid sprites; a local Kid has no case, so
		// nothing changes.
		case( PlayerScript.Power.Kid ):
			switch (myScript.power) {
			case( PlayerScript.Power.Mechanic ):
				Side.transform.localScale = new Vector3 (-0.788f, 0.788f, 0.788f);
				Up.transform.localScale = new Vector3 (0.0866f, 0.0866f, 0.0866f);
				Down.sprite = Kid[0];
				Up.sprite = Kid[1];
				Side.sprite = Kid[2];
				Here.sprite = Kid[3];
				break;
			// As in the other Hitwoman branches, only Down is set.
			case( PlayerScript.Power.Hitwoman ):
				Down.sprite = Kid[0];
				Down.transform.localScale = new Vector3(0.0979f, 0.0979f, 0.0979f);
				Down.transform.localPosition = new Vector3 (0.114f, 0.273f, 0f);
				Down.transform.localRotation = new Quaternion (0f, 0f, -0.27f, 0.963f);
				break;
			case( PlayerScript.Power.Hunter ):
				// Facing Down puts the first sprite on Side and leaves Down, Up and Here
				// unchanged. Otherwise Side, Here and Up are repositioned and take sprites 1 to 3.
				if (myScript.face == PlayerScript.Facing.Down) {
					Side.sprite = Kid[0];
					Side.transform.localRotation = new Quaternion (0f, 0f, 0.704f, 0.710f);
					Side.transform.localScale = new Vector3(0.836f, 0.836f, 0.836f);
					Side.transform.localPosition = new Vector3 (-0.17f, -1.16f, 0f);
				} else {
					Side.transform.localRotation = new Quaternion (0f, 0f, 0.522f, 0.853f);
					Side.transform.localScale = new Vector3(0.836f, 0.836f, 0.836f);

					Here.transform.localPosition = new Vector3 (-0.1f, 0.999f, 0f);
					Here.transform.localRotation = new Quaternion (0f, 0f, 0.177f, 0.984f);
					Here.transform.localScale = new Vector3 (0.785f, 0.785f, 0.785f);

					Up.transform.localRotation = new Quaternion (0f, 0f, -0.0715f, 0.997f);
					Up.transform.localScale = new Vector3 (0.898f, 0.898f, 0.898f); 

					Up.sprite = Kid[1];
					Side.sprite = Kid[2];
					Here.sprite = Kid[3];
				}
				break;
			case( PlayerScript.Power.Matador ):
				Side.transform.localScale = new Vector3 (-1f, 1f, 1f);
				Down.sprite = Kid[0];
				Up.sprite = Kid[1];
				Side.sprite = Kid[2];
				Here.sprite = Kid[3];
				break;
			case( PlayerScript.Power.Botanist ):
				// This branch moves and scales this object's own transform rather than a single
				// renderer, so every child renderer shrinks to a tenth.
				transform.localPosition = new Vector3 (-0.1f, -0.1f,  0f);
				transform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
				Down.sprite = Kid[0];
				Up.sprite = Kid[1];
				Side.sprite = Kid[2];
				Here.sprite = Kid[3];
				break;
			}
			break;
		// The Botanist opponent repeats the Kid-opponent values for Mechanic, Hitwoman and Hunter.
		// Its Kid case reuses the Hitwoman-opponent values, except that Here is unmirrored at 0.8
		// and Down is scaled to 0.9. A local Botanist has no case.
		case( PlayerScript.Power.Botanist ):
			switch(myScript.power){
				case( PlayerScript.Power.Mechanic):
					Side.transform.localScale = new Vector3 (-0.788f, 0.788f, 0.788f);
					Up.transform.localScale = new Vector3 (0.0866f, 0.0866f, 0.0866f);
					Down.sprite = Botanist[0];
					Up.sprite = Botanist[1];
					Side.sprite = Botanist[2];
					Here.sprite = Botanist[3];
					break;
				case( PlayerScript.Power.Hitwoman ):
					Down.sprite = Botanist[0];
					Down.transform.localScale = new Vector3(0.0979f, 0.0979f, 0.0979f);
					Down.transform.localPosition = new Vector3 (0.114f, 0.273f, 0f);
					Down.transform.localRotation = new Quaternion (0f, 0f, -0.27f, 0.963f);
					break;
				case( PlayerScript.Power.Hunter ):
					if (myScript.face == PlayerScript.Facing.Down) {
						Side.sprite = Botanist[0];
						Side.transform.localRotation = new Quaternion (0f, 0f, 0.704f, 0.710f);
						Side.transform.localScale = new Vector3(0.836f, 0.836f, 0.836f);
						Side.transform.localPosition = new Vector3 (-0.17f, -1.16f, 0f);
					} else {
						Side.transform.localRotation = new Quaternion (0f, 0f, 0.522f, 0.853f);
						Side.transform.localScale = new Vector3(0.836f, 0.836f, 0.836f);

						Here.transform.localPosition = new Vector3 (-0.1f, 0.999f, 0f);
						Here.transform.localRotation = new Quaternion (0f, 0f, 0.177f, 0.984f);
						Here.transform.localScale = new Vector3 (0.785f, 0.785f, 0.785f);

						Up.transform.localRotation = new Quaternion (0f, 0f, -0.0715f, 0.997f);
						Up.transform.localScale = new Vector3 (0.898f, 0.898f, 0.898f); 

						Up.sprite = Botanist[1];
						Side.sprite = Botanist[2];
						Here.sprite = Botanist[3];
					}
					break;
				case( PlayerScript.Power.Kid ):
					Here.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
					Here.transform.localPosition = new Vector3 (0.85f, 0.93f, 0f);
					Here.transform.localRotation = new Quaternion (0f, 0f, 0.116f, 0.993f);
					Down.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
					if (myScript.face == PlayerScript.Facing.Up) {
						Side.transform.localScale = new Vector3 (0.775f, 0.775f, 0.775f);
						Side.transform.localRotation = new Quaternion (0f, 0f, 0.195f, 0.987f);
					} else {
						Side.transform.localScale = new Vector3 (0.775f, 0.775f, 0.775f);
						Side.transform.localRotation = new Quaternion (0f, 0f, 0.462f, 0.886f);
					}
					Down.sprite = Botanist[0];
					Up.sprite = Botanist[1];
					Side.sprite = Botanist[2];
					Here.sprite = Botanist[3];
					break;
				case( PlayerScript.Power.Matador ):
					Side.transform.localScale = new Vector3 (-1f, 1f, 1f);
					Down.sprite = Botanist[0];
					Up.sprite = Botanist[1];
					Side.sprite = Botanist[2];
					Here.sprite = Botanist[3];
					break;
			}
			break;
		// The Matador opponent follows the same pattern with its own scales; a local Matador has
		// no case and changes nothing.
		case( PlayerScript.Power.Matador ):
			switch (myScript.power) {
				case( PlayerScript.Power.Mechanic ):
					Side.transform.localScale = new Vector3 (-0.92f, 0.92f, 0.92f);
					Up.transform.localScale = new Vector3 (0.0866f, 0.0866f, 0.0866f);
					Down.transform.localScale = new Vector3(0.111f, 0.111f, 0.111f);
					Down.sprite = Matador[0];
					Up.sprite = Matador[1];
					Side.sprite = Matador[2];
					Here.sprite = Matador[3];
					break;
				case( PlayerScript.Power.Hitwoman ):
					Down.sprite = Matador[0];
					Down.transform.localScale = new Vector3(0.11f, 0.11f, 0.11f);
					Down.transform.localPosition = new Vector3 (0.114f, 0.273f, 0f);
					Down.transform.localRotation = new Quaternion (0f, 0f, -0.27f, 0.963f);
					break;
				case( PlayerScript.Power.Botanist ):
					Here.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
					Down.sprite = Matador[0];
					Up.sprite = Matador[1];
					Side.sprite = Matador[2];
					Here.sprite = Matador[3];
					break;
				// Facing Down enlarges Side to 1.1 instead of 0.836. Other facings set Side to 1
				// and reuse the Here and Up values of the other Hunter branches.
				case( PlayerScript.Power.Hunter ):
					if (myScript.face == PlayerScript.Facing.Down) {
						Side.sprite = Matador[0];
						Side.transform.localRotation = new Quaternion (0f, 0f, 0.704f, 0.710f);
						Side.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
						Side.transform.localPosition = new Vector3 (-0.17f, -1.16f, 0f);
					} else {
						Side.transform.localRotation = new Quaternion (0f, 0f, 0.522f, 0.853f);
						Side.transform.localScale = new Vector3(1f, 1f, 1f);

						Here.transform.localPosition = new Vector3 (-0.1f, 0.999f, 0f);
						Here.transform.localRotation = new Quaternion (0f, 0f, 0.177f, 0.984f);
						Here.transform.localScale = new Vector3 (0.785f, 0.785f, 0.785f);

						Up.transform.localRotation = new Quaternion (0f, 0f, -0.0715f, 0.997f);
						Up.transform.localScale = new Vector3 (0.898f, 0.898f, 0.898f); 

						Up.sprite = Matador[1];
						Side.sprite = Matador[2];
						Here.sprite = Matador[3];
					}
					break;
				case( PlayerScript.Power.Kid ):
					Here.transform.localScale = new Vector3 (-0.92f, 0.92f, 0.92f);
					Here.transform.localPosition = new Vector3 (0.85f, 0.93f, 0f);
					Here.transform.localRotation = new Quaternion (0f, 0f, 0.091f, 0.996f);
					// Both facing branches share Side's scale of 0.971 and differ only in its
					// rotation.
					if (myScript.face == PlayerScript.Facing.Up) {
						Side.transform.localScale = new Vector3 (0.971f, 0.971f, 0.971f);
						Side.transform.localRotation = new Quaternion (0f, 0f, 0.560f, 0.828f);
					} else {
						Side.transform.localScale = new Vector3 (0.971f, 0.971f, 0.971f);
						Side.transform.localRotation = new Quaternion (0f, 0f, 0.462f, 0.886f);
					}
					Down.sprite = Matador[0];
					Up.sprite = Matador[1];
					Side.sprite = Matador[2];
					Here.sprite = Matador[3];
					break;
			}
			break;
		}
	}
}
