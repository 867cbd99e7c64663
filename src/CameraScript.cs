/*
 * Runs one player's camera, chosen by id, through the game states read each frame from
 * GameManager.ins. In Prepare it plays the opening pan and narrows player 2's viewport to half
 * width, and it reskins bodySwap with the opponent's character art. In Game it eases toward newPos
 * and handles the tutorial panel and the hide-and-seek role text. In End it slides the border
 * sprites for the winner and then shows killObj. After the state branch, every frame refreshes
 * newPos and the zoom from the player, so the Game follow always chases the target set one frame
 * earlier.
 */
using UnityEngine;
using System.Collections;

public class CameraScript : MonoBehaviour {

	/// <summary>
	/// Found by name in Start; Update reads both this reference and the static GameManager.ins.
	/// </summary>
	private GameManager GM;
	/// <summary>
	/// Set once the FirstTime tutorial trigger has fired, so the trigger is not sent again while
	/// this stays true.
	/// </summary>
	private bool toldShake;
	/// <summary>
	/// Flipped between 1 and 2 by waitToSwitch.
	/// </summary>
	private int cameraRot = 1;
	public bool zoomEnabled;
	public bool visibility;
	public int id;
	public float smooth;
	public GameObject PObj;
	private PlayerScript player;
	private Vector3 relCameraPos;
	private float relCameraPosMag;
	/// <summary>
	/// Follow target, written at the end of Update and read by the Game branch on the next frame.
	/// </summary>
	private Vector3 newPos;
	public Controller controller;
	private Quaternion newRot;
	public bool canZoom;
	/// <summary>
	/// Viewport staged here and copied into myCam.rect by Update, startCamera and endCamera.
	/// </summary>
	private Rect newRect;
	private Rect oppRect;
	private Camera myCam;
	private Vector3 originPosition;
	private Quaternion originRotation;
	/// <summary>
	/// Subtracted from shake_intensity on each physics step. For example, Shake(0.05) with a decay
	/// of 0.01 jitters for about five FixedUpdate steps.
	/// </summary>
	private float shake_decay;
	private float shake_intensity;
	private bool shaking = false;
	private Transform _transform;
	public bool activated;
	public UnityEngine.UI.Image border;
	/// <summary>
	/// Intro target for player 2's camera, picked by startCamera from startCameraTimer.
	/// </summary>
	private Vector3 startPos;
	public float startCameraTimer;
	public bool test;
	/// <summary>
	/// Grows only while this player has won under the Fine circumstance; past 0.2 s, killObj is
	/// shown.
	/// </summary>
	private float endTimer;
	public GameObject BotBorder;
	public GameObject TopBorder;
	/// <summary>
	/// Time since the player's shot while a won Hitwoman is in play; past 0.5 s, the camera swings
	/// to the opponent.
	/// </summary>
	private float shotCameraTimer;

	public GameObject you;
	public GameObject killObj;
	public CameraPerson CP;
	/// <summary>
	/// Renderers that Prepare reskins. The HITWOMAN camera writes slots 0–3, so it needs four
	/// entries.
	/// </summary>
	public SpriteRenderer[] bodySwap;
	public Sprite[] HSprites;
	public Sprite[] KSprites;
	public Sprite[] MSprites;
	public Sprite[] CSprites;
	public Sprite[] MatSprites;
	public Sprite[] BSprites;
	public ColorCorrectionCurves colorCorrection;
	public Transform inst;
	public SpriteRenderer roleText;
	public Sprite[] roles;
	private float shakeTimer;

	// Use this for initialization
	void Start () {
		// The tag is built from id, so id 2 looks for "Player2". If no object has that tag, PObj
		// is null and the next line throws.
		PObj = GameObject.FindGameObjectWithTag ("Player"+id);
		player = PObj.GetComponent<PlayerScript> ();
		GM = GameObject.Find("GameManager").GetComponent<GameManager> ();
		myCam = gameObject.GetComponent<Camera> ();
		// Player 2's camera starts the first tutorial stage on Player2 with a full-screen
		// viewport, which Update then narrows.
		if (id == 2 && GM.tutorial == 0) {
			this.transform.position = GameObject.Find ("Player2").transform.position;
			myCam.rect = new Rect (0f, 0f, 1f, 1f);
		}

		border = GameObject.Find ("Border").GetComponent<UnityEngine.UI.Image>();
		colorCorrection = GetComponent<ColorCorrectionCurves> ();
		// Kept hidden until hide-and-seek play shows it.
		roleText.enabled = false;
	}

