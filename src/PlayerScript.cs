/*
 * Runs one player of a two-player grid duel, frame by frame. getInput turns Rewired and keyboard
 * input into flags. Update then moves astate from Idle to Ready to Prepare, on to Striking,
 * Slashing or Attacking, and through the attackTimer coroutine to Stuck and back to Idle.
 * GridMove, GridAttack, GridSlash and GridShoot turn a screen direction into grid tiles through
 * myOri and store the result in tileObj, endTile and killTile, and Update slides the body toward
 * tileObj. Each frame FindPlaces copies the opponent's killTile into oppTileObj, which the hit
 * tests compare against. The game state fixes the call order: Setup4 tags the player and builds
 * its camera, Prepare finds the opponent by that tag, spawns the sprite and snaps to the start
 * tile, Game runs play, and a kill runs deathScreen, which starts reloadLevel to record the round.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using Rewired;

/// <summary>
/// One instance runs each player. After Prepare the two instances read each other's public fields
/// every frame, chiefly killTile, isMoving, visibility and astate. A kill writes the opponent's
/// astate and enabled flag directly.
/// </summary>
public class PlayerScript : InGameBehaviour
{

    /// <summary>
    /// Character sprite, instantiated once in Prepare from GM.charObjs at an index set by power
    /// (Hunter 0, Kid 1, Mechanic 2, Hitwoman 3, Matador 4, Botanist 5) and parented under spPos.
    /// </summary>
    [HideInInspector] public GameObject sObj;
    /// <summary>
    /// mySprite on sObj; its player field points back here. Attack results reach it through its
    /// killed, slashKilled, slashed, shot and shooting flags, and its knife renderer is switched on
    /// when the active HideSeek player becomes Ready.
    /// </summary>
    [HideInInspector] public mySprite myS;
    /// <summary>
    /// myShadow from GM.shadowObjs at the same power index, parented to fakePlayer. checkTile moves
    /// all of its srenderers and its blur between two layers every frame.
    /// </summary>
    [HideInInspector] public myShadow fObj;

    /// <summary>
    /// Copied from the Controller in Start. It selects the camera prefab array, the map orientation
    /// field, the start position startPos[id - 1], the tag "Player" + id and the shadow layer 9 +
    /// id. Player 2 therefore uses index 1, tag Player2 and layer 11.
    /// </summary>
    public int id;
    /// <summary>
    /// Number of the other player. Prepare finds the opponent object by the tag "Player" + eid,
    /// which that player gave itself during Setup4.
    /// </summary>
    public int eid;
    /// <summary>
    /// Index passed to ReInput.players.GetPlayer in Awake to select this player's Rewired input
    /// profile.
    /// </summary>
    public int rewiredID;

    Player rewPlayer;

    GameManager GM;
    MManager MM;
    /// <summary>
    /// Tile grid found on the World object. grid[x, y] is indexed with truncated world positions
    /// throughout, which is why pX and pY are cast from transform positions.
    /// </summary>
    public Grid gridScript;
    Controller controller;
    [HideInInspector] public AbilityScript abilScript;

    /// <summary>
    /// State that drives Update. Every assignment in this class sets a single value and every test
    /// uses == or !=, so the Flags attribute never lets a combined value match a branch.
    /// </summary>
    public ActiveStatus astate;
    /// <summary>
    /// Passive effect. Bleeding comes from traps: it blocks Ready and bloodies tiles. Poisoned
    /// comes from poison tiles and swaps in slower stats for 10 s. Blinded stops grid movement and
    /// starts a 5 s timer in Update.
    /// </summary>
    public PassiveStatus pstate;

    /// <summary>
    /// Rebuilt from the map orientation on every frame of Setup4 and Prepare. GridMove, GridAttack,
    /// GridSlash and GridShoot use it to turn a screen direction string into a grid axis.
    /// </summary>
    public Orientation myOri;
    public Power power;
    /// <summary>
    /// Screen direction last chosen by a move, aim or strike. It sets the Hunter's sprite
    /// mirroring, the direction GridShoot uses and the neighbour GridAttack writes into killTile.
    /// </summary>
    public Facing face;

    /// <summary>
    /// Highest valid grid indices, the map size minus one. A map 10 tiles wide gives gridWidth 9,
    /// so bounds checks reject pX + 1 &gt; 9 and still accept index 9.
    /// </summary>
    public float gridWidth, gridHeight;

    /// <summary>
    /// Speed and timing values, set per character in Prepare and, in HideSeek, by ChangeStats. The
    /// old* fields hold the values saved when poison strikes, so the poison timer can restore them
    /// after 10 s.
    /// </summary>
    private float moveSpeed, oldMoveSpeed, coolDown, oldCoolDown, sneakSpeed, oldSneakSpeed, oldWaitTilUnstuck, oldWaitTilStuck, oldRecoveryTime, readySpeed;
    /// <summary>
    /// input2 is the raw right stick (Hor2, Vert2), which steers lookMarker during a charge.
    /// </summary>
    Vector2 input, input2;
    public bool canAttack;

    /// <summary>
    /// Opponent object and script, found in Prepare. oppTileObj is the opponent's killTile, copied
    /// every frame in FindPlaces. The hit tests here compare tiles against it, not against the
    /// opponent's body position.
    /// </summary>
    public GameObject opp;
    public PlayerScript oppScript;
    public GameObject oppTileObj;

    public float gridSize = 1f;
    public bool grassPlayed = true;
    public bool actMove = true;
    /// <summary>
    /// Integer tile coordinates of tileObj, refreshed each frame in FindPlaces by truncating its
    /// position. tileObj changes when a move starts, so these point at the destination tile while
    /// the body is still sliding toward it.
    /// </summary>
    public int pX, pY;
    /// <summary>
    /// Tile the body is sliding toward; Update lerps the position to it every frame. GridMove and
    /// GridAttack change it, and GridSlash leaves it alone.
    /// </summary>
    [HideInInspector] public GameObject tileObj;
    /// <summary>
    /// TileScript of tileObj, refreshed in FindPlaces. GridMove adds it to myTiles before that
    /// refresh, so the list collects tiles being left.
    /// </summary>
    [HideInInspector] public TileScript tScript;

    /// <summary>
    /// Camera on the prefab instantiated in Setup4; it and camScript are enabled at the end of
    /// Prepare. cam keeps the instance, so later Setup4 frames skip instantiation.
    /// </summary>
    public Camera myCamera;
    /// <summary>
    /// Set to 1.6 while getClose is on. Otherwise it is 2.5 when visibility is at least 1 and 2.3
    /// when visibility is 0.
    /// </summary>
    public float cameraSize;
    public CameraScript camScript;
    GameObject cam;

    /// <summary>
    /// Seconds since StepTimer last reset it, grown in FindPlaces. StepTimer hides the player once
    /// it passes waitToInvis and compares it with hiddenStep to decide whether a move reveals them.
    /// Prepare and Stuck pin it at 0.5.
    /// </summary>
    public float moveTimer;
    /// <summary>
    /// Reveal window in seconds: a move made while moveTimer is at or below this sets visibility to
    /// 1.
    /// </summary>
    public float hiddenStep;
    private float oldStepTime;
    /// <summary>
    /// 0 when hidden, 1 when seen. It chooses moveSpeed or sneakSpeed for sliding and picks the
    /// camera size when not zoomed, and the opponent's Kid reads it while listening.
    /// </summary>
    public int visibility;
    /// <summary>
    /// Request consumed by StepTimer, which clears hasMoved and zeroes moveTimer on its next call.
    /// attackTimer and the bleeding timer raise it when they return the player to Idle.
    /// </summary>
    bool resetMoveTimer;
    /// <summary>
    /// Set by each move attempt in Idle or Ready. StepTimer uses it to test whether the move came
    /// soon after the last timer reset.
    /// </summary>
    public bool hasMoved;
    /// <summary>
    /// waitToInvis is how long moveTimer must run before StepTimer hides the player.
    /// brambleRecovery is the extra Stuck time after a trap's first second.
    /// </summary>
    public float waitToInvis, brambleRecovery;

    /// <summary>
    /// Set by shakeGrass and tested before every new shake.
    /// </summary>
    public bool shakingGrass;

    /// <summary>
    /// attackLasts is the hostile window at the start of attackTimer, the only time checkHit can
    /// kill.
    /// </summary>
    public float attackLasts, attackCoolDown;
    /// <summary>
    /// In attackTimer, attackLength is the pause after the hostile window ends, and tiredRecovery
    /// is the time then spent Stuck.
    /// </summary>
    float attackLength, tiredRecovery;

    /// <summary>
    /// Static, so both player instances share it. The first reloadLevel of a round sets it and the
    /// other skips scoring. Prepare clears it for the next round.
    /// </summary>
    static bool scored;

    /// <summary>
    /// Number of tiles a charge covers: 0 (strike in place), 1 or 2. Prepare sets it from how long
    /// Charge is held, and Ready resets it to 0 every frame.
    /// </summary>
    [HideInInspector]
    public int strikeRange;

    /// <summary>
    /// Holder for the shadow. Prepare rotates it by the other player's map orientation, and
    /// reloadLevel hides both players' holders when the round ends.
    /// </summary>
    public GameObject fakePlayer;
    /// <summary>
    /// Trail of recently left tiles. GridMove appends and FindPlaces drops the oldest, so the list
    /// holds five or six entries.
    /// </summary>
    public List<TileScript> myTiles = new List<TileScript>(10);

    /// <summary>
    /// Action flags rewritten by getInput at the start of FindPlaces; Update reads them later in
    /// the same frame.
    /// </summary>
    public bool input_attk;
    public bool input_ability;
    public bool input_cancel;
    public bool input_shake;
    public bool input_bumper;

    /// <summary>
    /// Direction flags. At most one per axis is set, but a horizontal and a vertical flag can both
    /// be true, and Update takes them in the order right, up, left, down.
    /// </summary>
    public bool input_up;
    public bool input_down;
    public bool input_right;
    public bool input_left;

    /// <summary>
    /// Target rotation taken from MM.Rotations for this player's map orientation; the body copies
    /// it in Prepare.
    /// </summary>
    Quaternion newRot;
    GameObject charSprite;
    public GameObject spPos, sound;
    SpriteRenderer soundRenderer;

    /// <summary>
    /// Hunter trace flag. In Ready it times out after 8 s through traceOff, and entering Prepare
    /// clears it.
    /// </summary>
    public bool showTrace;

    /// <summary>
    /// Guards the one-time creation of sprite, exclamation and shadow in Prepare, which runs every
    /// frame. Setup4 clears it.
    /// </summary>
    bool madeSprite;

    public float aTimer;
    /// <summary>
    /// Close zoom, toggled by the Zoom button in Idle and Ready. While it is on, cameraSize is 1.6
    /// and the vignette tightens. Pressing Charge or Attack turns it off.
    /// </summary>
    public bool getClose;
    /// <summary>
    /// Kid only. While set and zoomed in, the sound icon shows when the opponent moves. It is
    /// cleared on entering Prepare and whenever Zoom is up in Ready.
    /// </summary>
    public bool listening;
    /// <summary>
    /// Seconds showTrace has been on for the Hunter in Ready; once it passes 8, both are reset.
    /// </summary>
    float traceOff;

    public bool playedAnim;
    /// <summary>
    /// Latch so that only one blinded timer starts per blinding; the timer clears it when it
    /// finishes.
    /// </summary>
    bool blindTimed;

    string dirGoing;
    /// <summary>
    /// movingTime counts up during a move until coolDown ends it. buttonHold is how long Charge or
    /// Attack has been held in Ready or Prepare.
    /// </summary>
    float movingTime, buttonHold, waitTimer;
    /// <summary>
    /// Seconds Ability has been held while ability is still false. Releasing the button zeroes it.
    /// </summary>
    public float abilityHold;
    /// <summary>
    /// Set after Ability has been held for 2 s in Ready by any character but the Hitwoman. Once it
    /// is set, abilityHold stops counting.
    /// </summary>
    public bool ability;

    /// <summary>
    /// True from the start of a move or strike until movingTime reaches coolDown. New moves and
    /// strikes wait for it to clear.
    /// </summary>
    public bool isMoving;
    /// <summary>
    /// Landing tile planned by GridMove or GridAttack; GridSlash resets it to the current tile. It
    /// is copied into killTile during a move.
    /// </summary>
    public GameObject endTile;
    /// <summary>
    /// Tile the opponent tests hits against, through its oppTileObj. It starts on the spawn tile
    /// and then follows endTile from the first frame of each move.
    /// </summary>
    public GameObject killTile;
    /// <summary>
    /// Tile passed over by a range-2 charge. It is null for shorter strikes, because Prepare clears
    /// it before GridAttack.
    /// </summary>
    GameObject betweenTile;
    /// <summary>
    /// Tile occupied when the last move or strike began. Blocked or edge moves fall back to it, and
    /// willTouch counts it as part of a strike path.
    /// </summary>
    GameObject lastTile;
    /// <summary>
    /// Seconds spent in Idle. Reaching readySpeed moves the player to Ready. Ready, traps and the
    /// bleeding timer reset it.
    /// </summary>
    float knifeUp;

    /// <summary>
    /// Raised by 0.1 per frame in the Won block until it reaches 4.5, when normal time resumes.
    /// deathScreen slows time only while it is below 6. Strikes and shots reset it to 0.
    /// </summary>
    public float returnToNorm;

    /// <summary>
    /// Marker moved by the right stick while looking around during a charge and eased back toward
    /// the player otherwise.
    /// </summary>
    public GameObject lookMarker;
    public bool lookingAround;
    /// <summary>
    /// Latch so a held Zoom button toggles getClose only once. getInput clears it on release.
    /// </summary>
    bool zoomCool;

    /// <summary>
    /// Seconds Charge has been released while still in Prepare. At 0.1 the state returns to Ready.
    /// </summary>
    float waitToReturnToReady;

    /// <summary>
    /// SpriteRenderer on the child named Black under this player's camera. Update scales and fades
    /// it for each zoom mode.
    /// </summary>
    SpriteRenderer vignette;

    public Animation exclamation;
    /// <summary>
    /// Makes the Exclaim animation play once per charge or look. getInput and the state branches
    /// clear it.
    /// </summary>
    private bool excIndic;
    public Animation sweatAnim;

    [HideInInspector]
    public bool hostile;

    /// <summary>
    /// Full-screen white overlay. The blinded timer raises and lowers its alpha, and deathScreen
    /// sets it to 0.
    /// </summary>
    public SpriteRenderer whiteOut;

    public Animation ouchAnim;
    public SpriteRenderer here;
    /// <summary>
    /// Set when Attack is pressed in Ready and cleared when Attack is released. While it is set,
    /// getInput skips the Charge block, so input_attk is not cleared by a released Charge button.
    /// </summary>
    bool preparing;

    /// <summary>
    /// theirSound is shown by traps and by a bird tile that still has birds. The bleeding timer
    /// hides it again, and so does any later frame on a bird tile without birds.
    /// </summary>
    public SpriteRenderer mySound, theirSound;

    /// <summary>
    /// aiming is set while the Hitwoman holds Ability with a direction, and readyToShoot after
    /// Ability has been held for 1 s. A shot fires when Ability is released with both set.
    /// </summary>
    public bool aiming, readyToShoot;

    /// <summary>
    /// True while a charge is held past 0.4 s. checkTile then puts the shadow on the player's layer
    /// whatever the grass state.
    /// </summary>
    public bool visible;
    /// <summary>
    /// True while Shake and Cancel are held together in Ready and ouchAnim is not playing. In Ready
    /// it blocks movement, shooting, charging and the ability.
    /// </summary>
    public bool taunting;

    public SpriteRenderer ouchSpeech;
    public SpriteRenderer tauntBubble;

    /// <summary>
    /// checkTile draws from ouches at indices 0 to 4. Prepare draws from taunts by power at indices
    /// 0 to 5, so the arrays need at least five and six entries.
    /// </summary>
    public Sprite[] ouches;
    public Sprite[] taunts;

    /// <summary>
    /// Emission is set to 6 while poisoned and back to 0 when the poison ends.
    /// </summary>
    public ParticleSystem bubbles;

    public Animator tutAnim;

    /// <summary>
    /// Update returns early until ReInput reports ready, so this Rewired player is never polled
    /// before then.
    /// </summary>
    private void Awake()
    {
        rewPlayer = ReInput.players.GetPlayer(rewiredID);
    }
    // Use this for initialization
    public void Start()
    {
        // References are found by object name, so the scene needs objects named GameManager, MGMT
        // and World carrying those components. Controller and AbilityScript are taken from this
        // same object.
        GM = GameObject.Find("GameManager").GetComponent<GameManager>();
        MM = GameObject.Find("MGMT").GetComponent<MManager>();

        controller = this.GetComponent<Controller>();

        // id is copied here in Start, after Awake has run, so the Rewired player is chosen by
        // rewiredID and not by id.
        id = controller.id;

        gridScript = GameObject.Find("World").GetComponent<Grid>();

        abilScript = this.GetComponent<AbilityScript>();
    }

    /// <summary>
    /// Polls Rewired and the keyboard once per frame and rewrites the input flags. Later blocks
    /// override earlier ones: Charge sets input_attk, Ability clears it, Attack in Ready sets it
    /// again, and Zoom clears both attack and ability. So with Ability and Zoom held together, only
    /// input_bumper ends up true.
    /// </summary>
    void getInput()
    {
        if (!preparing)
        {
            // The Charge button, or its keyboard key, signals a charge. The block is skipped while
            // preparing, so the Attack button's handling below is not undone by a Charge button
            // that is up.
            if (rewPlayer.GetAxis("Charge") > 0f || Input.GetKey(controller.Chrge))
            {
                input_ability = false;
                input_bumper = false;
                input_attk = true;

                // Hold time counts only in Ready or Prepare; Prepare reads it to choose range 1 or
                // 2. Pressing Charge also cancels the close zoom.
                if(astate == ActiveStatus.Ready || astate == ActiveStatus.Prepare)
                {
                    buttonHold += Time.deltaTime;
                }
                getClose = false;
            }
            else
            {
                // Releasing Charge clears the look and exclamation flags and zeroes buttonHold.
                // This is how Prepare detects a release and returns to Ready.
                visible = false;
                lookingAround = false;
                excIndic = false;
                buttonHold = 0;

                

                input_attk = false;
            }

            
        }

        if (rewPlayer.GetAxis("Ability") > 0f || Input.GetKey(controller.Abil))
        {
            input_attk = false;
            input_ability = true;

            // abilityHold stops counting once ability is set, and releasing the button zeroes it,
            // but the ability flag stays.
            if (!ability)
            {
                abilityHold += Time.deltaTime;
            }
        }
        else
        {
            input_ability = false;
            abilityHold = 0;
        }

        // From Prepare, Attack commits an in-place lunge: attackTimer starts and the state becomes
        // Attacking, which checkHit tests only for a shared tile. From Ready it raises input_attk
        // and preparing. If Update then moves Ready to Prepare, the next frame with Attack still
        // held takes the first branch.
        if (rewPlayer.GetButton("Attack") || Input.GetKey(controller.Attk))
        {
           if(this.astate == ActiveStatus.Prepare)
            {
                StartCoroutine("attackTimer");
                this.astate = ActiveStatus.Attacking;
            }
           else if( astate == ActiveStatus.Ready)
           {
                preparing = true;
                input_ability = false;
                input_bumper = false;
                input_attk = true;
                buttonHold += Time.deltaTime;
            }

            getClose = false;
        }
        else
        {
            // Releasing Attack lets the Charge block above run again.
            preparing = false;
        }

        // Zoom overrides attack and ability intent for this frame.
        if (rewPlayer.GetButton("Zoom") || Input.GetKey(controller.Zoom))
        {
            input_attk = false;
            input_ability = false;
            input_bumper = true;
        }
        else
        {
            // zoomCool is cleared only when the button is up, so Update toggles getClose once per
            // press.
            zoomCool = false;
            input_bumper = false;
        }

        if (rewPlayer.GetButton("Cancel") || Input.GetKey(controller.Ccl))
        {
            input_cancel = true;
        }
        else
        {
            input_cancel = false;
        }

        if (rewPlayer.GetButton("Shake") || Input.GetKey(controller.Grass))
        {
            input_shake = true;
        }
        else
        {
            input_shake = false;
        }

        // Positive directions trigger above 0.3 and negative ones only below -0.5, so a stick at
        // -0.4 counts as no input. Right is tested before left, so only one flag per axis is set.
        if (rewPlayer.GetAxis("Hor1") > .3f || rewPlayer.GetButton("HorR"))
        {
            input_right = true;
            input_left = false;
        }
        else if (rewPlayer.GetAxis("Hor1") < -.5f || rewPlayer.GetButton("HorL"))
        {
            input_left = true;
            input_right = false;
        }
        else
        {
            input_left = false;
            input_right = false;
        }

        if (rewPlayer.GetAxis("Vert1") > .3f || rewPlayer.GetButton("VertU"))
        {
            input_up = true;
            input_down = false;
        }
        else if (rewPlayer.GetAxis("Vert1") < -.5f || rewPlayer.GetButton("VertD"))
        {
            input_down = true;
            input_up = false;
        }
        else
        {
            input_up = false;
            input_down = false;
        }

        // Raw right-stick values with no threshold; Prepare applies its own.
        input2 = new Vector2(rewPlayer.GetAxis("Hor2"), rewPlayer.GetAxis("Vert2"));
    }

    /// <summary>
    /// Advances the tile's grass animation one stage with a 0.1 s crossfade: stage 0 to 1, 1 to 2,
    /// 2 to 3. At stage 3 no branch plays. Every caller passes tScript.
    /// </summary>
    void shakeGrass(TileScript myT)
    {
        shakingGrass = true;

        if (myT.grassState == 0)
            myT.tileAnim.CrossFade(myT.a0to1, 0.1f);
        else if (tScript.grassState == 1)
            myT.tileAnim.CrossFade(myT.a1to2, 0.1f);
        else if (myT.grassState == 2)
            myT.tileAnim.CrossFade(myT.a2to3, 0.1f);

    }

    /// <summary>
    /// Applies the effects of the tile underfoot every frame, in this order: shadow layer, then
    /// trap, birds or poison by the tile's tag, then blood marking. Update calls it after sliding,
    /// so these fire as soon as tileObj changes at the start of a move.
    /// </summary>
    void checkTile(GameObject tObj)
    {
        // The shadow renderers and blur go to layer 9 + id, that is 10 or 11, when the grass state
        // is 3 or visible is set. Otherwise they go to layer 12.
        if (tScript.grassState == 3 || visible)
        {
            for (int i = 0; i < fObj.srenderers.Length; i++)
            {
                fObj.srenderers[i].gameObject.layer = 9 + this.id;
            }
            fObj.blur.gameObject.layer = 9 + this.id;
        }
        else if (tScript.grassState < 3 || !visible)
        {
            for (int i = 0; i < fObj.srenderers.Length; i++)
            {
                fObj.srenderers[i].gameObject.layer = 12;
            }
            fObj.blur.gameObject.layer = 12;
        }

        switch (tObj.tag)
        {
            case "TrapTile":
                // A trap does nothing while Won or mid-attack. Otherwise the player becomes Stuck
                // and Bleeding and the bleeding timer starts.
                if (astate != ActiveStatus.Won && astate != ActiveStatus.Striking && astate != ActiveStatus.Attacking)
                {
                    this.knifeUp = 0;
                    // attackTimer is started by name, so this stops a pending one before its Idle
                    // can cut the bleeding short.
                    StopCoroutine("attackTimer");
                    theirSound.enabled = true;
                    // Random.Range with int arguments excludes the upper bound, so this picks one
                    // of ouches[0] to ouches[4].
                    ouchSpeech.sprite = ouches[UnityEngine.Random.Range(0, 5)];
                    ouchAnim.Play("OWanim");
                    this.pstate = PassiveStatus.Bleeding;
                    this.astate = ActiveStatus.Stuck;
                    StartCoroutine("backToIdle", "bleeding");
                    // Retagging the tile to Tile spends the trap, so it fires once.
                    tObj.tag = "Tile";
                }
                break;
            case "Birds":
                // The tile keeps its Birds tag. On later frames birds is false, so the sound icon
                // is hidden again while the player stays on the tile.
                if (tScript.birds)
                {
                    tScript.birdOn();
                    theirSound.enabled = true;
                    tScript.birds = false;
                }
                else
                {
                    theirSound.enabled = false;
                }
                break;
            case "Poison":
                // The Botanist is immune. A player already Poisoned is skipped, so the saved
                // values are not overwritten with poisoned ones.
                if (power != Power.Botanist && pstate != PassiveStatus.Poisoned)
                {
                    // Saved before StartCoroutine because the coroutine's first segment runs
                    // inside that call and replaces these stats at once.
                    this.oldMoveSpeed = moveSpeed;
                    this.oldCoolDown = coolDown;
                    this.oldSneakSpeed = sneakSpeed;
                    this.oldStepTime = hiddenStep;
                    this.oldWaitTilUnstuck = tiredRecovery;
                    this.oldWaitTilStuck = attackLength;
                    this.oldRecoveryTime = brambleRecovery;

                    StartCoroutine("backToIdle", "poisoned");
                    this.pstate = PassiveStatus.Poisoned;
                }
                break;
        }

        // While Bleeding, each tile the player stands on is marked bloodied.
        if (pstate == PassiveStatus.Bleeding)
        {
            tScript.bloodied = true;
        }
    }

    /// <summary>
    /// HideSeek speed table. Update calls it every frame of play in that mode, so it replaces the
    /// Prepare stats and the poisoned values for as long as the mode lasts. Values depend on the
    /// character and on whether this player's id equals activePlayer. The inactive branches, and
    /// the active Matador and Botanist branches, leave readySpeed and tiredRecovery unchanged, and
    /// no branch sets attackLength.
    /// </summary>
    void ChangeStats()
    {
        switch (power)
        {
            case Power.Hunter:
                if (GM.activePlayer == this.id)
                {
                    // The active Hunter moves at 15 and sneaks at 6, against 5 and 3.5 when
                    // inactive. Update uses these as Lerp speed factors per second.
                    this.moveSpeed = 15f;
                    this.sneakSpeed = 6f;
                    this.coolDown = .27f;
                    this.waitToInvis = 1.2f;
                    this.hiddenStep = 1.1f;
                    this.readySpeed = 1.6f;
                    this.tiredRecovery = 1.5f;
                    this.brambleRecovery = 2.4f;
                }
                else
                {
                    // Inactive players get no readySpeed, but in HideSeek they never reach Ready
                    // anyway, because Idle also requires the active id.
                    this.moveSpeed = 5.0f;
                    this.sneakSpeed = 3.5f;
                    this.coolDown = .43f;
                    this.waitToInvis = 1.2f;
                    this.hiddenStep = .9f;
                    this.brambleRecovery = 2.6f;
                }
                break;
            case Power.Kid:
                if (GM.activePlayer == this.id)
                {
                    this.moveSpeed = 19f;
                    this.sneakSpeed = 11f;
                    this.coolDown = .25f;
                    this.waitToInvis = 1.1f;
                    this.hiddenStep = .3f;
                    this.readySpeed = 2f;
                    this.tiredRecovery = 2.4f;
                    this.brambleRecovery = 3.3f;
                }
                else
                {
                    this.moveSpeed = 6.5f;
                    this.sneakSpeed = 5f;
                    this.coolDown = .38f;
                    this.waitToInvis = 1.6f;
                    this.hiddenStep = .6f;
                    this.brambleRecovery = 3.5f;
                }
                break;
            case Power.Mechanic:
                if (GM.activePlayer == this.id)
                {
                    this.moveSpeed = 13f;
                    this.sneakSpeed = 5f;
                    this.coolDown = .39f;
                    this.waitToInvis = 1.3f;
                    this.hiddenStep = .8f;
                    this.readySpeed = 1.5f;
                    this.tiredRecovery = 0.8f;
                    this.brambleRecovery = 1.8f;
                }
                else
                {
                    this.moveSpeed = 5f;
                    this.sneakSpeed = 3f;
                    this.coolDown = .49f;
                    this.waitToInvis = 1.3f;
                    this.hiddenStep = .5f;
                    this.brambleRecovery = 2f;
                }
                break;
            case Power.Hitwoman:
                if (GM.activePlayer == this.id)
                {
                    this.moveSpeed = 16f;
                    this.sneakSpeed = 7.5f;
                    this.coolDown = .25f;
                    this.waitToInvis = 1.1f;
                    this.hiddenStep = .3f;
                    this.readySpeed = 1.6f;
                    this.tiredRecovery = 1.3f;
                    this.brambleRecovery = 2.3f;
                }
                else
                {
                    this.moveSpeed = 6f;
                    this.sneakSpeed = 4f;
                    this.coolDown = .4f;
                    this.waitToInvis = 1.1f;
                    this.hiddenStep = .3f;
                    this.brambleRecovery = 2.5f;
                }
                break;
            case Power.Matador:
                if (GM.activePlayer == this.id)
                {
                    this.moveSpeed = 12.3f;
                    this.sneakSpeed = 5f;
                    this.coolDown = .35f;
                    this.brambleRecovery = 2.9f;
                    this.waitToInvis = 1.8f;
                    this.hiddenStep = .83f;
                }
                else
                {
                    this.moveSpeed = 5.0f;
                    this.sneakSpeed = 3.5f;
                    this.coolDown = .43f;
                    this.waitToInvis = 1.2f;
                    this.hiddenStep = .9f;
                    this.brambleRecovery = 2.6f;
                }
                break;
            case Power.Botanist:
                if (GM.activePlayer == this.id)
                {
                    this.moveSpeed = 9f;
                    this.sneakSpeed = 2.5f;
                    this.coolDown = .38f;
                    this.brambleRecovery = 0.15f;
                    this.waitToInvis = 1.8f;
                    this.hiddenStep = .83f;
                }
                else
                {
                    this.moveSpeed = 5f;
                    this.sneakSpeed = 3f;
                    this.coolDown = .49f;
                    this.waitToInvis = 1.3f;
                    this.hiddenStep = .5f;
                    this.brambleRecovery = 2f;
                }
                break;
        }
    }

    // Update is called once per frame
    public void Update()
    {
        // Update returns at once until Rewired is ready. It then runs setup work keyed on the game
        // state, the Won slowdown, and, in the Game state, the per-frame player logic.
        if (!ReInput.isReady)
        {
            return;
        }

        // This block runs on every frame while the state is Setup4, so all of it is written
        // repeatedly. Only the camera instantiation is guarded, by the cam null check.
        if (GM.state == GameManager.GameState.Setup4)
        {

            this.gameObject.tag = "Player" + id;

            // Map size minus one gives the highest index, so a 10 by 8 map gives gridWidth 9 and
            // gridHeight 7.
            gridWidth = GM.mapWidth - 1;
            gridHeight = GM.mapHeight - 1;
            // Movement and attack state start clean: timers zero, Idle, no charge range, and
            // madeSprite false so Prepare builds the sprite.
            moveTimer = 0;
            resetMoveTimer = false;

            astate = ActiveStatus.Idle;

            strikeRange = 0;
            madeSprite = false;

            // Sound icon renderer. The Kid's listening check and GridMove switch it on and off.
            soundRenderer = sound.GetComponent<SpriteRenderer>();

            // Player 1 builds its camera from cameraObjs1 and player 2 from cameraObjs2. The
            // prefab index follows the character: hunter 0, kid 1, mechanic 2, hitwoman 3, matador
            // 4, botanist 5.
            if (id == 1)
            {
                if (this.cam == null)
                {
                    switch (GM.oneChar)
                    {
                        case GameManager.P1Char.hunter:
                            this.cam = Instantiate(GM.cameraObjs1[0]);
                            this.myCamera = cam.GetComponent<Camera>();
                            break;
                        case GameManager.P1Char.kid:
                            this.cam = Instantiate(GM.cameraObjs1[1]);
                            this.myCamera = cam.GetComponent<Camera>();
                            break;
                        case GameManager.P1Char.mechanic:
                            this.cam = Instantiate(GM.cameraObjs1[2]);
                            this.myCamera = cam.GetComponent<Camera>();
                            break;
                        case GameManager.P1Char.hitwoman:
                            this.cam = Instantiate(GM.cameraObjs1[3]);
                            this.myCamera = cam.GetComponent<Camera>();
                            break;
                        case GameManager.P1Char.matador:
                            this.cam = Instantiate(GM.cameraObjs1[4]);
                            this.myCamera = cam.GetComponent<Camera>();
                            break;
                        case GameManager.P1Char.botanist:
                            this.cam = Instantiate(GM.cameraObjs1[5]);
                            this.myCamera = cam.GetComponent<Camera>();
                            break;
                    }
                }

                // Map orientation numbers 1 to 4 select Rotations[orientation - 1] and myOri
                // North, South, East or West. Other values match no case and leave myOri and
                // newRot as they were.
                switch (MM.mapOrientation1)
                {
                    case 4: //West camera, right for player 1
                        myOri = Orientation.West;
                        // With tutorial 1 the camera moves a fraction of the way each frame, at
                        // turnSpeed times deltaTime, so it turns gradually over the repeated
                        // Setup4 frames. tutorial 2, which reloadLevel sets after a round, snaps
                        // it at once. Any other value leaves the rotation alone.
                        if (GM.tutorial == 1)
                        {
                            myCamera.transform.localRotation = Quaternion.Lerp(myCamera.transform.localRotation, MM.Rotations[3], Time.deltaTime * GM.turnSpeed);
                        }
                        else if(GM.tutorial == 2)
                        {
                            myCamera.transform.localRotation = MM.Rotations[3];
                        }
                        newRot = MM.Rotations[3];
                        break;

                    case 1: //North camera, right for player 1
                        myOri = Orientation.North;
                        if (GM.tutorial == 1)
                        {
                            myCamera.transform.localRotation = Quaternion.Lerp(myCamera.transform.localRotation, MM.Rotations[0], Time.deltaTime * GM.turnSpeed);
                        }
                        else if (GM.tutorial == 2)
                        {
                            myCamera.transform.localRotation = MM.Rotations[0];
                        }
                        newRot = MM.Rotations[0];
                        break;

                    case 2: //South camera, right for player 1
                        myOri = Orientation.South;
                        if (GM.tutorial == 1)
                        {
                            myCamera.transform.localRotation = Quaternion.Lerp(myCamera.transform.localRotation, MM.Rotations[1], Time.deltaTime * GM.turnSpeed);
                        }
                        else if (GM.tutorial == 2)
                        {
                            myCamera.transform.localRotation = MM.Rotations[1];
                        }
                        newRot = MM.Rotations[1];
                        break;

                    case 3: //East camera, right for player 1
                        myOri = Orientation.East;
                        if (GM.tutorial == 1)
                        {
                            myCamera.transform.localRotation = Quaternion.Lerp(myCamera.transform.localRotation, MM.Rotations[2], Time.deltaTime * GM.turnSpeed);
                        }
                        else if (GM.tutorial == 2)
                        {
                            myCamera.transform.localRotation = MM.Rotations[2];
                        }
                        newRot = MM.Rotations[2];
                        break;
                }

            }
            else if (id == 2)
            {

                // Player 2 follows the same steps with cameraObjs2, twoChar and mapOrientation2.
                if (this.cam == null)
                {
                    switch (GM.twoChar)
                    {
                        case GameManager.P2Char.hunter:
                            this.cam = Instantiate(GM.cameraObjs2[0]);
                            this.myCamera = cam.GetComponent<Camera>();
                            break;
                        case GameManager.P2Char.kid:
                            this.cam = Instantiate(GM.cameraObjs2[1]);
                            this.myCamera = cam.GetComponent<Camera>();
                            break;
                        case GameManager.P2Char.mechanic:
                            this.cam = Instantiate(GM.cameraObjs2[2]);
                            this.myCamera = cam.GetComponent<Camera>();
                            break;
                        case GameManager.P2Char.hitwoman:
                            this.cam = Instantiate(GM.cameraObjs2[3]);
                            this.myCamera = cam.GetComponent<Camera>();
                            break;
                        case GameManager.P2Char.matador:
                            this.cam = Instantiate(GM.cameraObjs2[4]);
                            this.myCamera = cam.GetComponent<Camera>();
                            break;
                        case GameManager.P2Char.botanist:
                            this.cam = Instantiate(GM.cameraObjs2[5]);
                            this.myCamera = cam.GetComponent<Camera>();
                            break;
                    }
                }

                switch (MM.mapOrientation2)
                {
                    case 4: //West camera, right for player 2
                        myOri = Orientation.West;
                        if (GM.tutorial == 1)
                        {
                            myCamera.transform.localRotation = Quaternion.Lerp(myCamera.transform.localRotation, MM.Rotations[3], Time.deltaTime * GM.turnSpeed);
                        }
                        else if (GM.tutorial == 2)
                        {
                            myCamera.transform.localRotation = MM.Rotations[3];
                        }
                        newRot = MM.Rotations[3];
                        break;

                    case 1: //North camera, right for player 2
                        myOri = Orientation.North;
                        if (GM.tutorial == 1)
                        {
                            myCamera.transform.localRotation = Quaternion.Lerp(myCamera.transform.localRotation, MM.Rotations[0], Time.deltaTime * GM.turnSpeed);
                        }
                        else if (GM.tutorial == 2)
                        {
                            myCamera.transform.localRotation = MM.Rotations[0];
                        }
                        newRot = MM.Rotations[0];
                        break;

                    case 2: //South camera, right for player 2
                        myOri = Orientation.South;
                        if (GM.tutorial == 1)
                        {
                            myCamera.transform.localRotation = Quaternion.Lerp(myCamera.transform.localRotation, MM.Rotations[1], Time.deltaTime * GM.turnSpeed);
                        }
                        else if (GM.tutorial == 2)
                        {
                            myCamera.transform.localRotation = MM.Rotations[1];
                        }
                        newRot = MM.Rotations[1];
                        break;

                    case 3: //East camera, right for player 2
                        myOri = Orientation.East;
                        if (GM.tutorial == 1)
                        {
                            myCamera.transform.localRotation = Quaternion.Lerp(myCamera.transform.localRotation, MM.Rotations[2], Time.deltaTime * GM.turnSpeed);
                        }
                        else if (GM.tutorial == 2)
                        {
                            myCamera.transform.localRotation = MM.Rotations[2];
                        }
                        newRot = MM.Rotations[2];
                        break;
                }
            }

            // camScript and myCamera stay disabled until the end of Prepare enables them.
            camScript = myCamera.GetComponent<CameraScript>();

            // Scans the camera's child sprite renderers for one on an object named Black. If
            // several match, the last one wins, and if none match, vignette keeps its previous
            // value.
            for (int i = 0; i < myCamera.GetComponentsInChildren<SpriteRenderer>().Length; i++)
            {
                SpriteRenderer thisSprite = myCamera.GetComponentsInChildren<SpriteRenderer>()[i];

                if (thisSprite.gameObject.name == "Black")
                    vignette = thisSprite.gameObject.GetComponent<SpriteRenderer>();
            }
        } 
        else if (GM.state == GameManager.GameState.Prepare)
        {
            // Runs every frame of Prepare. The position is reset to the start point, the tile is
            // looked up from it, and the body is then snapped onto that tile's grass anchor.
            this.transform.position = MM.startPos[id - 1];
            // Relies on the opponent having tagged itself in Setup4. With no object carrying that
            // tag, FindGameObjectWithTag returns null.
            opp = GameObject.FindGameObjectWithTag("Player" + eid);
            oppScript = opp.GetComponent<PlayerScript>();

            // Player 2 turns its own camera by mapOrientation2, just as it did in Setup4.
            if (id == 2)
            {
                switch (MM.mapOrientation2)
                {
                    case 4: //West camera, right for player 2

                        myOri = Orientation.West;

                        if (GM.tutorial == 1)
                        {
                            myCamera.transform.localRotation = Quaternion.Lerp(myCamera.transform.localRotation, MM.Rotations[3], (GM.turnSpeed * Time.deltaTime));
                        }
                        else if (GM.tutorial == 2)
                        {
                            myCamera.transform.localRotation = MM.Rotations[3];
                        }
                        newRot = MM.Rotations[3];
                        break;

                    case 1: //North camera, right for player 2
                        myOri = Orientation.North;
                        if (GM.tutorial == 1)
                        {
                            myCamera.transform.localRotation = Quaternion.Lerp(myCamera.transform.localRotation, MM.Rotations[0], GM.turnSpeed * Time.deltaTime);
                        }
                        else if (GM.tutorial == 2)
                        {
                            myCamera.transform.localRotation = MM.Rotations[0];
                        }
                        newRot = MM.Rotations[0];
                        break;

                    case 2: //South camera, right for player 2
                        myOri = Orientation.South;
                        if (GM.tutorial == 1)
                        {
                            myCamera.transform.localRotation = Quaternion.Lerp(myCamera.transform.localRotation, MM.Rotations[1], GM.turnSpeed * Time.deltaTime);
                        }
                        else if (GM.tutorial == 2)
                        {
                            myCamera.transform.localRotation = MM.Rotations[1];
                        }
                        newRot = MM.Rotations[1];
                        break;

                    case 3: //East camera, right for player 2

                        myOri = Orientation.East;

                        if (GM.tutorial == 1)
                        {
                            myCamera.transform.localRotation = Quaternion.Lerp(myCamera.transform.localRotation, MM.Rotations[2], GM.turnSpeed * Time.deltaTime);
                        }
                        else if (GM.tutorial == 2)
                        {
                            myCamera.transform.localRotation = MM.Rotations[2];
                        }
                        newRot = MM.Rotations[2];
                        break;
                }

                // The body turns with the camera toward the same newRot. The new Quaternion copies
                // newRot's four components unchanged.
                if (GM.tutorial == 1)
                {
                    transform.localRotation = Quaternion.Lerp(transform.localRotation, new Quaternion(newRot.x, newRot.y, newRot.z, newRot.w), (GM.turnSpeed * Time.deltaTime));
                }
                else if (GM.tutorial == 2)
                {
                    transform.localRotation = new Quaternion(newRot.x, newRot.y, newRot.z, newRot.w);
                }

                // fakePlayer takes the other player's orientation: player 2 reads mapOrientation1
                // here, and player 1 reads mapOrientation2 below.
                switch (MM.mapOrientation1)
                {

                    case 1:
                        fakePlayer.transform.rotation = MM.Rotations[0];
                        break;

                    case 2:
                        fakePlayer.transform.rotation = MM.Rotations[1];
                        break;

                    case 3:
                        fakePlayer.transform.rotation = MM.Rotations[2];
                        break;

                    case 4:
                        fakePlayer.transform.rotation = MM.Rotations[3];
                        break;

                }

            }
            else if (id == 1)
            {
                switch (MM.mapOrientation1)
                {
                    case 4: //West camera, right for player 1

                        myOri = Orientation.West;

                        if (GM.tutorial == 1)
                        {
                            myCamera.transform.localRotation = Quaternion.Lerp(myCamera.transform.localRotation, MM.Rotations[3], GM.turnSpeed * Time.deltaTime);
                        }
                        else if (GM.tutorial == 2)
                        {
                            myCamera.transform.localRotation = MM.Rotations[3];
                        }
                        newRot = MM.Rotations[3];
                        break;

                    case 1: //North camera, right for player 1
                        myOri = Orientation.North;
                        if (GM.tutorial == 1)
                        {
                            myCamera.transform.localRotation = Quaternion.Lerp(myCamera.transform.localRotation, MM.Rotations[0], GM.turnSpeed * Time.deltaTime);
                        }
                        else if (GM.tutorial == 2)
                        {
                            myCamera.transform.localRotation = MM.Rotations[0];
                        }
                        newRot = MM.Rotations[0];
                        break;

                    case 2: //South camera, right for player 1
                        myOri = Orientation.South;
                        if (GM.tutorial == 1)
                        {
                            myCamera.transform.localRotation = Quaternion.Lerp(myCamera.transform.localRotation, MM.Rotations[1], GM.turnSpeed * Time.deltaTime);
                        }
                        else if (GM.tutorial == 2)
                        {
                            myCamera.transform.localRotation = MM.Rotations[1];
                        }
                        newRot = MM.Rotations[1];
                        break;

                    case 3: //East camera, right for player 1

                        myOri = Orientation.East;

                        if (GM.tutorial == 1)
                        {
                            myCamera.transform.localRotation = Quaternion.Lerp(myCamera.transform.localRotation, MM.Rotations[2], GM.turnSpeed * Time.deltaTime);
                        }
                        else if (GM.tutorial == 2)
                        {
                            myCamera.transform.localRotation = MM.Rotations[2];
                        }
                        newRot = MM.Rotations[2];
                        break;
                }

                if (GM.tutorial == 1)
                {
                    this.transform.localRotation = Quaternion.Lerp(this.transform.localRotation, new Quaternion(newRot.x, newRot.y, newRot.z, newRot.w), GM.turnSpeed * Time.deltaTime);
                }
                else if (GM.tutorial == 2)
                {
                    transform.localRotation = new Quaternion(newRot.x, newRot.y, newRot.z, newRot.w);
                }

                switch (MM.mapOrientation2)
                {

                    case 1:
                        fakePlayer.transform.rotation = MM.Rotations[0];
                        break;

                    case 2:
                        fakePlayer.transform.rotation = MM.Rotations[1];
                        break;

                    case 3:
                        fakePlayer.transform.rotation = MM.Rotations[2];
                        break;

                    case 4:
                        fakePlayer.transform.rotation = MM.Rotations[3];
                        break;

                }

            }

            // Each power builds its sprite once and then sets its base stats and taunt bubble on
            // every Prepare frame, replacing any values left over from earlier play.
            switch (power)
            {

                case Power.Hunter:

                    // Prepare repeats each frame, so the sprite, exclamation and shadow are
                    // created only while madeSprite is false.
                    if (!madeSprite)
                    {
                        GameObject s1 = Instantiate(GM.charObjs[0]);
                        s1.transform.parent = spPos.transform;
                        s1.transform.localPosition = new Vector3(0, 0, 0);
                        s1.transform.localRotation = MM.Rotations[0];
                        s1.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                        sObj = s1;
                        myS = sObj.GetComponent<mySprite>();
                        myS.player = this;

                        // Parenting to the head and setting local values places the marker
                        // relative to the head. Reparenting to the player then keeps that world
                        // position, because the Transform.parent setter preserves it, so the
                        // marker follows the player root rather than the head's animation.
                        exclamation.transform.parent = myS.head.transform;
                        exclamation.transform.localPosition = new Vector3(-.12f, -2.97f, 0);
                        exclamation.transform.localScale = new Vector3(14, 14, 0);

                        exclamation.transform.parent = this.gameObject.transform;

                        // The shadow prefab at the same index goes under fakePlayer, offset and
                        // scaled to match, and its player field points back here.
                        GameObject s2 = Instantiate(GM.shadowObjs[0]);
                        s2.transform.parent = fakePlayer.transform;
                        s2.transform.localPosition = new Vector3(.33f, .65f, 0);
                        s2.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                        s2.transform.localRotation = MM.Rotations[0];
                        fObj = s2.GetComponent<myShadow>();
                        fObj.player = this;

                        madeSprite = true;
                    }

                    // Hunter base stats. For example, readySpeed 1.7 means 1.7 s of Idle before
                    // Ready, and coolDown 0.36 allows about one tile per 0.36 s.
                    tauntBubble.sprite = taunts[0];
                    moveSpeed = 12f;
                    sneakSpeed = 4.5f;
                    coolDown = 0.36f;
                    tiredRecovery = 1.5f;
                    brambleRecovery = 2.3f;
                    readySpeed = 1.7f;
                    attackLength = .35f;
                    waitToInvis = 1.7f;
                    hiddenStep = .75f;
                    break;

                case Power.Kid:

                    if (!madeSprite)
                    {
                        GameObject s1 = Instantiate(GM.charObjs[1]);
                        s1.transform.parent = spPos.transform;
                        s1.transform.localPosition = new Vector3(-.25f, -.48f, 0);
                        s1.transform.localRotation = MM.Rotations[0];
                        s1.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
                        sObj = s1;
                        myS = sObj.GetComponent<mySprite>();
                        myS.player = this;

                        exclamation.transform.parent = myS.head.transform;
                        exclamation.transform.localPosition = new Vector3(-.34f, -1.83f, 0);
                        exclamation.transform.localScale = new Vector3(14, 14, 0);

                        exclamation.transform.parent = this.gameObject.transform;

                        GameObject s2 = Instantiate(GM.shadowObjs[1]);
                        s2.transform.parent = fakePlayer.transform;
                        s2.transform.localPosition = new Vector3(.02f, -.01f, 0);
                        s2.transform.localScale = new Vector3(1.06f, 1.06f, 1.06f);
                        s2.transform.localRotation = MM.Rotations[0];
                        fObj = s2.GetComponent<myShadow>();
                        fObj.player = this;

                        madeSprite = true;
                    }

                    tauntBubble.sprite = taunts[1];

                    moveSpeed = 14f;
                    sneakSpeed = 8f;
                    coolDown = 0.29f;
                    tiredRecovery = 2.85f;
                    brambleRecovery = 3.5f;
                    readySpeed = 2f;
                    attackLength = .8f;
                    waitToInvis = 1.5f;
                    hiddenStep = .55f;
                    break;

                case Power.Mechanic:

                    if (!madeSprite)
                    {
                        GameObject s1 = Instantiate(GM.charObjs[2]);
                        s1.transform.parent = spPos.transform;
                        s1.transform.localPosition = new Vector3(0, 0, 0);
                        s1.transform.localRotation = MM.Rotations[0];
                        s1.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);

                        // Only the Mechanic playing as player 2 moves spPos to x -0.18.
                        if (id == 2)
                        {
                            spPos.transform.localPosition = new Vector3(-.18f, spPos.transform.localPosition.y, spPos.transform.localPosition.z);
                        }

                        sObj = s1;
                        myS = sObj.GetComponent<mySprite>();
                        myS.player = this;

                        exclamation.transform.parent = myS.head.transform;
                        exclamation.transform.localPosition = new Vector3(0.13f, -2.12f, 0);
                        exclamation.transform.localScale = new Vector3(14, 14, 0);

                        exclamation.transform.parent = this.gameObject.transform;

                        GameObject s2 = Instantiate(GM.shadowObjs[2]);
                        s2.transform.parent = fakePlayer.transform;
                        s2.transform.localPosition = new Vector3(.1f, .52f, 0);
                        s2.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
                        s2.transform.localRotation = MM.Rotations[0];
                        fObj = s2.GetComponent<myShadow>();
                        fObj.player = this;

                        madeSprite = true;
                    }

                    tauntBubble.sprite = taunts[2];

                    moveSpeed = 10f;
                    sneakSpeed = 3.7f;
                    coolDown = 0.39f;
                    tiredRecovery = 1f;
                    brambleRecovery = 1.7f;
                    readySpeed = 1.4f;
                    attackLength = .3f;
                    waitToInvis = 1.9f;
                    hiddenStep = .87f;
                    break;

                case Power.Hitwoman:

                    if (!madeSprite)
                    {
                        GameObject s1 = Instantiate(GM.charObjs[3]);
                        s1.transform.parent = spPos.transform;
                        s1.transform.localPosition = new Vector3(-.3f, -.1f, 0);
                        s1.transform.localRotation = MM.Rotations[0];
                        s1.transform.localScale = new Vector3(1.05f, 1.05f, 1.05f);
                        sObj = s1;
                        myS = sObj.GetComponent<mySprite>();
                        myS.player = this;

                        exclamation.transform.parent = myS.head.transform;
                        exclamation.transform.localPosition = new Vector3(-1.33f, .2f, 0);
                        exclamation.transform.localScale = new Vector3(14, 14, 0);

                        exclamation.transform.parent = this.gameObject.transform;

                        GameObject s2 = Instantiate(GM.shadowObjs[3]);
                        s2.transform.parent = fakePlayer.transform;
                        s2.transform.localPosition = new Vector3(.0f, .5f, 0);
                        s2.transform.localScale = new Vector3(1.05f, 1.05f, 1.05f);
                        s2.transform.localRotation = MM.Rotations[0];
                        fObj = s2.GetComponent<myShadow>();
                        fObj.player = this;
                        madeSprite = true;
                    }

                    tauntBubble.sprite = taunts[3];
                    moveSpeed = 13f;
                    sneakSpeed = 6f;
                    coolDown = 0.31f;
                    tiredRecovery = 1.3f;
                    brambleRecovery = 2.5f;
                    readySpeed = 1.6f;
                    attackLength = .4f;
                    waitToInvis = 1.6f;
                    hiddenStep = .75f;
                    break;

                case Power.Matador:

                    if (!madeSprite)
                    {
                        GameObject s1 = Instantiate(GM.charObjs[4]);
                        s1.transform.parent = spPos.transform;
                        s1.transform.localPosition = new Vector3(-.3f, 0f, 0);
                        s1.transform.localRotation = MM.Rotations[0];
                        s1.transform.localScale = new Vector3(1f, 1f, 1f);
                        sObj = s1;
                        myS = sObj.GetComponent<mySprite>();
                        myS.player = this;

                        exclamation.transform.parent = myS.head.transform;
                        exclamation.transform.localPosition = new Vector3(-1.33f, .2f, 0);
                        exclamation.transform.localScale = new Vector3(14, 14, 0);

                        exclamation.transform.parent = this.gameObject.transform;

                        GameObject s2 = Instantiate(GM.shadowObjs[4]);
                        s2.transform.parent = fakePlayer.transform;
                        s2.transform.localPosition = new Vector3(.0f, .5f, 0);
                        s2.transform.localScale = new Vector3(1.05f, 1.05f, 1.05f);
                        s2.transform.localRotation = MM.Rotations[0];
                        fObj = s2.GetComponent<myShadow>();
                        fObj.player = this;

                        madeSprite = true;
                    }
                    tauntBubble.sprite = taunts[4];
                    moveSpeed = 12.3f;
                    sneakSpeed = 5f;
                    coolDown = 0.35f;
                    tiredRecovery = 2f;
                    brambleRecovery = 2.9f;
                    readySpeed = 1.5f;
                    attackLength = .33f;
                    waitToInvis = 1.8f;
                    hiddenStep = .83f;
                    break;

                case Power.Botanist:

                    if (!madeSprite)
                    {
                        GameObject s1 = Instantiate(GM.charObjs[5]);
                        s1.transform.parent = spPos.transform;
                        s1.transform.localPosition = new Vector3(-.3f, -.1f, 0);
                        s1.transform.localRotation = MM.Rotations[0];
                        s1.transform.localScale = new Vector3(1f, 1f, 1f);
                        sObj = s1;
                        myS = sObj.GetComponent<mySprite>();
                        myS.player = this;

                        exclamation.transform.parent = myS.head.transform;
                        exclamation.transform.localPosition = new Vector3(-1.33f, .2f, 0);
                        exclamation.transform.localScale = new Vector3(14, 14, 0);

                        exclamation.transform.parent = this.gameObject.transform;

                        GameObject s2 = Instantiate(GM.shadowObjs[5]);
                        s2.transform.parent = fakePlayer.transform;
                        s2.transform.localPosition = new Vector3(.0f, .5f, 0);
                        s2.transform.localScale = new Vector3(1.05f, 1.05f, 1.05f);
                        s2.transform.localRotation = MM.Rotations[0];
                        fObj = s2.GetComponent<myShadow>();
                        fObj.player = this;

                        madeSprite = true;
                    }

                    tauntBubble.sprite = taunts[5];
                    moveSpeed = 9f;
                    sneakSpeed = 2.5f;
                    coolDown = 0.38f;
                    tiredRecovery = 1.2f;
                    brambleRecovery = .15f;
                    readySpeed = 1.5f;
                    attackLength = .7f;
                    waitToInvis = 1.8f;
                    hiddenStep = .83f;
                    break;
            }

            // Casting truncates, so a start position of (3.7, 5.2) gives tile (3, 5).
            pX = (int)this.transform.position.x;
            pY = (int)this.transform.position.y;
            tileObj = gridScript.grid[pX, pY];
            tScript = tileObj.GetComponent<TileScript>();
            // Player 1 stands on the tile's Grass1 anchor and player 2 on Grass2, so the two
            // bodies do not overlap on a shared tile.
            if (id == 1)
                this.transform.position = new Vector3(tScript.Grass1.transform.position.x, tScript.Grass1.transform.position.y, tScript.Grass1.transform.position.z);
            else if (id == 2)
                this.transform.position = new Vector3(tScript.Grass2.transform.position.x, tScript.Grass2.transform.position.y, tScript.Grass2.transform.position.z);

            // The start, landing and hit tiles all begin on the spawn tile, so the first frame of
            // play compares real tiles and not nulls.
            lastTile = tileObj;
            endTile = tileObj;
            killTile = tileObj;

            // Clearing the shared static flag lets the next kill score.
            scored = false;

            myCamera.enabled = true;
            camScript.enabled = true;
        }

        // Runs in any game state once this player has Won. It messages the camera each frame and
        // raises returnToNorm by 0.1 per frame, restoring Time.timeScale to 1 at 4.5. From 0 that
        // takes about 45 frames, which at 0.04 scale is a few hundredths of a second of game time.
        if(astate == ActiveStatus.Won)
        {
            myCamera.SendMessage("endCamera", id);
            if(returnToNorm >= 4.5f)
                Time.timeScale = 1f;
            else
                returnToNorm += .1f;
        }

        // Play logic. Everything in the first branch needs astate other than Dead; a Dead player
        // only stops its coroutines and collision.
        if (GM.state == GameManager.GameState.Game)
        {
            if(astate != ActiveStatus.Dead)
            {
                // StepTimer runs first, so it sees the moveTimer and hasMoved left by the previous
                // frame. FindPlaces then reads input and tests hits before this frame's state
                // logic.
                StepTimer();
                FindPlaces();
                if (GM.mode == GameManager.GameMode.HideSeek)
                {
                    ChangeStats();
                }

                // Each branch first closes a share of the gap with Lerp (deltaTime times a speed),
                // then MoveTowards adds a fixed minimum step so the body lands exactly on the
                // tile. At 60 fps, striking or hostile uses 20 and closes about a third of the gap
                // per frame, while a moveSpeed of 12 closes about a fifth.
                if (astate == ActiveStatus.Striking || hostile)
                {
                    this.transform.position = Vector3.Lerp(this.transform.position, new Vector3
                        (tileObj.transform.position.x, tileObj.transform.position.y, tileObj.transform.position.z), Time.deltaTime * 20);
                    this.transform.position = Vector3.MoveTowards(this.transform.position, new Vector3
                     (tileObj.transform.position.x, tileObj.transform.position.y, tileObj.transform.position.z), 0.1f);
                }
                else if (visibility >= 1)
                {
                    this.transform.position = Vector3.Lerp(this.transform.position, new Vector3
                       (tileObj.transform.position.x, tileObj.transform.position.y, tileObj.transform.position.z), Time.deltaTime * moveSpeed);
                    this.transform.position = Vector3.MoveTowards(this.transform.position, new Vector3
                       (tileObj.transform.position.x, tileObj.transform.position.y, tileObj.transform.position.z), 0.01f);
                }
                else
                {
                    // Hidden players slide at sneakSpeed with a smaller minimum step of 0.005. The
                    // grid position itself has already changed, so only the visible slide is
                    // slower.
                    this.transform.position = Vector3.Lerp(this.transform.position, new Vector3
                      (tileObj.transform.position.x, tileObj.transform.position.y, tileObj.transform.position.z), Time.deltaTime * sneakSpeed);
                    this.transform.position = Vector3.MoveTowards(this.transform.position, new Vector3
                      (tileObj.transform.position.x, tileObj.transform.position.y, tileObj.transform.position.z), 0.005f);
                }

                // Only the Hunter repositions its sprite by facing: left keeps normal scale at x
                // 0.43, and right mirrors it with x scale -1 at x -0.32. Up or down keeps the last
                // setting.
                switch (power)
                {
                    case Power.Kid:
                        break;

                    case Power.Hunter:
                        if (face == Facing.Left)
                        {
                            spPos.transform.localPosition = new Vector3(.43f, spPos.transform.localPosition.y, spPos.transform.localPosition.z);
                            spPos.transform.localScale = new Vector3(1, 1, 1);
                        }
                        else if (face == Facing.Right)
                        {
                            spPos.transform.localPosition = new Vector3(-.32f, spPos.transform.localPosition.y, spPos.transform.localPosition.z);
                            spPos.transform.localScale = new Vector3(-1, 1, 1);
                        }
                        break;

                    case Power.Mechanic:
                        break;

                    case Power.Hitwoman:
                        break;

                    case Power.Matador:
                        break;

                    case Power.Botanist:
                        break;

                    default:
                        break;
                }

                if (getClose)
                {
                    cameraSize = 1.6f;
                    // In close zoom the vignette eases 5% of the remaining gap per frame toward a
                    // 1.8 by 1.5 scale and full opacity.
                    vignette.transform.localScale = Vector3.Lerp(vignette.transform.localScale, new Vector3(1.8f, 1.5f, vignette.transform.localScale.z), 0.05f);
                    vignette.color = new Color(0, 0, 0, Mathf.Lerp(vignette.color.a, 1f, 0.05f));

                    if (cameraSize == 1.6f && power == Power.Kid && listening)
                    {
                        // For the Kid this reduces to: the opponent is moving, and it either has
                        // visibility 1 or more or its killTile lies less than 4 units from this
                        // player's tile. The icon is updated only while listening in close zoom.
                        if (oppScript.isMoving && (oppScript.visibility >= 1 && oppScript.isMoving || (oppScript.isMoving && Vector2.Distance(this.tileObj.transform.position, this.oppTileObj.transform.position) < 4)))
                        {
                            soundRenderer.enabled = true;
                        }
                        else
                        {
                            soundRenderer.enabled = false;
                        }
                    }

                }
                else if (abilScript.kidZoomed)
                {
                    // During the Kid's ability zoom the vignette eases toward 1.5 by 1.3 and full
                    // opacity, and cameraSize keeps its last value.
                    vignette.transform.localScale = Vector3.Lerp(vignette.transform.localScale, new Vector3(1.5f, 1.3f, vignette.transform.localScale.z), 0.05f);
                    vignette.color = new Color(0, 0, 0, Mathf.Lerp(vignette.color.a, 1f, 0.05f));
                }
                else
                {
                    // The default view eases back to a 3 by 3 vignette at 0.6 alpha, with a wider
                    // camera when seen than when hidden.
                    vignette.transform.localScale = Vector3.Lerp(vignette.transform.localScale, new Vector3(3, 3, vignette.transform.localScale.z), 0.05f);
                    vignette.color = new Color(0, 0, 0, Mathf.Lerp(vignette.color.a, 0.6f, 0.05f));

                    if (visibility >= 1)
                    {
                        cameraSize = 2.5f;
                    }
                    else if (visibility == 0)
                    {
                        cameraSize = 2.3f;
                    }
                }


                checkTile(tileObj);

                // A move or strike locks further moves until movingTime reaches coolDown, so
                // coolDown sets the pace across tiles.
                if (isMoving)
                {
                    movingTime += Time.deltaTime;

                    if (movingTime >= coolDown)
                    {
                        movingTime = 0;
                        isMoving = false;
                    }
                    else if (movingTime >= coolDown - 1)
                    {
                        // The coolDown values set in this class lie between 0.25 and 0.6, so
                        // coolDown - 1 is negative. With 0.36 the test reads movingTime >= -0.64,
                        // which holds on every frame of the move before the cool-down ends.
                        // killTile therefore follows endTile from the first frame, and the
                        // opponent sees the destination at once.
                        killTile = endTile;
                    }
                }

                if (astate == ActiveStatus.Idle)
                {
                    // Idle clears the charge and look flags every frame, counts knifeUp, and
                    // allows shaking and movement.
                    exclamation.Play("Fine");
                    visible = false;
                    lookingAround = false;
                    excIndic = false;
                    // knifeUp grows on every Idle frame whether the player moves or not.
                    knifeUp += Time.deltaTime;
                    aTimer = 0;

                    if (input_shake && !shakingGrass)
                        shakeGrass(tScript);

                    // Blinded players cannot move from Idle. The directions are tried right, up,
                    // left, down, so with right and up both held the player goes right.
                    if (!isMoving && pstate != PassiveStatus.Blinded)
                    {
                        if (input_right)
                        {
                            hasMoved = true;
                            face = Facing.Right;
                            // endTile is cleared before each GridMove, which assigns it again for
                            // each of the four direction strings.
                            this.endTile = null;
                            GridMove(this.transform, "x+");
                        }
                        else if (input_up)
                        {
                            hasMoved = true;
                            face = Facing.Up;
                            this.endTile = null;
                            GridMove(this.transform, "y+");
                        }
                        else if (input_left)
                        {
                            hasMoved = true;
                            face = Facing.Left;
                            this.endTile = null;
                            GridMove(this.transform, "x-");
                        }
                        else if (input_down)
                        {
                            hasMoved = true;
                            face = Facing.Down;
                            this.endTile = null;
                            GridMove(this.transform, "y-");
                        }
                        else
                        {
                            isMoving = false;
                        }
                    }

                    if (GM.mode == GameManager.GameMode.Normal)
                    {
                        // In Normal mode, Idle turns into Ready after readySpeed seconds, unless
                        // Bleeding. With the Hunter's Prepare value of 1.7, that is 1.7 s of Idle.
                        if (knifeUp >= readySpeed && pstate != PassiveStatus.Bleeding)
                        {
                            this.astate = ActiveStatus.Ready;
                        }
                    }
                    else if (GM.mode == GameManager.GameMode.HideSeek)
                    {
                        // In HideSeek only the player whose id matches activePlayer can become
                        // Ready, and the knife sprite appears at that moment.
                        if (GM.activePlayer == this.id && knifeUp >= readySpeed && pstate != PassiveStatus.Bleeding)
                        {
                            myS.knife.enabled = true;
                            this.astate = ActiveStatus.Ready;
                        }
                    }

                    if (input_bumper)
                    {
                        // Pressing Zoom hides the player at once unless looking around. getClose
                        // toggles once per press because zoomCool latches, and the Kid's ability
                        // zoom blocks the toggle.
                        if (!lookingAround)
                        {
                            visibility = 0;
                        }
                        if (getClose && !zoomCool && !abilScript.kidZoomed)
                        {
                            getClose = false;
                            zoomCool = true;
                        }
                        else if (!getClose && !zoomCool && !abilScript.kidZoomed)
                        {
                            getClose = true;
                            zoomCool = true;

                        }
                    }
                    
                }
                else if (astate == ActiveStatus.Ready)
                {
                    // Ready resets the charge flags every frame, restarts knifeUp and returns
                    // strikeRange to 0, so each charge starts from range 0.
                    exclamation.Play("Fine");
                    strikeRange = 0;
                    lookingAround = false;
                    excIndic = false;
                    waitToReturnToReady = 0;
                    knifeUp = 0;
                    visible = false;

                    // Shaking is suppressed while taunting or while Cancel is held, because Shake
                    // together with Cancel is the taunt input.
                    if (input_shake && !shakingGrass && !taunting && !input_cancel)
                    {
                        shakeGrass(tScript);
                    }

                    if (input_shake && input_cancel)
                    {
                        if (!ouchAnim.isPlaying)
                        {
                            taunting = true;
                        }
                    }
                    else
                    {
                        taunting = false;
                    }

                    if(taunting && input_attk)
                    {
                        // The taunt uses ouchAnim, the same Animation as the trap reaction, and
                        // taunting can only start while ouchAnim is idle.
                        ouchAnim.Play("TAUNTanim");
                    }

                    // Ability charge: other characters set ability after 2 s of holding, and the
                    // Hitwoman sets readyToShoot after 1 s.
                    if (abilityHold >= 2f && !ability && power != Power.Hitwoman && !taunting)
                    {
                        ability = true;
                    }
                    else if (abilityHold >= 1f && !ability && (power == Power.Hitwoman) && !taunting) 
                    {
                        readyToShoot = true;
                    }

                    // Hitwoman aiming needs Ability held and abilScript.oneOff set. A direction
                    // sets face and aiming, and no direction cancels both aiming and readyToShoot.
                    if (input_ability && power == Power.Hitwoman && abilScript.oneOff && !taunting)
                    {
                        if (input_right)
                        {
                            aiming = true;
                            face = Facing.Right;
                        }
                        else if (input_up)
                        {
                            aiming = true;
                            face = Facing.Up;
                        }
                        else if (input_left)
                        {
                            aiming = true;
                            face = Facing.Left;
                        }
                        else if (input_down)
                        {
                            aiming = true;
                            face = Facing.Down;
                        }
                        else
                        {
                            aiming = false;
                            readyToShoot = false;
                        }

                    }
                    else if(!readyToShoot && !taunting)
                    {
                        // Aiming survives the release of Ability only while readyToShoot is set,
                        // which is what lets the shot fire after release.
                        aiming = false;
                    }

                    
                    if(aiming && !input_ability && power == Power.Hitwoman && readyToShoot && !taunting)
                    {
                        // Fires on the first frame Ability is up with a direction chosen and
                        // readyToShoot set. For example: hold Ability 1 s, press right, release
                        // Ability, and GridShoot runs with x+. Resetting returnToNorm lets a kill
                        // from this shot trigger deathScreen's slow motion.
                        myS.shooting = true;

                        switch (face)
                        {
                            case Facing.Right:
                                GridShoot(transform, "x+");
                                returnToNorm = 0;
                                break;

                            case Facing.Left:
                                GridShoot(transform, "x-");
                                returnToNorm = 0;
                                break;

                            case Facing.Up:
                                GridShoot(transform, "y+");
                                returnToNorm = 0;
                                break;

                            case Facing.Down:
                                GridShoot(transform, "y-");
                                returnToNorm = 0;
                                break;
                        }
                    }

                    // Ready movement is blocked while a move is in progress, Ability is held, the
                    // Hitwoman is aiming or shooting, or a taunt is on. Blinded players turn to
                    // face the direction without moving.
                    if (!isMoving && !input_ability && !aiming && !myS.shooting && !taunting)
                    {
                        if (input_right)
                        {
                            hasMoved = true;
                            face = Facing.Right;

                            if ((input_ability && power == Power.Hitwoman) || pstate == PassiveStatus.Blinded)
                            {
                                //nothing
                            }
                            else
                            {
                                this.endTile = null;
                                GridMove(this.transform, "x+");
                            }
                        }
                        else if (input_up)
                        {
                            hasMoved = true;
                            face = Facing.Up;

                            if ((input_ability && power == Power.Hitwoman) || pstate == PassiveStatus.Blinded)
                            {
                                //nothing
                            }
                            else
                            {
                                this.endTile = null;
                                GridMove(this.transform, "y+");
                            }
                        }
                        else if (input_left)
                        {
                            hasMoved = true;
                            face = Facing.Left;

                            if ((input_ability && power == Power.Hitwoman) || pstate == PassiveStatus.Blinded)
                            {
                                //nothing
                            }
                            else
                            {
                                this.endTile = null;
                                GridMove(this.transform, "x-");
                            }
                        }
                        else if (input_down)
                        {
                            hasMoved = true;
                            face = Facing.Down;

                            if ((input_ability && power == Power.Hitwoman) || pstate == PassiveStatus.Blinded)
                            {
                                //nothing
                            }
                            else
                            {
                                this.endTile = null;
                                GridMove(this.transform, "y-");
                            }
                        }
                        else
                        {
                            isMoving = false;
                        }

                        if (input_attk && !taunting)
                        {
                            // Charge or Attack intent moves Ready to Prepare and clears the Hunter
                            // trace and the Kid's listening.
                            showTrace = false;
                            listening = false;
                            astate = ActiveStatus.Prepare;
                        }

                        if (input_bumper && !taunting)
                        {
                            // Zoom works as in Idle, except that the Kid's ability zoom does not
                            // block the toggle here.
                            if (!lookingAround)
                            {
                                visibility = 0;
                            }

                            if (getClose && !zoomCool)
                            {
                                getClose = false;
                                zoomCool = true;
                            }
                            else if (!getClose && !zoomCool)
                            {
                                getClose = true;
                                zoomCool = true;
                            }
                        }
                        else if (!input_bumper && !taunting)
                        {
                            // With Zoom up, the Hunter's trace times out after 8 s and the Kid
                            // stops listening.
                            playedAnim = false;
                            if (power == Power.Hunter)
                            {

                                if (showTrace)
                                {
                                    traceOff += Time.deltaTime;
                                    if (traceOff > 8)
                                    {
                                        showTrace = false;
                                        traceOff = 0;
                                    }
                                }
                            }

                            else if (power == Power.Kid)
                            {
                                if (listening)
                                {
                                    listening = false;
                                }
                            }
                        }

                    }

                }
                else if (astate == ActiveStatus.Prepare)
                {
                    
                    // With no right-stick input the look marker drifts back. A stick push looks
                    // around while the charge is held and the kid is not zoomed.
                    if (input2.x == 0 && input2.y == 0 && !abilScript.kidZoomed)
                    {
                        lookingAround = false;
                        // A Lerp factor of 0.5 halves the gap each frame toward the player's world
                        // position, which is written as a local position.
                        lookMarker.transform.localPosition = Vector2.Lerp(lookMarker.transform.localPosition, this.transform.position, 0.5f);
                    }
                    else if ((input2.x > 0 || input2.x < -0.1f || input2.y > 0 || input2.y < -0.1f) && input_attk && !abilScript.kidZoomed)
                    {
                        if (!excIndic)
                        {
                            exclamation.Play("Exclaim");
                            excIndic = true;
                        }
                        // A push counts when an axis is above 0 or below -0.1, so small negative
                        // drift is ignored while any positive value counts. excIndic makes Exclaim
                        // play once until getInput clears it on release.
                        lookingAround = true;
                        lookMarker.transform.localPosition = input2;
                    }

                    // moveTimer is pinned at 0.5 while charging, so when the charge ends
                    // StepTimer's hide countdown resumes from 0.5 rather than from the time spent
                    // charging.
                    moveTimer = .5f;

                    // getInput zeroes buttonHold when Charge is released, so letting go normally
                    // lands here. For 0.1 s a direction press still strikes, at range 1 except for
                    // the Hitwoman and Kid, which keep 0. Ready then resets the range.
                    if (!input_attk && buttonHold < .8f)
                    {
                        if (power != Power.Hitwoman && power != Power.Kid)
                        {
                            strikeRange = 1;
                        }

                        exclamation.Play("Fine");
                        buttonHold = 0;
                        visible = false;
                        lookingAround = false;
                        waitToReturnToReady += Time.deltaTime;
                        if (waitToReturnToReady >= .1f)
                        {
                            astate = ActiveStatus.Ready;
                        }
                    }
                    else if (input_attk && buttonHold <= .4f)
                    {
                        // Short hold, up to 0.4 s: visibility becomes 1, but visible stays false,
                        // so checkTile raises the shadow only on grass state 3. Range is 1 except
                        // for the Hitwoman and Kid.
                        exclamation.Play("Fine");
                        visibility = 1;
                        visible = false;

                        if (power != Power.Hitwoman && power != Power.Kid)
                        {
                            strikeRange = 1;
                        }
                    }
                    else if (input_attk && buttonHold > .4f)
                    {
                        // Long hold, over 0.4 s: visible turns on, Hunter, Mechanic and Matador
                        // charge 2 tiles, the Botanist 1, and the Hitwoman and Kid stay at 0. A
                        // Hunter who holds for 0.5 s charges two tiles.
                        visibility = 1;
                        visible = true;


                        if (!excIndic)
                        {
                            exclamation.Play("Exclaim");
                            excIndic = true;
                        }
                        if (power != Power.Hitwoman && power != Power.Kid && power != Power.Botanist)
                        {
                            strikeRange = 2;
                        }
                        else if (power == Power.Botanist)
                        {
                            strikeRange = 1;
                        }
                    }

                    // A direction while charging commits the strike. attackTimer starts first, so
                    // hostile is already true when the grid method moves tileObj. The Kid slashes
                    // the neighbouring tile without moving, and everyone else charges along the
                    // grid.
                    if (!isMoving)
                    {
                        if (input_right)
                        {
                            StartCoroutine("attackTimer");
                            this.betweenTile = null;
                            this.endTile = null;
                            face = Facing.Right;

                            if (power != Power.Kid)
                            {
                                astate = ActiveStatus.Striking;
                                GridAttack(this.transform, "x+");
                            }
                            else
                            {
                                astate = ActiveStatus.Slashing;
                                GridSlash(this.transform, "x+");
                            }
                            // Resetting returnToNorm lets a kill from this strike trigger
                            // deathScreen's slow motion.
                            this.returnToNorm = 0;
                        }
                        else if (input_up)
                        {
                            StartCoroutine("attackTimer");
                            betweenTile = null;
                            endTile = null;
                            face = Facing.Up;

                            if (power != Power.Kid)
                            {
                                astate = ActiveStatus.Striking;
                                GridAttack(this.transform, "y+");
                            }
                            else
                            {
                                astate = ActiveStatus.Slashing;
                                GridSlash(this.transform, "y+");
                            }
                            this.returnToNorm = 0;
                        }
                        else if (input_left)
                        {
                            StartCoroutine("attackTimer");
                            betweenTile = null;
                            endTile = null;
                            face = Facing.Left;

                            if (power != Power.Kid)
                            {
                                astate = ActiveStatus.Striking;
                                GridAttack(this.transform, "x-");
                            }
                            else
                            {
                                astate = ActiveStatus.Slashing;
                                GridSlash(this.transform, "x-");
                            }
                            this.returnToNorm = 0;
                        }
                        else if (input_down)
                        {
                            StartCoroutine("attackTimer");
                            this.betweenTile = null;
                            this.endTile = null;
                            face = Facing.Down;

                            if (power != Power.Kid)
                            {
                                astate = ActiveStatus.Striking;
                                GridAttack(this.transform, "y-");
                            }
                            else
                            {
                                astate = ActiveStatus.Slashing;
                                GridSlash(this.transform, "y-");
                            }
                            this.returnToNorm = 0;
                        }
                        else
                        {
                            isMoving = false;
                        }


                    }
                }
                else if (astate == ActiveStatus.Striking)
                {
                    // Striking, Attacking and Slashing only clear the look flags; attackTimer
                    // decides when they end.
                    visible = false;
                    lookingAround = false;
                }
                else if (astate == ActiveStatus.Attacking)
                {
                    visible = false;
                    lookingAround = false;
                }
                else if (astate == ActiveStatus.Stuck)
                {
                    visible = false;
                    strikeRange = 0;
                    lookingAround = false;
                    // Once this branch has run, moveTimer stays at 0.5, below every waitToInvis
                    // set in this class (the lowest is 1.1), so StepTimer does not hide a stuck
                    // player with visibility 1.
                    moveTimer = .5f;
                }
                else if (astate == ActiveStatus.Slashing)
                {
                    lookingAround = false;
                    visible = false;
                }
            }
            else if(astate == ActiveStatus.Dead)
            {
                // Once Dead, this player's coroutines stop, hostile is cleared and the Collision
                // component on this object is switched off.
                StopAllCoroutines();
                hostile = false;
                this.gameObject.GetComponent<Collision>().enabled = false;
                
            }
            else if(astate == ActiveStatus.Won)
            {
                if (pstate == PassiveStatus.Blinded)
                {
                    whiteOut.color = new Color(1, 1, 1, Mathf.Lerp(1f, 0f, 0.001f));
                }

                abilScript.kidZoomed = false;
                vignette.transform.localScale = Vector3.Lerp(vignette.transform.localScale, new Vector3(3, 3, vignette.transform.localScale.z), 0.05f);
                vignette.color = new Color(0, 0, 0, Mathf.Lerp(vignette.color.a, 0.6f, 0.05f));
            }

            // One blinded timer runs per blinding; pstate returns to Fine when it finishes.
            if (pstate == PassiveStatus.Blinded && !blindTimed)
            {
                blindTimed = true;
                StartCoroutine("backToIdle", "blinded");
            }
            
        }
        
    }

    /// <summary>
    /// States of Update's machine. The usual flow is Idle until knifeUp reaches readySpeed, then
    /// Ready, then Prepare while a charge is held. A direction leads to Striking or Slashing, and
    /// the Attack button to Attacking, and attackTimer then moves through Stuck back to Idle. Traps
    /// also set Stuck, and Dead and Won end the round.
    /// </summary>
    [Flags]
    public enum ActiveStatus
    {
        Idle = 1 << 0,
        Ready = 1 << 1,
        Prepare = 1 << 2,
        Striking = 1 << 3,
        Attacking = 1 << 4,
        Stuck = 1 << 5,
        Dead = 1 << 6,
        Won = 1 << 7,
        Slashing = 1 << 8
    }

    /// <summary>
    /// Passive effects. Bleeding comes from traps, Poisoned from poison tiles, and Blinded is timed
    /// from Update. Each effect's timer sets Fine again.
    /// </summary>
    public enum PassiveStatus
    {
        Fine,
        Bleeding,
        Slowed,
        Poisoned,
        Blinded
    }

    /// <summary>
    /// Orientation of this player's view. North keeps screen directions on the grid axes, South
    /// reverses both, and East and West swap the axes.
    /// </summary>
    public enum Orientation
    {
        North,
        South,
        East,
        West
    }

    /// <summary>
    /// Character power. None has no case in Prepare's switch, so such a player gets no sprite and
    /// no stats from it.
    /// </summary>
    public enum Power
    {
        None,
        Kid,
        Hunter,
        Mechanic,
        Hitwoman,
        Matador,
        Botanist
    }

    /// <summary>
    /// Screen-relative facing, set from the direction flags and mapped to grid axes through myOri.
    /// </summary>
    public enum Facing
    {
        Left,
        Right,
        Up,
        Down
    }

    /// <summary>
    /// Per-frame bookkeeping run from Update before the state logic: input, hit test, trimming the
    /// trail, moveTimer, tile coordinates and the opponent's tile.
    /// </summary>
    public void FindPlaces()
    {
        getInput();
        // checkHit runs before any movement this frame, so a strike is judged against the
        // oppTileObj copied on the previous frame.
        checkHit();

        // Removing one entry whenever there are more than five, with GridMove adding at most one
        // per frame, keeps five or six tiles.
        if (myTiles.Count > 5)
        {
            myTiles.RemoveAt(0);
        }

        // In tutorial 1, player 1's camera and body are snapped to Rotations[3] on every frame of
        // play, overriding the orientation chosen in setup.
        if (GM.tutorial == 1)
        {
            if (id == 1)
            {
                myCamera.transform.localRotation = MM.Rotations[3];
                transform.localRotation = MM.Rotations[3];
            }
        }

        moveTimer += Time.deltaTime;
        // Coordinates come from tileObj, which changes at the start of a move, so they already
        // point at the destination.
        pX = (int)tileObj.transform.position.x;
        pY = (int)tileObj.transform.position.y;
        tScript = tileObj.GetComponent<TileScript>();

        // The opponent's killTile, which follows its endTile during a move, is the tile every hit
        // test here aims at.
        oppTileObj = oppScript.killTile;
    }

    /// <summary>
    /// Decides visibility from moveTimer. Standing still in Idle, Ready or Stuck hides the player
    /// after waitToInvis. Two moves close together reveal them, and a single move after a pause
    /// only restarts the timer.
    /// </summary>
    public void StepTimer()
    {
        // Example: with the Hunter's waitToInvis of 1.7, visibility drops to 0 once 1.7 s pass
        // without a reset, unless the player is looking around.
        if (moveTimer > waitToInvis && !lookingAround && visibility >= 1)
        {
            if (astate == ActiveStatus.Idle || astate == ActiveStatus.Ready || astate == ActiveStatus.Stuck)
            {
                visibility = 0;
            }

        }

        if (hasMoved)
        {
            // With hiddenStep 0.75, a move that finds moveTimer at 3.0 only resets it to 0. A
            // second move 0.4 s later finds 0.4 ≤ 0.75 and sets visibility 1, and hasMoved stays
            // set until moveTimer passes 0.75.
            if (moveTimer <= hiddenStep && !lookingAround)
            {
                visibility = 1;
            }
            else
            {
                resetMoveTimer = true;
            }
        }

        // A reset requested here, by attackTimer or by the bleeding timer, takes effect within
        // this same call.
        if (resetMoveTimer)
        {
            hasMoved = false;
            moveTimer = 0;
            resetMoveTimer = false;
        }

    }

    /// <summary>
    /// Plans a charge of strikeRange tiles (0, 1 or 2) in a screen direction and starts it.
    /// lastTile is the start, betweenTile the tile passed over at range 2, endTile the landing tile
    /// and killTile the tile the opponent tests. At range 0, endTile is the player's own tile and
    /// the body does not move.
    /// </summary>
    public void GridAttack(Transform transform, string dir)
    {
        // The start tile is kept both as the fallback landing tile and as part of the path
        // willTouch checks.
        lastTile = tileObj;

        switch (face)
        {
            case Facing.Up:
                switch (myOri)
                {
                    case Orientation.North:
                        // Casting truncates toward zero: with pY 3, (int)(pY - 0.05f) is 2 and
                        // (int)(pY + 0.05f) is 3. The minus cases name the neighbour below, the
                        // plus cases the player's own tile, and at 0 both give 0. During the move
                        // Update then replaces killTile with endTile.
                        killTile = gridScript.grid[pX, (int)(pY - 0.05f)];
                        break;

                    case Orientation.South:
                        killTile = gridScript.grid[pX, (int)(pY + 0.05f)];
                        break;

                    case Orientation.East:
                        killTile = gridScript.grid[(int)(pX - 0.05f), pY];
                        break;

                    case Orientation.West:
                        killTile = gridScript.grid[(int)(pX + 0.05f), pY];
                        break;
                }
                break;

            case Facing.Down:
                switch (myOri)
                {
                    case Orientation.North:
                        killTile = gridScript.grid[pX, (int)(pY + 0.05f)];
                        break;

                    case Orientation.South:
                        killTile = gridScript.grid[pX, (int)(pY - 0.05f)];
                        break;

                    case Orientation.East:
                        killTile = gridScript.grid[(int)(pX + 0.05f), pY];
                        break;

                    case Orientation.West:
                        killTile = gridScript.grid[(int)(pX - 0.05f), pY];
                        break;
                }
                break;

            case Facing.Left:
                switch (myOri)
                {
                    case Orientation.North:
                        killTile = gridScript.grid[(int)(pX + 0.05f), pY];
                        break;

                    case Orientation.South:
                        killTile = gridScript.grid[(int)(pX - 0.05f), pY];
                        break;

                    case Orientation.East:
                        killTile = gridScript.grid[pX, (int)(pY - 0.05f)];
                        break;

                    case Orientation.West:
                        killTile = gridScript.grid[pX, (int)(pY + 0.05f)];
                        break;
                }
                break;

            case Facing.Right:
                switch (myOri)
                {
                    case Orientation.North:
                        killTile = gridScript.grid[(int)(pX - 0.05f), pY];
                        break;

                    case Orientation.South:
                        killTile = gridScript.grid[(int)(pX + 0.05f), pY];
                        break;

                    case Orientation.East:
                        killTile = gridScript.grid[pX, (int)(pY + 0.05f)];
                        break;

                    case Orientation.West:
                        killTile = gridScript.grid[pX, (int)(pY - 0.05f)];
                        break;
                }
                break;

        }

        // North keeps screen directions on the grid axes: y+ charges toward larger y, y- toward
        // smaller y, x+ toward larger x and x- toward smaller x. The other orientations reuse
        // these four patterns under different direction strings.
        switch (myOri)
        {
            case Orientation.North:
                if (dir == "y+")
                {
                    // endTile is assigned here only when the full range fits. With gridHeight 9
                    // and pY 8, range 2 fails this test and the edge case below decides the
                    // landing tile.
                    if (pY + strikeRange <= gridHeight)
                    {
                        this.endTile = gridScript.grid[pX, pY + strikeRange];

                    }

                    // At range 1 the strike falls back to the start tile at the edge, or when the
                    // landing tile is a Block or River, and happens in place.
                    if (strikeRange == 1)
                    {
                        if (pY + strikeRange > gridHeight)
                        {
                            this.endTile = this.lastTile;
                        }
                        else if (endTile.tag == "Block" || endTile.tag == "River")
                        {
                            this.endTile = this.lastTile;
                        }
                    }
                    else if (strikeRange == 2)
                    {
                        // For range 2, betweenTile is the tile passed over. A Block there cancels
                        // the whole charge and leaves both tiles on the start tile. A River there
                        // does not cancel it, so a charge can leap a river. With no tile beyond it
                        // at the edge, the charge ends on betweenTile, or stays put before a Block
                        // or River.
                        if (pY + 1 > gridHeight)
                        {
                            this.betweenTile = this.lastTile;
                        }
                        else
                        {
                            this.betweenTile = gridScript.grid[pX, pY + 1];
                        }

                        if (pY + 2 > gridHeight)
                        {
                            this.endTile = (betweenTile.tag == "Block" || betweenTile.tag == "River") ? this.lastTile : this.betweenTile;
                        }
                        else if (betweenTile.tag == "Block")
                        {
                            this.endTile = this.lastTile;
                            this.betweenTile = this.lastTile;
                        }
                        else
                        {
                            while (endTile.tag == "Block" || endTile.tag == "River" || betweenTile.tag == "Block")
                            {
                                // Walks endTile back one tile toward the player while it is a
                                // Block or River, stopping at the first tile that is neither. From
                                // pY 4, a River at 6 lands the charge on 5.
                                this.endTile = gridScript.grid[pX, (int)endTile.transform.position.y - 1];
                            }
                        }
                    }
                }
                else if (dir == "y-")
                {
                    // Same rules mirrored toward smaller y; here the walk-back steps +1, toward
                    // the player.
                    if (pY - strikeRange >= 0)
                    {
                        this.endTile = gridScript.grid[pX, pY - strikeRange];
                    }

                    if (strikeRange == 1)
                    {
                        if(pY - 1 < 0)
                        {
                            endTile = lastTile;
                        }
                        else if (endTile.tag == "Block" || endTile.tag == "River")
                        {
                            this.endTile = this.lastTile;
                        }
                    }
                    else if (strikeRange == 2)
                    {
                        if (pY - 1 < 0)
                        {
                            betweenTile = lastTile;
                        }
                        else
                        {
                            this.betweenTile = gridScript.grid[pX, pY - 1];
                        }

                        if (pY - 2 < 0)
                        {
                            this.endTile = (betweenTile.tag == "Block" || betweenTile.tag == "River") ? this.lastTile : this.betweenTile;
                        }
                        else if (betweenTile.tag == "Block")
                        {
                            this.endTile = this.lastTile;
                            this.betweenTile = this.lastTile;
                        }
                        else
                        {
                            while (endTile.tag == "Block" || endTile.tag == "River" || betweenTile.tag == "Block")
                            {
                                this.endTile = gridScript.grid[pX, (int)endTile.transform.position.y + 1];
                            }
                        }
                    }
                }
                else if (dir == "x+")
                {
                    if (pX + strikeRange <= gridWidth)
                    {
                        this.endTile = gridScript.grid[pX + strikeRange, pY];
                    }
                    if (strikeRange == 1)
                    {
                        if (pX + 1 > gridWidth)
                        {
                            this.endTile = this.lastTile;
                        }
                        else if (endTile.tag == "Block" || endTile.tag == "River")
                        {
                            this.endTile = this.lastTile;
                        }
                    }
                    else if (strikeRange == 2)
                    {
                        if (pX + 1 > gridWidth)
                        {
                            this.betweenTile = this.lastTile;
                        }
                        else
                        {
                            this.betweenTile = gridScript.grid[pX + 1, pY];
                        }

                        if (pX + 2 > gridWidth)
                        {
                            this.endTile = (betweenTile.tag == "Block" || betweenTile.tag == "River") ? this.lastTile : this.betweenTile;
                        }
                        else if (betweenTile.tag == "Block")
                        {
                            this.endTile = this.lastTile;
                            this.betweenTile = this.lastTile;
                        }
                        else
                        {
                            while (endTile.tag == "Block" || endTile.tag == "River" || betweenTile.tag == "Block")
                            {
                                this.endTile = gridScript.grid[(int)endTile.transform.position.x - 1, pY];
                            }
                        }
                    }
                }
                else if (dir == "x-")
                {
                    if (pX - strikeRange >= 0)
                    {
                        this.endTile = gridScript.grid[pX - strikeRange, pY];
                    }

                    if (strikeRange == 1)
                    {
                        if (pX - 1 < 0)
                        {
                            endTile = lastTile;
                        }
                        else if (endTile.tag == "Block" || endTile.tag == "River")
                        {
                            this.endTile = this.lastTile;
                        }
                    }
                    else if (strikeRange == 2)
                    {
                        if (pX - 1 < 0)
                        {
                            betweenTile = lastTile;
                        }
                        else
                        {
                            this.betweenTile = gridScript.grid[pX - 1, pY];
                        }

                        if (pX - 2 < 0)
                        {
                            this.endTile = (betweenTile.tag == "Block" || betweenTile.tag == "River") ? this.lastTile : this.betweenTile;
                        }
                        else if (betweenTile.tag == "Block")
                        {
                            this.endTile = this.lastTile;
                            this.betweenTile = this.lastTile;
                        }
                        else
                        {
                            while (endTile.tag == "Block" || endTile.tag == "River" || betweenTile.tag == "Block")
                            {
                                this.endTile = gridScript.grid[(int)endTile.transform.position.x + 1, pY];
                            }
                        }
                    }
                }
                break;

            case Orientation.South:
                // South reverses both axes: y+ charges toward smaller y and x+ toward smaller x,
                // with the same range, edge and obstacle rules.
                if (dir == "y+")
                {
                    if (pY - strikeRange >= 0)
                    {
                        this.endTile = gridScript.grid[pX, pY - strikeRange];
                    }

                    if (strikeRange == 1)
                    {
                        if (pY - 1 < 0)
                        {
                            endTile = lastTile;
                        }
                        else if (endTile.tag == "Block" || endTile.tag == "River")
                        {
                            this.endTile = this.lastTile;
                        }
                    }
                    else if (strikeRange == 2)
                    {
                        if (pY - 1 < 0)
                        {
                            betweenTile = lastTile;
                        }
                        else
                        {
                            this.betweenTile = gridScript.grid[pX, pY - 1];
                        }

                        if (pY - 2 < 0)
                        {
                            this.endTile = (betweenTile.tag == "Block" || betweenTile.tag == "River") ? this.lastTile : this.betweenTile;
                        }
                        else if (betweenTile.tag == "Block")
                        {
                            this.endTile = this.lastTile;
                            this.betweenTile = this.lastTile;
                        }
                        else
                        {
                            while (endTile.tag == "Block" || endTile.tag == "River" || betweenTile.tag == "Block")
                            {
                                this.endTile = gridScript.grid[pX, (int)endTile.transform.position.y + 1];
                            }
                        }
                    }
                }
                else if (dir == "y-")
                {
                    if (pY + strikeRange <= gridHeight)
                    {
                        this.endTile = gridScript.grid[pX, pY + strikeRange];

                    }

                    if (strikeRange == 1)
                    {
                        if (pY + strikeRange > gridHeight)
                        {
                            this.endTile = this.lastTile;
                        }
                        else if (endTile.tag == "Block" || endTile.tag == "River")
                        {
                            this.endTile = this.lastTile;
                        }
                    }
                    else if (strikeRange == 2)
                    {
                        if (pY + 1 > gridHeight)
                        {
                            this.betweenTile = this.lastTile;
                        }
                        else
                        {
                            this.betweenTile = gridScript.grid[pX, pY + 1];
                        }

                        if (pY + 2 > gridHeight)
                        {
                            this.endTile = (betweenTile.tag == "Block" || betweenTile.tag == "River") ? this.lastTile : this.betweenTile;
                        }
                        else if (betweenTile.tag == "Block")
                        {
                            this.endTile = this.lastTile;
                            this.betweenTile = this.lastTile;
                        }
                        else
                        {
                            while (endTile.tag == "Block" || endTile.tag == "River" || betweenTile.tag == "Block")
                            {
                                this.endTile = gridScript.grid[pX, (int)endTile.transform.position.y - 1];
                            }
                        }
                    }
                }
                else if (dir == "x+")
                {
                    if (pX - strikeRange >= 0)
                    {
                        this.endTile = gridScript.grid[pX - strikeRange, pY];
                    }

                    if (strikeRange == 1)
                    {
                        if (pX - 1 < 0)
                        {
                            endTile = lastTile;
                        }
                        else if (endTile.tag == "Block" || endTile.tag == "River")
                        {
                            this.endTile = this.lastTile;
                        }
                    }
                    else if (strikeRange == 2)
                    {
                        if (pX - 1 < 0)
                        {
                            betweenTile = lastTile;
                        }
                        else
                        {
                            this.betweenTile = gridScript.grid[pX - 1, pY];
                        }

                        if (pX - 2 < 0)
                        {
                            this.endTile = (betweenTile.tag == "Block" || betweenTile.tag == "River") ? this.lastTile : this.betweenTile;
                        }
                        else if (betweenTile.tag == "Block")
                        {
                            this.endTile = this.lastTile;
                            this.betweenTile = this.lastTile;
                        }
                        else
                        {
                            while (endTile.tag == "Block" || endTile.tag == "River" || betweenTile.tag == "Block")
                            {
                                this.endTile = gridScript.grid[(int)endTile.transform.position.x + 1, pY];
                            }
                        }
                    }
                }
                else if (dir == "x-")
                {
                    if (pX + strikeRange <= gridWidth)
                    {
                        this.endTile = gridScript.grid[pX + strikeRange, pY];
                    }
                    if (strikeRange == 1)
                    {
                        if (pX + 1 > gridWidth)
                        {
                            this.endTile = this.lastTile;
                        }
                        else if (endTile.tag == "Block" || endTile.tag == "River")
                        {
                            this.endTile = this.lastTile;
                        }
                    }
                    else if (strikeRange == 2)
                    {
                        if (pX + 1 > gridWidth)
                        {
                            this.betweenTile = this.lastTile;
                        }
                        else
                        {
                            this.betweenTile = gridScript.grid[pX + 1, pY];
                        }

                        if (pX + 2 > gridWidth)
                        {
                            this.endTile = (betweenTile.tag == "Block" || betweenTile.tag == "River") ? this.lastTile : this.betweenTile;
                        }
                        else if (betweenTile.tag == "Block")
                        {
                            this.endTile = this.lastTile;
                            this.betweenTile = this.lastTile;
                        }
                        else
                        {
                            while (endTile.tag == "Block" || endTile.tag == "River" || betweenTile.tag == "Block")
                            {
                                this.endTile = gridScript.grid[(int)endTile.transform.position.x - 1, pY];
                            }
                        }
                    }
                }
                break;

            case Orientation.East:
                // East swaps the axes: x+ charges toward smaller y, x- toward larger y, y+ toward
                // larger x and y- toward smaller x.
                if (dir == "x+")
                {
                    if (pY - strikeRange >= 0)
                    {
                        this.endTile = gridScript.grid[pX, pY - strikeRange];
                    }

                    if (strikeRange == 1)
                    {
                        if (pY - 1 < 0)
                        {
                            endTile = lastTile;
                        }
                        else if (endTile.tag == "Block" || endTile.tag == "River")
                        {
                            this.endTile = this.lastTile;
                        }
                    }
                    else if (strikeRange == 2)
                    {
                        if (pY - 1 < 0)
                        {
                            betweenTile = lastTile;
                        }
                        else
                        {
                            this.betweenTile = gridScript.grid[pX, pY - 1];
                        }

                        if (pY - 2 < 0)
                        {
                            this.endTile = (betweenTile.tag == "Block" || betweenTile.tag == "River") ? this.lastTile : this.betweenTile;
                        }
                        else if (betweenTile.tag == "Block")
                        {
                            this.endTile = this.lastTile;
                            this.betweenTile = this.lastTile;
                        }
                        else
                        {
                            while (endTile.tag == "Block" || endTile.tag == "River" || betweenTile.tag == "Block")
                            {
                                this.endTile = gridScript.grid[pX, (int)endTile.transform.position.y + 1];
                            }
                        }
                    }
                }
                else if (dir == "x-")
                {
                    if (pY + strikeRange <= gridHeight)
                    {
                        this.endTile = gridScript.grid[pX, pY + strikeRange];

                    }

                    if (strikeRange == 1)
                    {
                        if (pY + strikeRange > gridHeight)
                        {
                            this.endTile = this.lastTile;
                        }
                        else if (endTile.tag == "Block" || endTile.tag == "River")
                        {
                            this.endTile = this.lastTile;
                        }
                    }
                    else if (strikeRange == 2)
                    {
                        if (pY + 1 > gridHeight)
                        {
                            this.betweenTile = this.lastTile;
                        }
                        else
                        {
                            this.betweenTile = gridScript.grid[pX, pY + 1];
                        }

                        if (pY + 2 > gridHeight)
                        {
                            this.endTile = (betweenTile.tag == "Block" || betweenTile.tag == "River") ? this.lastTile : this.betweenTile;
                        }
                        else if (betweenTile.tag == "Block")
                        {
                            this.endTile = this.lastTile;
                            this.betweenTile = this.lastTile;
                        }
                        else
                        {
                            while (endTile.tag == "Block" || endTile.tag == "River" || betweenTile.tag == "Block")
                            {
                                this.endTile = gridScript.grid[pX, (int)endTile.transform.position.y - 1];
                            }
                        }
                    }
                }
                else if (dir == "y+")
                {
                    if (pX + strikeRange <= gridWidth)
                    {
                        this.endTile = gridScript.grid[pX + strikeRange, pY];
                    }

                    if (strikeRange == 1)
                    {
                        if (pX + 1 > gridWidth)
                        {
                            this.endTile = this.lastTile;
                        }
                        else if (endTile.tag == "Block" || endTile.tag == "River")
                        {
                            this.endTile = this.lastTile;
                        }
                    }
                    else if (strikeRange == 2)
                    {
                        if (pX + 1 > gridWidth)
                        {
                            this.betweenTile = this.lastTile;
                        }
                        else
                        {
                            this.betweenTile = gridScript.grid[pX + 1, pY];
                        }

                        if (pX + 2 > gridWidth)
                        {
                            this.endTile = (betweenTile.tag == "Block" || betweenTile.tag == "River") ? this.lastTile : this.betweenTile;
                        }
                        else if (betweenTile.tag == "Block")
                        {
                            this.endTile = this.lastTile;
                            this.betweenTile = this.lastTile;
                        }
                        else
                        {
                            while (endTile.tag == "Block" || endTile.tag == "River" || betweenTile.tag == "Block")
                            {
                                this.endTile = gridScript.grid[(int)endTile.transform.position.x - 1, pY];
                            }
                        }
                    }
                }
                else if (dir == "y-")
                {
                    if (pX - strikeRange >= 0)
                    {
                        this.endTile = gridScript.grid[pX - strikeRange, pY];
                    }

                    if (strikeRange == 1)
                    {
                        if (pX - 1 < 0)
                        {
                            endTile = lastTile;
                        }
                        else if (endTile.tag == "Block" || endTile.tag == "River")
                        {
                            this.endTile = this.lastTile;
                        }
                    }
                    else if (strikeRange == 2)
                    {
                        if (pX - 1 < 0)
                        {
                            betweenTile = lastTile;
                        }
                        else
                        {
                            this.betweenTile = gridScript.grid[pX - 1, pY];
                        }

                        if (pX - 2 < 0)
                        {
                            this.endTile = (betweenTile.tag == "Block" || betweenTile.tag == "River") ? this.lastTile : this.betweenTile;
                        }
                        else if (betweenTile.tag == "Block")
                        {
                            this.endTile = this.lastTile;
                            this.betweenTile = this.lastTile;
                        }
                        else
                        {
                            while (endTile.tag == "Block" || endTile.tag == "River" || betweenTile.tag == "Block")
                            {
                                this.endTile = gridScript.grid[(int)endTile.transform.position.x + 1, pY];
                            }
                        }
                    }
                }
                break;

            case Orientation.West:
                // West swaps the axes the other way: x- charges toward smaller y, x+ toward larger
                // y, y- toward larger x and y+ toward smaller x.
                if (dir == "x-")
                {
                    if (pY - strikeRange >= 0)
                    {
                        this.endTile = gridScript.grid[pX, pY - strikeRange];
                    }

                    if (strikeRange == 1)
                    {
                        if(pY - 1 < 0)
                        {
                            endTile = lastTile;
                        }
                        else if (endTile.tag == "Block" || endTile.tag == "River")
                        {
                            this.endTile = this.lastTile;
                        }
                    }
                    else if (strikeRange == 2)
                    {
                        if(pY - 1 < 0)
                        {
                            betweenTile = lastTile;
                        }
                        else
                        {
                            this.betweenTile = gridScript.grid[pX, pY - 1];
                        }

                        if (pY - 2 < 0)
                        {
                            this.endTile = (betweenTile.tag == "Block" || betweenTile.tag == "River") ? this.lastTile : this.betweenTile;
                        }
                        else if (betweenTile.tag == "Block")
                        {
                            this.endTile = this.lastTile;
                            this.betweenTile = this.lastTile;
                        }
                        else
                        {
                            while (endTile.tag == "Block" || endTile.tag == "River" || betweenTile.tag == "Block")
                            {
                                this.endTile = gridScript.grid[pX, (int)endTile.transform.position.y + 1];
                            }
                        }
                    }
                }
                else if (dir == "x+")
                {
                    if (pY + strikeRange <= gridHeight)
                    {
                        this.endTile = gridScript.grid[pX, pY + strikeRange];

                    }

                    if (strikeRange == 1)
                    {
                        if (pY + strikeRange > gridHeight)
                        {
                            this.endTile = this.lastTile;
                        }
                        else if (endTile.tag == "Block" || endTile.tag == "River")
                        {
                            this.endTile = this.lastTile;
                        }
                    }
                    else if (strikeRange == 2)
                    {
                        if (pY + 1 > gridHeight)
                        {
                            this.betweenTile = this.lastTile;
                        }
                        else
                        {
                            this.betweenTile = gridScript.grid[pX, pY + 1];
                        }

                        if (pY + 2 > gridHeight)
                        {
                            this.endTile = (betweenTile.tag == "Block" || betweenTile.tag == "River") ? this.lastTile : this.betweenTile;
                        }
                        else if (betweenTile.tag == "Block")
                        {
                            this.endTile = this.lastTile;
                            this.betweenTile = this.lastTile;
                        }
                        else
                        {
                            while (endTile.tag == "Block" || endTile.tag == "River" || betweenTile.tag == "Block")
                            {
                                this.endTile = gridScript.grid[pX, (int)endTile.transform.position.y - 1];
                            }
                        }
                    }
                }
                else if (dir == "y-")
                {
                    if (pX + strikeRange <= gridWidth)
                    {
                        this.endTile = gridScript.grid[pX + strikeRange, pY];
                    }

                    if (strikeRange == 1)
                    {
                        if (pX + 1 > gridWidth)
                        {
                            this.endTile = this.lastTile;
                        }
                        else if (endTile.tag == "Block" || endTile.tag == "River")
                        {
                            this.endTile = this.lastTile;
                        }
                    }
                    else if (strikeRange == 2)
                    {
                        if (pX + 1 > gridWidth)
                        {
                            this.betweenTile = this.lastTile;
                        }
                        else
                        {
                            this.betweenTile = gridScript.grid[pX + 1, pY];
                        }

                        if (pX + 2 > gridWidth)
                        {
                            this.endTile = (betweenTile.tag == "Block" || betweenTile.tag == "River") ? this.lastTile : this.betweenTile;
                        }
                        else if (betweenTile.tag == "Block")
                        {
                            this.endTile = this.lastTile;
                            this.betweenTile = this.lastTile;
                        }
                        else
                        {
                            while (endTile.tag == "Block" || endTile.tag == "River" || betweenTile.tag == "Block")
                            {
                                this.endTile = gridScript.grid[(int)endTile.transform.position.x - 1, pY];
                            }
                        }
                    }
                }
                else if (dir == "y+")
                {
                    if (pX - strikeRange >= 0)
                    {
                        this.endTile = gridScript.grid[pX - strikeRange, pY];
                    }

                    if (strikeRange == 1)
                    {
                        if (pX - 1 < 0)
                        {
                            endTile = lastTile;
                        }
                        else if (endTile.tag == "Block" || endTile.tag == "River")
                        {
                            this.endTile = this.lastTile;
                        }
                    }
                    else if (strikeRange == 2)
                    {
                        if (pX - 1 < 0)
                        {
                            betweenTile = lastTile;
                        }
                        else
                        {
                            this.betweenTile = gridScript.grid[pX - 1, pY];
                        }

                        if (pX - 2 < 0)
                        {
                            this.endTile = (betweenTile.tag == "Block" || betweenTile.tag == "River") ? this.lastTile : this.betweenTile;
                        }
                        else if (betweenTile.tag == "Block")
                        {
                            this.endTile = this.lastTile;
                            this.betweenTile = this.lastTile;
                        }
                        else
                        {
                            while (endTile.tag == "Block" || endTile.tag == "River" || betweenTile.tag == "Block")
                            {
                                this.endTile = gridScript.grid[(int)endTile.transform.position.x + 1, pY];
                            }
                        }
                    }
                }
                break;
        }
        
        grassPlayed = false;
        // The charge starts: tileObj jumps to endTile, Update slides the body there at striking
        // speed, and isMoving holds off new moves until coolDown.
        this.tileObj = endTile;
        this.isMoving = true;
        grassPlayed = true;
    }

    /// <summary>
    /// Resolves the Hitwoman's single shot along a grid line. The opponent must share the player's
    /// row or column on the side the screen direction maps to. Tiles are then checked outward from
    /// the next one: a Block stops the shot and reaching oppTileObj kills. Each outcome clears
    /// abilScript.oneOff, so the shot is spent whether it hits, is blocked or misses.
    /// </summary>
    void GridShoot(Transform transform, string dir)
    {
        // The target is the opponent's killTile, the destination of its current move, truncated
        // like pX and pY.
        int cX = (int)oppTileObj.transform.position.x;
        int cY = (int)oppTileObj.transform.position.y;

        if (aiming)
        {
            switch (myOri)
            {
                case Orientation.North: //N

                    switch (dir)
                    {
                        case "x+": //E

                            // North keeps the axes, so x+ needs the opponent on the same row at a
                            // larger x.
                            if (cX > pX && cY == pY)
                            {
                                // With pX 2 and cX 6 the loop checks x 3, 4, 5 and 6 in turn. The
                                // last is the opponent's tile, so the shot hits unless a Block
                                // lies at 3, 4 or 5.
                                for (int i = 0; i < cX - pX; i++)
                                {
                                    // Only Block tiles stop a shot; River tiles do not. Once
                                    // oneOff is cleared, neither test matches again and the rest
                                    // of the loop does nothing.
                                    if (gridScript.grid[pX + i + 1, pY].tag == "Block" && abilScript.oneOff)
                                    {
                                        print("blocked");
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                    else if (gridScript.grid[pX + i + 1, pY] == oppTileObj && abilScript.oneOff)
                                    {
                                        StartCoroutine(deathScreen());
                                        myS.shot = true;
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // Not in line on that side: the shot is spent and has no effect.
                                print("nope");
                                abilScript.oneOff = false;
                            }
                            break;

                        case "x-": //W

                            if (cX < pX && cY == pY)
                            {
                                for (int i = 0; i < pX - cX; i++)
                                {
                                    if (gridScript.grid[pX - i - 1, pY].tag == "Block" && abilScript.oneOff)
                                    {
                                        print("blocked");
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                    else if (gridScript.grid[pX - i - 1, pY] == oppTileObj && abilScript.oneOff)
                                    {
                                        StartCoroutine(deathScreen());
                                        myS.shot = true;
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                print("nope");
                                abilScript.oneOff = false;
                            }
                            break;

                        case "y+": //N

                            if (cX == pX && cY > pY)
                            {
                                for (int i = 0; i < cY - pY; i++)
                                {
                                    if (gridScript.grid[pX, pY + i + 1].tag == "Block" && abilScript.oneOff)
                                    {
                                        print("blocked");
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                    else if (gridScript.grid[pX, pY + i + 1] == oppTileObj && abilScript.oneOff)
                                    {
                                        StartCoroutine(deathScreen());
                                        myS.shot = true;
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                print("nope");
                                abilScript.oneOff = false;
                            }
                            break;

                        case "y-": //S

                            if (cX == pX && cY < pY)
                            {
                                for (int i = 0; i < pY - cY; i++)
                                {
                                    if (gridScript.grid[pX, pY - i - 1].tag == "Block" && abilScript.oneOff)
                                    {
                                        print("blocked");
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                    else if (gridScript.grid[pX, pY - i - 1] == oppTileObj && abilScript.oneOff)
                                    {
                                        StartCoroutine(deathScreen());
                                        myS.shot = true;
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                print("nope");
                                abilScript.oneOff = false;
                            }
                            break;
                    }

                    break;

                case Orientation.South: //S

                    switch (dir)
                    {
                        case "x+": //E
                            // South mirrors North: x+ looks toward smaller x, so the opponent must
                            // be on the same row at a smaller x.
                            if (cX < pX && cY == pY)
                            {
                                for (int i = 0; i < pX - cX; i++)
                                {
                                    if (gridScript.grid[pX - i - 1, pY].tag == "Block" && abilScript.oneOff)
                                    {
                                        print("blocked");
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                    else if (gridScript.grid[pX - i - 1, pY] == oppTileObj && abilScript.oneOff)
                                    {
                                        StartCoroutine(deathScreen());
                                        myS.shot = true;
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                print("nope");
                                abilScript.oneOff = false;
                            }
                            break;

                        case "x-": //W
                            if (cX > pX && cY == pY)
                            {
                                for (int i = 0; i < cX - pX; i++)
                                {
                                    if (gridScript.grid[pX + i + 1, pY].tag == "Block" && abilScript.oneOff)
                                    {
                                        print("blocked");
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                    else if (gridScript.grid[pX + i + 1, pY] == oppTileObj && abilScript.oneOff)
                                    {
                                        StartCoroutine(deathScreen());
                                        myS.shot = true;
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                print("nope");
                                abilScript.oneOff = false;
                            }
                            break;

                        case "y+": //N
                            if (cX == pX && cY < pY)
                            {
                                for (int i = 0; i < pY - cY; i++)
                                {
                                    if (gridScript.grid[pX, pY - i - 1].tag == "Block" && abilScript.oneOff)
                                    {
                                        print("blocked");
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                    else if (gridScript.grid[pX, pY - i - 1] == oppTileObj && abilScript.oneOff)
                                    {
                                        StartCoroutine(deathScreen());
                                        myS.shot = true;
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                print("nope");
                                abilScript.oneOff = false;
                            }
                            break;

                        case "y-": //S
                            if (cX == pX && cY > pY)
                            {
                                for (int i = 0; i < cY - pY; i++)
                                {
                                    if (gridScript.grid[pX, pY + i + 1].tag == "Block" && abilScript.oneOff)
                                    {
                                        print("blocked");
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                    else if (gridScript.grid[pX, pY + i + 1] == oppTileObj && abilScript.oneOff)
                                    {
                                        StartCoroutine(deathScreen());
                                        myS.shot = true;
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                print("nope");
                                abilScript.oneOff = false;
                            }
                            break;
                    }

                    break;

                case Orientation.East: //E

                    switch (dir)
                    {
                        case "x+": //E
                            // East swaps the axes: x+ looks toward smaller y, x- toward larger y,
                            // y+ toward larger x and y- toward smaller x.
                            if (cX == pX && cY < pY)
                            {
                                for (int i = 0; i < pY - cY; i++)
                                {
                                    if (gridScript.grid[pX, pY - i - 1].tag == "Block" && abilScript.oneOff)
                                    {
                                        print("blocked");
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                    else if (gridScript.grid[pX, pY - i - 1] == oppTileObj && abilScript.oneOff)
                                    {
                                        StartCoroutine(deathScreen());
                                        myS.shot = true;
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                print("nope");
                                abilScript.oneOff = false;
                            }
                            break;

                        case "x-": //W
                            if (cX == pX && cY > pY)
                            {
                                for (int i = 0; i < cY - pY; i++)
                                {
                                    if (gridScript.grid[pX, pY + i + 1].tag == "Block" && abilScript.oneOff)
                                    {
                                        print("blocked");
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                    else if (gridScript.grid[pX, pY + i + 1] == oppTileObj && abilScript.oneOff)
                                    {
                                        StartCoroutine(deathScreen());
                                        myS.shot = true;
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                print("nope");
                                abilScript.oneOff = false;
                            }
                            break;

                        case "y+": //N
                            if (cX > pX && cY == pY)
                            {
                                for (int i = 0; i < cX - pX; i++)
                                {
                                    if (gridScript.grid[pX + i + 1, pY].tag == "Block" && abilScript.oneOff)
                                    {
                                        print("blocked");
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                    else if (gridScript.grid[pX + i + 1, pY] == oppTileObj && abilScript.oneOff)
                                    {
                                        StartCoroutine(deathScreen());
                                        myS.shot = true;
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                print("nope");
                                abilScript.oneOff = false;
                            }
                            break;

                        case "y-": //S
                            if (cX < pX && cY == pY)
                            {
                                for (int i = 0; i < pX - cX; i++)
                                {
                                    if (gridScript.grid[pX - i - 1, pY].tag == "Block" && abilScript.oneOff)
                                    {
                                        print("blocked");
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                    else if (gridScript.grid[pX - i - 1, pY] == oppTileObj && abilScript.oneOff)
                                    {
                                        StartCoroutine(deathScreen());
                                        myS.shot = true;
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                print("nope");
                                abilScript.oneOff = false;
                            }
                            break;
                    }

                    break;

                case Orientation.West: //W
                    switch (dir)
                    {
                        case "x+": //E

                            // West swaps the axes the other way: x+ looks toward larger y, x-
                            // toward smaller y, y+ toward smaller x and y- toward larger x.
                            if (cX == pX && cY > pY)
                            {
                                for (int i = 0; i < cY - pY; i++)
                                {
                                    if (gridScript.grid[pX, pY + i + 1].tag == "Block" && abilScript.oneOff)
                                    {
                                        print("blocked");
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                    else if (gridScript.grid[pX, pY + i + 1] == oppTileObj && abilScript.oneOff)
                                    {
                                        StartCoroutine(deathScreen());
                                        myS.shot = true;
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                print("nope");
                                abilScript.oneOff = false;
                            }
                            break;

                        case "x-": //W

                            if (cX == pX && cY < pY)
                            {
                                for (int i = 0; i < pY - cY; i++)
                                {
                                    if (gridScript.grid[pX, pY - i - 1].tag == "Block" && abilScript.oneOff)
                                    {
                                        print("blocked");
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                    else if (gridScript.grid[pX, pY - i - 1] == oppTileObj && abilScript.oneOff)
                                    {
                                        StartCoroutine(deathScreen());
                                        myS.shot = true;
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                print("nope");
                                abilScript.oneOff = false;
                            }
                            break;

                        case "y+": //N
                            if (cX < pX && cY == pY)
                            {
                                for (int i = 0; i < pX - cX; i++)
                                {
                                    if (gridScript.grid[pX - i - 1, pY].tag == "Block" && abilScript.oneOff)
                                    {
                                        print("blocked");
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                    else if (gridScript.grid[pX - i - 1, pY] == oppTileObj && abilScript.oneOff)
                                    {
                                        StartCoroutine(deathScreen());
                                        myS.shot = true;
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                print("nope");
                                abilScript.oneOff = false;
                            }
                            break;

                        case "y-": //S

                            if (cX > pX && cY == pY)
                            {
                                for (int i = 0; i < cX - pX; i++)
                                {
                                    if (gridScript.grid[pX + i + 1, pY].tag == "Block" && abilScript.oneOff)
                                    {
                                        print("blocked");
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                    else if (gridScript.grid[pX + i + 1, pY] == oppTileObj && abilScript.oneOff)
                                    {
                                        StartCoroutine(deathScreen());
                                        myS.shot = true;
                                        abilScript.oneOff = false;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                print("nope");
                                abilScript.oneOff = false;
                            }
                            break;
                    }
                    break;
            }
        }

        // Clearing aiming stops Update from firing again on the next frame.
        aiming = false;
    }

    /// <summary>
    /// The Kid's melee slash reaches one adjacent tile in the screen direction, mapped by
    /// orientation, or the shared tile. On a miss only the slash animation flag is set. Past the
    /// grid's edge there is no neighbour to hit.
    /// </summary>
    void GridSlash(Transform transform, string dir)
    {
        // Same screen-to-grid mapping as GridMove.
        switch (myOri)
        {
            case Orientation.North:

                switch (dir)
                {
                    case "x+": //E
                        // The && short-circuits, so the grid is indexed only after the bound test
                        // passes. At pX equal to gridWidth, x+ skips the lookup, and only
                        // touching() can hit.
                        if ((pX + 1 <= gridWidth && gridScript.grid[pX + 1, pY] == oppTileObj) || touching())
                        {
                            myS.slashKilled = true;
                            // checkHit never tests Slashing, so this check at the moment of the
                            // press is the slash's only chance to kill.
                            StartCoroutine(deathScreen());
                        }
                        else
                        {
                            myS.slashed = true;
                        }
                        break;

                    case "x-": //W
                        if ((pX - 1 >= 0 && gridScript.grid[pX - 1, pY] == oppTileObj) || touching())
                        {
                            myS.slashKilled = true;
                            StartCoroutine(deathScreen());
                        }
                        else
                        {
                            myS.slashed = true;
                        }
                        break;

                    case "y+": //N
                        if ((pY + 1 <= gridHeight && gridScript.grid[pX, pY + 1] == oppTileObj) || touching())
                        {
                            myS.slashKilled = true;
                            StartCoroutine(deathScreen());
                        }
                        else
                        {
                            myS.slashed = true;
                        }
                        break;

                    case "y-": //S
                        if ((pY - 1 >= 0 && gridScript.grid[pX, pY - 1] == oppTileObj) || touching())
                        {
                            myS.slashKilled = true;
                            StartCoroutine(deathScreen());
                        }
                        else
                        {
                            myS.slashed = true;
                        }
                        break;
                }

                break;

            case Orientation.South:

                switch (dir)
                {
                    case "x+": //E
                        if ((pX - 1 >= 0 && gridScript.grid[pX - 1, pY] == oppTileObj) || touching())
                        {
                            myS.slashKilled = true;
                            StartCoroutine(deathScreen());
                        }
                        else
                        {
                            myS.slashed = true;
                        }
                        break;

                    case "x-": //W
                        if ((pX + 1 <= gridWidth && gridScript.grid[pX + 1, pY] == oppTileObj) || touching())
                        {
                            myS.slashKilled = true;
                            StartCoroutine(deathScreen());
                        }
                        else
                        {
                            myS.slashed = true;
                        }
                        break;

                    case "y+": //N
                        if ((pY - 1 >= 0 && gridScript.grid[pX, pY  - 1] == oppTileObj) || touching())
                        {
                            myS.slashKilled = true;
                            StartCoroutine(deathScreen());
                        }
                        else
                        {
                            myS.slashed = true;
                        }
                        break;

                    case "y-": //S
                        if ((pY + 1 <= gridHeight && gridScript.grid[pX, pY + 1] == oppTileObj) || touching())
                        {
                            myS.slashKilled = true;
                            StartCoroutine(deathScreen());
                        }
                        else
                        {
                            myS.slashed = true;
                        }
                        break;
                }

                break;

            case Orientation.East:

                switch (dir)
                {
                    case "x+": //E
                        if ((pY - 1 >= 0 && gridScript.grid[pX, pY - 1] == oppTileObj) || touching())
                        {
                            myS.slashKilled = true;
                            StartCoroutine(deathScreen());
                        }
                        else
                        {
                            myS.slashed = true;
                        }
                        break;

                    case "x-": //W
                        if ((pY + 1 <= gridHeight && gridScript.grid[pX, pY + 1] == oppTileObj) || touching())
                        {
                            myS.slashKilled = true;
                            StartCoroutine(deathScreen());
                        }
                        else
                        {
                            myS.slashed = true;
                        }
                        break;

                    case "y+": //N
                        if ((pX + 1 <= gridWidth && gridScript.grid[pX + 1, pY] == oppTileObj) || touching())
                        {
                            myS.slashKilled = true;
                            StartCoroutine(deathScreen());
                        }
                        else
                        {
                            myS.slashed = true;
                        }
                        break;

                    case "y-": //S
                        if ((pX - 1 >= 0 && gridScript.grid[pX - 1, pY] == oppTileObj) || touching())
                        {
                            myS.slashKilled = true;
                            StartCoroutine(deathScreen());
                        }
                        else
                        {
                            myS.slashed = true;
                        }
                        break;
                }

                break;

            case Orientation.West:

                switch (dir)
                {
                    case "x+": //E
                        if ((pY + 1 <= gridHeight && gridScript.grid[pX, pY + 1] == oppTileObj) || touching())
                        {
                            myS.slashKilled = true;
                            StartCoroutine(deathScreen());
                        }
                        else
                        {
                            myS.slashed = true;
                        }
                        break;

                    case "x-": //W
                        if ((pY - 1 >= 0 && gridScript.grid[pX, pY - 1] == oppTileObj) || touching())
                        {
                            myS.slashKilled = true;
                            StartCoroutine(deathScreen());
                        }
                        else
                        {
                            myS.slashed = true;
                        }
                        break;

                    case "y+": //N
                        if ((pX - 1 >= 0 && gridScript.grid[pX - 1, pY] == oppTileObj) || touching())
                        {
                            myS.slashKilled = true;
                            StartCoroutine(deathScreen());
                        }
                        else
                        {
                            myS.slashed = true;
                        }
                        break;

                    case "y-": //S
                        if ((pX + 1 <= gridWidth && gridScript.grid[pX + 1, pY] == oppTileObj) || touching())
                        {
                            myS.slashKilled = true;
                            StartCoroutine(deathScreen());
                        }
                        else
                        {
                            myS.slashed = true;
                        }
                        break;
                }

                break;
        }

        // endTile returns to the current tile, so the slash moves nothing; tileObj and isMoving
        // are left as they were.
        this.endTile = this.tileObj;
    }

    /// <summary>
    /// Moves one tile in a screen direction. It picks the neighbour through myOri, stays put at the
    /// grid edge and refuses Block and River tiles. Otherwise it points tileObj at the new tile,
    /// and Update slides the body there.
    /// </summary>
    public void GridMove(Transform transform, string dir)
    {
        // lastTile is set to tileObj, so the bounds tests on lastTile and the grid lookups on
        // tileObj below read the same tile.
        lastTile = tileObj;
	
		// Direction mapping: North x+ is +x and y+ is +y. South reverses both. East maps x+ to -y,
		// x- to +y, y+ to +x and y- to -x. West maps x+ to +y, x- to -y, y+ to -x and y- to +x.
		switch (myOri)
        {
            case Orientation.North:
            {
                switch (dir)
                {
                case "x+":

                        // At the edge endTile stays on the current tile. Example: at x 9 with
                        // gridWidth 9, x+ keeps the same tile, which passes the obstacle test
                        // below and starts a move of zero length that still waits out coolDown.
                        if((int)lastTile.transform.position.x + 1 > gridWidth)
                    {
                        this.endTile = this.lastTile;
                    }
                    else
                    {
                        this.endTile = gridScript.grid[(int)tileObj.transform.position.x + 1, (int)tileObj.transform.position.y];
                    }
                        break;
					
					case "x-":

                        if ((int)lastTile.transform.position.x - 1 < 0)
                        {
                            this.endTile = this.lastTile;
                        }
                        else
                        {
                            this.endTile = gridScript.grid[(int)tileObj.transform.position.x - 1, (int)tileObj.transform.position.y];
                        }
                        break;
					
					case "y+":

                        if ((int)lastTile.transform.position.y + 1 > gridHeight)
                        {
                            this.endTile = this.lastTile;
                        }
                        else
                        {
                            this.endTile = gridScript.grid[(int)tileObj.transform.position.x, (int)tileObj.transform.position.y + 1];
                        }
                        break;
					
					case "y-":
                        if ((int)lastTile.transform.position.y - 1 < 0)
                        {
                            this.endTile = this.lastTile;
                        }
                        else
                        {
                            this.endTile = gridScript.grid[(int)tileObj.transform.position.x, (int)tileObj.transform.position.y - 1];
                        }
                        break;
                }
            }
                break;
            
		case Orientation.South:
            {     
         
                switch (dir)
                {
                case "x+":

                        if ((int)lastTile.transform.position.x - 1 < 0)
                        {
                            this.endTile = this.lastTile;
                        }
                        else
                        {
                            this.endTile = gridScript.grid[(int)tileObj.transform.position.x - 1, (int)tileObj.transform.position.y];
                        }
                        break;
					
					case "x-":
                        if((int)lastTile.transform.position.x + 1 > gridWidth)
                    {
                        this.endTile = this.lastTile;
                    }
                        else
                        {
                            this.endTile = gridScript.grid[(int)tileObj.transform.position.x + 1, (int)tileObj.transform.position.y];
                        }
                        break;
					
					case "y+":
                        if ((int)lastTile.transform.position.y - 1 < 0)
                        {
                            this.endTile = this.lastTile;
                        }
                        else
                        {
                            this.endTile = gridScript.grid[(int)tileObj.transform.position.x, (int)tileObj.transform.position.y - 1];
                        }
                        break;
					
					case "y-":

                        if ((int)lastTile.transform.position.y + 1 > gridHeight)
                        {
                            this.endTile = this.lastTile;
                        }
                        else
                        {
                            this.endTile = gridScript.grid[(int)tileObj.transform.position.x, (int)tileObj.transform.position.y + 1];
                        }
                        break;
                }
            }
                break;
			
		case Orientation.East: //East 
            {
                
                switch (dir)
                {
                case "x+":
                        if ((int)lastTile.transform.position.y - 1 < 0)
                        {
                            this.endTile = this.lastTile;
                        }
                        else
                        {
                            this.endTile = gridScript.grid[(int)tileObj.transform.position.x, (int)tileObj.transform.position.y - 1];
                        }
                        break;
					
					case "x-":

                        if ((int)lastTile.transform.position.y + 1 > gridHeight)
                        {
                            this.endTile = this.lastTile;
                        }
                        else
                        {
                            this.endTile = gridScript.grid[(int)tileObj.transform.position.x, (int)tileObj.transform.position.y + 1];
                        }
                        break;
					
					case "y+":

                        if ((int)lastTile.transform.position.x + 1 > gridWidth)
                    {
                        this.endTile = this.lastTile;
                    }
                    else
                        {
                            this.endTile = gridScript.grid[(int)tileObj.transform.position.x + 1, (int)tileObj.transform.position.y];
                        }
                        break;
					
					case "y-":
                        if ((int)lastTile.transform.position.x - 1 < 0)
                        {
                            this.endTile = this.lastTile;
                        }
                        else
                        {
                            this.endTile = gridScript.grid[(int)tileObj.transform.position.x - 1, (int)tileObj.transform.position.y];
                        }
                        break;
                }
            }
                break;
			
		case Orientation.West:
            {
                        
                switch (dir)
                {
                case "x+":

                        if ((int)lastTile.transform.position.y + 1 > gridHeight)
                        {
                            this.endTile = this.lastTile;
                        }
                        else
                        {
                            this.endTile = gridScript.grid[(int)tileObj.transform.position.x, (int)tileObj.transform.position.y + 1];
                        }
                        break;
					
					case "x-":

                        if ((int)lastTile.transform.position.y - 1 < 0)
                        {
                            this.endTile = this.lastTile;
                        }
                        else
                        {
                            this.endTile = gridScript.grid[(int)tileObj.transform.position.x, (int)tileObj.transform.position.y - 1];
                        }
                        break;
					
					case "y+":

                        if ((int)lastTile.transform.position.x - 1 < 0)
                        {
                            this.endTile = this.lastTile;
                        }
                        else
                        {
                            this.endTile = gridScript.grid[(int)tileObj.transform.position.x - 1, (int)tileObj.transform.position.y];
                        }
                        break;
					
					case "y-":

                        if ((int)lastTile.transform.position.x + 1 > gridWidth)
                    {
                        this.endTile = this.lastTile;
                    }
                    else
                        {
                            this.endTile = gridScript.grid[(int)tileObj.transform.position.x + 1, (int)tileObj.transform.position.y];
                        }
                        break;
                }
            }
                break;
        }

        // A Block or River neighbour cancels the move: tileObj, isMoving and myTiles stay
        // untouched, though the caller has already changed face.
        if (endTile.tag == "Block" || endTile.tag == "River")
        {
            this.endTile = this.lastTile;
        }
        else
        {
            // Both visibility cases do the same work. A visibility outside 0 to 2 matches neither,
            // so tileObj would not change, but myTiles would still record the tile.
            switch (visibility)
            {
                case 0:
                    {
                        this.grassPlayed = false;
                        this.tileObj = endTile;
                        this.isMoving = true;
                        soundRenderer.enabled = false;
                        this.grassPlayed = true;
                    }
                    break;

                case 1:
                case 2:
                    {
                        this.grassPlayed = false;
                        this.tileObj = endTile;
                        this.isMoving = true;
                        soundRenderer.enabled = false;
                        this.grassPlayed = true;
                    }
                    break;
            }
            // tScript still refers to the tile being left, since FindPlaces refreshes it only on
            // the next frame.
            myTiles.Add(tScript);
        }
    }

    /// <summary>
    /// True when this player's tile is the opponent's killTile. Both are destinations once a move
    /// starts, so two players heading for the same tile touch before either arrives.
    /// </summary>
    public bool touching()
    {
        if (tileObj == oppTileObj)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Hit test for a Striking charge over its whole path: start tile, tile passed over and landing
    /// tile. For range 0 or 1, betweenTile is null after Prepare clears it, so only the start and
    /// landing tiles count.
    /// </summary>
    public bool willTouch()
    {
        if (endTile == oppTileObj || betweenTile == oppTileObj || lastTile == oppTileObj)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Kills only inside attackTimer's hostile window. A Striking player hits anywhere along its
    /// path through willTouch. An Attacking player, from the Attack button with no movement, hits
    /// only on a shared tile through touching.
    /// </summary>
    void checkHit()
    {
        if (astate == ActiveStatus.Striking)
        {
            if (willTouch() && hostile)
            {
                this.myS.killed = true;
                StartCoroutine(this.deathScreen());
            }
        }
        else if (astate == ActiveStatus.Attacking)
        {
            if (touching() && hostile)
            {
                this.myS.killed = true;
                StartCoroutine(this.deathScreen());
            }
        }
    }

    /// <summary>
    /// Ends the round after this player's kill. The opponent is marked Dead and its PlayerScript
    /// disabled, which stops its Update. Time slows, the overlays reset and the camera is sent
    /// endCamera. Then every coroutine on this component is stopped and reloadLevel is started
    /// afterwards, so the scoring coroutine is the one left running.
    /// </summary>
    IEnumerator deathScreen()
    {
        // Sets the game manager's gameOver flag.
        GM.gameOver = true;
        this.oppScript.astate = ActiveStatus.Dead;
        this.oppScript.enabled = false;
        this.abilScript.kidZoomed = false;
        
        // Slow motion at 4% speed unless returnToNorm has already reached 6. The Won block later
        // restores normal time once returnToNorm reaches 4.5.
        if((this.returnToNorm < 6))
        
            Time.timeScale = 0.04f;

        // Alpha 0 clears any blind overlay, and pstate returns to Fine, ending the winner's status
        // effect.
        this.whiteOut.color = new Color(1, 1, 1, 0f);
        this.pstate = PassiveStatus.Fine;
        this.opp.GetComponent<Collision>().enabled = false;
        this.myCamera.SendMessage("endCamera", this.id);
        // Order matters: StopAllCoroutines cancels this player's attackTimer and backToIdle, and
        // reloadLevel must start after it or it would be cancelled too.
        StopAllCoroutines();
        StartCoroutine(reloadLevel());
        yield return 0;
    }

    /// <summary>
    /// Runs an attack from commit to recovery: hostile for attackLasts, a further attackLength,
    /// then Stuck for tiredRecovery, then Idle. With the Hunter's Prepare stats that is attackLasts
    /// plus 0.35 s plus 1.5 s. It is started by name, so checkTile can cancel it by name. The End
    /// and Dead check is made only once, at the start.
    /// </summary>
    public IEnumerator attackTimer()
    {
        if (GM.state != GameManager.GameState.End && astate != ActiveStatus.Dead)
        {
            if (pstate == PassiveStatus.Bleeding)
            {
                StopCoroutine("attackTimer");
            }
            else
            {
                // hostile is raised before the first yield, so it is already true when
                // StartCoroutine returns to the caller.
                this.hostile = true;
                buttonHold = 0;
                // WaitForSeconds uses scaled time, so under deathScreen's 0.04 time scale each
                // wait lasts 25 times longer in real time.
                yield return new WaitForSeconds(attackLasts);
                this.hostile = false;
                myS.slashed = false;

                this.grassPlayed = true;
                yield return new WaitForSeconds(attackLength);

                // Every attack, hit or miss, ends in this tired Stuck pause.
                astate = ActiveStatus.Stuck;
                sweatAnim.Play("TiredDrops");
                yield return new WaitForSeconds(tiredRecovery);
                // resetMoveTimer makes the next StepTimer call zero moveTimer and clear hasMoved.
                resetMoveTimer = true;
                astate = ActiveStatus.Idle;
            }
        }

        yield return 0;
    }

    /// <summary>
    /// Timers for passive effects, chosen by the strings bleeding, blinded and poisoned. Like
    /// attackTimer, it checks End and Dead only at the start. deathScreen's StopAllCoroutines ends
    /// any that are running.
    /// </summary>
    public IEnumerator backToIdle(string state)
    {
        if (GM.state != GameManager.GameState.End && astate != ActiveStatus.Dead)
        {
            switch (state)
            {
                case "bleeding":
                    // Bleeding shows the ouch reaction for 1 s, then keeps the player Stuck for
                    // brambleRecovery more: 1 + 2.3 = 3.3 s for the Hunter's Prepare value, or
                    // 1.15 s for the Botanist.
                    yield return new WaitForSeconds(1f);
                    theirSound.enabled = false;
                    ouchAnim.Stop();
                    yield return new WaitForSeconds(brambleRecovery);
                    this.pstate = PassiveStatus.Fine;
                    this.astate = ActiveStatus.Idle;
                    resetMoveTimer = true;
                    // knifeUp restarts, so the player needs a full readySpeed of Idle before Ready
                    // again.
                    knifeUp = 0f;
                    break;

                case "blinded":
                    // At 60 fps the Lerp factor is about 0.0002, so each assignment gives almost
                    // exactly its first colour. The overlay turns nearly opaque white, alpha about
                    // 0.9998, and after 5 s nearly clear, alpha about 0.0102.
                    whiteOut.color = Color.Lerp(new Color(1, 1, 1, 1f), new Color(1, 1, 1, 0.01f), Time.deltaTime * 0.01f);
                    yield return new WaitForSeconds(5f);
                    whiteOut.color = Color.Lerp(new Color(1, 1, 1, 0.01f), new Color(1, 1, 1, 1f), Time.deltaTime * 0.01f);
                    this.pstate = PassiveStatus.Fine;
                    // Clearing blindTimed lets Update start a fresh timer if the player is blinded
                    // again.
                    blindTimed = false;
                    break;

                case "poisoned":
                    // The poison stats apply as soon as the coroutine starts; readySpeed and
                    // waitToInvis are left alone. checkTile saved the old values just before, and
                    // they are restored after 10 s.
                    this.moveSpeed = 4f;
                    this.coolDown = .6f;
                    this.sneakSpeed = 2f;
                    this.hiddenStep = 1f;
                    this.tiredRecovery = 2.3f;
                    this.attackLength = 0.5f;
                    this.brambleRecovery = 3f;
                    myS.head.color = new Color(.95f, .65f, 1f);
                    this.bubbles.emissionRate = 6;
                    yield return new WaitForSeconds(10f);
                    this.moveSpeed = this.oldMoveSpeed;
                    this.sneakSpeed = this.oldSneakSpeed;
                    this.coolDown = this.oldCoolDown;
                    this.hiddenStep = this.oldStepTime;
                    this.tiredRecovery = this.oldWaitTilUnstuck;
                    this.attackLength = this.oldWaitTilStuck;
                    this.brambleRecovery = this.oldRecoveryTime;
                    this.bubbles.emissionRate = 0;
                    this.pstate = PassiveStatus.Fine;
                    break;
            }
        }

        yield return 0;
    }

    /// <summary>
    /// Records the round result once and ends the round. The static scored flag lets only the first
    /// caller score. For the winner's id it adds a round and a point, updates the win streaks and
    /// sets tutorial to 2. Then, unless the opponent has already Won, it marks the opponent Dead
    /// and this player Won, hides both shadow holders and, after 1 s of scaled time, sets the state
    /// to End.
    /// </summary>
    public IEnumerator reloadLevel()
    {
        if (!scored)
        {
            if (this.id == 1)
            {
                // Player 1 won; lastWon tells whose streak continues.
                GM.currentRound += 1;

                if(GM.lastWon == 1)
                {
                    // Repeat winner: the streak grows, and bestStreak1 follows it once it passes
                    // the best and is above 1.
                    GM.currentStreak1 += 1;
                    if(GM.currentStreak1 > GM.bestStreak1 && GM.currentStreak1 > 1)
                    {
                        GM.bestStreak1 = GM.currentStreak1;
                    }

                    GM.lastWon = 1;
                }
                else if(GM.lastWon == 2)
                {
                    // Player 2's run ends: their streak is zeroed, after first being copied into
                    // bestStreak2 if it beat it and is at least 2. With currentStreak2 3 and
                    // bestStreak2 2, this leaves bestStreak2 3 and currentStreak2 0.
                    GM.currentStreak1 += 1;

                    if(GM.currentStreak2 <= GM.bestStreak2 || GM.currentStreak2 < 2)
                    {
                        GM.currentStreak2 = 0;
                    }
                    else if(GM.currentStreak2 > GM.bestStreak2 && GM.currentStreak2 > 1)
                    {
                        GM.bestStreak2 = GM.currentStreak2;
                        GM.currentStreak2 = 0;
                    }

                    GM.lastWon = 1;
                }
                else
                {
                    // No earlier winner recorded: player 1 starts a streak.
                    GM.lastWon = 1;
                    GM.currentStreak1 += 1;
                }

                GM.p1score += 1;
                // tutorial 2 makes later Setup4 and Prepare frames snap the cameras instead of
                // turning them gradually.
                GM.tutorial = 2;
                scored = true;
            }
            else if (this.id == 2)
            {
                // Player 2 mirrors player 1's bookkeeping with the streak fields swapped.
                GM.currentRound += 1;
                if (GM.lastWon == 2)
                {
                    GM.currentStreak2 += 1;
                    if (GM.currentStreak2 > GM.bestStreak2 && GM.currentStreak2 > 1)
                    {
                        GM.bestStreak2 = GM.currentStreak2;
                    }

                    GM.lastWon = 2;
                }
                else if(GM.lastWon == 1)
                {
                    GM.currentStreak2 += 1;

                    // Player 1's run ends the same way: zeroed, after first being copied into
                    // bestStreak1 if it beat it and is at least 2.
                    if(GM.currentStreak1 <= GM.bestStreak1 || GM.currentStreak1 < 2)
                    {
                        GM.currentStreak1 = 0;
                        GM.lastWon = 2;
                    }
                    else if(GM.currentStreak1 > GM.bestStreak1 && GM.currentStreak1 > 1)
                    {
                        GM.bestStreak1 = GM.currentStreak1;
                        GM.currentStreak1 = 0;
                        GM.lastWon = 2;
                    }
                }
                else
                {
                    GM.lastWon = 2;
                    GM.currentStreak2 += 1;
                }

                // lastWon ends as 2 on every path through this branch.
                GM.lastWon = 2;
                GM.p2score += 1;
                GM.tutorial = 2;
                scored = true;
            }

        }
        
        // An opponent already marked Won is not overwritten, so the first reloadLevel to get here
        // decides the round's outcome.
        if (this.oppScript.astate != ActiveStatus.Won)
        {
            this.oppScript.astate = ActiveStatus.Dead;
            this.astate = ActiveStatus.Won;
            // Both shadow holders are hidden, this player's and the opponent's.
            this.fakePlayer.SetActive(false);
            this.oppScript.fakePlayer.SetActive(false);
            // One second of scaled time. While timeScale is still 0.04 it barely advances, and
            // once the Won block restores normal time after about 45 frames, the rest passes at
            // normal speed.
            yield return new WaitForSeconds(1f);
            // End is the state that attackTimer and backToIdle check before running.
            GM.state = GameManager.GameState.End;
        }
        yield return 0;

    }
}
