/*
 * Drives the HUD each frame by polling the GameManager and the two PlayerScripts that Start finds
 * by object name, then showing, hiding or updating UI elements. Update runs a chain of independent
 * checks in order: the banner sprite, banner visibility, the end-of-game summary, hiding during
 * splash and pause, in-game timers and the stopwatch, the pre-game coin flip, epilogue clearing,
 * and a win check that hides the in-game HUD. A later check in the same frame can override an
 * earlier one. FlipCoin plays one of two coin animations at random and sets GM.flipped, which
 * moves the Prepare branch on to positioning the coin.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasScript : MonoBehaviour {

	private GameManager GM;
	private PlayerScript p1, p2;
	public Image readyText;
	public Sprite[] inst;
	public Text timer, newHigh;
	public Image Border;
	public GameObject P1Go, P2Go, Norths;
	public Text turnTimer;
	public Image[] stopWatch;
	private float turnSec;
	private bool switchTurns;
	public Animation stopWatchAnim;
	private int whoFirst;
	public GameObject coin;
	public Animation coinAnim;
	public Text gameTimerText;
	public SpriteRenderer CallIt;
	private Vector2 coinPos;
	private Vector3 coinScale;
	public GameObject placeHere;
	public Sprite[] circumstances;
	
	// Use this for initialization
	void Start () {
	
		// These lookups go by object name, so objects named GameManager, Player1 and Player2 must
		// exist in the scene when Start runs.
		GM = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		p1 = GameObject.Find ("Player1").GetComponent<PlayerScript> ();
		p2 = GameObject.Find ("Player2").GetComponent<PlayerScript> ();

	}
	
	
	// Update is called once per frame
	void Update () {
		// The banner sprite is picked from circumstances by index, so the array needs at least
		// three entries in Fine, Overtime, SuddenDeath order.
		if (GM.circ == GameManager.Circumstance.Fine) {
			readyText.sprite = circumstances [0];
		} else if (GM.circ == GameManager.Circumstance.Overtime) {
			readyText.sprite = circumstances[1];
		} else if (GM.circ == GameManager.Circumstance.SuddenDeath) {
			readyText.sprite = circumstances [2];
		}


		// A go value of 2 shows the banner and 0 hides it; any other value leaves it as it was.
		if (GM.go == 2) {
			readyText.enabled = true;
		}
		if(GM.go == 0)
		{
			readyText.enabled = false;
		}

		// The End state hides the in-game HUD and shows the total elapsed game time.
		if (GM.state == GameManager.GameState.End) {
			gameTimerText.text = string.Empty;
			if (GM.circ == GameManager.Circumstance.Fine) {
				readyText.enabled = false;
			} else if (GM.circ == GameManager.Circumstance.SuddenDeath) {
				readyText.enabled = true;
			}
			Norths.SetActive (false);
			Border.enabled = false;
			if (GameManager.ins.circ != GameManager.Circumstance.SuddenDeath) {
				P1Go.SetActive (true);
				P2Go.SetActive (true);
			}
			turnTimer.enabled = false;
			// A player marked "again" has its panel lerp 20% of the way toward zero scale each
			// frame, so it shrinks smoothly instead of vanishing.
			if (GM.oneState == GameManager.P1State.again) {
				P1Go.transform.localScale = Vector3.Lerp (P1Go.transform.localScale, new Vector3 (0f, 0f, 1f), .2f);
			}
			if (GM.twoState == GameManager.P2State.again) {
				P2Go.transform.localScale = Vector3.Lerp (P2Go.transform.localScale, new Vector3 (0f, 0f, 1f), .2f);
			}
			// Example: a gameTime of 125.7 gives mins 2 and secs 5, shown as "02 : 05".
			float mins = Mathf.Floor (GM.gameTime / 60);
			string strMins = mins.ToString ("00");
			float secs = Mathf.Floor (GM.gameTime % 60);
			string strSecs = secs.ToString ("00");
			timer.text = strMins + " : " + strSecs;
			timer.enabled = true;
			if(GM.fast)
			{
				newHigh.enabled = true;
			}
		}

		if (GM.state == GameManager.GameState.Splash) {
			Border.enabled = false;
			Norths.SetActive (false);
			// Only the first stopwatch image is checked, as the flag for whether all four are
			// showing.
			if (stopWatch [0].enabled == true) {
				turnTimer.enabled = false;
				stopWatch [0].enabled = false;
				stopWatch [1].enabled = false;
				stopWatch [2].enabled = false;
				stopWatch [3].enabled = false;
			}
		}
		if (GM.state == GameManager.GameState.Paused) {
			Norths.SetActive (false);
			if (stopWatch [0].enabled == true) {
				turnTimer.enabled = false;
				stopWatch [0].enabled = false;
				stopWatch [1].enabled = false;
				stopWatch [2].enabled = false;
				stopWatch [3].enabled = false;
			}
		}

		if (GM.state == GameManager.GameState.Game) {
			if (Border.enabled == false) {
				Border.enabled = true;
			}
			if (GM.mode == GameManager.GameMode.HideSeek) {
				// This runs only while the turn timer is hidden, so it re-enables the four
				// stopwatch images once after each hide.
				if (GM.go == 0 && turnTimer.enabled == false) {
					turnTimer.enabled = true;
					stopWatch [0].enabled = true;
					stopWatch [1].enabled = true;
					stopWatch [2].enabled = true;
					stopWatch [3].enabled = true;
				}
			}
			if (GM.style == GameManager.GameStyle.Timed) {
				// The displayed time is timeNum minus OverallGameTime. Example: with timeNum 180
				// and OverallGameTime 95.4, 84.6 seconds remain and show as "01:24". The text
				// turns red once fewer than 10 seconds remain.
				float mins = Mathf.Floor ((GM.timeNum - GM.OverallGameTime) / 60);
				string strMins = mins.ToString ("00");
				float secs = Mathf.Floor ((GM.timeNum - GM.OverallGameTime) % 60);
				string strSecs = secs.ToString ("00");
				gameTimerText.text = strMins + ":" + strSecs;
				if (GM.OverallGameTime > GM.timeNum -10) {
					gameTimerText.color = Color.red;
				}
				if (GM.circ == GameManager.Circumstance.Overtime) {
					// In overtime the banner stays up while more than 28 seconds remain and is
					// hidden after that.
					if (GM.OverallGameTime < GM.timeNum - 28) {
						readyText.sprite = circumstances[1];
						readyText.enabled = true;
					} else
					{readyText.enabled = false;}
				}
				if (p1.astate == PlayerScript.ActiveStatus.Won || p2.astate == PlayerScript.ActiveStatus.Won) {
					gameTimerText.text = string.Empty;
				}
			}

			if (GM.inst == 1) {
				Norths.SetActive(true);
			} else {
				Norths.SetActive(false);
			}
			if (GM.mode == GameManager.GameMode.HideSeek) {
				// turnSec is the whole seconds of GM.turnTimer within the minute, counted down
				// from 30. Example: a turnTimer of 12.8 gives turnSec 12, the text "18" and a fill
				// of (30-12)/30 = 0.6. The % 100 leaves any fraction under 100 unchanged.
				turnSec = Mathf.Floor (GM.turnTimer % 60);
			
				turnTimer.text = "" + (30 - (int)turnSec);
				stopWatch [2].fillAmount = (30 - turnSec) / 30 % 100;
				// The fill turns red for the last five seconds of a turn, once turnSec passes 25.
				if (turnSec > 25) {
					stopWatch [2].color = Color.red;
				} else {
					stopWatch [2].color = Color.white;
				}
				// switchTurns latches while turnSec is 0, so the stopwatch animation is restarted
				// every frame until turnSec rises above 0.
				if(turnSec == 0)
				{
					switchTurns = true;
				}
				if (switchTurns == true) {
					stopWatchAnim.Play ("stopwatch");
				}
				if(turnSec > 0)
				{
					switchTurns = false;
				}
			}
		}
		if (GM.state == GameManager.GameState.Prepare) {
			if(GM.style == GameManager.GameStyle.Timed && gameTimerText.enabled == false)
			{
				gameTimerText.enabled = true;
			}
			// The coin runs only in the first HideSeek round with tutorial below 2. It moves
			// through states: shown waiting for a call, flipped once flipCoin is set, moved to the
			// active player, then shrunk away once turnDecided.
			if (GM.mode == GameManager.GameMode.HideSeek && GM.tutorial < 2 && GM.currentRound == 0) {
					
				// FlipCoin sets flipped, so this branch runs for a single frame.
				if ((GM.flipCoin == true) && (GM.flipped == false) && (GM.turnDecided == false)) {
					CallIt.enabled = false;
					FlipCoin ();
					
				} else if ((GM.flipCoin == false) && (GM.flipped == false) && (GM.turnDecided == false)) {
					CallIt.enabled = true;
					coin.SetActive (true);
				} else if ((GM.flipCoin == true) && (GM.flipped == true) && (GM.turnDecided == false)) {
					
					//GO TO PLAYER
					switch (GM.activePlayer) {
					// Player 0 keeps a large coin near the centre, while players 1 and 2 send a
					// small coin to mirrored upper positions.
					case 0:
						coinPos = new Vector2 (0, -.16f);
						coinScale = new Vector3 (.22f, .22f, .22f);
						break;
					case 1:
						coinPos = new Vector2 (2, 1);
						coinScale = new Vector3 (.05f, .05f, .05f);
						break;
					case 2:
						coinPos = new Vector2 (-2, 1);
						coinScale = new Vector3 (.05f, .05f, .05f);
						break;
					}
					//MOVE TOWARDS POSITION AND RESIZE
					if (GM.tutorial == 1) {
						placeHere.SetActive (true);
					}
					// Lerping with deltaTime * 15 closes a share of the remaining gap each frame,
					// which gives an ease-out rather than a fixed duration.
					coin.transform.localPosition = Vector2.Lerp (coin.transform.localPosition, coinPos, Time.deltaTime * 15);
					coin.transform.localScale = Vector3.Lerp (coin.transform.localScale, coinScale, Time.deltaTime * 15);
					
				} else if ((GM.flipped == true) && (GM.turnDecided) == true) {
					//HIDE COIN
					placeHere.SetActive (false);
					// The target scale is just below zero so the lerp actually crosses zero, which
					// is what triggers the deactivation below.
					coinScale = new Vector3 (-.01f, -.01f, -.01f);
					coin.transform.localScale = Vector2.Lerp (coin.transform.localScale, coinScale, Time.deltaTime * 3);
					if (coin.transform.localScale.x < 0) {
						coin.SetActive (false);
					}
				}
			}
		}
		if (GM.state == GameManager.GameState.Epilogue) {
			Border.enabled = false;
			timer.text = string.Empty; 
			gameTimerText.text = string.Empty; 
			readyText.sprite = null;
		}

		// Whichever player has won, the in-game HUD is hidden. In HideSeek at End, activePlayer is
		// set to the number of the other player.
		if (p2.astate == PlayerScript.ActiveStatus.Won) {
			Norths.SetActive (false);
			Border.enabled = false;
			turnTimer.enabled = false;
			stopWatch [0].enabled = false;
			stopWatch [1].enabled = false;
			stopWatch [2].enabled = false;
			stopWatch [3].enabled = false;
			if (GM.mode == GameManager.GameMode.HideSeek) {
				if (GM.state == GameManager.GameState.End) {
					GM.activePlayer = 1;
				}
			}
		} else if (p1.astate == PlayerScript.ActiveStatus.Won) {
			Norths.SetActive (false);
			Border.enabled = false;
			turnTimer.enabled = false;
			stopWatch [0].enabled = false;
			stopWatch [1].enabled = false;
			stopWatch [2].enabled = false;
			stopWatch [3].enabled = false;
			if (GM.mode == GameManager.GameMode.HideSeek) {
				if (GM.state == GameManager.GameState.End) {
					GM.activePlayer = 2;
				}
			}
		}

	}

	void FlipCoin()
	{
		// The integer Random.Range excludes its upper bound, so whoFirst is 1 or 2.
		whoFirst = Random.Range (1, 3);
		switch (whoFirst) {
		case 1:
			coinAnim.Play ("side1");
			break;
		case 2:
			coinAnim.Play("side2");
			break;
		}
		GM.flipped = true;
	}
}