	void Update () {
		if (GameManager.ins.state == GameManager.GameState.Prepare) {
			// Applied to the orthographic size by the lerp at the end of Update once tutorial is
			// not 0.
			player.cameraSize = 2.5f;
			canZoom = true;
			// Tutorial stages 0 and 1 are the opening pan.
			if (GM.tutorial < 2) {
				if (GM.tutorial == 0) {
					startCamera ();
				}
				if (id == 2) {
					// The width only falls while startCamera copies newRect into the viewport,
					// during its 5.5–8 s window. Each frame there removes deltaTime, so a width of
					// 1 reaches 0.5 in about half a second, and the else branch then holds it at
					// 0.5.
					if (myCam.rect.width > 0.5f) {
						newRect = new Rect (0f, 0f, myCam.rect.width-Time.deltaTime, 1f);
						transform.position = Vector3.Lerp (transform.position, startPos, Time.deltaTime * 1.9f);
					} else {
						newRect = new Rect (0f, 0f, 0.5f, 1f);
						myCam.rect = new Rect (newRect.x,
						                 newRect.y,
						                 newRect.width,
						                 newRect.height);
						transform.position = Vector3.Lerp (transform.position, startPos, Time.deltaTime * 1.9f);
					}
				} else if (id == 1) {
					// Player 1's camera eases toward its own player with a factor of 1.9 per
					// second.
					transform.position = Vector3.Lerp (transform.position, PObj.transform.position, Time.deltaTime * 1.9f);
				}
			} else {
				newRect = new Rect (0f, 0f, 0.5f, 1f);
				if (GM.mode == GameManager.GameMode.Normal) {
					roleText.enabled = false;
					border.enabled = true;
				} else if (GM.mode == GameManager.GameMode.HideSeek) {
					roleText.enabled = false;
				}
			}
			// Picks the opponent's sprites from CP and player.oppScript.power on every Prepare
			// frame. No inner switch has a case for the camera's own power, so that pairing leaves
			// the sprites unchanged. Setting a slot to null blanks a part the opponent's art does
			// not fill.
			switch (CP) {
			case CameraPerson.HUNTER:
				switch (player.oppScript.power) {
				case PlayerScript.Power.Kid:
					bodySwap [0].sprite = KSprites [0];
					bodySwap [1].sprite = KSprites [1];
					break;
				case PlayerScript.Power.Mechanic:
					bodySwap [0].sprite = MSprites [0];
					bodySwap [1].sprite = MSprites [1];
					break;
				case PlayerScript.Power.Hitwoman:
					bodySwap [0].sprite = CSprites [0];
					bodySwap [1].sprite = CSprites [1];
					break;
				case PlayerScript.Power.Botanist:
					bodySwap [0].sprite = BSprites [0];
					bodySwap [1].sprite = BSprites [1];
					break;
				case PlayerScript.Power.Matador:
					bodySwap [0].sprite = MatSprites [0];
					bodySwap [1].sprite = null;
					break;
				}
				break;
			case CameraPerson.KID:
				switch (player.oppScript.power) {
				case PlayerScript.Power.Hunter:
					bodySwap [0].sprite = HSprites [0];
					bodySwap [1].sprite = null;
					break;
				case PlayerScript.Power.Mechanic:
					bodySwap [0].sprite = MSprites [0];
					bodySwap [1].sprite = MSprites [1];
					break;
				case PlayerScript.Power.Hitwoman:
					bodySwap [0].sprite = CSprites [0];
					bodySwap [1].sprite = CSprites [1];
					break;
				case PlayerScript.Power.Botanist:
					bodySwap [0].sprite = BSprites [0];
					bodySwap [1].sprite = BSprites [1];
					break;
				case PlayerScript.Power.Matador:
					bodySwap [0].sprite = MatSprites [0];
					bodySwap [1].sprite = MatSprites [1];
					break;
				}
				break;
			case CameraPerson.MECHANIC:
				switch (player.oppScript.power) {
				case PlayerScript.Power.Hunter:
					bodySwap [0].sprite = HSprites [0];
					break;
				case PlayerScript.Power.Kid:
					bodySwap [0].sprite = KSprites [0];
					break;
				case PlayerScript.Power.Hitwoman:
					bodySwap [0].sprite = CSprites [0];
					break;
				case PlayerScript.Power.Botanist:
					bodySwap [0].sprite = BSprites [0];
					break;
				case PlayerScript.Power.Matador:
					bodySwap [0].sprite = MatSprites [0];
					break;
				}
				break;
			case CameraPerson.HITWOMAN:
				switch (player.oppScript.power) {
				case PlayerScript.Power.Hunter:
					bodySwap [0].sprite = HSprites [0];
					bodySwap [1].sprite = HSprites [1];
					bodySwap [2].sprite = HSprites [2];
					bodySwap [3].sprite = HSprites [3];
					break;
				case PlayerScript.Power.Kid:
					bodySwap [0].sprite = KSprites [0];
					bodySwap [1].sprite = KSprites [1];
					bodySwap [2].sprite = null;
					bodySwap [3].sprite = null;
					break;
				case PlayerScript.Power.Mechanic:
					bodySwap [0].sprite = MSprites [0];
					bodySwap [1].sprite = MSprites [1];
					bodySwap [2].sprite = null;
					bodySwap [3].sprite = null;
					break;
				case PlayerScript.Power.Botanist:
					bodySwap [0].sprite = BSprites [0];
					// The Botanist art is raised to order 502, and BotBorder goes to 510 so the
					// border still draws over it.
					bodySwap [0].sortingOrder = 502;
					BotBorder.GetComponent<SpriteRenderer> ().sortingOrder = 510;
					bodySwap [1].sprite = null;
					bodySwap [2].sprite = null;
					bodySwap [3].sprite = null;
					break;
				case PlayerScript.Power.Matador:
					bodySwap [0].sprite = MatSprites [0];
					bodySwap [1].sprite = MatSprites [1];
					bodySwap [2].sprite = null;
					bodySwap [3].sprite = null;
					break;
				}
				break;
			case CameraPerson.MATADOR:
				switch (player.oppScript.power) {
				case PlayerScript.Power.Hunter:
					bodySwap [0].sprite = HSprites [0];
					break;
				case PlayerScript.Power.Kid:
					bodySwap [0].sprite = KSprites [0];
					break;
				case PlayerScript.Power.Mechanic:
					bodySwap [0].sprite = MSprites [0];
					break;
				case PlayerScript.Power.Hitwoman:
					bodySwap [0].sprite = CSprites [0];
					break;
				case PlayerScript.Power.Botanist:
					bodySwap [0].sprite = BSprites [0];
					break;
				}
				break;
			case CameraPerson.BOTANIST:
				switch (player.oppScript.power) {
				case PlayerScript.Power.Hunter:
					bodySwap [0].sprite = HSprites [0];
					break;
				case PlayerScript.Power.Kid:
					bodySwap [0].sprite = KSprites [0];
					break;
				case PlayerScript.Power.Mechanic:
					bodySwap [0].sprite = MSprites [0];
					break;
				case PlayerScript.Power.Hitwoman:
					bodySwap [0].sprite = CSprites [0];
					break;
				case PlayerScript.Power.Matador:
					bodySwap [0].sprite = MatSprites [0];
					break;
				}
				break;
			}
		} else if (GameManager.ins.state == GameManager.GameState.Game) {
			// Before winning, the camera follows with Lerp, which slows near the target. After
			// winning, it uses MoveTowards at a constant speed, except for a Hitwoman.
			if (player.astate != PlayerScript.ActiveStatus.Won) {
				transform.position = Vector3.Lerp (transform.position, newPos, smooth * Time.deltaTime);
			} else {
				if (player.power != PlayerScript.Power.Hitwoman) {
					transform.position = Vector3.MoveTowards (transform.position, newPos, smooth * Time.deltaTime);
				} else {
					// For the first 0.5 s after the shot the camera keeps following the player. It
					// then eases toward the opponent with a factor of 8.
					if (player.myS.shot) {
						shotCameraTimer += Time.deltaTime;
						if (shotCameraTimer > 0.5f) {
							transform.position = Vector3.Lerp (transform.position, player.opp.transform.position, Time.deltaTime * 8);
						} else {
							transform.position = Vector3.Lerp (transform.position, newPos, smooth * Time.deltaTime);
						}
					} else {
						transform.position = Vector3.Lerp (transform.position, newPos, smooth * Time.deltaTime);
						// Adds a constant step of 0.2 units per second on top of the lerp, so the
						// camera closes the last gap.
						transform.position = Vector3.MoveTowards (transform.position, newPos, 0.2f * Time.deltaTime);
					}
				}
			}
				// The instruction panel is animated only in round 0 while GM.inst is strictly
				// between 3 and 14.
				if (GM.currentRound == 0 && GM.inst > 3 && GM.inst < 14) {
				if (!toldShake && GM.tutOn) {
						player.tutAnim.SetTrigger ("FirstTime");
						toldShake = true;
					}
					// When the player gets close, the panel moves down and shrinks and the role
					// text hides. Each frame it covers 3% of the remaining distance.
					if (player.getClose) {
						roleText.enabled = false;
					inst.localPosition = Vector3.Lerp (inst.localPosition, new Vector3 (0.38f, 3.48f, 0f), 0.03f);
						inst.localScale = Vector3.Lerp (inst.localScale, new Vector3 (0.157f, 0.157f, 0.157f), 0.03f);
					} else {
						inst.localPosition = Vector3.Lerp (inst.localPosition, new Vector3 (0.38f, 4.84f, 0f), 0.03f);
						inst.localScale = Vector3.Lerp (inst.localScale, new Vector3 (0.473f, 0.473f, 0.473f), 0.03f);
					}
				}
			if (GameManager.ins.mode == GameManager.GameMode.HideSeek) {
				// The role sprite is visible only while turnTimer is under 2.
				if (GameManager.ins.turnTimer < 2f) {
					roleText.enabled = true;
				} else {
					roleText.enabled = false;

				}
				// The active player gets roles[0] and near-full saturation. The other player gets
				// roles[1] and a desaturated view at 0.2.
				if (GameManager.ins.activePlayer == id) {
					roleText.sprite = roles [0];
					colorCorrection.saturation = 0.98f;
				} else if (GameManager.ins.activePlayer != id) {
					roleText.sprite = roles [1];
					colorCorrection.saturation = 0.2f;
				}
			} else {
				roleText.enabled = false;
			}
		} else if (GameManager.ins.state == GameManager.GameState.End) {
			you.SetActive (false);
			if (player.astate == PlayerScript.ActiveStatus.Won) {
				// Only the winner, and only under the Fine circumstance, animates the borders.
				if (GameManager.ins.circ == GameManager.Circumstance.Fine) {
					endTimer += Time.deltaTime;
					// While restartTimer is 0, the borders slide to the outer positions at y 4.07
					// and -4.27. Otherwise they close in to ±2, and their sorting order is raised
					// depending on CP; HUNTER keeps its orders.
					if (GM.restartTimer == 0f) {
						TopBorder.transform.localPosition = Vector2.Lerp (TopBorder.transform.localPosition, new Vector2 (0.95f, 4.07f), Time.deltaTime * 5);
						BotBorder.transform.localPosition = Vector2.Lerp (BotBorder.transform.localPosition, new Vector2 (0.35f, -4.27f), Time.deltaTime * 5);
					} else {
						switch (CP) {
						case CameraPerson.KID:
							TopBorder.GetComponent<SpriteRenderer> ().sortingOrder = 510;
							break;
						case CameraPerson.MECHANIC:
							TopBorder.GetComponent<SpriteRenderer> ().sortingOrder = 510;
							break;
						case CameraPerson.HITWOMAN:
							TopBorder.GetComponent<SpriteRenderer> ().sortingOrder = 510;
							BotBorder.GetComponent<SpriteRenderer> ().sortingOrder = 510;
							break;
						case CameraPerson.MATADOR:
							TopBorder.GetComponent<SpriteRenderer> ().sortingOrder = 520;
							BotBorder.GetComponent<SpriteRenderer> ().sortingOrder = 510;
							break;
						case CameraPerson.BOTANIST:
							TopBorder.GetComponent<SpriteRenderer> ().sortingOrder = 510;
							BotBorder.GetComponent<SpriteRenderer> ().sortingOrder = 510;
							break;
						}
						TopBorder.transform.localPosition = Vector2.Lerp (TopBorder.transform.localPosition, new Vector2 (0.95f, 2f), Time.deltaTime * 5);
						BotBorder.transform.localPosition = Vector2.Lerp (BotBorder.transform.localPosition, new Vector2 (0.35f, -2f), Time.deltaTime * 5);
					}
					if (endTimer > 0.2f) {
						killObj.SetActive (true);
					}
				}
			}
		} else if (GameManager.ins.state == GameManager.GameState.Epilogue) {
		}
		// Runs in every state. It is skipped during tutorial stage 0, so the intro pan sets the
		// position itself. The zoom eases to player.cameraSize with a factor of 5.
		if (GM.tutorial != 0 && !player.lookingAround) {
			myCam.orthographicSize = Mathf.Lerp(myCam.orthographicSize,player.cameraSize,Time.deltaTime*5f);
			newPos = PObj.transform.position;
		}
		// Looking around pulls the zoom to 2.5 at a slower rate of 2 and makes lookMarker the
		// target.
		if (player.lookingAround) {
			myCam.orthographicSize = Mathf.Lerp (myCam.orthographicSize, 2.5f, Time.deltaTime * 2f);
			newPos = player.lookMarker.transform.position;
		} else {
			// kidZoomed retargets to lookMarker but leaves the zoom to the earlier lerp.
			if (player.abilScript.kidZoomed) {
				newPos = player.lookMarker.transform.position;
			} 
			}

	}

