using UnityEngine;

/// <summary>
/// Turns each player's fog to match that player's map orientation, only during Prepare.
/// </summary>
public class FogScript : MonoBehaviour {

	public int id;
	public MManager mm;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (GameManager.ins.state == GameManager.GameState.Prepare) {
			switch (id) {
			case 1:
				// Orientation runs from 1 to 4, so subtracting 1 gives a Rotations index from 0 to
				// 3.
				transform.localRotation = mm.Rotations[mm.mapOrientation1 - 1];
				break;
			case 2:
				transform.localRotation = mm.Rotations[mm.mapOrientation2 - 1];
				break;
			}
		}
	}
}
