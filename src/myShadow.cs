/*
 * Picks and plays a character's shadow animation every frame from the linked PlayerScript's state.
 * During the Prepare game state it records whether the player's and the opponent's orientations
 * lie on the same axis, and that relation later chooses between vertical and horizontal strike
 * clips. Unless the tutorial value is zero for player 1, it layers the sprites by the end tile's
 * level and then chooses clips by the player's active status. A Prepare status arms readyTo, and
 * the next Attacking, Striking or Slashing status plays its clip once and disarms it.
 */
using UnityEngine;

public class myShadow : MonoBehaviour {
	public enum Character {hunter, boy, mechanic, hitwoman, matador, botanist};
	public Character ch;
	/// <summary>
	/// Unknown until the first Prepare-state frame sets it; while Unknown, the strike branch plays
	/// no shadow clip.
	/// </summary>
	enum DirRelaysh{Unknown,Same,Opp};
	DirRelaysh relaysh;
	public PlayerScript player;
	public Animation myAnim;
	public SpriteRenderer blur;
	public SpriteRenderer [] srenderers;
	/// <summary>
	/// Sorting base, ten times the end tile's level; it keeps its last value when the player id is
	/// neither 1 nor 2.
	/// </summary>
	int slevel = 0;

	/// <summary>
	/// Armed by a Prepare status and cleared by the first attack, strike or slash frame, so those
	/// clips start once per preparation.
	/// </summary>
	bool readyTo = false;

	/// <summary>
	/// Clip names are filled in only on Ready and Idle frames, and the idle/ready branch below
	/// reads them in that same frame.
	/// </summary>
	string hunterAnim;
	string hunterCrouchAnim;
	string boyAnim;
	string boyCrouchAnim;
	string MAnim;
	string MCrouchAnim;
	string CAnim;
	string CCrouchAnim;
	string matAnim;
	string matCrouchAnim;
	string botAnim;
	string botCrouchAnim;