	/// <summary>
	/// Places the camera at originPosition plus a random offset of up to shake_intensity on each
	/// physics step. When the intensity runs out, it snaps back to the position captured when the
	/// shake began.
	/// </summary>
	void FixedUpdate(){
		if (!shaking)
			return;
 
		if(shake_intensity > 0){
			_transform.localPosition = originPosition + Random.insideUnitSphere * shake_intensity;
			shake_intensity -= shake_decay;
		}
		else {
			shaking = false;
			_transform.localPosition = originPosition;
			_transform = transform;
		}
	}

	/// <summary>
	/// When a shake is already running, originPosition is kept, so repeated calls don't drift the
	/// rest point. The intensity is replaced rather than added, and the decay is always reset to
	/// 0.01.
	/// </summary>
	public void Shake(float i){
		if (_transform == null)
			_transform = transform;
		if(!shaking)
			originPosition = _transform.localPosition;
		shaking = true;
		shake_intensity = i;
		shake_decay = 0.01f;
	}

	/// <summary>
	/// Intro timeline for player 2's camera. From 0–2 s it looks at (0,0,15), from 2–5.5 s at p1,
	/// and from 5.5–8 s back at (0,0,15) while applying newRect. Past 8 s it locks the half-width
	/// viewport and ends the intro. At the exact boundaries 2, 5.5 and 8 no branch matches, so
	/// startPos keeps its previous value for that frame.
	/// </summary>
	public void startCamera () {
		if (GM.tutorial == 0) {
			startCameraTimer += Time.deltaTime;
			if (id == 2) {
				if (startCameraTimer > 0f && startCameraTimer < 2f) {
					startPos = new Vector3 (0f, 0f, 15f);
				} else if (startCameraTimer>2f && startCameraTimer<5.5f) {
					startPos = GM.p1.transform.position;

				} else if (startCameraTimer > 5.5f && startCameraTimer < 8f) {
					startPos = new Vector3 (0f, 0f, 15f);

					myCam.rect = new Rect (newRect.x,
					                      newRect.y,
					                      newRect.width,
					                      newRect.height);
				} else if (startCameraTimer > 8f) {
					newRect = new Rect (0f, 0f, 0.5f, 1f);
					myCam.rect = new Rect (newRect.x,
					                      newRect.y,
					                      newRect.width,
					                      newRect.height);
					if (GM.mode == GameManager.GameMode.Normal) {
						border.enabled = true;
					}
					// With tutorial at 1, Update stops calling this method and the zoom lerp at
					// the end of Update starts applying.
					GM.tutorial = 1;
				}
			}
		}
	}

