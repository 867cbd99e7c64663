/*
 * Runs a two-player match as a state machine that Update advances once per frame by switching on
 * `state`. The splash state resets scores and records. Setup0 picks a map. Setup4 hands control to
 * the two PlayerScript objects. Prepare applies the chosen characters and waits for a countdown
 * coroutine to set `startGame`. Game tracks time, pausing and hide-and-seek turns. End and
 * Epilogue read both players' again or done choices to restart, crown a winner or return to the
 * splash. Update has no branch for Setup1 to Setup3, so it does nothing in those states until
 * `state` is set to Setup4. The manager persists across scene reloads, and Restart and
 * BackToSplash reload the scene while the manager keeps the match data.
 */
using System.Collections;
using UnityEngine;
using Rewired;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{

    /// <summary>
    /// Assigned in Start to the surviving instance, so other scripts can reach the manager without
    /// a scene lookup.
    /// </summary>
    public static GameManager ins;
    /// <summary>
    /// Rewired players 0 and 1. Update fetches them again every frame once ReInput is ready.
    /// </summary>
    public Player input1;
    public Player input2;

    // assume not recompiling on start
    private bool isRecompiling;

    public bool tutOn;

    //control port: for PC default, Mac for controllers
    //Keyboard if Mac is controller-less
    public Port ctrls;
    /// <summary>
    /// Chooses which branch of Update runs. It is changed by Update, Restart, BackToSplash and
    /// anything else holding this public field.
    /// </summary>
    public GameState state;
    /// <summary>
    /// Update only reads these scores, or zeroes them on the splash. They carry over between rounds
    /// because Restart does not clear them.
    /// </summary>
    public int p1score;
    public int p2score;
    /// <summary>
    /// Gates the first-round tutorial in Prepare: only a value of 1 passes both the under-2 and the
    /// above-0 checks for Normal mode. BackToSplash sets it back to 0.
    /// </summary>
    public int tutorial;

    //sets which characters the player has chosen to play as
    public P1Char oneChar;
    public P2Char twoChar;
    public Circumstance circ;
    public GameMode mode;
    public GameStyle style;
    /// <summary>
    /// Time limit in seconds for the Timed style, compared with OverallGameTime. The splash copies
    /// it into origTime, and returning to the splash restores it from there.
    /// </summary>
    public float timeNum;
    public float OverallGameTime;
    public float origTime;
    /// <summary>
    /// For ToRounds a player wins once their score exceeds roundNum / 2 using integer division. For
    /// example, with roundNum 5 the half is 2, so the third point wins.
    /// </summary>
    public int roundNum;
    /// <summary>
    /// Zero means the first round since the splash. That round hides the menus and takes the
    /// tutorial path in Prepare, while later rounds use readySet.
    /// </summary>
    public int currentRound;
    public int origRound;
    /// <summary>
    /// Match result. P0 is the neutral value set at the splash, and Epilogue only acts on P1, P2 or
    /// Tied.
    /// </summary>
    public Winner killer;
    /// <summary>
    /// Fastest winning round time for each player. The splash sets these to 1000 and End lowers
    /// them.
    /// </summary>
    public float speed1;
    public float speed2;
    public int lastWon;
    public int currentStreak1;
    public int currentStreak2;
    public int bestStreak1;
    public int bestStreak2;

    //is this obsolete by now? Too scared to remove
    [HideInInspector]
    public PlayerScript p1;

    [HideInInspector]
    public PlayerScript p2;

    //which characters will be spawn, order, and if it's time to start
    [HideInInspector]
    public int go;

    [HideInInspector]
    public int order;

    public GameObject[] charObjs;
    public GameObject[] shadowObjs;

    public GameObject[] cameraObjs1;

    public GameObject[] cameraObjs2;

    //currently obsolete. Close eyes, pretend this never existed
    [HideInInspector]
    public MManager MM;

    [HideInInspector]
    public int mapWidth;

    [HideInInspector]
    public int mapHeight;

    public Map map;
    public GameObject audioManager;
    private bool paused;
    /// <summary>
    /// Seconds in the current hide-and-seek turn. The active player swaps at 30.
    /// </summary>
    public float turnTimer;
    /// <summary>
    /// Hide-and-seek turn owner, either 1 or 2. The splash sets it to 0, and any value other than 1
    /// or 2 makes the turn switch print "wrong player" and swap nothing.
    /// </summary>
    public int activePlayer;
    public P1State oneState;
    public P2State twoState;

    /// <summary>
    /// Length of the current round in seconds. Prepare resets it, and End compares it with speed1,
    /// speed2 and the stored Highscore.
    /// </summary>
    public float gameTime;
    public float newHigh;

    /// <summary>
    /// Set in End when the round beat the stored Highscore, and cleared in Prepare.
    /// </summary>
    public bool fast;

    //very obsolete
    public float turnSpeed;

    /// <summary>
    /// Instruction step index. howTo steps it from 1 to 5, Prepare holds it at 14, and End sets 5
    /// after the first round.
    /// </summary>
    public int inst;

    /// <summary>
    /// Set true by readySet or howTo. Prepare moves to Game once it sees it, and End clears it.
    /// </summary>
    public bool startGame;

    public Camera menuCam;
    /// <summary>
    /// Accumulates while both players hold the same choice. The action fires past 0.35 s, or past 1
    /// s for sudden-death restarts. Restart and BackToSplash zero it.
    /// </summary>
    public float restartTimer;
    /// <summary>
    /// Found in Pause and reused by Unpause, so Unpause depends on Pause having run first to assign
    /// it.
    /// </summary>
    Image bg;
    public bool gameOver;

    public bool turnDecided;

    public bool flipCoin;
    public bool flipped;

    public bool toldShake;

    /// <summary>
    /// Five menu roots: main, character, mode, controls and credits. They are shown on the splash
    /// and hidden when the first round reaches Setup4.
    /// </summary>
    public GameObject[] MainMenu;

    //Settings for controllers
    bool pressed;

    /// <summary>
    /// Counted in frames, not seconds.
    /// </summary>
    int startTimer;

    // Use this for initialization
    void Awake()
    {
        Cursor.visible = false;
        //Cache the Rewired Player because it can change
        CacheRewiredPlayer();
    }
    /// <summary>
    /// Returns true and sets the flag while Rewired is not ready. The first call after it becomes
    /// ready clears the flag and fetches the players again.
    /// </summary>
    bool isCompiling()
    {
        if (!ReInput.isReady) {
            isRecompiling = true; // set flag
            return true;
        }
        if (isRecompiling) {
            isRecompiling = false;
            CacheRewiredPlayer(); // Player instances were reconstructed, so re-cache it
        }
        return false;
    }

    void CacheRewiredPlayer()
    {
        input1 = ReInput.players.GetPlayer(0);
        input2 = ReInput.players.GetPlayer(1);
    }

    /// <summary>
    /// Keeps the first instance. It is renamed "GameManager" and kept across scene loads, so the
    /// reloads in Restart and BackToSplash leave it alive. A later copy sees `ins` already set and
    /// an object named GameManager, so it destroys itself and any "_GameManager" object.
    /// </summary>
    void Start()
    {
        //Make the GameManager singleton
        if (GameObject.Find("GameManager")) {
            Destroy(GameObject.Find("_GameManager"));
        }
        if (ins != null && GameObject.Find("GameManager") != null) {
            Destroy(GameObject.Find("_GameManager"));
            Destroy(gameObject);
        } else {
            ins = this;
            ins.name = "GameManager";
            DontDestroyOnLoad(ins);
        }
    }

    void Update()
    {
        // No state logic runs until Rewired has initialised, so input1 and input2 are never read
        // before they exist.
        if (!ReInput.isReady) {
            return;
        }

        input1 = ReInput.players.GetPlayer(0);
        input2 = ReInput.players.GetPlayer(1);

        // Runs every frame while on the splash, and writes the "firstTime" pref each time.
        if (state == GameState.Splash) {
            PlayerPrefs.SetInt("firstTime", 5);
            // Looks the menus up again by name only when slot 0 reads as null. After a scene
            // reload, Unity's destroyed objects compare equal to null.
            if (MainMenu[0] == null) {
                MainMenu[0] = GameObject.Find("MainMenu");
                MainMenu[1] = GameObject.Find("CharMenu");
                MainMenu[2] = GameObject.Find("ModeMenu");
                MainMenu[3] = GameObject.Find("CtrlMenu");
                MainMenu[4] = GameObject.Find("CreditMenu");
            }

            MainMenu[0].SetActive(true);
            MainMenu[1].SetActive(true);
            MainMenu[2].SetActive(true);
            MainMenu[3].SetActive(true);
            MainMenu[4].SetActive(true);
            activePlayer = 0;

            // The first splash frame only finds the camera. Every later splash frame enables it
            // and repeats the resets, including overwriting the stored Highscore with 1000.
            if (menuCam == null) {
                menuCam = GameObject.Find("MenuCamera").GetComponent<Camera>();
            } else {
                menuCam.enabled = true;
                p1score = 0;
                p2score = 0;
                circ = Circumstance.Fine;
                currentRound = 0;
                currentStreak1 = 0;
                currentStreak2 = 0;
                speed1 = 1000;
                speed2 = 1000;
                OverallGameTime = 0;
                killer = Winner.P0;
                PlayerPrefs.SetFloat("Highscore", 1000);
                // Captured on each splash frame, so settings changed on the menu become the values
                // that later matches restore.
                origTime = timeNum;
                origRound = roundNum;
            }
        }
        // Runs for a single frame, then hands over to Setup1.
        if (state == GameState.Setup0) {
            menuCam = GameObject.Find("MenuCamera").GetComponent<Camera>();
            menuCam.enabled = false;
            //just resetting the game states so we can continue playing

            oneState = P1State.neutral;
            twoState = P2State.neutral;
            turnDecided = false;

            //sets normal mode procedural map and handmade map
            if (mode == GameMode.Normal) {
                // The integer Random.Range excludes its maximum, so this yields 0 to 2, and 0
                // gives a procedural map one time in three. The width and height below fall in 12
                // to 15.
                int randomMap = UnityEngine.Random.Range(0, 3);
                if (randomMap == 0) {
                    map = Map.Procedural;
                    mapWidth = UnityEngine.Random.Range(12, 16);
                    mapHeight = UnityEngine.Random.Range(12, 16);
                } else if (randomMap > 0) {
                    map = Map.Handmade;
                    mapWidth = 10;
                    mapHeight = 10; //so the procedural camera doesn't go bonkers later in the code
                }
            }
            //sets hideseek mode, only procedural map, larger map than normal
            else if (mode == GameMode.HideSeek) {
                map = Map.Procedural;
                // Hide-and-seek maps are 14 to 17 tiles on each side.
                mapWidth = UnityEngine.Random.Range(14, 18);
                mapHeight = UnityEngine.Random.Range(14, 18);
                gameOver = false;
                turnTimer = 0;
            }
            state = GameState.Setup1;
        }
        // Polled every frame until both players have cameras. Only then does the match move to
        // Prepare.
        if (state == GameState.Setup4) {
            //disable the main menu, find and transfer player controls to the game
            if (currentRound == 0) {
                MainMenu[0].SetActive(false);
                MainMenu[1].SetActive(false);
                MainMenu[2].SetActive(false);
                MainMenu[3].SetActive(false);
                MainMenu[4].SetActive(false);
            }
            // Requires objects tagged Player1 and Player2 with a PlayerScript. Without them this
            // throws.
            p1 = GameObject.FindGameObjectWithTag("Player1").GetComponent<PlayerScript>();
            p2 = GameObject.FindGameObjectWithTag("Player2").GetComponent<PlayerScript>();
            p1.enabled = true;
            p2.enabled = true;
            if (p1.myCamera != null && p2.myCamera != null) {
                startGame = false;
                gameOver = false;
                order = 0;
                flipped = false;
                flipCoin = false;
                state = GameState.Prepare;
            }
        }
        else if (state == GameState.Prepare) {
            fast = false;
            gameTime = 0;
            //assign the selected heroes to the player character scripts, and put them in a list for starting
            switch (oneChar) {
                case P1Char.hunter:
                    p1.power = PlayerScript.Power.Hunter;
                    break;
                case P1Char.kid:
                    p1.power = PlayerScript.Power.Kid;
                    break;
                case P1Char.mechanic:
                    p1.power = PlayerScript.Power.Mechanic;
                    break;
                case P1Char.hitwoman:
                    p1.power = PlayerScript.Power.Hitwoman;
                    break;
                case P1Char.matador:
                    p1.power = PlayerScript.Power.Matador;
                    break;
                case P1Char.botanist:
                    p1.power = PlayerScript.Power.Botanist;
                    break;
                default:
                    break;
            }
            switch (twoChar) {
                case P2Char.hunter:
                    p2.power = PlayerScript.Power.Hunter;
                    break;
                case P2Char.kid:
                    p2.power = PlayerScript.Power.Kid;
                    break;
                case P2Char.mechanic:
                    p2.power = PlayerScript.Power.Mechanic;
                    break;
                case P2Char.hitwoman:
                    p2.power = PlayerScript.Power.Hitwoman;
                    break;
                case P2Char.matador:
                    p2.power = PlayerScript.Power.Matador;
                    break;
                case P2Char.botanist:
                    p2.power = PlayerScript.Power.Botanist;
                    break;
                default:
                    break;
            }

            inst = 14;

            // In later rounds readySet is started by name on each Prepare frame until startGame
            // turns true. The StopCoroutine by name inside it stops every readySet running on this
            // object.
            if (currentRound > 0) {
                StartCoroutine("readySet");
                if (startGame) {
                    //ZOMG SET UP THE TILES FOR HIDE AND SEEK
                    if (mode == GameMode.HideSeek) {
                        switch (activePlayer) {
                            case 1:
                                p2.astate = PlayerScript.ActiveStatus.Idle;
                                p1.astate = PlayerScript.ActiveStatus.Ready;
                                break;
                            case 2:
                                p1.astate = PlayerScript.ActiveStatus.Idle;
                                p2.astate = PlayerScript.ActiveStatus.Ready;
                                break;
                            default:
                                print("wrong player");
                                break;
                        }
                    }
                    state = GameState.Game;
                }

            } else {
                // In the first round, Normal mode starts howTo when tutorial is 1. HideSeek also
                // waits for turnDecided, which Setup0 cleared.
                if (tutorial < 2) {
                    if (mode == GameMode.Normal) {
                        if (tutorial > 0) {
                            StartCoroutine("howTo");
                        }
                    } else if (mode == GameMode.HideSeek) {
                        if (turnDecided) {
                            if (tutorial == 1) {
                                StartCoroutine("howTo");
                            }
                        }
                    }
                }
                //ZOMG SET UP THE TILES FOR HIDE AND SEEK
                if (startGame) {
                    if (mode == GameMode.HideSeek) {
                        switch (activePlayer) {
                            case 1:
                                p2.astate = PlayerScript.ActiveStatus.Idle;
                                p1.astate = PlayerScript.ActiveStatus.Ready;
                                break;
                            case 2:
                                p1.astate = PlayerScript.ActiveStatus.Idle;
                                p2.astate = PlayerScript.ActiveStatus.Ready;
                                break;
                        }
                    } else if (mode == GameMode.Normal) {
                        p1.astate = PlayerScript.ActiveStatus.Ready;
                        p2.astate = PlayerScript.ActiveStatus.Ready;
                    }
                    state = GameState.Game;
                }
            }
        }
        else if (state == GameState.Game) {
            // startTimer counts down while playing and up from zero while paused. A pause needs it
            // at zero or below, so the resume press cannot reopen the menu at once.
            startTimer--;
            // Either player's Start or Escape pauses, but only once startTimer has counted down to
            // 0 or below since the last resume.
            if (input1.GetButton("Start") || input2.GetButton("Start") || Input.GetKey(KeyCode.Escape)) {
                if (!paused && startTimer <= 0) {
                    state = GameState.Paused;
                    startTimer = 0;
                    Pause();
                }
            }
            //state change
            if (!paused) {
                // Round and match time only grow while neither paused nor over.
                if (!gameOver) {
                    gameTime += Time.deltaTime;
                    if (style == GameStyle.Timed) {
                        OverallGameTime += Time.deltaTime;
                    }
                }
            }
            if (style == GameStyle.Timed) {
                // When time is up the higher score wins and goes to Epilogue. A tie switches to
                // sudden death and sends the round to End.
                if (OverallGameTime >= timeNum) {
                    if (p1score > p2score) {
                        killer = Winner.P1;
                    } else if (p1score < p2score) {
                        killer = Winner.P2;
                    } else if (p1score == p2score) {
                        killer = Winner.Tied;
                    }
                    //ay yo makin' a guva here! Perfect for tied overtime
                    if (killer != Winner.Tied) {
                        state = GameState.Epilogue;
                    } else if (killer == Winner.Tied) {
                        circ = Circumstance.SuddenDeath;
                        state = GameState.End;
                    }
                }
                // In overtime the first score difference ends the match by pushing OverallGameTime
                // 10 past the limit. For example, with timeNum 120 and P1 scoring, it becomes 130,
                // and the check above sends P1 to Epilogue on the next frame.
                if (OverallGameTime < timeNum) {
                    if (circ == Circumstance.Overtime) {
                        if (p1score != p2score) {
                            if (p1score > p2score) {
                                killer = Winner.P1;
                                OverallGameTime = timeNum + 10;
                            } else if (p1score < p2score) {
                                killer = Winner.P2;
                                OverallGameTime = timeNum + 10;
                            }
                        }
                    }
                }
            }
            //TIMED RAGE TIME
            if (mode == GameMode.HideSeek) {
                if (!gameOver) {
                    if (go == 0) {
                        turnTimer += Time.deltaTime;
                    }
                }
                // After 30 seconds the turn passes: the current player goes Idle and the other
                // becomes Ready.
                if (turnTimer >= 30) {
                    switch (activePlayer) {
                        case 1:
                            activePlayer = 2;
                            p1.astate = PlayerScript.ActiveStatus.Idle;
                            p2.astate = PlayerScript.ActiveStatus.Ready;
                            break;
                        case 2:
                            activePlayer = 1;
                            p2.astate = PlayerScript.ActiveStatus.Idle;
                            p1.astate = PlayerScript.ActiveStatus.Ready;
                            break;
                        default:
                            print("wrong player");
                            break;
                    }
                    turnTimer = 0;
                }
            }
        } else if (state == GameState.End) {
            startGame = false;
            if (currentRound > 0) {
                inst = 5;
            }

            // Keeps the fastest win for the winning side. For example, gameTime 42.5 beats the
            // starting 1000, so speed1 becomes 42.5.
            if (p1.astate == PlayerScript.ActiveStatus.Won) {
                if (gameTime < speed1) {
                    speed1 = gameTime;
                }
            } else if (p2.astate == PlayerScript.ActiveStatus.Won) {
                if (gameTime < speed2) {
                    speed2 = gameTime;
                }
            }
            // The stored best round time is global across both players.
            if (gameTime < PlayerPrefs.GetFloat("Highscore")) {
                PlayerPrefs.SetFloat("Highscore", gameTime);
                fast = true;
            }

            turnTimer = 0f;
            //No FUCKING bashing prize!!!!!!!!!!!!!!!!!!!!!!!!1
            if (input1.GetButton("Attack") || input1.GetButton("Start") || Input.GetKey((KeyCode)PlayerPrefs.GetInt("Attack1")) || Input.GetKey((KeyCode)PlayerPrefs.GetInt("Charge1"))) {
                oneState = P1State.again;
            } else if (input1.GetButton("Cancel") || Input.GetKey(KeyCode.Escape)) {
                oneState = P1State.done;
            }

            if (input2.GetButton("Attack") || input2.GetButton("Start") || Input.GetKey((KeyCode)PlayerPrefs.GetInt("Attack2")) || Input.GetKey((KeyCode)PlayerPrefs.GetInt("Charge2")))
            {
                twoState = P2State.again;
            } else if (input2.GetButton("Cancel") || Input.GetKey(KeyCode.Escape)) {
                twoState = P2State.done;
            }
            if (style == GameStyle.ToRounds) {
                // The match is still undecided while neither player has passed half of roundNum.
                // For example, with roundNum 3 the half is 1, so 1–1 continues and 2–1 ends it.
                if (p1score <= roundNum / 2 && p2score <= roundNum / 2) {
                    if (oneState == P1State.again && twoState == P2State.again) {
                        restartTimer += Time.deltaTime;
                        if (restartTimer > 0.35f) {
                            Restart();
                        }
                    } else if (oneState == P1State.done && twoState == P2State.done) {
                        // If both players quit, the leader goes to Epilogue. A level score
                        // restores the original time and round settings and returns to the splash.
                        if (p1score > p2score) {
                            killer = Winner.P1;
                            state = GameState.Epilogue;
                        } else if (p1score < p2score) {
                            killer = Winner.P2;
                            state = GameState.Epilogue;
                        } else if (p1score == p2score) {
                            restartTimer += Time.deltaTime;
                            if (restartTimer > 0.35f) {
                                timeNum = origTime;
                                roundNum = origRound;
                                BackToSplash();
                            }
                        }
                    }
                    // A level score at exactly half an even target adds a round to break the tie.
                    // For example, with roundNum 4 and 2–2, roundNum becomes 5, whose half is
                    // still 2, so the next point wins.
                    if (p1score == roundNum / 2 && p2score == roundNum / 2) {
                        if (roundNum % 2 == 0) {
                            circ = Circumstance.SuddenDeath;
                            restartTimer += Time.deltaTime;
                            if (restartTimer > 1f) {
                                roundNum++;
                                Restart();
                            }
                        }
                    }
                } else if (p1score > roundNum / 2 || p2score > roundNum / 2) {
                    circ = Circumstance.Fine;
                    if (p1score > p2score) {
                        killer = Winner.P1;
                        state = GameState.Epilogue;
                    } else if (p1score < p2score) {
                        killer = Winner.P2;
                        state = GameState.Epilogue;
                    } else if (p1score == p2score) {
                        killer = Winner.Tied;
                    }
                }
            }
            else if (style == GameStyle.Timed) {
                // With time left, the same again and done choices as rounds play apply.
                if (timeNum > OverallGameTime) {
                    if (oneState == P1State.again && twoState == P2State.again) {
                        restartTimer += Time.deltaTime;
                        if (restartTimer > 0.35f) {
                            Restart();
                        }
                    } else if (oneState == P1State.done && twoState == P2State.done) {
                        if (p1score > p2score) {
                            killer = Winner.P1;
                            state = GameState.Epilogue;
                        } else if (p1score < p2score) {
                            killer = Winner.P2;
                            state = GameState.Epilogue;
                        } else if (p1score == p2score) {
                            print("?");
                            restartTimer += Time.deltaTime;
                            if (restartTimer > 0.35f) {
                                timeNum = origTime;
                                roundNum = origRound;
                                BackToSplash();
                            }
                        }
                    }
                } else if (timeNum <= OverallGameTime) {
                    if (p1score > p2score) {
                        killer = Winner.P1;
                    } else if (p1score < p2score) {
                        killer = Winner.P2;
                    } else if (p1score == p2score) {
                        killer = Winner.Tied;
                    }
                    if (p1score != p2score) {
                        state = GameState.Epilogue;
                    } else if (p1score == p2score) {
                        circ = Circumstance.SuddenDeath;
                        killer = Winner.Tied;
                        restartTimer += Time.deltaTime;
                        if (restartTimer > 1f) {
                            currentRound++;
                            roundNum = currentRound;
                            style = GameStyle.ToRounds;
                            Restart();
                        }
                    }
                }
            }
            //You know how it is, not staying together for the kids, except that it is
            else if (style == GameStyle.Forever) {
                if (oneState == P1State.again && twoState == P2State.again) {
                    restartTimer += Time.deltaTime;
                    if (restartTimer > 0.35f) {
                        Restart();
                    }
                }
                if (oneState == P1State.done && twoState == P2State.done) {
                    if (p1score > p2score) {
                        killer = Winner.P1;
                        state = GameState.Epilogue;
                    } else if (p1score < p2score) {
                        killer = Winner.P2;
                        state = GameState.Epilogue;
                    }
                }
            }
        }
        else if (state == GameState.Epilogue) {
            //bang bang bang
            //charge forward!
            //CHAAARGE
            //CHAAAAAAAAAARGGE
            //OYAOMOYOYOW
            if (input1.GetButton("Attack") || input1.GetButton("Start") || Input.GetKey((KeyCode)PlayerPrefs.GetInt("Charge1")) || Input.GetKey((KeyCode)PlayerPrefs.GetInt("Attack1"))) {
                oneState = P1State.again;
            } else if (input1.GetButton("Cancel") || Input.GetKey(KeyCode.Escape)) {
                oneState = P1State.again;
            }
            if (input2.GetButton("Attack") || input2.GetButton("Start") || Input.GetKey((KeyCode)PlayerPrefs.GetInt("Attack2")) || Input.GetKey((KeyCode)PlayerPrefs.GetInt("Charge2")))
            {
                twoState = P2State.again;
            } else if (input2.GetButton("Cancel") || Input.GetKey(KeyCode.Escape)) {
                twoState = P2State.again;
            }

            // The decided and tied results both return to the splash after 0.35 s. With P0 nothing
            // happens.
            if (killer == Winner.P1 || killer == Winner.P2) {
                if (oneState == P1State.again && twoState == P2State.again) {
                    restartTimer += Time.deltaTime;
                    if (restartTimer > 0.35f) {
                        timeNum = origTime;
                        roundNum = origRound;
                        BackToSplash();
                    }
                }
            } else if (killer == Winner.Tied) {
                if (oneState == P1State.again && twoState == P2State.again) {
                    restartTimer += Time.deltaTime;
                    if (restartTimer > 0.35f) {
                        timeNum = origTime;
                        roundNum = origRound;
                        BackToSplash();
                    }
                }
            }
        }
        else if (state == GameState.Paused) {
            // Counts paused frames, so the resume-on-release checks below wait at least 5 frames.
            startTimer++;

            // Attack quits to the splash. Unpause restores Time.timeScale, which is global and
            // would otherwise stay slowed after the reload.
            if (input1.GetButton("Attack") || Input.GetKey((KeyCode)PlayerPrefs.GetInt("Attack1")) || Input.GetKey((KeyCode)PlayerPrefs.GetInt("Charge1"))) {
                BackToSplash();
                Unpause();
            }  else if (input1.GetButton("Cancel") && paused) {
                Unpause();
                state = GameState.Game;
                startTimer = 5;
            }

            // GetButtonUp fires on the frame of release. The 5-frame wait keeps the release of the
            // press that paused from resuming at once.
            if (startTimer >= 5)
            {
                if (input1.GetButtonUp("Start") || Input.GetKeyUp(KeyCode.Escape))
                {
                    if (paused)
                    {
                        Unpause();
                        state = GameState.Game;
                        startTimer = 5;
                    }
                }
            }

            // Player two gets the same quit and resume controls as player one.
            if (input2.GetButton("Attack") || Input.GetKey((KeyCode)PlayerPrefs.GetInt("Attack2")) || Input.GetKey((KeyCode)PlayerPrefs.GetInt("Charge2")))
            {
                BackToSplash();
                Unpause();
            }
            else if (input2.GetButton("Cancel") && paused)
            {
                Unpause();
                state = GameState.Game;
                startTimer = 5;
            }

            if (startTimer >= 5)
            {
                if (input2.GetButtonUp("Start") || Input.GetKeyUp(KeyCode.Escape))
                {
                    if (paused)
                    {
                        Unpause();
                        state = GameState.Game;
                        startTimer = 5;
                    }
                }
            }
        }
    }
    //setup2 not working. Wait for this spaghetti code to load instead. It will take a while
    public IEnumerator readySet()
    {
        // The countdown shows phase 2 for one second, then clears it and sets startGame. Only
        // Normal mode readies both players here, while HideSeek leaves the astates to Prepare.
        go = 2;
        yield return new WaitForSeconds(1f);
        go = 0;
        startGame = true;
        if (mode == GameMode.Normal) {
            p1.astate = PlayerScript.ActiveStatus.Ready;
            p2.astate = PlayerScript.ActiveStatus.Ready;
        }
        StopCoroutine("readySet");
        yield return 0;
    }

    /// <summary>
    /// Runs once per Setup4 pass via the order gate. Counting from the start, startGame and Ready
    /// come at 2 s, then inst 1 at 4 s, 2 at 8 s, 3 at 10 s, 4 at 13 s and 5 at 17 s.
    /// WaitForSeconds uses scaled time, so a pause stretches these waits.
    /// </summary>
    public IEnumerator howTo() {
        if (order == 0) {
            order = 2;
            go = 2;
            yield return new WaitForSeconds(1f);
            go = 1;
            yield return new WaitForSeconds(1f);
            go = 0;
            startGame = true;
            p1.astate = PlayerScript.ActiveStatus.Ready;
            p2.astate = PlayerScript.ActiveStatus.Ready;
            yield return new WaitForSeconds(2f);
            inst = 1;
            yield return new WaitForSeconds(4f);
            inst = 2;
            yield return new WaitForSeconds(2f);
            inst = 3;
            yield return new WaitForSeconds(3f);
            inst = 4;
            yield return new WaitForSeconds(4f);
            inst = 5;
            StopCoroutine("howTo");
        }
        yield return 0;
    }
    /// <summary>
    /// Needs a "Bush"-tagged Image plus objects named BackToMenu and Ctrl. A timeScale of 0.01
    /// instead of 0 lets scaled time creep along at a hundredth of normal speed.
    /// </summary>
    public void Pause()
    {
        paused = true;
        //find the bg for the fadeout to "Paused", and disable all IGBs in the imminent future
        bg = GameObject.FindWithTag("Bush").GetComponent<Image>();
        InGameBehaviour[] ps = FindObjectsOfType(typeof(InGameBehaviour)) as InGameBehaviour[];
        foreach (InGameBehaviour p in ps) {
            p.paused = true;
        }
        GameObject quitBut = GameObject.Find("BackToMenu");
        GameObject ctrl = GameObject.Find("Ctrl");
        ctrl.GetComponent<Image>().enabled = true;
        bg.enabled = true;
        quitBut.GetComponent<Image>().enabled = true;
        Time.timeScale = 0.01f;
        //freeze time
    }
    /// <summary>
    /// Reverses Pause for every InGameBehaviour present now, hides the three overlay images and
    /// restores normal time.
    /// </summary>
    public void Unpause()
    {
        //reenable all IGBs, disable other two things above. Return to normal
        InGameBehaviour[] ps = FindObjectsOfType(typeof(InGameBehaviour)) as InGameBehaviour[];
        foreach (InGameBehaviour p in ps) {
            p.paused = false;
        }
        GameObject quitBut = GameObject.Find("BackToMenu");
        GameObject ctrl = GameObject.Find("Ctrl");
        ctrl.GetComponent<Image>().enabled = false;
        bg.enabled = false;
        quitBut.GetComponent<Image>().enabled = false;
        Time.timeScale = 1f;
        paused = false;
    }
    public bool IsPaused()
    {
        return paused;
    }
    /// <summary>
    /// Sets Splash before reloading, so the persistent manager starts the splash branch in the
    /// fresh scene. Both player cameras must still exist, since their objects are dereferenced.
    /// </summary>
    public void BackToSplash()
    {
        //even more reduncancy to fix the dropped pausemenu state
        SpriteRenderer dark = GameObject.Find("Dark").GetComponent<SpriteRenderer>();
        dark.enabled = true;
        tutorial = 0;
        restartTimer = 0;
        //Destroy the camera objects otherwise they will load on top
        Destroy(p1.myCamera.gameObject);
        Destroy(p2.myCamera.gameObject);
        state = GameState.Splash;
        Application.LoadLevel(Application.loadedLevel);
    }
    /// <summary>
    /// Disables both player scripts and reloads the scene, then sets Setup0. The persistent manager
    /// keeps the scores, currentRound and style for the next round.
    /// </summary>
    public void Restart()
    {
        restartTimer = 0;
        p1.enabled = false;
        p2.enabled = false;
        Application.LoadLevel(Application.loadedLevel);
        state = GameState.Setup0;
    }

    //enumerator list defining enumerators
    public enum GameState { Splash, Setup0, Setup1, Setup2, Setup3, Setup4, Prepare, Game, Paused, End, Epilogue };

    public enum Winner { P0, P1, P2, Tied };

    public enum Map { Procedural, Handmade };

    public enum Port { PC, Mac, Keyboard, Linux };

    /// <summary>
    /// The two player slots use separate enums with the same members, and the Prepare switches map
    /// each one to PlayerScript.Power.
    /// </summary>
    public enum P1Char{ hunter, kid, mechanic, hitwoman, matador, botanist };

    public enum P2Char { hunter, kid, mechanic, hitwoman, matador, botanist };

    public enum GameMode { Normal, HideSeek };

    public enum GameStyle { ToRounds, Timed, Forever };

    /// <summary>
    /// SuddenDeath is set on ties in End and on timed ties. Overtime is only read here, and the
    /// splash resets it to Fine.
    /// </summary>
    public enum Circumstance { Fine, Overtime, SuddenDeath };

    /// <summary>
    /// Setup0 resets these to neutral, and End and Epilogue set them to again or done from player
    /// input.
    /// </summary>
    public enum P1State { neutral, again, done };

    public enum P2State { neutral, again, done };
}
