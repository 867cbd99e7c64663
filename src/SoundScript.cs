/*
 * Plays footstep and ability sounds for player id, driven by that player's PlayerScript state
 * during the Game and End states. Each sound is guarded by a flag so it plays once per state entry
 * instead of every frame. playedG guards footsteps, playedP guards prepare and trigger sounds, and
 * playedA guards attack sounds. wonTimer delays most attack sounds after the Won status begins.
 */
using UnityEngine;

public class SoundScript : MonoBehaviour {

	public int id;
	
	public AudioSource GrassSource;
	public AudioSource ActionSource;
	
	public GameObject P1, P2;
	public PlayerScript myP;
	
	public AudioClip grass_walk, grass_kill;
	public AudioClip[] attackFX, prepareFX;
	public AudioClip whistle;
	
	private bool playedG = false;
	private bool playedA = false;
	private bool playedP = false;
	
	/// <summary>
	/// Accumulates seconds in Won and in Hitwoman shooting; only the Hitwoman fallback branch
	/// resets it, so for other powers it keeps counting across Won periods.
	/// </summary>
	private float wonTimer = 0f;
	
	void Start () {
		if(id == 1){
			myP = P1.GetComponent<PlayerScript>();
		} else if(id == 2){
			myP = P2.GetComponent<PlayerScript>();
		}
	}
	
	void playGrass(AudioClip clip){
		// Pitch falls between 0.95 and 1.45, so repeated steps sound slightly different.
		GrassSource.pitch = Random.value * 0.5f + 0.95f;
		GrassSource.PlayOneShot(clip);
	}
	
	void Update () {
		if(GameManager.ins.state == GameManager.GameState.Game || GameManager.ins.state == GameManager.GameState.End){
		
			// A step sound plays once when movement starts while visibility is 1; stopping or
			// turning invisible clears the flag for the next one.
			if(myP.isMoving == true && myP.visibility == 1){
				if(playedG == false){
					playGrass(grass_walk);
					playedG = true;
				}
			} else{
				playedG = false;
			}
			
			// Clip indices per power: Hunter 0, Kid 1, Mechanic 2, Hitwoman 3 and 4, Matador 5,
			// Botanist 6, so both arrays need at least seven entries.
			switch(myP.power){
			case PlayerScript.Power.Hunter:
				// Nothing in this class sets playedA back to false, so each attack clip plays at
				// most once for this component.
				if(myP.astate == PlayerScript.ActiveStatus.Won){
					if(playedA == false){
						ActionSource.PlayOneShot(attackFX[0]);
						playedA = true;
					}
				} else if(myP.astate == PlayerScript.ActiveStatus.Prepare){
					if(playedP == false){
						ActionSource.PlayOneShot(prepareFX[0]);
						playedP = true;
					}
				} else if(myP.input_ability == true && myP.astate == PlayerScript.ActiveStatus.Ready){
					if(playedP == false){
						ActionSource.PlayOneShot(whistle);
						playedP = true;
					}
				}else{
					playedP = false;
				}
				break;
			case PlayerScript.Power.Kid:
				if(myP.astate == PlayerScript.ActiveStatus.Won){
					wonTimer += Time.deltaTime;
					// Kid waits 0.9 s after Won begins; Mechanic, Matador and Botanist wait 0.2 s.
					if(playedA == false && wonTimer > 0.9f){
						ActionSource.PlayOneShot(attackFX[1]);
						playedA = true;
					}
				} else if(myP.astate == PlayerScript.ActiveStatus.Prepare){
					if(playedP == false){
						ActionSource.PlayOneShot(prepareFX[1]);
						playedP = true;
					}
				}else{
					playedP = false;
				}
				break;
			case PlayerScript.Power.Mechanic:
				if(myP.astate == PlayerScript.ActiveStatus.Won){
					wonTimer += Time.deltaTime;
					if(playedA == false && wonTimer > 0.2f){
						ActionSource.PlayOneShot(attackFX[2]);
						playedA = true;
					}
				} else if(myP.astate == PlayerScript.ActiveStatus.Prepare){
					if(playedP == false){
						ActionSource.PlayOneShot(prepareFX[2]);
						playedP = true;
					}
				}else{
					playedP = false;
				}
				break;
			case PlayerScript.Power.Matador:
				if(myP.astate == PlayerScript.ActiveStatus.Won){
					wonTimer += Time.deltaTime;
					if(playedA == false && wonTimer > 0.2f){
						ActionSource.PlayOneShot(attackFX[5]);
						playedA = true;
					}
				} else if(myP.astate == PlayerScript.ActiveStatus.Prepare){
					if(playedP == false){
						ActionSource.PlayOneShot(prepareFX[5]);
						playedP = true;
					}
				}else{
					playedP = false;
				}
				break;
			case PlayerScript.Power.Botanist:
				if(myP.astate == PlayerScript.ActiveStatus.Won){
					wonTimer += Time.deltaTime;
					if(playedA == false && wonTimer > 0.2f){
						ActionSource.PlayOneShot(attackFX[6]);
						playedA = true;
					}
				} else if(myP.astate == PlayerScript.ActiveStatus.Prepare){
					if(playedP == false){
						ActionSource.PlayOneShot(prepareFX[6]);
						playedP = true;
					}
				}else{
					playedP = false;
				}
				break;
			case PlayerScript.Power.Hitwoman:
				if(myP.astate == PlayerScript.ActiveStatus.Won){
					// myS.shot picks between the two Hitwoman attack clips, each after 0.2 s.
					if(myP.myS.shot == true){
						wonTimer += Time.deltaTime;
						if(playedA == false && wonTimer > 0.2f){
							ActionSource.PlayOneShot(attackFX[3]);
							playedA = true;
						}
					} else{
						wonTimer += Time.deltaTime;
						if(playedA == false && wonTimer > 0.2f){
							ActionSource.PlayOneShot(attackFX[4]);
							playedA = true;
						}
					}
				} else if(myP.input_ability == true && myP.abilScript.oneOff == true && myP.astate == PlayerScript.ActiveStatus.Ready){
					if(playedP == false){
						ActionSource.PlayOneShot(prepareFX[3]);
						playedP = true;
					}
				} else if(myP.myS.shooting == true && myP.abilScript.oneOff == false && myP.astate == PlayerScript.ActiveStatus.Ready){
					wonTimer += Time.deltaTime;
					if(playedA == false && wonTimer > 0.1f){
						ActionSource.pitch = Random.value * 0.5f + 0.95f;
						ActionSource.PlayOneShot(attackFX[3]);
						playedA = true;
					}
				} else if(myP.astate == PlayerScript.ActiveStatus.Prepare){
					if(playedP == false){
						ActionSource.PlayOneShot(prepareFX[4]);
						playedP = true;
					}
				} else{
					// Any other status resets the timer and the prepare flag, so the next Ready
					// press or Prepare plays again.
					wonTimer = 0f;
					playedP = false;
				}
				break;
			}
		}
	}
}
