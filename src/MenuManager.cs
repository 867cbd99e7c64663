/*
 * Runs the title-screen menus as a state machine keyed by the static menuNum: main (1), options
 * (2), mode (3), style and rounds (4), character select (5), controls (6), the slide into the game
 * (7) and credits (8). Once Rewired is ready, Update reads two Rewired players plus keyboard keys
 * each frame while GameManager is in Splash. While GameManager is in Prepare, it handles the
 * coin-flip turn choice on round 0 of the HideSeek mode. A press sets pressed1 or pressed2, which
 * blocks that player's input until the CoolDown coroutine marks the player cooled after 0.15 s
 * and, in Splash, any slide has finished. Menu changes set menuNum together with camMoving or the
 * static camMovingStat, so MoveCam closes the top and bottom panels, moves the camera to
 * camLoc[menuNum] and opens the panels again. Choices are written into GameManager.ins, and key
 * bindings are written into PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Static members such as menuNum, camMovingStat and the character cursors let the static command
/// methods below change menu state without an instance; mins is set in Start for static access to
/// the running instance.
/// </summary>
public class MenuManager : Menu {
	public static GameManager ins;
	/// <summary>
	/// Per-player state on the character screen: no while browsing, ready once a character is
	/// picked and its model is raised, go once confirmed; both players at go starts the game.
	/// </summary>
	public enum oneStat{no,ready,go};
	public enum twoStat{no,ready,go};
	/// <summary>
	/// Assigned the running instance in Start.
	/// </summary>
	public static MenuManager mins;
	/// <summary>
	/// Latched true on the first frame Rewired reports ready and never cleared here, so Update does
	/// nothing until Rewired has initialised.
	/// </summary>
	public static bool reInputReady;
	/// <summary>
	/// Also 6 = Controls, 7 = the slide into the game, 8 = Credits; the value indexes camLoc in
	/// MoveCam, and Start resets it to 1.
	/// </summary>
	public static int menuNum = 1; //currentMenu num----- 1 = Main, 2 = Options, 3 = Modes/Style, 4 = Char1, 5 = Char2
	/// <summary>
	/// Overwritten from GameManager.ins on every Update once Rewired is ready, so any value set in
	/// the Inspector is replaced.
	/// </summary>
	public Rewired.Player input1;
	public Rewired.Player input2;

	public Camera menuCam; //main camera
	public GameObject bottom,top; //sliding menu positions
	/// <summary>
	/// Static so the static Options and Modes commands can start a slide; MoveCam runs while either
	/// this or camMoving is true, and it clears both when a slide ends.
	/// </summary>
	private static bool camMovingStat;
	private bool camMoving;
	/// <summary>
	/// Seconds since the current slide began; it drives the close, move and open phases in MoveCam
	/// and is zeroed when a slide ends or while nothing is moving.
	/// </summary>
	private float slideTimer;
	public PlayerScript p1,p2;
	/// <summary>
	/// Supply the keyboard KeyCodes (Attk, Chrge, Ccl) that are checked next to the Rewired
	/// buttons, and are passed to chooseKey for rebinding.
	/// </summary>
	public Controller p1ctrl,p2ctrl;

	///for main menu
	private bool StartGame;
	public GameObject mainBorder; //border to highlight item selected
	public SpriteRenderer color1,color2;
	public SpriteRenderer text1,text2;
	/// <summary>
	/// Cycled on the mode screen by fidx, which runs 0..2, so each array needs at least three
	/// sprites.
	/// </summary>
	public Sprite[] flags1,flags2; //VS + colors flags
	
	/// <summary>
	/// Counts up to 0.2 s between flag frames and is then reset to zero.
	/// </summary>
	private float flagTimer;
	private int fidx; //flags idx
	 ///

	///for character menu
	public GameObject banner1,banner2;
	/// <summary>
	/// Only the entry at onedx or twodx is active; the start sequence disables the Animation found
	/// under these two entries.
	/// </summary>
	public GameObject[] chars1,chars2; //2 sprites (1 for each player) x each character
	public oneStat stat1; //status of player1
	public twoStat stat2; //status (confirmation) of player2
	/// <summary>
	/// The loops index these 0..5, so each array needs six entries; only the ready player's chosen
	/// index is shown.
	/// </summary>
	public GameObject[] charObjs1, charObjs2; //containers for characters models
	/// <summary>
	/// Lerped to y -2 while that player is ready and to y -15 otherwise; once it is below y -14.5,
	/// every model inside is hidden.
	/// </summary>
	public GameObject Obj1,Obj2;
	///



	///for options menu
	public GameObject box;
	public GameObject tabM,tabS; //music + sfx
	public GameObject tabMP,tabSP; //music + sfx (for progress display)
	public GameObject musicObj; //description for music + sfx options
	public GameObject ctrlObj,ctrlLine; //description for controls options
	public GameObject tabC; //container for controls tab
	public GameObject tabCP; //controls display
	public GameObject instObj; //description of instructions containers
	public GameObject box2; //second box for tutorial display
	public GameObject tutObj; //description and box2 parent (so tht we can set them to false to not show)
	public SpriteRenderer instructions; //main instruction image
	public SpriteRenderer Overlay; //opacity overlay to keep focus away
	public SpriteRenderer Overlay2;
	public SpriteRenderer tutOpt; //tutorial option image (show/hide)
	public TextMesh instText; //instruction text
	public TextMesh Attack,Charge,Ability,Zoom,Shake,Cancel; //controls mapping options
	public TextMesh PlayerControllers; //text for controls options (displays Player one/two controls)
	/// <summary>
	/// Indices 0..4 are instruction pages cycled by instdx; indices 5 and 6 are the tutorial on and
	/// off sprites shown on tutOpt.
	/// </summary>
	public Sprite[] instPile; //list of sprite when all options are displayed
	public GameObject instBox; //control mapping selection box
	/// <summary>
	/// Indexed by keyboardx 0..6, so it needs seven entries; entry 0 is the position used when no
	/// binding row is chosen.
	/// </summary>
	public Vector3[] instBoxPos; //box positions relative to each mapping options
	/// <summary>
	/// Entries 0..4 are set to volnum[voldx] on every frame the options menu is open.
	/// </summary>
	public AudioSource[] SoundFX; //array for button SFXs
	/// <summary>
	/// Copied into GameManager.ins.tutOn on every options-menu frame, so the flag only reaches
	/// GameManager while that menu is shown.
	/// </summary>
	private bool tutOn = true; //tutorial boolean to send to GameManager upon triggering
	/// <summary>
	/// A press is released only after CoolDown has marked the player cooled and, in Splash, no
	/// slide is running.
	/// </summary>
	public bool pressed1,pressed2; //prevent button spamming
	/// <summary>
	/// Index into volnum, musicnum and tabloc; the left and right handlers keep it within 0..5, and
	/// the starting value of 5 puts both at full level.
	/// </summary>
	int voldx = 5,musicdx = 5;
	float[] volnum; //volnum and musicnum are floats respectively to volume levels
	float[] musicnum;
	/// <summary>
	/// Local x of the progress markers tabSP and tabMP for each of the six levels; for example,
	/// level 2 puts the marker at x -6.
	/// </summary>
	float[] tabloc; //tabloc to show equivalent to volume levels
	///



	///for style option
	public SpriteRenderer vsa,vsb; //brand sprites in Modes/style menu
	public SpriteRenderer hunta,huntb;
	public SpriteRenderer flaga,flagb;
	public Animation ctrlAnim;
	public Sprite[] abilities; //portraits for abilities
	public SpriteRenderer abilSprite1, abilSprite2;
	/// <summary>
	/// cooling means a CoolDown coroutine is already running for that player; cooled means it has
	/// finished and the press may be released.
	/// </summary>
	private bool cooling1,cooling2; //cool boolean for cooldown coroutines
	private bool cooled1,cooled2;
	public GameObject styleRound;
	public SpriteRenderer styleTimed; //style options container for timed
	public GameObject styleTimedHolder; //container for timed counter
	/// <summary>
	/// Slots used on the style screen: 0 is the round count, 1 the BEST OF label, 2 the minutes, 3
	/// the M suffix, and 4 and 5 the ROUNDS and TIMED captions.
	/// </summary>
	public TextMesh[] styleText; //text in style options menu
	///

	//main menu Camera GO
	public GameObject Arm; //arm and hand going up during transition to main menu
	public GameObject backGrass,frontGrass; //grass transition to main menu
	public SpriteRenderer Brand; //brand text underneath transition scene
	public SpriteRenderer styleForever; //indication for forever mode
	/// <summary>
	/// Index 1 belongs to player one and index 0 to player two; each is shown when both cursors sit
	/// on the same character and that player is ready or confirmed.
	/// </summary>
	public SpriteRenderer[] shadows; //shadows upon selecting characters

	void Start(){
		// camMoving starts true, so the first Update frames run the main-menu slide in MoveCam.
		mins = this;

		camMoving = true; //used as motion for transition to main menu
		stat1 = oneStat.no;
		stat2 = twoStat.no;
		
		menuNum = 1;

		// Camera spots indexed by menuNum: options and controls share (0,50), mode and style share
		// (0,-50), characters sit at (50,-50) and credits at (0,100); indices 0 and 7 stay zero,
		// and case 7 of MoveCam never reads camLoc.
		camLoc = new Vector3[9];
		camLoc[1] = new Vector3 (0,0,0);
		camLoc[2] = new Vector3 (0,50,0);
		camLoc[3] = new Vector3 (0,-50,0);
		camLoc[4] = new Vector3 (0,-50,0);
		camLoc[5] = new Vector3 (50,-50,0);
		camLoc[6] = new Vector3 (0,50,0);
		camLoc[8] = new Vector3 (0,100,0);


		volnum = new float[6];//opts menu num
		musicnum = new float[6];// music options num
		tabloc = new float [6];

		// SFX levels rise by 0.034 per step, reaching 0.17 at level 5.
		volnum[0] = 0f;
		volnum[1] = 0.034f;
		volnum[2] = 0.068f;
		volnum[3] = 0.102f;
		volnum[4] = 0.136f;
		volnum[5] = 0.17f;
		
		musicnum[0] = 0f; //-60 db
		musicnum [1] =  0.2f; //-45 db
		musicnum [2] = 0.4f; //-35 db
		musicnum [3] = 0.6f; //-25.5 db
		musicnum [4] = 0.8f; //-15.5 db
		musicnum [5] = 1f; //0 db

		tabloc[0] = -9.25f;
		tabloc[1] = -7.75f;
		tabloc[2] = -6f;
		tabloc[3] = -4.25f;
		tabloc[4] = -2.75f;
		tabloc[5] = -1f;
	}

	//sliding motion cam from main menu to option and style
	void MoveCam(){
		// Each slide has three timed phases: the panels close for the first 0.2 s, the camera
		// jumps to camLoc[menuNum] between 0.2 and 0.4 s, and the panels open after 0.4 s; the
		// slide ends once 0.7 s have passed and the bottom panel is nearly fully open.
		switch (menuNum) {
		case 1:
		case 2:
		case 3:
		case 4:
		case 6:
		case 8: //options menu
			slideTimer += Time.deltaTime;//count

			// The comparison is exact, so the camera moves early only when the panels already rest
			// at the closed spot; otherwise the timed jump below moves it.
			if (bottom.transform.localPosition.y == -9f) { //wherein menu background are at first position 
				menuCam.transform.localPosition = camLoc [menuNum]; //move the menu camera to options menu position
			}
			if (slideTimer < 0.2f) {
				// The Lerp factor scales with frame time: at 60 fps, 25 × 0.016 s ≈ 0.4 of the
				// remaining gap per frame, so the panels nearly close within 0.2 s.
				bottom.transform.localPosition = Vector3.Lerp (bottom.transform.localPosition, new Vector3 (0f, -9f, 0f), 25f * Time.deltaTime);
				top.transform.localPosition = Vector3.Lerp (top.transform.localPosition, new Vector3 (0f, 8.8f, 0f), 25f * Time.deltaTime);
			} else if (slideTimer >= 0.2f && slideTimer < 0.4f) {
				menuCam.transform.localPosition = camLoc [menuNum];
			} else if (slideTimer >= 0.4f) { //wherein menu camera stopped moving,slide the menu options down
				bottom.transform.localPosition = Vector3.Lerp (bottom.transform.localPosition, new Vector3 (0f, -18.7f, 0f), 25f * Time.deltaTime);
				top.transform.localPosition = Vector3.Lerp (top.transform.localPosition, new Vector3 (0f, 19.1f, 0f), 25f * Time.deltaTime);
			}

			// Both the time and the panel position must be reached; until the bottom panel passes
			// -18.6, the slide keeps running and the press release in Update stays blocked.
			if (slideTimer > 0.7f) {
				if (bottom.transform.localPosition.y <= -18.6f) { //once it reached the lowest sliding menu, make the moving bools false 
					camMoving = false;
					camMovingStat = false;
					slideTimer = 0f;
				}
			}


			break;		
		// The character screen opens the panels wider, to ±28, and waits for the bottom panel to
		// pass -27.9.
		case 5:
			slideTimer += Time.deltaTime;//count
			if (bottom.transform.localPosition.y == -9f) { //wherein menu background are at first position 
				menuCam.transform.localPosition = camLoc [5]; //move the menu camera to options menu position
			}
			if (slideTimer < 0.2f) {
				bottom.transform.localPosition = Vector3.Lerp (bottom.transform.localPosition, new Vector3 (0f, -9f, 0f), 25f * Time.deltaTime);
				top.transform.localPosition = Vector3.Lerp (top.transform.localPosition, new Vector3 (0f, 8.8f, 0f), 25f * Time.deltaTime);
			}else if (slideTimer > 0.2f && slideTimer < 0.4f) {
					menuCam.transform.localPosition = camLoc [menuNum];
			} else if (slideTimer > 0.4f) { //wherein menu camera stopped moving,slide the menu options down
				bottom.transform.localPosition = Vector3.Lerp (bottom.transform.localPosition, new Vector3 (0f, -28f, 0f), 25f * Time.deltaTime);
				top.transform.localPosition = Vector3.Lerp (top.transform.localPosition, new Vector3 (0f, 28f, 0f), 25f * Time.deltaTime);
			}

			if (slideTimer > 0.7f) {
				if (bottom.transform.localPosition.y <= -27.9f) { //once it reached the lowest sliding menu, make the moving bools false 
					camMoving = false;
					camMovingStat = false;
					slideTimer = 0f;
				}
			} 



			break;
		// At game start, a fixed factor of 0.5 per frame closes the panels quickly over 1.5 s, and
		// then control passes to GameManager.
		case 7:
			slideTimer += Time.deltaTime;//count
			if (slideTimer < 1.5f) { //while game is starting, sliding down the menus to hide it
				bottom.transform.localPosition = Vector3.Lerp (bottom.transform.localPosition, new Vector3 (0f, -9f, 0f), 0.5f);
				top.transform.localPosition = Vector3.Lerp (top.transform.localPosition, new Vector3 (0f, 8.8f, 0f), 0.5f);
			} else if (slideTimer >= 1.5f) { //wherein sliding down is done, reset values and move camera to start the game in GameManager stuff
				// Disables the menu camera, moves GameManager to Setup0, writes the Highscore pref
				// and returns menuNum to 1 for the next visit to the menus.
				menuCam.enabled = false;
				GameManager.ins.state = GameManager.GameState.Setup0;
				PlayerPrefs.SetFloat ("Highscore", 360f); //setting starting highscore of player mode
				StartGame = false;
				menuNum = 1;
				slideTimer = 0f;
			}
			break;
		}
	}

	//main menu game loop
	void Update(){
		//Rewired integration
		if(Rewired.ReInput.isReady && !reInputReady){ 
			reInputReady = true;
		}
		if (reInputReady) {
			input1 = GameManager.ins.input1;
			input2 = GameManager.ins.input2;

			if (GameManager.ins.state == GameManager.GameState.Splash) {
				// MoveCam is called only during a slide; otherwise slideTimer is held at zero so
				// the next slide starts its phases from the beginning.
				if (camMoving || camMovingStat) {
					MoveCam ();
				} else if (!camMoving && !camMovingStat) {
					slideTimer = 0f;
				}
				// Debounce: a press starts one CoolDown per player, and the flag is cleared only
				// after CoolDown has fired and no slide is running, so a held key repeats at most
				// every 0.15 s and input is ignored during slides.
				if (pressed1) {
					if (!cooling1) {
						StartCoroutine (CoolDown (1));
						cooling1 = true;
					}
				}
				if (pressed2) {
					if (!cooling2) {
						StartCoroutine (CoolDown (2));
						cooling2 = true;
					}
				}
				if (cooled1) {
					if (pressed1 && !camMoving && !camMovingStat) {
						pressed1 = false;
						cooling1 = false;
						cooled1 = false;
					}
				}
				if (cooled2) {
					if (pressed2 && !camMoving && !camMovingStat) {
						pressed2 = false;
						cooling2 = false;
						cooled2 = false;
					}
				}

				// Repeated every frame until MoveCam case 7 clears StartGame; menuNum 7 has no
				// case in the switch below, so no menu input is read during the closing slide.
				if (StartGame) { //start game from character selection menu
					chars1 [onedx].GetComponentInChildren<Animation> ().enabled = false;
					chars2 [twodx].GetComponentInChildren<Animation> ().enabled = false;
					menuNum = 7;
					camMoving = true;
					camMovingStat = false;
					pressed1 = false;
					pressed2 = false;
					stat1 = oneStat.no;
					stat2 = twoStat.no;
				}

				switch (menuNum) {
				case 1: //main menu game loop
					// Found by name the first time the main menu runs; the options menu uses
					// AManager.asource and is reached only from here, after Start has set menuNum
					// to 1.
					if (AManager == null) { //get AManager from AudioManager
						AManager = GameObject.Find ("AudioManager").GetComponent <AudioManager> ();
					}

					ctrlAnim.enabled = false; //stop anim playing for displaying controls
					stat1 = oneStat.no; //reset character menu stuff
					stat2 = twoStat.no; //reset character menu stuff

					// Both players move the same idx. Moving left adds Length-1 and wraps, so idx
					// 0 with three items becomes 2; confirm runs that item's command: PLAY opens
					// modes, OPTIONS opens options and EXIT quits.
					if (!pressed1) {
						if (input1.GetAxis ("Hor1") > 0.1f || input1.GetButton ("HorR")) {
							idx += 1;
							idx %= items.Length;
							pressed1 = true;
						} else if (input1.GetAxis ("Hor1") < -0.3f || input1.GetButton ("HorL")) {
							idx += items.Length - 1;
							idx %= items.Length;
							pressed1 = true;
						} else if (Input.GetKey (p1ctrl.Attk) || Input.GetKey (p1ctrl.Chrge) || input1.GetButton ("Charge") || input1.GetButton ("Attack") || Input.GetKey (KeyCode.Return)) {
							items [idx].command ();
							pressed1 = true;
						}
					}
					if (!pressed2) {
						if (input2.GetAxis ("Hor1") > 0.1f || input2.GetButton ("HorR")) {
							idx += 1;
							idx %= items.Length;
							pressed2 = true;
						} else if (input2.GetAxis ("Hor1") < -0.3f || input2.GetButton ("HorL")) {
							idx += items.Length - 1;
							idx %= items.Length;
							pressed2 = true;
						} else if (Input.GetKey (p2ctrl.Attk) || Input.GetKey (p2ctrl.Chrge) || input2.GetButton ("Charge") || input2.GetButton ("Attack") || Input.GetKey (KeyCode.Return)) {
							items [idx].command ();
							pressed2 = true;
						}
					}
					// The border x positions are -4.12, 0 and 4.12 for items 0, 1 and 2.
					switch (idx) { //just game logic for main menu borders
					case 0:
						mainBorder.transform.localPosition = new Vector3 (-4.12f, 0, 0);
						break;
					case 1:
						mainBorder.transform.localPosition = new Vector3 (0, 0, 0);
						break;
					case 2:
						mainBorder.transform.localPosition = new Vector3 (4.12f, 0, 0);
						break;					
					}
					break;


				case 2: //options menu game loop
					//set needed displaying options (for main and ctrls menu)
					Brand.enabled = true;
					ctrlAnim.enabled = true;
					musicObj.SetActive (true);
					ctrlObj.transform.localPosition = Vector3.Lerp (ctrlObj.transform.localPosition, new Vector3 (-13.84f, 2.87f, 0), 0.5f);
					ctrlLine.SetActive (false);
					instObj.SetActive (false);
					tutObj.SetActive (true);
					tabMP.SetActive (true);
					tabSP.SetActive (true);
					ctrldx = 0;
					keyboardx = 0;

					//defining AudioSource settings based on volume levels
					SoundFX [0].volume = volnum [voldx];
					// Volumes are reapplied every frame from the indices; for example, voldx 3
					// sets each of the five SFX sources to 0.102, and musicdx 3 sets the music
					// source to 0.6.
					SoundFX [1].volume = volnum [voldx];
					SoundFX [2].volume = volnum [voldx];
					SoundFX [3].volume = volnum [voldx];
					SoundFX [4].volume = volnum [voldx];
					AManager.asource.volume = musicnum [musicdx];

					//set sprite boolean to indicate tutorial displaying (on/off)
					if (!tutOn) {
						// The local tutOn is mirrored into GameManager on every frame of this
						// menu, with instPile 6 shown for off and 5 for on.
						tutOpt.sprite = instPile [6];
						GameManager.ins.tutOn = false;
					} else if (tutOn == true) {
						tutOpt.sprite = instPile [5];
						GameManager.ins.tutOn = true;
					}

					// Highlights the row at optiondx: row 0 enlarges and tilts tabM (music), row 1
					// does the same for tabS (sfx), row 2 shows the controls box, row 3 shows the
					// tutorial box and toggle image, and row 4 (credits) turns the logo black.
					switch (optiondx) {
					case 0:
						tabM.transform.localRotation = Quaternion.Lerp (tabM.transform.localRotation, new Quaternion (0, 0, 0.38f, 0.92f), 0.5f);
						tabM.transform.localScale = Vector3.Lerp (tabM.transform.localScale, new Vector3 (6f, 6f, 1f), 0.5f);
						tabS.transform.localRotation = Quaternion.Lerp (tabS.transform.localRotation, new Quaternion (0, 0, 0f, 1f), 0.5f);
						tabS.transform.localScale = Vector3.Lerp (tabS.transform.localScale, new Vector3 (0.85f, 6f, 1f), 0.5f);
						box.SetActive (false); //ctrls and Tut menu
						box2.SetActive (false);
						tutOpt.enabled = false;
						Brand.color = Color.white;
						break;			
					case 1:
						tabS.transform.localRotation = Quaternion.Lerp (tabS.transform.localRotation, new Quaternion (0, 0, 0.38f, 0.92f), 0.5f);
						tabS.transform.localScale = Vector3.Lerp (tabS.transform.localScale, new Vector3 (6f, 6f, 1f), 0.5f);
						tabM.transform.localRotation = Quaternion.Lerp (tabM.transform.localRotation, new Quaternion (0, 0, 0f, 1f), 0.5f);
						tabM.transform.localScale = Vector3.Lerp (tabM.transform.localScale, new Vector3 (0.85f, 6f, 1f), 0.5f);
						box.SetActive (false);
						box2.SetActive (false);
						tutOpt.enabled = false;
						Brand.color = Color.white;
						break;




					case 2:
						tabM.transform.localRotation = Quaternion.Lerp (tabM.transform.localRotation, new Quaternion (0, 0, 0f, 1f), 0.5f);
						tabM.transform.localScale = Vector3.Lerp (tabM.transform.localScale, new Vector3 (0.85f, 6f, 1f), 0.5f);
						tabS.transform.localRotation = Quaternion.Lerp (tabS.transform.localRotation, new Quaternion (0, 0, 0f, 1f), 0.5f);
						tabS.transform.localScale = Vector3.Lerp (tabS.transform.localScale, new Vector3 (0.85f, 6f, 1f), 0.5f);
						box.SetActive (true);
						box2.SetActive (false);
						tutOpt.enabled = false;
						Brand.color = Color.white;
						break;
					case 3:
						tabM.transform.localRotation = Quaternion.Lerp (tabM.transform.localRotation, new Quaternion (0, 0, 0f, 1f), 0.5f);
						tabM.transform.localScale = Vector3.Lerp (tabM.transform.localScale, new Vector3 (0.85f, 6f, 1f), 0.5f);
						tabS.transform.localRotation = Quaternion.Lerp (tabS.transform.localRotation, new Quaternion (0, 0, 0f, 1f), 0.5f);
						tabS.transform.localScale = Vector3.Lerp (tabS.transform.localScale, new Vector3 (0.85f, 6f, 1f), 0.5f);
						box.SetActive (false);
						box2.SetActive (true);
						tutOpt.enabled = true;
						Brand.color = Color.white;
						break;
					case 4:
						tabM.transform.localRotation = Quaternion.Lerp (tabM.transform.localRotation, new Quaternion (0, 0, 0f, 1f), 0.5f);
						tabM.transform.localScale = Vector3.Lerp (tabM.transform.localScale, new Vector3 (0.85f, 6f, 1f), 0.5f);
						tabS.transform.localRotation = Quaternion.Lerp (tabS.transform.localRotation, new Quaternion (0, 0, 0f, 1f), 0.5f);
						tabS.transform.localScale = Vector3.Lerp (tabS.transform.localScale, new Vector3 (0.85f, 6f, 1f), 0.5f);
						box.SetActive (false);
						box2.SetActive (false);
						tutOpt.enabled = false;
						Brand.color = Color.black;
						break;
					}
					// Markers are placed by level; for example, voldx 4 puts tabSP at x -2.75, and
					// musicdx 0 puts tabMP at x -9.25.
					tabSP.transform.localPosition = new Vector3 (tabloc [voldx], tabSP.transform.localPosition.y, tabSP.transform.localPosition.z);
					tabMP.transform.localPosition = new Vector3 (tabloc [musicdx], tabMP.transform.localPosition.y, tabMP.transform.localPosition.z);

					if (!pressed1) {
						// Up adds Length-1 and wraps over the five rows, so row 0 becomes 4; down
						// wraps row 4 to 0. Right and left step musicdx on row 0 and voldx on row
						// 1, held within 0..5, and do nothing on other rows.
						if (input1.GetAxis ("Vert1") > 0.3f || input1.GetButton ("VertU")) {
							optiondx += optItems.Length - 1;
							optiondx %= optItems.Length;
							pressed1 = true;
						} else if (input1.GetAxis ("Vert1") < -0.7f || input1.GetButton ("VertD")) {
							optiondx += 1;
							optiondx %= optItems.Length;
							pressed1 = true;
						} else if (input1.GetAxis ("Hor1") > 0.1f || input1.GetButton ("HorR")) {
							switch (optiondx) { //check for tabSP/tabMP positioning to adjust settings on sfx and music
							case 0: //right if music, left if sfx
								if (musicdx < 5) {
									musicdx += 1;
								}
								break;
							case 1:
								if (voldx < 5) {
									voldx += 1;
								}
								break;
							}
							pressed1 = true;
						} else if (input1.GetAxis ("Hor1") < -0.3f || input1.GetButton ("HorL")) {
							switch (optiondx) {
							case 0: //left if music, right if sfx
								if (musicdx > 0) {
									musicdx += -1;
								}
								break;
							case 1:
								if (voldx > 0) {
									voldx += -1;
								}
								break;
							}
							pressed1 = true;
						} else if (Input.GetKey (p1ctrl.Attk) || Input.GetKey (p1ctrl.Chrge) || input1.GetButton ("Attack") || Input.GetKey (KeyCode.Return)) {
							// Credits needs a slide to camLoc[8]; controls shares camLoc[2] with
							// this menu, so it opens in place without a slide. Row 3 flips the
							// tutorial flag, and rows 0 and 1 do nothing on confirm.
							if (optiondx == 4) { //for option, if (credits) - go to credits menu
								camMoving = true;
								menuNum = 8;
							} else if (optiondx == 2) { //for option, if (controls) - go to controls menu
								menuNum = 6;
							} else if (optiondx == 3) { //for option, if (tutorial) - flip tutorial
								if (tutOn) {
									tutOn = false;
								} else if (!tutOn) {
									tutOn = true;
								}
							}
							pressed1 = true;
						} else if (Input.GetKey (KeyCode.Backspace) || Input.GetKey (p1ctrl.Ccl) || input1.GetButton ("Cancel")) { //if cancel, go to main menu
							camMoving = true;
							menuNum = 1;
							pressed1 = true;
						}
					}
					// Player two's handling mirrors player one's, on the same shared optiondx,
					// musicdx and voldx.
					if (!pressed2) {
						if (input2.GetAxis ("Vert1") > 0.3f || input2.GetButton ("VertU")) {
							optiondx += optItems.Length - 1;
							optiondx %= optItems.Length;
							pressed2 = true;
						} else if (input2.GetAxis ("Vert1") < -0.7f || input2.GetButton ("VertD")) {
							optiondx += 1;
							optiondx %= optItems.Length;
							pressed2 = true;
						} else if (input2.GetAxis ("Hor1") > 0.1f || input2.GetButton ("HorR")) {
							switch (optiondx) {
							case 0:
								if (musicdx < 5) {
									musicdx += 1;
								}
								break;
							case 1:
								if (voldx < 5) {
									voldx += 1;
								}
								break;
							}
							pressed2 = true;
						} else if (input2.GetAxis ("Hor1") < -0.3f || input2.GetButton ("HorL")) {
							switch (optiondx) {
							case 0:
								if (musicdx > 0) {
									musicdx += -1;
								}
								break;
							case 1:
								if (voldx > 0) {
									voldx += -1;
								}
								break;
							}
							pressed2 = true;
						} else if (Input.GetKey (p2ctrl.Attk) || Input.GetKey (p2ctrl.Chrge) || input2.GetButton ("Attack") || Input.GetKey (KeyCode.Return)) {
							if (optiondx == 4) {
								camMoving = true;
								menuNum = 8;
							} else if (optiondx == 2) {
								menuNum = 6;
							} else if (optiondx == 3) {
								if (tutOn) {
									tutOn = false;
								} else if (!tutOn) {
									tutOn = true;
								}
							}
							pressed2 = true;
						} else if (Input.GetKey (p2ctrl.Ccl) || Input.GetKey (KeyCode.Backspace) || input2.GetButton ("Cancel")) {
							camMoving = true;
							menuNum = 1;
							pressed2 = true;
						}
					}
					break;
				case 3: //style/mode menu game loop
					// Hides the six models per player and clears the style texts, since this
					// screen shares its camera spot with the style screen that fills them.
					for (int i = 0; i < 6; i++) { //disable characters because these mode options can't display chars theree
						charObjs1 [i].SetActive (false);
						charObjs2 [i].SetActive (false);
					}
					styleRound.SetActive (false);
					styleTimed.enabled = false;
					styleText [1].text = string.Empty;
					styleText [2].text = string.Empty;
					styleText [3].text = string.Empty;
					styleText [4].text = string.Empty;
					styleText [4].text = string.Empty;
					styleText [5].text = string.Empty;
					flaga.enabled = true;
					flagb.enabled = true;
					// Mode 0 shows the VS art with flags1, and mode 1 the hunt art with flags2; in
					// both, fidx steps every 0.2 s through three frames, so 2 wraps to 0.
					switch (modedx) { //for mode option, set VS or hunt text and flag to display, based on option num
					case 0:
						vsa.enabled = true;
						vsb.enabled = true;
						hunta.enabled = false;
						huntb.enabled = false;
						color1.sprite = flags1 [fidx];
						flagTimer += Time.deltaTime;
						color1.enabled = true;
						color2.enabled = false;
						text1.enabled = true;
						text2.enabled = false;

						if (flagTimer >= 0.2f) {
							fidx += 1;
							fidx %= 3;
							flagTimer = 0f;
						}

						break;
					case 1:
						vsa.enabled = false;
						vsb.enabled = false;
						hunta.enabled = true;
						huntb.enabled = true;
						color2.sprite = flags2 [fidx];
						flagTimer += Time.deltaTime;
						color1.enabled = false;
						color2.enabled = true;
						text1.enabled = false;
						text2.enabled = true;
						if (flagTimer >= 0.2f) {
							fidx += 1;
							fidx %= 3;
							flagTimer = 0f;
						}
						break;
					}
					// Left and right wrap modedx over the two modes. Confirm runs
					// Characters(modedx) through the item, which jumps to menuNum 4 without a
					// slide because the style screen shares this camera spot. Cancel slides back
					// to main.
					if (!pressed1) {
						if (input1.GetAxis ("Hor1") > 0.1f || input1.GetButton ("HorR")) {
							modedx += 1;
							modedx %= modeitems.Length;
							pressed1 = true;
						} else if (input1.GetAxis ("Hor1") < -0.3f || input1.GetButton ("HorL")) {
							modedx += modeitems.Length - 1;
							modedx %= modeitems.Length;
							pressed1 = true;
						} else if (Input.GetKey (p1ctrl.Attk) || Input.GetKey (p1ctrl.Chrge) || input1.GetButton ("Attack") || Input.GetKey (KeyCode.Return)) {
							modeitems [modedx].command ();
							pressed1 = true;
						} else if (Input.GetKey (KeyCode.Backspace) || Input.GetKey (p1ctrl.Ccl) || input1.GetButton ("Cancel")) {
							camMoving = true;
							menuNum = 1;
							pressed1 = true;
						}
					}
					if (!pressed2) {
						if (input2.GetAxis ("Hor1") > 0.1f || input2.GetButton ("HorR")) {
							modedx += 1;
							modedx %= modeitems.Length;
							pressed2 = true;
						} else if (input2.GetAxis ("Hor1") < -0.3f || input2.GetButton ("HorL")) {
							modedx += modeitems.Length - 1;
							modedx %= modeitems.Length;
							pressed2 = true;
						} else if (Input.GetKey (p2ctrl.Attk) || Input.GetKey (p2ctrl.Chrge) || input2.GetButton ("Attack") || Input.GetKey (KeyCode.Return)) {
							modeitems [modedx].command ();
							pressed2 = true;
						} else if (Input.GetKey (p2ctrl.Ccl) || Input.GetKey (KeyCode.Backspace) || input2.GetButton ("Cancel")) {
							camMoving = true;
							menuNum = 1;
							pressed2 = true;
						}
					}
					break;
				case 4: //style/rounds options game loop
					// banner1 is active only on arrival from the character screen; on that single
					// frame, styledx is rebuilt from GameManager's style and the banners are
					// hidden, so this branch does not repeat.
					if (banner1.activeSelf) {
						switch (GameManager.ins.style) { 
						case GameManager.GameStyle.ToRounds:
						case GameManager.GameStyle.Forever:
							styledx = 0;
							break;
						case GameManager.GameStyle.Timed:
							styledx = 1;
							break;
						}
						banner2.SetActive (false);
						banner1.SetActive (false);
					}
					// The hidden banners are pushed to y 28.8, ready to drop into view again on
					// the character screen.
					banner2.transform.localPosition = Vector3.Lerp (banner2.transform.localPosition, new Vector3 (-9.5f, 28.8f, 25f), Time.deltaTime * 25f);
					banner1.transform.localPosition = Vector3.Lerp (banner1.transform.localPosition, new Vector3 (9.5f, 28.8f, 25f), Time.deltaTime * 25f);

					flaga.enabled = false;
					flagb.enabled = false;
					vsa.enabled = false;
					vsb.enabled = false;
					hunta.enabled = false;
					huntb.enabled = false;
					color1.enabled = false;
					color2.enabled = false;
					text1.enabled = false;
					text2.enabled = false;

					// Mode 0 shows both the ROUNDS and TIMED panels and tilts and enlarges the one
					// at styledx; mode 1 (hunt) shows only the rounds panel, centred.
					switch (modedx) { //configure GO settings based on mode option num
					case 0:
					
						styleRound.SetActive (true);
						styleTimed.enabled = true;
						styleRound.transform.localPosition = new Vector3 (-5.86f, 0f, 0);
						styleText [4].text = "R O U N D S";
						styleText [5].text = "T I M E D";
						switch (styledx) {
						case 0: //rounds style has been selected, set positions on these GO's
							styleText [4].transform.localPosition = Vector3.Lerp (styleText [4].transform.localPosition, new Vector3 (-5.86f, 6.91f, -22f), 0.5f);
							styleText [5].transform.localPosition = Vector3.Lerp (styleText [5].transform.localPosition, new Vector3 (5.68f, 4.57f, -22f), 0.5f);
							styleRound.transform.localRotation = Quaternion.Lerp (styleRound.transform.localRotation, new Quaternion (0f, 0f, 0.3826835f, 0.9238795f), 0.5f);
							styleRound.transform.localScale = Vector3.Lerp (styleRound.transform.localScale, new Vector3 (1.5f, 1.5f, 1.5f), 0.5f);
							// A round count of 51 or more means Forever: the count text is blanked
							// and the forever sign is shown instead.
							if (GameManager.ins.style == GameManager.GameStyle.ToRounds) {
								styleText [0].text = "" + GameManager.ins.roundNum;
								styleForever.enabled = false;
							} else if (GameManager.ins.style == GameManager.GameStyle.Forever) {
								styleText [0].text = string.Empty;
								styleForever.enabled = true;
							}
							styleText [1].text = "BEST OF";

							styleTimed.transform.localRotation = Quaternion.Lerp (styleTimed.transform.localRotation, new Quaternion (0, 0, 0, 1), 0.5f);
							styleTimedHolder.transform.localPosition = Vector3.Lerp (styleTimedHolder.transform.localPosition, new Vector3 (6.07f, -0.6f, -15f), 0.5f);
							styleTimedHolder.transform.localScale = Vector3.Lerp (styleTimedHolder.transform.localScale, new Vector3 (1.0f, 1.0f, 1.0f), 0.5f);
							styleText [2].text = string.Empty;
							styleText [3].text = string.Empty;
							break;
						case 1: //timed style has been selected, set position on these GO's
							styleForever.enabled = false;
							styleText [4].transform.localPosition = Vector3.Lerp (styleText [4].transform.localPosition, new Vector3 (-5.86f, 3.91f, -22f), 0.5f);
							styleText [5].transform.localPosition = Vector3.Lerp (styleText [5].transform.localPosition, new Vector3 (5.68f, 5.63f, -22f), 0.5f);
							styleRound.transform.localRotation = Quaternion.Lerp (styleRound.transform.localRotation, new Quaternion (0f, 0f, 0f, 1f), 0.5f);
							styleRound.transform.localScale = Vector3.Lerp (styleRound.transform.localScale, new Vector3 (1f, 1f, 1f), 0.5f);

							styleText [0].text = string.Empty;
							styleText [1].text = string.Empty;

							styleTimed.transform.localRotation = Quaternion.Lerp (styleTimed.transform.localRotation, new Quaternion (0, 0, 0.5f, 0.8660254f), 0.5f);
							styleTimedHolder.transform.localPosition = Vector3.Lerp (styleTimedHolder.transform.localPosition, new Vector3 (6.07f, 0.88f, -15f), 0.5f);
							styleTimedHolder.transform.localScale = Vector3.Lerp (styleTimedHolder.transform.localScale, new Vector3 (1.7f, 1.7f, 1.7f), 0.5f);

							// timeNum is in seconds and is shown as whole minutes with two digits;
							// for example, 300 gives 05.
							styleText [2].text = "" + Mathf.Floor (GameManager.ins.timeNum / 60).ToString ("00");
							styleText [3].text = "M";
							break;
						}
						break;

					case 1: //mode hunt game loop
						styleRound.SetActive (true);
						styleTimed.enabled = false;
						styleRound.transform.localPosition = new Vector3 (0f, 0f, 0);
						styleText [4].transform.localPosition = new Vector3 (0f, 6.91f, -22f);
						styleRound.transform.localRotation = Quaternion.Lerp (styleRound.transform.localRotation, new Quaternion (0f, 0f, 0.3826835f, 0.9238795f), 0.5f);
						styleRound.transform.localScale = Vector3.Lerp (styleRound.transform.localScale, new Vector3 (1.5f, 1.5f, 1.5f), 0.5f);
						if (GameManager.ins.style == GameManager.GameStyle.ToRounds) {
							styleText [0].text = "" + GameManager.ins.roundNum;
							styleForever.enabled = false;
						} else if (GameManager.ins.style == GameManager.GameStyle.Forever) {
							styleText [0].text = string.Empty;
							styleForever.enabled = true;
						}
						styleText [1].text = "BEST OF";
						styleText [2].text = string.Empty;
						styleText [3].text = string.Empty;
						styleText [4].text = "R O U N D S";
						styleText [5].text = string.Empty;
						break;
					}
					if (!pressed1) {
						// Up on rounds steps by 1 below 15 and by 5 from 15 up to 50, then turns
						// 50 into 51 with style Forever, so the values run 1..15, 20, 25 … 50,
						// Forever. Up on timed adds 60 s, up to 600.
						if (input1.GetAxis ("Vert1") > 0.3f || input1.GetButton ("VertU")) { //adjust ctrls/mode settings on input
							switch (styledx) {
							case 0:
								if (GameManager.ins.roundNum < 50) {
									GameManager.ins.style = GameManager.GameStyle.ToRounds;
									if (GameManager.ins.roundNum < 15) {
										GameManager.ins.roundNum += 1;
									} else {
										GameManager.ins.roundNum += 5;
									}
								} else if (GameManager.ins.roundNum == 50) {
									GameManager.ins.style = GameManager.GameStyle.Forever;
									GameManager.ins.roundNum = 51;
								}
								break;
							case 1:
								if (GameManager.ins.timeNum < 600f) {
									GameManager.ins.timeNum += 60f;
								}
								break;
							}
							pressed1 = true;
						} else if (input1.GetAxis ("Vert1") < -0.7f || input1.GetButton ("VertD")) {
							// Down reverses this: Forever (51) returns to ToRounds at 50, counts
							// above 15 step down by 5, and lower counts step by 1 to a floor of 1;
							// timed steps down by 60 s to a floor of 60.
							switch (styledx) {
							case 0:
								if (GameManager.ins.roundNum > 1) {
									if (GameManager.ins.roundNum > 50) {
										GameManager.ins.style = GameManager.GameStyle.ToRounds;
										GameManager.ins.roundNum -= 1;
									} else if (GameManager.ins.roundNum > 15) {
										GameManager.ins.roundNum -= 5;
									} else {
										GameManager.ins.roundNum -= 1;
									}
								}
								break;
							case 1:
								if (GameManager.ins.timeNum > 60f) {
									GameManager.ins.timeNum -= 60f;
								}
								break;
							}
							pressed1 = true;
						} else if (input1.GetAxis ("Hor1") > 0.1f || input1.GetButton ("HorR")) {
							// In hunt mode (1), either direction forces a rounds style, which is
							// Forever when roundNum is 51 or more. In mode 0, either direction
							// toggles between Timed and the rounds style, with styledx kept in
							// step.
							switch (modedx) {
							case 1:
								if (GameManager.ins.roundNum < 51) {
									styledx = 0;
									GameManager.ins.style = GameManager.GameStyle.ToRounds;
								} else {
									styledx = 0;
									GameManager.ins.style = GameManager.GameStyle.Forever;
								}
								break;
							case 0:
								if (GameManager.ins.style != GameManager.GameStyle.Timed) {
									styledx = 1;
									GameManager.ins.style = GameManager.GameStyle.Timed;
								} else if (GameManager.ins.style == GameManager.GameStyle.Timed) {
									if (GameManager.ins.roundNum < 51) {
										styledx = 0;
										GameManager.ins.style = GameManager.GameStyle.ToRounds;
									} else {
										styledx = 0;
										GameManager.ins.style = GameManager.GameStyle.Forever;
									}
								}
								break;
							}
							pressed1 = true;
						} else if (input1.GetAxis ("Hor1") < -0.3f || input1.GetButton ("HorL")) {
							switch (modedx) {
							case 1:
								if (GameManager.ins.roundNum < 51) {
									styledx = 0;
									GameManager.ins.style = GameManager.GameStyle.ToRounds;
								} else {
									styledx = 0;
									GameManager.ins.style = GameManager.GameStyle.Forever;
								}
								break;
							case 0:
								if (GameManager.ins.style == GameManager.GameStyle.Timed) {
									if (GameManager.ins.roundNum < 51) {
										styledx = 0;
										GameManager.ins.style = GameManager.GameStyle.ToRounds;
									} else {
										styledx = 0;
										GameManager.ins.style = GameManager.GameStyle.Forever;
									}
								} else if (GameManager.ins.style != GameManager.GameStyle.Timed) {
									styledx = 1;
									GameManager.ins.style = GameManager.GameStyle.Timed;
								}
								break;
							}
							pressed1 = true;
						} else if (Input.GetKey (p1ctrl.Attk) || Input.GetKey (p1ctrl.Chrge) || input1.GetButton ("Attack") || Input.GetKey (KeyCode.Return)) {
							camMoving = true;
							menuNum = 5;
							pressed1 = true;
						} else if (Input.GetKey (KeyCode.Backspace) || Input.GetKey (p1ctrl.Ccl) || input1.GetButton ("Cancel")) {
							menuNum = 3;
							pressed1 = true;
						}
					}
					// Player two mirrors player one on the same GameManager values.
					if (!pressed2) {
						if (input2.GetAxis ("Vert1") > 0.3f || input2.GetButton ("VertU")) {
							switch (styledx) {
							case 0:
								if (GameManager.ins.roundNum < 50) {
									GameManager.ins.style = GameManager.GameStyle.ToRounds;
									if (GameManager.ins.roundNum < 15) {
										GameManager.ins.roundNum += 1;
									} else {
										GameManager.ins.roundNum += 5;
									}
								} else if (GameManager.ins.roundNum == 50) {
									GameManager.ins.style = GameManager.GameStyle.Forever;
									GameManager.ins.roundNum = 51;
								}
								break;
							case 1:
								if (GameManager.ins.timeNum < 600f) {
									GameManager.ins.timeNum += 60f;
								}
								break;
							}
							pressed2 = true;
						} else if (input2.GetAxis ("Vert1") < -0.7f || input2.GetButton ("VertD")) {
							switch (styledx) {
							case 0:
								if (GameManager.ins.roundNum > 1) {
									if (GameManager.ins.roundNum > 50) {
										GameManager.ins.style = GameManager.GameStyle.ToRounds;
										GameManager.ins.roundNum -= 1;
									} else if (GameManager.ins.roundNum > 15) {
										GameManager.ins.roundNum -= 5;
									} else {
										GameManager.ins.roundNum -= 1;
									}
								}
								break;
							case 1:
								if (GameManager.ins.timeNum > 60f) {
									GameManager.ins.timeNum -= 60f;
								}
								break;
							}
							pressed2 = true;
						} else if (input2.GetAxis ("Hor1") > 0.1f || input2.GetButton ("HorR")) {
							switch (modedx) {
							case 1:
								if (GameManager.ins.roundNum < 51) {
									styledx = 0;
									GameManager.ins.style = GameManager.GameStyle.ToRounds;
								} else {
									styledx = 0;
									GameManager.ins.style = GameManager.GameStyle.Forever;
								}
								break;
							case 0:
								if (GameManager.ins.style != GameManager.GameStyle.Timed) {
									styledx = 1;
									GameManager.ins.style = GameManager.GameStyle.Timed;
								} else if (GameManager.ins.style == GameManager.GameStyle.Timed) {
									if (GameManager.ins.roundNum < 51) {
										styledx = 0;
										GameManager.ins.style = GameManager.GameStyle.ToRounds;
									} else {
										styledx = 0;
										GameManager.ins.style = GameManager.GameStyle.Forever;
									}
								}

								break;
							}
							pressed2 = true;
						} else if (input2.GetAxis ("Hor1") < -0.3f || input2.GetButton ("HorL")) {
							switch (modedx) {
							case 1:
								if (GameManager.ins.roundNum < 51) {
									styledx = 0;
									GameManager.ins.style = GameManager.GameStyle.ToRounds;
								} else {
									styledx = 0;
									GameManager.ins.style = GameManager.GameStyle.Forever;
								}
								break;
							case 0:
								if (GameManager.ins.style == GameManager.GameStyle.Timed) {
									if (GameManager.ins.roundNum < 51) {
										styledx = 0;
										GameManager.ins.style = GameManager.GameStyle.ToRounds;
									} else {
										styledx = 0;
										GameManager.ins.style = GameManager.GameStyle.Forever;
									}
								} else if (GameManager.ins.style != GameManager.GameStyle.Timed) {
									styledx = 1;
									GameManager.ins.style = GameManager.GameStyle.Timed;
								}
								break;
							}
							pressed2 = true;
						} else if (Input.GetKey (p2ctrl.Attk) || Input.GetKey (p2ctrl.Chrge) || input2.GetButton ("Attack") || Input.GetKey (KeyCode.Return)) {
							camMoving = true;
							menuNum = 5;
							pressed2 = true;
						} else if (Input.GetKey (p2ctrl.Ccl) || Input.GetKey (KeyCode.Backspace) || input2.GetButton ("Cancel")) {
							menuNum = 3;
							pressed2 = true;
						}
					}
					break;
				case 5: //character game loop
					// The banners are reactivated on entry, and case 4 hides them again on the way
					// back.
					if (!banner1.activeSelf) { //enable character images if not already (char menu)
						banner2.SetActive (true);
						banner1.SetActive (true);
					}
					// When both players have confirmed, StartGame triggers the start block at the
					// top of Update from the next frame.
					if (stat1 == oneStat.go && stat2 == twoStat.go) { //check for confirmation of char selection, set game start start = true
						StartGame = true;
					}
					// When not ready, the ability portrait is hidden and the model container sinks
					// at 0.1 of the gap per frame; once it is below y -14.5, every model in it is
					// switched off.
					if (stat1 == oneStat.no || stat1 == oneStat.go) {  //used this stat to check (ready & no) for animations state
						abilSprite1.enabled = false;
						if (Obj1.transform.localPosition.y < -14.5f) {
							for (int i = 0; i < 6; i++) {
								charObjs1 [i].SetActive (false);
							}
						}
						Obj1.transform.localPosition = Vector3.Lerp (Obj1.transform.localPosition, new Vector3 (11f, -15f, 15f), 0.1f);


						// The banner drops into view at y 3 only once no slide is running; on go
						// it rises away to y 28.8, and the shadow marks a shared pick.
						if (!camMovingStat && !camMoving && stat1 == oneStat.no) {
							banner1.transform.localPosition = Vector3.Lerp (banner1.transform.localPosition, new Vector3 (9.5f, 3f, 25f), 0.05f);
							shadows [1].enabled = false;
						} else if (stat1 == oneStat.go) {
							banner1.transform.localPosition = Vector3.Lerp (banner1.transform.localPosition, new Vector3 (9.5f, 28.8f, 25f), 0.05f);
							if (onedx == twodx) {
								shadows [1].enabled = true;
							} else {
								shadows [1].enabled = false;
							}
						}
					} else if (stat1 == oneStat.ready) {
						// When ready, the ability portrait for onedx and only the chosen model are
						// shown, the container rises to y -2 and the banner lifts away.
						abilSprite1.enabled = true;
						abilSprite1.sprite = abilities [onedx];
						for (int i = 0; i < 6; i++) {
							if (onedx != i) {
								charObjs1 [i].SetActive (false);
							} else {
								charObjs1 [i].SetActive (true);
							}
						}
						Obj1.transform.localPosition = Vector3.Lerp (Obj1.transform.localPosition, new Vector3 (11f, -2f, 15f), 0.1f);
						banner1.transform.localPosition = Vector3.Lerp (banner1.transform.localPosition, new Vector3 (9.5f, 28.8f, 25f), 0.05f);
						if (onedx == twodx) {
							shadows [1].enabled = true;
						} else {
							shadows [1].enabled = false;
						}
					}
					if (stat2 == twoStat.no || stat2 == twoStat.go) { //used this stat to check (ready & no) for animations state
						abilSprite2.enabled = false;
						if (Obj2.transform.localPosition.y < -14.5f) {
							for (int i = 0; i < 6; i++) {
								charObjs2 [i].SetActive (false);
							}
						}
						Obj2.transform.localPosition = Vector3.Lerp (Obj2.transform.localPosition, new Vector3 (-10.9f, -15f, 15f), 0.1f);

						if (!camMovingStat && !camMoving && stat2 == twoStat.no) {
							banner2.transform.localPosition = Vector3.Lerp (banner2.transform.localPosition, new Vector3 (-9.5f, 3f, 25f), 0.05f);
							shadows [0].enabled = false;
						} else if (stat2 == twoStat.go) {
							banner2.transform.localPosition = Vector3.Lerp (banner2.transform.localPosition, new Vector3 (-9.5f, 28.8f, 25f), 0.05f);
							if (onedx == twodx) {
								shadows [0].enabled = true;
							} else {
								shadows [0].enabled = false;
							}
						}
					} else if (stat2 == twoStat.ready) {
						abilSprite2.enabled = true;
						abilSprite2.sprite = abilities [twodx];
						for (int i = 0; i < 6; i++) {
							if (twodx != i) {
								charObjs2 [i].SetActive (false);
							} else {
								charObjs2 [i].SetActive (true);
							}
						}
						Obj2.transform.localPosition = Vector3.Lerp (Obj2.transform.localPosition, new Vector3 (-10.9f, -2f, 15f), 0.1f);
						banner2.transform.localPosition = Vector3.Lerp (banner2.transform.localPosition, new Vector3 (-9.5f, 28.8f, 25f), 0.05f);
						if (onedx == twodx) {
							shadows [0].enabled = true;
						} else {
							shadows [0].enabled = false;
						}
					}

					// Only the portrait at the cursor index is active, so chars1 and chars2 need
					// six entries each.
					switch (onedx) { //used for displaying character sprites for portraits in character menu
					case 0:
						chars1 [0].SetActive (true);
						chars1 [1].SetActive (false);
						chars1 [2].SetActive (false);
						chars1 [3].SetActive (false);
						chars1 [4].SetActive (false);
						chars1 [5].SetActive (false);
						break;
					case 1:
						chars1 [0].SetActive (false);
						chars1 [1].SetActive (true);
						chars1 [2].SetActive (false);
						chars1 [3].SetActive (false);
						chars1 [4].SetActive (false);
						chars1 [5].SetActive (false);
						break;
					case 2:
						chars1 [0].SetActive (false);
						chars1 [1].SetActive (false);
						chars1 [2].SetActive (true);
						chars1 [3].SetActive (false);
						chars1 [4].SetActive (false);
						chars1 [5].SetActive (false);
						break;
					case 3:
						chars1 [0].SetActive (false);
						chars1 [1].SetActive (false);
						chars1 [2].SetActive (false);
						chars1 [3].SetActive (true);
						chars1 [4].SetActive (false);
						chars1 [5].SetActive (false);
						break;
					case 4:
						chars1 [0].SetActive (false);
						chars1 [1].SetActive (false);
						chars1 [2].SetActive (false);
						chars1 [3].SetActive (false);
						chars1 [4].SetActive (true);
						chars1 [5].SetActive (false);
						break;
					case 5:
						chars1 [0].SetActive (false);
						chars1 [1].SetActive (false);
						chars1 [2].SetActive (false);
						chars1 [3].SetActive (false);
						chars1 [4].SetActive (false);
						chars1 [5].SetActive (true);
						break;
					}
					switch (twodx) { //same as above, for player 2
					case 0:
						chars2 [0].SetActive (true);
						chars2 [1].SetActive (false);
						chars2 [2].SetActive (false);
						chars2 [3].SetActive (false);
						chars2 [4].SetActive (false);
						chars2 [5].SetActive (false);
						break;
					case 1:
						chars2 [0].SetActive (false);
						chars2 [1].SetActive (true);
						chars2 [2].SetActive (false);
						chars2 [3].SetActive (false);
						chars2 [4].SetActive (false);
						chars2 [5].SetActive (false);
						break;
					case 2:
						chars2 [0].SetActive (false);
						chars2 [1].SetActive (false);
						chars2 [2].SetActive (true);
						chars2 [3].SetActive (false);
						chars2 [4].SetActive (false);
						chars2 [5].SetActive (false);
						break;
					case 3:
						chars2 [0].SetActive (false);
						chars2 [1].SetActive (false);
						chars2 [2].SetActive (false);
						chars2 [3].SetActive (true);
						chars2 [4].SetActive (false);
						chars2 [5].SetActive (false);
						break;
					case 4:
						chars2 [0].SetActive (false);
						chars2 [1].SetActive (false);
						chars2 [2].SetActive (false);
						chars2 [3].SetActive (false);
						chars2 [4].SetActive (true);
						chars2 [5].SetActive (false);
						break;
					case 5:
						chars2 [0].SetActive (false);
						chars2 [1].SetActive (false);
						chars2 [2].SetActive (false);
						chars2 [3].SetActive (false);
						chars2 [4].SetActive (false);
						chars2 [5].SetActive (true);
						break;
					}
					if (!pressed1) {
						// The cursor moves only while browsing: up adds 1 and down adds 5, both
						// mod 6, so 0 down becomes 5 and 5 up becomes 0.
						if (input1.GetAxis ("Vert1") > 0.3f || input1.GetButton ("VertU")) {
							if (stat1 == oneStat.no) {
								onedx += 1;
								onedx %= 6;
							}
							pressed1 = true;
						} else if (input1.GetAxis ("Vert1") < -0.7f || input1.GetButton ("VertD")) {
							if (stat1 == oneStat.no) {
								onedx += 5;
								onedx %= 6;
							}
							pressed1 = true;
						} else if (Input.GetKey (p1ctrl.Attk) || Input.GetKey (p1ctrl.Chrge) || input1.GetButton ("Attack") || Input.GetKey (KeyCode.Return)) {
							// The empty branch swallows confirm when the other player has already
							// picked or locked the same character; otherwise confirm moves no to
							// ready, writing the pick to GameManager, or ready to go.
							if (onedx == twodx && (stat2 == twoStat.ready || stat2 == twoStat.go)) { //if you got the same char,disabled
							} else if (stat1 == oneStat.ready) {
								stat1 = oneStat.go;
							} else if (stat1 == oneStat.no) {
								// Index to character: 0 hunter, 1 kid, 2 mechanic, 3 hitwoman, 4
								// botanist, 5 matador; player two uses the same order.
								switch (onedx) {
								case 0:
									GameManager.ins.oneChar = GameManager.P1Char.hunter;
									break;
								case 1:
									GameManager.ins.oneChar = GameManager.P1Char.kid;
									break;
								case 2:
									GameManager.ins.oneChar = GameManager.P1Char.mechanic;
									break;
								case 3:
									GameManager.ins.oneChar = GameManager.P1Char.hitwoman;
									break;
								case 4:
									GameManager.ins.oneChar = GameManager.P1Char.botanist;
									break;
								case 5:
									GameManager.ins.oneChar = GameManager.P1Char.matador;
									break;
								}
								stat1 = oneStat.ready;
							}
							pressed1 = true;
						} else if (Input.GetKey (p1ctrl.Ccl) || input1.GetButton ("Cancel")) {
							if (stat1 == oneStat.ready) {
								stat1 = oneStat.no;
							} else if (stat1 == oneStat.go) {
								if (stat2 != twoStat.go) {
									stat1 = oneStat.no;
								}
							} else if (stat1 == oneStat.no) {
								stat2 = twoStat.no;
								camMoving = true;
								menuNum = 4;
							}
							pressed1 = true;
						}
					}
					// Player two mirrors player one, except that its ready-to-go step also checks
					// that the two indices differ.
					if (!pressed2) {
						if (input2.GetAxis ("Vert1") > 0.3f || input2.GetButton ("VertU")) {
							if (stat2 == twoStat.no) {
								twodx += 1;
								twodx %= 6;
							}
							pressed2 = true;
						} else if (input2.GetAxis ("Vert1") < -0.7f || input2.GetButton ("VertD")) {
							if (stat2 == twoStat.no) {
								twodx += 5;
								twodx %= 6;
							}
							pressed2 = true;
						} else if (Input.GetKey (p2ctrl.Attk) || Input.GetKey (p2ctrl.Chrge) || input2.GetButton ("Attack") || Input.GetKey (KeyCode.Return)) {
							if (twodx == onedx && (stat1 == oneStat.ready || stat1 == oneStat.go)) { //if you got the same char,disabled
							} else if (stat2 == twoStat.ready && onedx != twodx) {
								stat2 = twoStat.go; 
							} else if (stat2 == twoStat.no) {
								switch (twodx) { //since same index as player1 has already been selected, need to do this logic for player 2
								case 0:
									GameManager.ins.twoChar = GameManager.P2Char.hunter;
									break;
								case 1:
									GameManager.ins.twoChar = GameManager.P2Char.kid;
									break;
								case 2:
									GameManager.ins.twoChar = GameManager.P2Char.mechanic;
									break;
								case 3:
									GameManager.ins.twoChar = GameManager.P2Char.hitwoman;
									break;
								case 4:
									GameManager.ins.twoChar = GameManager.P2Char.botanist;
									break;
								case 5:
									GameManager.ins.twoChar = GameManager.P2Char.matador;
									break;
								}
								stat2 = twoStat.ready;
							}
							pressed2 = true;
						} else if (Input.GetKey (p2ctrl.Ccl) || input2.GetButton ("Cancel")) {
							if (stat2 == twoStat.ready) {
								stat2 = twoStat.no;
							} else if (stat2 == twoStat.go) {
								if (stat1 != oneStat.go) {
									stat2 = twoStat.no;
								}
							} else if (stat2 == twoStat.no) {
								stat1 = oneStat.no;
								camMoving = true;
								menuNum = 4;
							}
							pressed2 = true;
						}
					}
					break;
				case 6: //controls game loop
					// On the controls screen, the options widgets are hidden and the controls
					// widgets shown; the control panel eases up to y 6.66.
					Brand.enabled = false; //disable logo
					musicObj.SetActive (false);
					ctrlObj.transform.localPosition = Vector3.Lerp (ctrlObj.transform.localPosition, new Vector3 (-13.84f, 6.66f, 0), 0.5f); 
					ctrlLine.SetActive (true);
					instObj.SetActive (true);
					tabMP.SetActive (false);
					tabSP.SetActive (false);
					tutObj.SetActive (false);

					// whichdx 0 shows instruction page instPile[instdx] and blanks the binding
					// texts; whichdx 1 shows the key bindings of the player chosen by keydx.
					switch (whichdx) {
					case 0:
						tabCP.transform.localPosition = new Vector3 (0, 0.084f, 0);
						keyboardx = 0; //no conclicting widget display which options is selected in the controls menu
						instructions.enabled = true;
						instructions.sprite = instPile [instdx];
						PlayerControllers.text = null;
						instText.text = null;
						Attack.text = null;
						Cancel.text = null;
						Zoom.text = null;
						Shake.text = null;
						Charge.text = null;
						Ability.text = null;
						instBox.SetActive (false);
						break;
					case 1:
						tabCP.transform.localPosition = new Vector3 (0, -0.082f, 0);
						instructions.enabled = false;
						// keydx 5 gives 1, PLAYER ONE; keydx 6 gives 2, PLAYER TWO.
						switch (keydx-4) {//writing values to text meshes instead of using prefs
						case 1:
							PlayerControllers.text = "PLAYER ONE CONTROLS";
							break;
						case 2:
							PlayerControllers.text = "PLAYER TWO CONTROLS";
							break;
						default:
							break;
						}
						instText.text = "ATTACK\nCHARGE\nSP. ABILITY\nZOOM\nSHAKE GRASS\nCANCEL";
						instBox.transform.localPosition = Vector3.Lerp (instBox.transform.localPosition, instBoxPos [keyboardx], 0.5f);
						switch (keydx) {
						case 5:
							// Stored ints are cast back to KeyCode and shown by enum name;
							// PlayerPrefs.GetInt returns 0 for a missing key, which is
							// KeyCode.None.
							Attack.text = "" + (KeyCode)PlayerPrefs.GetInt ("Attack1");
							Cancel.text = "" + (KeyCode)PlayerPrefs.GetInt ("Cancel1");
							Zoom.text = "" + (KeyCode)PlayerPrefs.GetInt ("Zoom1");
							Shake.text = "" + (KeyCode)PlayerPrefs.GetInt ("Shake1");
							Charge.text = "" + (KeyCode)PlayerPrefs.GetInt ("Charge1");
							Ability.text = "" + (KeyCode)PlayerPrefs.GetInt ("Ability1");
							break;
						case 6:
							Attack.text = "" + (KeyCode)PlayerPrefs.GetInt ("Attack2");
							Cancel.text = "" + (KeyCode)PlayerPrefs.GetInt ("Cancel2");
							Zoom.text = "" + (KeyCode)PlayerPrefs.GetInt ("Zoom2");
							Shake.text = "" + (KeyCode)PlayerPrefs.GetInt ("Shake2");
							Charge.text = "" + (KeyCode)PlayerPrefs.GetInt ("Charge2");
							Ability.text = "" + (KeyCode)PlayerPrefs.GetInt ("Ability2");
							break;
						default:
							break;
						}
						break;
					}

					// ctrldx 0 is the tab header row, and ctrldx 1 is inside the tab's content.
					switch (ctrldx) {
					case 0: //main criteria as if you're selecting manual controls, will disable instructions selection
						tabC.transform.localRotation = Quaternion.Lerp (tabC.transform.localRotation, new Quaternion (0, 0, 0.38f, 0.92f), 0.5f);
						tabC.transform.localScale = Vector3.Lerp (tabC.transform.localScale, new Vector3 (6f, 6f, 1f), 0.5f);
						instBox.SetActive (false);
						Overlay2.enabled = false;
						keyboardx = 0; //move back to 0, no conflicting boox status between 2 selections
						break;
					case 1:
						tabC.transform.localRotation = Quaternion.Lerp (tabC.transform.localRotation, new Quaternion (0, 0, 0f, 1f), 0.5f);
						tabC.transform.localScale = Vector3.Lerp (tabC.transform.localScale, new Vector3 (0.85f, 6f, 1f), 0.5f);
						if (whichdx == 1) {
							instBox.SetActive (true); //enable instbox if manual selection (so as not to clash back)
							if (!choseKey) { //prevents overlay from popping right away when entered manual controls selection
								Overlay.enabled = true;
								// Each frame while capture is waiting, chooseKey looks for a newly
								// pressed key for the row at keyboardx and the controller chosen
								// by keydx.
								switch (keydx) {
								case 5:
									chooseKey (keyboardx, p1ctrl);
									break;
								case 6:
									chooseKey (keyboardx, p2ctrl);
									break;
								default:
									break;
								}
							}
						} else if (whichdx == 0) {
							Overlay2.enabled = true; //turn overlay on
						}
						break;
					}


					//basically, insted of a selection, the screen goes back to options menu (sliding back), instructions menu image on the sides
					//is just visual, while the main selection here is the manual controls
					if (!pressed1) {
						// Up with no row chosen returns to the header; up from a binding row adds
						// 6 mod 7, so row 1 goes to 0 and stays inside the content.
						if (input1.GetAxis ("Vert1") > 0.3f || input1.GetButton ("VertU")) {
							if (ctrldx == 1 && keyboardx == 0) {
								ctrldx = 0;
							}
							if (ctrldx == 1 && keyboardx > 0 && whichdx == 1) {
								keyboardx += 6;
								keyboardx %= 7;
							}
							pressed1 = true;
						} else if (input1.GetAxis ("Vert1") < -0.7f || input1.GetButton ("VertD")) {
							// Down from the header enters the content, and in bindings the same
							// press also advances keyboardx, so it lands on row 1; row 6 wraps to
							// 0.
							if (ctrldx == 0) {
								ctrldx = 1;
							}
							if (ctrldx == 1 && whichdx == 1) {
								keyboardx += 1;
								keyboardx %= 7;
							}
							pressed1 = true;
						} else if (input1.GetAxis ("Hor1") > 0.1f || input1.GetButton ("HorR")) {
							// Right on the header selects bindings; inside the content, it steps
							// the instruction page back (instdx + 4 mod 5, so 0 becomes 4) or
							// toggles between player one's and player two's bindings.
							switch (ctrldx) {
							case 0:
								if (whichdx == 0) {
									whichdx = 1;
								}
								break;
							case 1:
								if (whichdx == 0) {
									instdx += 4;
									instdx %= 5;
								} else if (keydx == 5) {
									keydx = 6;
								} else if (keydx == 6) {
									keydx = 5;
								}
								break;
							}
							pressed1 = true;
						} else if (input1.GetAxis ("Hor1") < -0.3f || input1.GetButton ("HorL")) {
							// Left on the header selects instructions; inside the content, it
							// steps the page forward mod 5 or toggles keydx.
							switch (ctrldx) {
							case 0:
								if (whichdx == 1) {
									whichdx = 0;
								}
								break;
							case 1:
								if (whichdx == 0) {
									instdx += 1;
									instdx %= 5;
								} else if (keydx == 6) {
									keydx = 5;
								} else if (keydx == 5) {
									keydx = 6;
								}
								break;
							}
							pressed1 = true;
						} else if (Input.GetKey (p1ctrl.Attk) || Input.GetKey (p1ctrl.Chrge) || input1.GetButton ("Attack") || Input.GetKey (KeyCode.Return)) {
							// Confirm on the header leaves for options; on a binding row, it arms
							// capture by clearing choseKey. Capture begins in the next frame's
							// switch above, when GetKeyDown for the still-held confirm key is
							// already false, so that key is not bound.
							if (keyboardx == 0 && ctrldx == 0) {
								menuNum = 2;
							} else if (keyboardx > 0 && ctrldx == 1) {
								choseKey = false;
								Overlay.enabled = false;
							}
							pressed1 = true;
						} else if (Input.GetKey (KeyCode.Backspace) || Input.GetKey (p1ctrl.Ccl) || input1.GetButton ("Cancel")) {
							// Cancel leaves for options and ends any capture in progress.
							menuNum = 2;
							pressed1 = true;
							choseKey = true;
						}
					}
					// Player two mirrors player one on the same shared cursors.
					if (!pressed2) {
						if (input2.GetAxis ("Vert1") > 0.3f || input2.GetButton ("VertU")) {
							if (ctrldx == 1 && keyboardx == 0) {
								ctrldx = 0;
							}
							if (ctrldx == 1 && keyboardx > 0 && whichdx == 1) {
								keyboardx += 6;
								keyboardx %= 7;
							}
							pressed2 = true;
						} else if (input2.GetAxis ("Vert1") < -0.7f || input2.GetButton ("VertD")) {
							if (ctrldx == 0) {
								ctrldx = 1;
							}
							if (ctrldx == 1 && whichdx == 1) {
								keyboardx += 1;
								keyboardx %= 7;
							}
							pressed2 = true;
						} else if (input2.GetAxis ("Hor1") > 0.1f || input2.GetButton ("HorR")) {
							switch (ctrldx) {
							case 0:
								if (whichdx == 0) {
									whichdx = 1;
								}
								break;
							case 1:
								if (whichdx == 0) {
									instdx += 4;
									instdx %= 5;
								} else if (keydx == 5) {
									keydx = 6;
								} else if (keydx == 6) {
									keydx = 5;
								}
								break;
							}
							pressed2 = true;
						} else if (input2.GetAxis ("Hor1") < -0.3f || input2.GetButton ("HorL")) {
							switch (ctrldx) {
							case 0:
								if (whichdx == 1) {
									whichdx = 0;
								}
								break;
							case 1:
								if (whichdx == 0) {
									instdx += 1;
									instdx %= 5;
								} else if (keydx == 6) {
									keydx = 5;
								} else if (keydx == 5) {
									keydx = 6;
								}
								break;
							}
							pressed2 = true;
						} else if (Input.GetKey (p2ctrl.Attk) || Input.GetKey (p2ctrl.Chrge) || input2.GetButton ("Attack") || Input.GetKey (KeyCode.Return)) {
							if (keyboardx == 0 && ctrldx == 0) {
								menuNum = 2;
							} else if (keyboardx > 0 && ctrldx == 1) {
								choseKey = false;
								Overlay.enabled = false;
							}
							pressed2 = true;
						} else if (Input.GetKey (p2ctrl.Ccl) || Input.GetKey (KeyCode.Backspace) || input2.GetButton ("Cancel")) {
							menuNum = 2;
							choseKey = true;
							pressed2 = true;
						}
					}
					break;
				case 8:
					Brand.enabled = false; //disable logo
					// On credits, only player one's input is read. Vertical input tilts the arm,
					// and horizontal input shifts the arm, both grass layers and the camera; with
					// no input, each eases back to its rest pose at 0.1 of the gap per frame.
					// Movement never sets pressed1, so a held direction keeps them moving.
					if (!pressed1) { //arm and grass follow input on the credits screen
						if (input1.GetAxis ("Vert1") > 0.3f || input1.GetButton ("VertU")) {
							Arm.transform.localRotation = Quaternion.Lerp (Arm.transform.localRotation, new Quaternion (0f, 0f, -0.0714f, 0.997f), 0.1f);
						} else if (input1.GetAxis ("Vert1") < -0.7f || input1.GetButton ("VertD")) {
							Arm.transform.localRotation = Quaternion.Lerp (Arm.transform.localRotation, new Quaternion (0f, 0f, 0.122f, 0.992f), 0.1f);
						} else {
							Arm.transform.localRotation = Quaternion.Lerp (Arm.transform.localRotation, new Quaternion (0f, 0f, 0, 1), 0.1f);
						}
						if (input1.GetAxis ("Hor1") > 0.1f || input1.GetButton ("HorR")) {
							Arm.transform.localPosition = Vector3.Lerp (Arm.transform.localPosition, new Vector3 (35.3f, -6.58f, 1), 0.1f);
							backGrass.transform.localPosition = Vector3.Lerp (backGrass.transform.localPosition, new Vector3 (12.9f, 2.817f, 19f), 0.1f);
							menuCam.transform.localPosition = Vector3.Lerp (menuCam.transform.localPosition, new Vector3 (0, 100, 0), 0.1f);
							frontGrass.transform.localPosition = Vector3.Lerp (frontGrass.transform.localPosition, new Vector3 (4.9f, -7.57f, 0), 0.1f);
						} else if (input1.GetAxis ("Hor1") < -0.3f || input1.GetButton ("HorL")) {
							Arm.transform.localPosition = Vector3.Lerp (Arm.transform.localPosition, new Vector3 (21.3f, -4.2f, 1), 0.1f);
							backGrass.transform.localPosition = Vector3.Lerp (backGrass.transform.localPosition, new Vector3 (20.7f, 2.817f, 19f), 0.1f);
							menuCam.transform.localPosition = Vector3.Lerp (menuCam.transform.localPosition, new Vector3 (0.6f, 100, 0), 0.1f);
							frontGrass.transform.localPosition = Vector3.Lerp (frontGrass.transform.localPosition, new Vector3 (28.2f, -7.57f, 0), 0.1f);
						} else {
							Arm.transform.localPosition = Vector3.Lerp (Arm.transform.localPosition, new Vector3 (29.93f, -6.58f, 1), 0.1f);
							backGrass.transform.localPosition = Vector3.Lerp (backGrass.transform.localPosition, new Vector3 (14.6f, 2.817f, 19f), 0.1f);
							menuCam.transform.localPosition = Vector3.Lerp (menuCam.transform.localPosition, new Vector3 (0, 100, 0), 0.1f);
							frontGrass.transform.localPosition = Vector3.Lerp (frontGrass.transform.localPosition, new Vector3 (12.5f, -7.57f, 0), 0.1f);
						}
						// Either cancel or confirm slides back to options.
						if (Input.GetKey (KeyCode.Backspace) || Input.GetKey (p1ctrl.Ccl) || input1.GetButton ("Cancel")) {
							camMoving = true;
							menuNum = 2;
							pressed1 = true;
						} else if (Input.GetKey (p1ctrl.Attk) || Input.GetKey (p1ctrl.Chrge) || input1.GetButton ("Attack") || Input.GetKey (KeyCode.Return)) {
							camMoving = true;
							menuNum = 2;
							pressed1 = true;
						}
					}
					break;
				}
			} else if (GameManager.ins.state == GameManager.GameState.Prepare) { //during prepare state of game loop (conincide with rounds mode)
				// Same debounce as in Splash, but without waiting for a slide.
				if (pressed1) {
					if (!cooling1) {
						StartCoroutine (CoolDown (1));
						cooling1 = true;
					}
				}
				if (pressed2) {
					if (!cooling2) {
						StartCoroutine (CoolDown (2));
						cooling2 = true;
					}
				}
				if (cooled1) {
					if (pressed1) {
						pressed1 = false;
						cooling1 = false;
						cooled1 = false;
					}
				}
				if (cooled2) {
					if (pressed2) {
						pressed2 = false;
						cooling2 = false;
						cooled2 = false;
					}
				}

				if (GameManager.ins.mode == GameManager.GameMode.HideSeek) {
					// Only on round 0 of HideSeek: before the flip, confirm requests it through
					// flipCoin; after the flip, left from 0 gives activePlayer 2, right from 0
					// gives 1, the opposite direction returns to 0, and confirm with a non-zero
					// choice sets turnDecided.
					if (GameManager.ins.currentRound == 0) {
						if (!pressed1) {
							if (input1.GetAxis ("Hor1") > 0.1f || input1.GetButton ("HorR")) {
								if (GameManager.ins.flipped) { //can't change flipped coin pos once it has been flipped
									if (GameManager.ins.activePlayer == 0) {
										GameManager.ins.activePlayer = 1;
									} else if (GameManager.ins.activePlayer == 2) {
										GameManager.ins.activePlayer = 0;
									}
								}
								pressed1 = true;
							} else if (input1.GetAxis ("Hor1") < -0.3f || input1.GetButton ("HorL")) {
								if (GameManager.ins.flipped) {
									if (GameManager.ins.activePlayer == 0) {
										GameManager.ins.activePlayer = 2;
									} else if (GameManager.ins.activePlayer == 1) {
										GameManager.ins.activePlayer = 0;
									}
								}
								pressed1 = true;
							} else if (Input.GetKey (p1ctrl.Attk) || Input.GetKey (p1ctrl.Chrge) || input1.GetButton ("Attack") || Input.GetKey (KeyCode.Return)) {
								if (!GameManager.ins.flipped) {
									GameManager.ins.flipCoin = true; //initiate flipping coin event
								} else if (GameManager.ins.flipped && GameManager.ins.activePlayer != 0) { //if flipped, then confirm player selection
									GameManager.ins.turnDecided = true; 
									GameManager.ins.flipCoin = false;
								}
								pressed1 = true;
							}
						}
						// Player two mirrors player one on the same GameManager fields.
						if (!pressed2) {
							if (input2.GetAxis ("Hor1") > 0.1f || input2.GetButton ("HorR")) {
								if (GameManager.ins.flipped) {
									if (GameManager.ins.activePlayer == 0) {
										GameManager.ins.activePlayer = 1;
									} else if (GameManager.ins.activePlayer == 2) {
										GameManager.ins.activePlayer = 0;
									}
								}
								pressed2 = true;
							} else if (input2.GetAxis ("Hor1") < -0.3f || input2.GetButton ("HorL")) {
								if (GameManager.ins.flipped) {
									if (GameManager.ins.activePlayer == 0) {
										GameManager.ins.activePlayer = 2;
									} else if (GameManager.ins.activePlayer == 1) {
										GameManager.ins.activePlayer = 0;
									}
								}
								pressed2 = true;
							} else if (Input.GetKey (p2ctrl.Attk) || Input.GetKey (p2ctrl.Chrge) || input2.GetButton ("Attack") || Input.GetKey (KeyCode.Return)) {
								if (!GameManager.ins.flipped) {
									GameManager.ins.flipCoin = true;
								} else if (GameManager.ins.flipped && GameManager.ins.activePlayer != 0) {
									GameManager.ins.turnDecided = true;
									GameManager.ins.flipCoin = false;
								}
								pressed2 = true;
							}
						}
					}
				}
			}
		}
	}

	//command methods from items
	public static void Characters(int mode){ //for setting style and map settings, depending on mode type
		// Called through modeitems. Mode 0 keeps the current style and sets the Handmade map and
		// Normal mode; mode 1 forces ToRounds with the Procedural map and HideSeek. In both cases
		// menuNum becomes 4 with no slide started, since camLoc[4] equals camLoc[3].
		switch (mode) {
		case 0:
			GameManager.ins.map = GameManager.Map.Handmade;
			GameManager.ins.mode = GameManager.GameMode.Normal;
			break;
		case 1:
			GameManager.ins.style = GameManager.GameStyle.ToRounds;
			GameManager.ins.map = GameManager.Map.Procedural;
			GameManager.ins.mode = GameManager.GameMode.HideSeek;
			break;
		}
		menuNum = 4; //go to style selection menu
	}

	public static void Options(){
		menuNum = 2; //go to option menu
		camMovingStat = true; //move to option cam to displayp ptions
	}
	public static void Modes(){
		// Opens the mode screen; setting camMovingStat lets this static method start the slide.
		menuNum = 3;
		camMovingStat = true;
	}
	public static void QuitApp(){
		// Application.Quit has no effect when running in the editor.
		Application.Quit ();
	}
	//cool down to design buttons state
	IEnumerator CoolDown(int id){
		// Runs once per press; Update releases the press only after this sets the player's cooled
		// flag.
		yield return new WaitForSeconds (0.15f);
		switch (id) {
		case 1:
			cooled1 = true;
			break;
		case 2:
			cooled2 = true;
			break;
		}
		yield return 0;
	}



	//item classes for Main menu
	Item[] items = new Item[]{
		new Item("PLAY",() => {
			Modes();
		}), //1
		new Item("OPTIONS",() => {
			Options();
		}), //2
		new Item("EXIT",() => { 
			QuitApp();//3
		})
	}; //array of items (for main menu)
	int idx = 0; //main menu selection idx

	//item classes for Options menu
	Item[] optItems = new Item[] {
		new Item ("SOUNDFX", () => {
		}),
		new Item ("MUSIC", () => {
		}),
		new Item("CONTROLS", () => {
	}),
		new Item("TUTORIAL",() => {
		}),
		new Item("CREDITS",() => {
		}),
	};
	/// <summary>
	/// Options row: 0 adjusts music, 1 sfx, 2 opens controls, 3 toggles the tutorial, 4 opens
	/// credits, as handled in case 2.
	/// </summary>
	int optiondx = 0;

	//Item classes for Mode menu
	Item[] modeitems = new Item[]{
		new Item("NORMAL",() => {
			Characters(0);
		}),
		new Item("HIDESEEK",() => {
			Characters(1);
		})
	};
	/// <summary>
	/// 0 is Normal with the VS art and 1 is HideSeek with the hunt art; the value is kept between
	/// visits to the mode screen.
	/// </summary>
	int modedx = 0;

	/// <summary>
	/// 0 is rounds or Forever and 1 is timed; it is rebuilt from GameManager's style on return from
	/// the character screen.
	/// </summary>
	int styledx = 0; //for style menu

	/// <summary>
	/// Character cursors for players one and two; static, so the last cursors stay when the screen
	/// is reopened, and the StartGame block reads them.
	/// </summary>
	static int onedx = 2,twodx = 0;


	/// <summary>
	/// Binds the next key newly pressed to a row of the bindings tab (1..6 as instText lists
	/// them) for that controller, reloads the controller and closes the overlay. The press is used
	/// up, so the new key does not also act as a menu input in the same frame.
	/// </summary>
	void chooseKey (int row, Controller ctrl) {
		// The order matches the rows of instText, so row 1 is Attack and row 6 is Cancel.
		string[] rows = { "Attack", "Charge", "Ability", "Zoom", "Shake", "Cancel" };
		// Row 0 is the no-row position, so nothing is captured.
		if (row < 1)
			return;
		// Scans every KeyCode and takes the first in enum order that went down this frame. The
		// pref key is the action name followed by ctrl.id, so row 1 with an id of 1 writes
		// Attack1, the key read back for player one's display.
		foreach (KeyCode key in System.Enum.GetValues (typeof(KeyCode))) {
			if (key != KeyCode.None && Input.GetKeyDown (key)) {
				PlayerPrefs.SetInt (rows [row - 1] + ctrl.id, (int)key);
				ctrl.Start ();
				choseKey = true;
				Overlay.enabled = false;
				pressed1 = true;
				pressed2 = true;
				return;
			}
		}
	}

	//for controls keys selection
	public bool choseKey = true;

	/// <summary>
	/// Filled in Start and indexed by menuNum in MoveCam.
	/// </summary>
	public Vector3[] camLoc;
	/// <summary>
	/// Looked up in the main menu; its asource receives the music volume.
	/// </summary>
	AudioManager AManager;
	/// <summary>
	/// keyboardx is the binding row 0..6 (0 for none); ctrldx is the header (0) or content (1);
	/// instdx is the instruction page 0..4; whichdx is 0 for instructions and 1 for bindings; keydx
	/// is 5 for player one's bindings and 6 for player two's.
	/// </summary>
	int keyboardx = 0, ctrldx = 0, instdx = 0, whichdx = 0, keydx = 6;
}