	// Use this for initialization
	void Start () {
		readyTo = false;
		blur.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		// shadow direction relative to light source
		if (GameManager.ins.state == GameManager.GameState.Prepare) {
			blur.enabled = false;
			switch (player.myOri) {
			case PlayerScript.Orientation.North:
			case PlayerScript.Orientation.South:	
				// Same when both orientations lie on the North–South axis or both on East–West,
				// and Opp when the axes differ; e.g. player North with opponent West gives Opp.
				if (player.oppScript.myOri == PlayerScript.Orientation.North || player.oppScript.myOri == PlayerScript.Orientation.South)
					relaysh = DirRelaysh.Same;
				else if (player.oppScript.myOri == PlayerScript.Orientation.East || player.oppScript.myOri == PlayerScript.Orientation.West) 
					relaysh = DirRelaysh.Opp;
				break;
			case PlayerScript.Orientation.East:
			case PlayerScript.Orientation.West:
				if (player.oppScript.myOri == PlayerScript.Orientation.North || player.oppScript.myOri == PlayerScript.Orientation.South)
					relaysh = DirRelaysh.Opp;	
				else if (player.oppScript.myOri == PlayerScript.Orientation.East || player.oppScript.myOri == PlayerScript.Orientation.West)
					relaysh = DirRelaysh.Same;
				break;
			default:
				break;
			}
		}
		// choose animations
		if (GameManager.ins.tutorial != 0 || player.id != 1) {
			// shadow layer
			switch (player.id) {
			case 1: 
				// Player 1 uses the tile's level2 and player 2 its level; e.g. level 3 gives 30,
				// so the sprites sort at 32 and the blur, in the strike branch, at 33.
				slevel = 10 * player.endTile.GetComponent<TileScript>().level2;
				break;
			case 2: 
				slevel = 10 * player.endTile.GetComponent<TileScript>().level;
				break;
			default:
				break;
			}
			for (int i=0; i<srenderers.Length; i++) {			
				srenderers[i].sortingOrder = slevel + 2;
			}
			// Puts the blur on layer 10 for player 1 and 11 for player 2.
			blur.gameObject.layer = 9 + player.id;

			// 캐릭터별 대기모션
			if (player.astate == PlayerScript.ActiveStatus.Ready) {
		// 잠복ready
				hunterAnim = "HIdleReady";
				// Each character has a standing and a crouching name; which one plays depends on
				// visibility further down.
				hunterCrouchAnim = "HCrouchReady";
				boyAnim = "KReady";
				boyCrouchAnim = "KCrouchReady";
				MAnim = "MReady";
				MCrouchAnim = "MCrouchReady";
				CAnim = "CReady";
				CCrouchAnim =  "CCrouchReady";
				matAnim = "matReady";
				matCrouchAnim = "matCrouchReady";
				botAnim = "botIdle";
				botCrouchAnim = "botCrouchIdle";
				blur.enabled = false;
			}else if (player.astate == PlayerScript.ActiveStatus.Idle){
		// idle
				hunterAnim = "HIdle";
				hunterCrouchAnim = "HCrouch";
				boyAnim = "KIdle";
				boyCrouchAnim = "KCrouch";
				MAnim = "MIdle";
				MCrouchAnim = "MCrouch";
				CAnim = "CIdle";
				CCrouchAnim =  "CCrouch";
				matAnim = "matIdle";
				matCrouchAnim = "matCrouchIdle";
				botAnim = "botReady";
				botCrouchAnim = "botCrouchReady";
				blur.enabled = false;
			}
			// ready to kill (prepare to move)
			if (player.astate == PlayerScript.ActiveStatus.Prepare ) {
				blur.enabled = false;
				switch (ch) {
				case Character.hunter: 
					// A strike range other than 1 or 2 starts no prepare clip for the hunter,
					// mechanic or matador.
					if (player.strikeRange == 1) {
						myAnim.CrossFade ("HPrepare",0.1f);					
					} else if (player.strikeRange == 2) {
						myAnim.CrossFade ("HPrepare2",0.1f);
					}
					break;
				case Character.boy: 
					myAnim.CrossFade ("KPrepare",0.1f);
					break;
				case Character.mechanic: 
					if (player.strikeRange == 1) {
						myAnim.CrossFade ("MPrepare",0.1f);
					} else if (player.strikeRange == 2) {
						myAnim.CrossFade ("MPrepare2",0.1f);
					}
					break;
				case Character.hitwoman: 
					myAnim.CrossFade ("CPrepare",0.1f);
					break;
				case Character.matador: 
         			if (player.strikeRange == 1) {
						myAnim.CrossFade ("matPrepare",0.1f);
					} else if (player.strikeRange == 2) {
						myAnim.CrossFade ("matPrepare2",0.1f);
					}
					break;
				case Character.botanist: 
					myAnim.CrossFade ("botPrepare2",0.1f);
					break;
				default: 
					break;
				}
				// Set on every Prepare frame, so whichever of Attacking, Striking or Slashing
				// follows finds it armed.
				readyTo = true;
			}else if (player.astate == PlayerScript.ActiveStatus.Attacking && readyTo == true) {
		// attack
				blur.enabled = false;
				if (readyTo == true) {
					switch (ch) {
					case Character.hunter: 
						myAnim.CrossFade ("HAttack",0.1f);
						break;
					case Character.boy: 
						myAnim.CrossFade ("KAttackHere",0.1f);
						break;
					case Character.mechanic: 
						myAnim.CrossFade ("MAttack",0.1f);
						break;
					case Character.hitwoman: 
						myAnim.CrossFade ("CAttack",0.1f);
						break;
					case Character.matador: 
						// Play switches at once, unlike the 0.1-second cross-fades used for the
						// other characters.
						myAnim.Play("matKillHere");
						break;
					case Character.botanist: 
						myAnim.Play("botKillHere");
						break;
					default:
						break;
					}
					// Disarming here means later Attacking frames match no branch of this chain,
					// leaving the started clip to finish.
					readyTo = false;
				}
			} else if (player.astate == PlayerScript.ActiveStatus.Striking && readyTo == true && player.visible == true) {
				blur.sortingOrder = 3 + slevel;
				if (ch == Character.hunter) {
					// Same axis plays the vertical clip when facing Up or Down and the horizontal
					// one when facing Left or Right, and Opp swaps them; e.g. Opp with facing Up
					// plays HShadowHor.
					switch (relaysh) {
					case DirRelaysh.Same:
						switch (player.face) {
						case PlayerScript.Facing.Up:
						case PlayerScript.Facing.Down:
							myAnim.Play ("HShadowVert");
							break;
						case PlayerScript.Facing.Left:
						case PlayerScript.Facing.Right:
							myAnim.Play ("HShadowHor");
							break;
						}
						break;
					case DirRelaysh.Opp:
						switch (player.face) {
						case PlayerScript.Facing.Up:
						case PlayerScript.Facing.Down:
							myAnim.Play ("HShadowHor");
							break;
						case PlayerScript.Facing.Left:
						case PlayerScript.Facing.Right:
							myAnim.Play ("HShadowVert");
							break;
						}
						break;
					default:
						break;
					}
				} else if (ch == Character.mechanic) {
					// The mechanic, matador and botanist follow the hunter's mapping with their
					// own clip names; the boy and hitwoman get no strike clip here.
					switch (relaysh) {
					case DirRelaysh.Same:
						switch (player.face) {
						case PlayerScript.Facing.Up:
						case PlayerScript.Facing.Down:
							myAnim.Play ("MShadowVert");
							break;
						case PlayerScript.Facing.Left:
						case PlayerScript.Facing.Right:
							myAnim.Play ("MShadowHor");
							break;
						}
						break;
					case DirRelaysh.Opp:
						switch (player.face) {
						case PlayerScript.Facing.Up:
						case PlayerScript.Facing.Down:
							myAnim.Play ("MShadowHor");
							break;
						case PlayerScript.Facing.Left:
						case PlayerScript.Facing.Right:
							myAnim.Play ("MShadowVert");
							break;
						}
						break;
					default:
						break;
					}
				}else if (ch == Character.matador) {
					switch (relaysh) {
					case DirRelaysh.Same:
						switch (player.face) {
						case PlayerScript.Facing.Up:
						case PlayerScript.Facing.Down:
							myAnim.Play ("MatShadowVert");
							break;
						case PlayerScript.Facing.Left:
						case PlayerScript.Facing.Right:
							myAnim.Play ("MatShadowHor");
							break;
						}
						break;
					case DirRelaysh.Opp:
						switch (player.face) {
						case PlayerScript.Facing.Up:
						case PlayerScript.Facing.Down:
							myAnim.Play ("MatShadowHor");
							break;
						case PlayerScript.Facing.Left:
						case PlayerScript.Facing.Right:
							myAnim.Play ("MatShadowVert");
							break;
						}
						break;
					default:
						break;
					}
				} else if (ch == Character.botanist) {
					switch (relaysh) {
					case DirRelaysh.Same:
						switch (player.face) {
						case PlayerScript.Facing.Up:
						case PlayerScript.Facing.Down:
							myAnim.Play ("botShadowVert");
							break;
						case PlayerScript.Facing.Left:
						case PlayerScript.Facing.Right:
							myAnim.Play ("botShadowHor");
							break;
						}
						break;
					case DirRelaysh.Opp:
						switch (player.face) {
						case PlayerScript.Facing.Up:
						case PlayerScript.Facing.Down:
							myAnim.Play ("botShadowHor");
							break;
						case PlayerScript.Facing.Left:
						case PlayerScript.Facing.Right:
							myAnim.Play ("botShadowVert");
							break;
						}
						break;
					default:
						break;
					}
				}
				// Cleared even when no clip matched, such as for the boy or hitwoman, so a strike
				// runs this branch for one frame only.
				readyTo = false;
			} else if (player.astate == PlayerScript.ActiveStatus.Slashing && readyTo == true && player.visible ==true) {
				if (ch == Character.boy) {
					switch (player.face) {
					case PlayerScript.Facing.Up:
					case PlayerScript.Facing.Down:
						// Works out the axis relation inline from both orientations rather than
						// from relaysh, so it does not depend on the Prepare-state snapshot; e.g.
						// facing Up with both players on the East–West axis plays KShadowVert.
						if (player.oppScript.myOri == PlayerScript.Orientation.North || player.oppScript.myOri == PlayerScript.Orientation.South) {
							if (player.myOri == PlayerScript.Orientation.North || player.myOri == PlayerScript.Orientation.South)
								myAnim.Play ("KShadowVert");
							else
								myAnim.Play ("KShadowHor");
						} else if (player.myOri == PlayerScript.Orientation.East || player.myOri == PlayerScript.Orientation.West) {
							if (player.oppScript.myOri == PlayerScript.Orientation.East || player.oppScript.myOri == PlayerScript.Orientation.West)
								myAnim.Play ("KShadowVert");
							else
								myAnim.Play ("KShadowHor");
						}
						break;
					case PlayerScript.Facing.Left:
					case PlayerScript.Facing.Right:
						// Left or Right facing mirrors the Up/Down case: matching axes give the
						// horizontal clip and differing axes the vertical one.
						if (player.oppScript.myOri == PlayerScript.Orientation.North || player.oppScript.myOri == PlayerScript.Orientation.South) {
							if (player.myOri == PlayerScript.Orientation.North || player.myOri == PlayerScript.Orientation.South)
								myAnim.Play ("KShadowHor");
							else
								myAnim.Play ("KShadowVert");
						} else if (player.myOri == PlayerScript.Orientation.East || player.myOri == PlayerScript.Orientation.West) {
							if (player.oppScript.myOri == PlayerScript.Orientation.East || player.oppScript.myOri == PlayerScript.Orientation.West)
								myAnim.Play ("KShadowHor");
							else
								myAnim.Play ("KShadowVert");
						}
						break;
					default:
						break;
					}
				} 
				// Only the boy has a slash shadow clip; the other characters just disarm.
				readyTo = false;
			} else if ((player.astate == PlayerScript.ActiveStatus.Idle) || (player.astate == PlayerScript.ActiveStatus.Ready)) {
		// idle or ready
				blur.enabled = false;
				// Clearing here drops an armed flag if the player returns to Ready or Idle without
				// attacking.
				readyTo = false;
				// Visibility 1 cross-fades to the standing clip and 0 to the crouching one, both
				// skipped once playedAnim is set, and visibility 2 does nothing. The hunter fades
				// over 0.3 seconds for both, the boy 0.3 standing and 0.1 crouching, and the
				// others 0.1.
				if (player.visibility == 1 && player.playedAnim == false) {		// visible idle
					if (ch == Character.hunter) {
						myAnim.CrossFade (hunterAnim,0.3f);
					} else if (ch == Character.boy) {
						myAnim.CrossFade (boyAnim,0.3f);
					} else if (ch == Character.mechanic) {
						myAnim.CrossFade (MAnim,0.1f);
					} else if (ch == Character.hitwoman) {
						myAnim.CrossFade (CAnim,0.1f);
					} else if (ch == Character.matador) {
						myAnim.CrossFade (matAnim,0.1f);
					}else if (ch == Character.botanist) {
						myAnim.CrossFade (botAnim,0.1f);
					}
				} else if (player.visibility == 0 && player.playedAnim == false) {		// notvisible idle
					if (ch == Character.hunter) {
						myAnim.CrossFade (hunterCrouchAnim,0.3f);
					} else if (ch == Character.boy) {
						myAnim.CrossFade (boyCrouchAnim,0.1f);
					} else if (ch == Character.mechanic) {
						myAnim.CrossFade (MCrouchAnim,0.1f);
					} else if (ch == Character.hitwoman) {
						myAnim.CrossFade (CCrouchAnim,0.1f);
					} else if (ch == Character.matador) {
						myAnim.CrossFade (matCrouchAnim,0.1f);
					}else if (ch == Character.botanist) {
						myAnim.CrossFade (botCrouchAnim,0.1f);
					}
				} else if (player.visibility == 2) {
					// shadowism anim
				}
			}
		// stuck animation
			if (player.astate == PlayerScript.ActiveStatus.Stuck) {
				// A separate if rather than part of the chain above, though no branch of that
				// chain matches Stuck, so only this one acts; the boy cross-fades over half a
				// second while the others switch at once with Play.
				blur.enabled = false;
				switch (ch) {
				case Character.hunter: 
					myAnim.Play ("HTired");
					break;
				case Character.boy: 
					myAnim.CrossFade ("KTired",0.5f);
					break;
				case Character.mechanic: 
					myAnim.Play ("MTired");
					break;
				case Character.hitwoman: 
					myAnim.Play ("CStuck");
					break;
				case Character.matador: 
					myAnim.Play ("matTired");
					break;
				case Character.botanist: 
					myAnim.Play ("botTired"); 
					break;
				default:
					break;
				}
			}
		}
	}
}