	/// <summary>
	/// Called repeatedly to grow a viewport. For whowon 1, the camera drops to depth -1 and, while
	/// x is above 0, extends 0.1 to the left per call, so x 0.5 and width 0.5 reach x 0 and width 1
	/// in five calls. For whowon 2, the width grows 0.05 per call. Any other value only hides the
	/// border.
	/// </summary>
	public void endCamera (int whowon) {
		border.enabled = false;
		switch (whowon) {
		case 1:
			myCam.depth = -1;
			if (myCam.rect.x > 0f) {
				newRect = new Rect (myCam.rect.x-.1f, 0f, myCam.rect.width+0.1f, 1f);
			}
			myCam.rect = new Rect (newRect.x,
			                       newRect.y,
			                       newRect.width,
			                       newRect.height);
			break;
		case 2:
			if (myCam.rect.width > 0f) {
				newRect = new Rect (0f, 0f, myCam.rect.width+0.05f, 1f);
			}
			myCam.rect = new Rect (newRect.x,
			                       newRect.y,
			                       newRect.width,
			                       newRect.height);
			break;
		}
	}

	/// <summary>
	/// After 4 seconds, flips cameraRot between 1 and 2.
	/// </summary>
	IEnumerator waitToSwitch () {
		yield return new WaitForSeconds (4f);
		switch (cameraRot) {
		case 1:
			cameraRot = 2;
			break;
		case 2:
			cameraRot = 1;
			break;
		}
		StopCoroutine ("waitToSwitch");
		yield return 0;
	}

	/// <summary>
	/// The character this camera belongs to. It selects the sprite sets in Prepare and the border
	/// sorting orders in End.
	/// </summary>
	public enum CameraPerson {
		HUNTER,
		KID,
		MECHANIC,
		HITWOMAN,
		MATADOR,
		BOTANIST
	};
		
}
