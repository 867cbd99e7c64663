/*
 * Pins rocks and turns them with player id's map orientation while the game state is Prepare, and
 * does nothing in any other state. Objects named Rock2 and Rock3 are set each frame to fixed local
 * x and y coordinates, keeping their own z, before the rotation step runs.
 */
using UnityEngine;

public class Rocks2 : MonoBehaviour {
	
	private GameManager GM;
	private MManager MM;
	
	public int id;
	
	void Start () {
		GM = GameObject.Find("GameManager").GetComponent<GameManager>();
		MM = GameObject.Find("MGMT").GetComponent<MManager>();
	}
	
	void Update () {
		if(GM.state == GameManager.GameState.Prepare){
			// Matching is by gameObject.name, so renaming the object stops the pinning.
			if(gameObject.name == "Rock2"){
				transform.localPosition = new Vector3(32.069f, 36.498f, transform.localPosition.z);
			}
			if(gameObject.name == "Rock3"){
				transform.localPosition = new Vector3(38.067f, 33.459f, transform.localPosition.z);
			}
			// Orientation n uses MManager.Rotations[n-1]. Mode 1 lerps by turnSpeed each frame so
			// the rock eases in, and orientations outside 1 to 4 leave the rotation unchanged.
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
		}
	}
}
