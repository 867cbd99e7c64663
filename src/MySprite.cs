/*
 * Drives a two-player character rig built from separate SpriteRenderer parts, choosing head
 * sprites, sorting orders, render layers, tint and Animation clips from the state held on a
 * PlayerScript. Start caches the Animation component and the child renderers, then calls sortObjs
 * once to set the first head and draw order. Update branches on GameManager.ins.state. It calls
 * sortObjs again from Game and End, and from Prepare except in the tutorial-0 path for player 1,
 * so faces and draw order follow facing, status and tile level. In Game state it then maps
 * player.astate to clips for the current character, using readyTo as a latch that Prepare sets and
 * an attack, strike or win clip clears.
 */
using UnityEngine;

/// <summary>
/// Expects an Animation component on the same GameObject and a PlayerScript in player. That player
/// needs an endTile carrying a TileScript, because sortObjs reads its level fields from Start on;
/// some branches also read killTile.
/// </summary>
public class mySprite : MonoBehaviour {

	//SETTINGS OF THE GUI
	public Character ch;
	/// <summary>
	/// Source of the state read here: facing, visibility, active and passive status, id (1 or 2),
	/// tiles and ability flags. shakingGrass is the only player field this class writes back.
	/// </summary>
	public PlayerScript player;
	public AnimationClip matReady;

	private Vector3 originPosition;
	private Quaternion originRotation;
	private float shake_decay;
	private float shake_intensity;
	private bool shaking;


	private Transform _transform;

	/// <summary>
	/// Filled from this GameObject in Start. Each clip name passed to Play or CrossFade below has
	/// to exist on it for that clip to run.
	/// </summary>
	public Animation myAnim;
	/// <summary>
	/// Latch that links Prepare to the next attack clip. Prepare sets it, and the Attacking,
	/// Striking, Slashing or default branches clear it once they start their clip. One stretch in
	/// Prepare therefore leads to at most one of those clips.
	/// </summary>
	public bool readyTo;
	/// <summary>
	/// Collected in Start. Update tints these renderers in Game state and moves them between layer
	/// 0 and layer player.id + 7 in Prepare.
	/// </summary>
	public SpriteRenderer[] srenders;


	//hunter stuff related
	public SpriteRenderer head;
	public SpriteRenderer body;
	public SpriteRenderer butt;
	public SpriteRenderer rarm;
	public SpriteRenderer rhand;
	public SpriteRenderer knife;
	public SpriteRenderer larm;
	public SpriteRenderer lhand;
	public SpriteRenderer rleg;
	public SpriteRenderer lleg;
	/// <summary>
	/// Extra parts read by index per character: kid uses 0, botanist 0 and 1, matador 0 to 2,
	/// mechanic 1 to 3. Hunter and hitwoman read none.
	/// </summary>
	public SpriteRenderer[] ETC;
	/// <summary>
	/// Strike-effect renderers per direction, ordered by sortObjs at fixed offsets above the tile
	/// band. Hunter reads index 3 in all four arrays, and mechanic reads index 3 in SLeft, SRight
	/// and SDown, so those arrays need at least four entries for them.
	/// </summary>
	public SpriteRenderer[] SLeft;
	public SpriteRenderer[] SRight;
	public SpriteRenderer[] SUp;
	public SpriteRenderer[] SDown;
	/// <summary>
	/// Single renderers whose orders are derived from other parts, e.g. KUp one below SUp[1] for
	/// the kid. Update raises or lowers some of them again just before a win clip starts.
	/// </summary>
	public SpriteRenderer KLeft;
	public SpriteRenderer KRight;
	public SpriteRenderer KUp;
	public SpriteRenderer KDown;
	public SpriteRenderer KHere;
	public GameObject headHolder;
	/// <summary>
	/// Head sprites in left/right pairs. In the hunter and mechanic branches, even indices go with
	/// Facing.Left and odd with Facing.Right: 0/1 default, 2/3 tired, 6/7 ouch, 8/9 stuck, 10/11
	/// taunt. Hunter also uses 4/5 at visibility 0, and mechanic uses 12/13 for its ability. Other
	/// characters use their own index layout.
	/// </summary>
	public Sprite[] heads;
	public Sprite[] bodies;
	//0-left, 1-right
	public Sprite[] rarms;
	//0-left, 1-right
	public Sprite[] rhands;

	public Sprite[] larms;
	//0-left, 1-right
	public Sprite[] lhands;
	//0-left, 1-right
	private int slevel;
	//z-axis level
	//animation strings (hunter)
	private string hunterAnim;
	/// <summary>
	/// Base clip names set in the Idle and Ready branches and reused when an ability clip blends
	/// back. The kid reads boyAnim before its switch assigns it for the frame.
	/// </summary>
	private string hunterCrouchAnim;
	private string boyAnim;
	private string boyCrouchAnim;
	private string MAnim;
	private string MCrouchAnim;
	private string HAnim;
	private string HCrouch;
	private string matAnim;
	private string matCrouchAnim;
	private string BAnim;
	private string BCrouchAnim;
	/// <summary>
	/// Set in Prepare to the current character's grass-shake clip. Played in Game whenever
	/// player.shakingGrass is raised.
	/// </summary>
	public string shakeAnim;
	//gui stuff
	private Sprite newHead;
	private Sprite tiredHead;
	private Sprite ouchHead;
	private Sprite stuckHead;
	private Sprite tauntHead;

	//ABILITY STUFF
	public Direction dir;
	/// <summary>
	/// Renderers for the mechanic's ability. They are layered per player and, when the ability
	/// fires, ordered 3 to 7 above slevel; index 0 also takes a head sprite.
	/// </summary>
	public SpriteRenderer[] mechanicAbility;
	/// <summary>
	/// Outcome flags this class only reads. killed and slashKilled pick win clips over plain attack
	/// clips, slashed gates the kid's slash clips, and shot triggers the hitwoman's hit clip.
	/// </summary>
	public bool killed;
	public bool shot;
	public bool slashed;
	public bool slashKilled;
	/// <summary>
	/// Like slevel, ten times a tile level, but used for strike-effect orders; strlevel serves
	/// player 1 and strlevel2 player 2.
	/// </summary>
	private int strlevel;
	private int strlevel2;
	public GameObject SR;
	
	/// <summary>
	/// Seconds spent stuck while bleeding. It grows by Time.deltaTime on each sortObjs call in that
	/// state and returns to 0 when sortObjs sees an astate other than Stuck. This timing decides
	/// when ouchHead gives way to stuckHead; the hitwoman branch leaves it untouched.
	/// </summary>
	private float changeHeads;
	
	/// <summary>
	/// Hitwoman clip guards. aimPlayed keeps the aim clip from restarting while aiming continues,
	/// and shootPlayed limits the shoot and hit clips to one start per aim.
	/// </summary>
	public bool aimPlayed;
	public bool shootPlayed;
	/// <summary>
	/// Hitwoman rope line, shown or hidden from Update by state and given a sorting order in
	/// sortObjs.
	/// </summary>
	public LineRenderer rope;
	/// <summary>
	/// Seconds since the shoot phase began. The shoot branch runs while this is under 1.2, and each
	/// new aim resets it to 0.
	/// </summary>
	private float shootTimer;
	/// <summary>
	/// While true, the hitwoman's hands stay in the shooting pose and the rope stays hidden. The
	/// hit clip and a return to the Ready pose set it false; this class only ever lowers it.
	/// </summary>
	public bool shooting;



	
	// Use this for initialization
	void Start () {
		// Start runs before the first Update, so myAnim and srenders are ready for every branch
		// there. readyTo starts cleared so no attack clip fires before a Prepare state.
		myAnim = gameObject.GetComponent<Animation>();
		readyTo = false;
		// This list is not refreshed later, so renderers added under this object afterwards are
		// neither tinted nor moved between layers.
		srenders = gameObject.GetComponentsInChildren<SpriteRenderer>();
		// Gives the rig its starting head sprite and sorting orders before the first Update.
		sortObjs(ch);
		
	}


	/// <summary>
	/// Recomputes the head sprite and the sortingOrder of the body parts and strike effects for
	/// charID. Orders are an offset plus ten times a tile level read from player.endTile: level for
	/// player 1, level2 for player 2. For example, a hunter on level 2 gets head 6 + 20 = 26. It
	/// runs from Start and on each frame of Game and End, so it must tolerate repeated calls.
	/// </summary>
	void sortObjs(Character charID){

		switch(charID){
		case Character.hunter:
			// Hunter picks heads by facing alone, for either player id. newHead also depends on
			// visibility; with a visibility other than 0 or 1, it keeps what it held from an
			// earlier call.
			if (player.face == PlayerScript.Facing.Right) {
							//Change head
							tiredHead = heads [3];
							ouchHead = heads [7];
							stuckHead = heads [9];
							tauntHead = heads [11];
							if (player.visibility == 0) {
									newHead = heads [5];
							} else if (player.visibility == 1) {
									newHead = heads [1];
							}
							//Change body
							//idle
							body.sprite = bodies [1];
				rarm.sprite = rarms[1];
				rhand.sprite = rhands[1];
				larm.sprite = larms[1];
				lhand.sprite = lhands[1];
						} else if (player.face == PlayerScript.Facing.Left) {
							//Change head
							tiredHead = heads [2];
							ouchHead= heads[6];
							stuckHead = heads [8];
							tauntHead = heads [10];

							if (player.visibility == 0) {
									newHead = heads [4];
							} else if (player.visibility == 1) {
									newHead = heads [0];
							}
							//Change body
							body.sprite = bodies [0];
				rarm.sprite = rarms[0];
				rhand.sprite = rhands[0];
				larm.sprite = larms[0];
				lhand.sprite = lhands[0];
						}

				// This three-way head choice recurs in the kid, matador, botanist and mechanic
				// branches. Stuck without bleeding shows tiredHead. Stuck and bleeding shows
				// ouchHead until changeHeads reaches 0.5 s, then stuckHead. At 60 frames per
				// second that switch comes after about 30 calls; any other status shows newHead
				// and resets the timer.
				if (player.astate == PlayerScript.ActiveStatus.Stuck &&
						player.pstate != PlayerScript.PassiveStatus.Bleeding) {
						
						head.sprite = tiredHead;
				} else if (player.astate == PlayerScript.ActiveStatus.Stuck &&
						player.pstate == PlayerScript.PassiveStatus.Bleeding){
						changeHeads+=Time.deltaTime;
						
						if (changeHeads<0.5f){
								head.sprite = ouchHead;
						}
						else{
								head.sprite = stuckHead;
						}
				}				
		else {
			head.sprite = newHead;
			changeHeads = 0;
				}

			//changing levels
			if (player.id == 1) {
				// Player 1 reads TileScript.level and player 2 reads level2 from the same endTile.
				// For example, level 1 gives slevel 10, so head 16, body 15, rhand 18 and both
				// legs 13.
				slevel = 10*player.endTile.GetComponent<TileScript>().level;
								head.sortingOrder = 6+slevel;
								body.sortingOrder = 5+slevel;
								butt.sortingOrder = 3+slevel;
								rarm.sortingOrder = 6+slevel;
								rhand.sortingOrder = 8+slevel;
								knife.sortingOrder = 7+slevel;
								larm.sortingOrder = 4+slevel;
								lhand.sortingOrder = 3+slevel;
								rleg.sortingOrder = 3+slevel;
								lleg.sortingOrder = 3+slevel;

				//strike level
				strlevel = 10*player.endTile.GetComponent<TileScript>().level;
								// Strike effects form a four-step stack, from index 0 at offset 6
								// down to index 3 at offset 3, the same for every direction.
								SLeft[0].sortingOrder = 6+strlevel;
								SRight[0].sortingOrder = 6+strlevel;
								SUp[0].sortingOrder = 6+strlevel;
								SDown[0].sortingOrder = 6+strlevel;
								SLeft[1].sortingOrder = 5+strlevel;
								SRight[1].sortingOrder = 5+strlevel;
								SUp[1].sortingOrder = 5+strlevel;
								SDown[1].sortingOrder = 5+strlevel;
								SLeft[2].sortingOrder = 4+strlevel;
								SRight[2].sortingOrder = 4+strlevel;
								SUp[2].sortingOrder = 4+strlevel;
								SDown[2].sortingOrder = 4+strlevel;
								SLeft[3].sortingOrder = 3+strlevel;
								SRight[3].sortingOrder = 3+strlevel;
								SUp[3].sortingOrder = 3+strlevel;
								SDown[3].sortingOrder = 3+strlevel;

			} else if (player.id == 2) {
				// Same offsets as player 1; only the tile field read differs.
				slevel = 10*player.endTile.GetComponent<TileScript>().level2;
								head.sortingOrder = 6+slevel;
								body.sortingOrder = 5+slevel;
								butt.sortingOrder = 3+slevel;
								rarm.sortingOrder = 6+slevel;
								rhand.sortingOrder = 8+slevel;
								knife.sortingOrder = 7+slevel;
								larm.sortingOrder = 4+slevel;
								lhand.sortingOrder = 3+slevel;
								rleg.sortingOrder = 3+slevel;
								lleg.sortingOrder = 3+slevel;

				//strike level
				strlevel2 = 10*player.endTile.GetComponent<TileScript>().level2;
								SLeft[0].sortingOrder = 6+strlevel2;
								SRight[0].sortingOrder = 6+strlevel2;
								SUp[0].sortingOrder = 6+strlevel2;
								SDown[0].sortingOrder = 6+strlevel2;
								SLeft[1].sortingOrder = 5+strlevel2;
								SRight[1].sortingOrder = 5+strlevel2;
								SUp[1].sortingOrder = 5+strlevel2;
								SDown[1].sortingOrder = 5+strlevel2;
								SLeft[2].sortingOrder = 4+strlevel2;
								SRight[2].sortingOrder = 4+strlevel2;
								SUp[2].sortingOrder = 4+strlevel2;
								SDown[2].sortingOrder = 4+strlevel2;
								SLeft[3].sortingOrder = 3+strlevel2;
								SRight[3].sortingOrder = 3+strlevel2;
								SUp[3].sortingOrder = 3+strlevel2;
								SDown[3].sortingOrder = 3+strlevel2;

			}
			break;
		case Character.botanist:
			// For this character, (Right, player 1) and (Left, player 2) select the same heads, as
			// do (Right, player 2) and (Left, player 1). With Facing Up or Down neither branch
			// runs, and the heads from the previous call stay.
			if ((player.face == PlayerScript.Facing.Right && player.id == 1) || 
					(player.face == PlayerScript.Facing.Left && player.id == 2)){
				//Change head
				tiredHead = heads [3];
				newHead = heads[1];
				ouchHead = heads[5];
				stuckHead = heads[7];
				tauntHead = heads[1];
					}
			else if ((player.face == PlayerScript.Facing.Right && player.id == 2) || 
					(player.face == PlayerScript.Facing.Left && player.id == 1)){
				//Change head 
				tiredHead = heads[2];
				newHead = heads [0];
				ouchHead = heads [4];
				stuckHead = heads [6];
				tauntHead = heads [0];
			}
			
			if (player.astate == PlayerScript.ActiveStatus.Stuck &&
					player.pstate != PlayerScript.PassiveStatus.Bleeding) {
				
				head.sprite = tiredHead;
			} else if (player.astate == PlayerScript.ActiveStatus.Stuck &&
					player.pstate == PlayerScript.PassiveStatus.Bleeding){
				changeHeads+=Time.deltaTime;
				
				// This character's ouch face lasts only until changeHeads reaches 0.2 s.
				if (changeHeads<0.2f){
					head.sprite = ouchHead;
				}
				else{
					head.sprite = stuckHead;
				}
			}				
			else {
				head.sprite = newHead;
				changeHeads = 0;
			}
			
			//changing levels
			if (player.id == 1) {
				// Level 1 example: slevel 10 puts rarm at 18 and rhand at 19, above head 16, with
				// both legs at 14.
				slevel = 10*player.endTile.GetComponent<TileScript>().level;
								head.sortingOrder = 6+slevel;
								body.sortingOrder = 5+slevel;
								rarm.sortingOrder = 8+slevel;
								rhand.sortingOrder = 9+slevel;
								larm.sortingOrder = 5+slevel;
								lhand.sortingOrder = 6+slevel;
								rleg.sortingOrder = 4+slevel;
								lleg.sortingOrder = 4+slevel;
								knife.sortingOrder = 6+slevel;
								ETC[0].sortingOrder = 6 + slevel;
								
				//strike level
				strlevel = 10*player.endTile.GetComponent<TileScript>().level;
								
								SUp[0].sortingOrder = 5+strlevel;
								SDown[0].sortingOrder =14+strlevel;
								SUp[1].sortingOrder = 4+strlevel;
								SDown[1].sortingOrder = 15+strlevel;
								// These K renderers are placed relative to other parts rather than
								// to the level. At level 0, SUp[1] is 4 so KUp is 3, SDown[0] is
								// 14 so KDown is 21, and KHere sits one above head 6 at 7.
								KUp.sortingOrder = SUp[1].sortingOrder-1;
								KDown.sortingOrder = SDown[0].sortingOrder + 7;
								KLeft.sortingOrder = rarm.sortingOrder-1;
								KRight.sortingOrder = rarm.sortingOrder-1;
								KHere.sortingOrder = head.sortingOrder+1;
				
				
			} else if (player.id == 2) {
				// Player 2 differs from player 1 in larm (6) and lhand (7), and bases its strike
				// orders on slevel instead of a separate strike level.
				slevel = 10*player.endTile.GetComponent<TileScript>().level2;
								head.sortingOrder = 6+slevel;
								body.sortingOrder = 5+slevel;
								rarm.sortingOrder = 8+slevel;
								rhand.sortingOrder = 9+slevel;
								larm.sortingOrder =6+slevel;
								lhand.sortingOrder = 7+slevel;
								rleg.sortingOrder = 4+slevel;
								lleg.sortingOrder = 4+slevel;
								knife.sortingOrder = 6+slevel;
								ETC[0].sortingOrder = 6 + slevel;
								
				//strike level
				
								SUp[0].sortingOrder = 5+slevel;
								SDown[0].sortingOrder =14+slevel;	
								SUp[1].sortingOrder = 4+slevel;
								SDown[1].sortingOrder = 15+slevel;
								KUp.sortingOrder = SUp[1].sortingOrder-1;
								KDown.sortingOrder = SDown[0].sortingOrder + 7;
								KLeft.sortingOrder = rarm.sortingOrder-1;
								KRight.sortingOrder = rarm.sortingOrder-1;
								KHere.sortingOrder = head.sortingOrder+1;
				
			}
			
			break;
			case Character.matador:
			// Same facing-and-id pairing as the botanist, with its own head indices: tired 7/6,
			// default 1/0, ouch 5/4, stuck 3/2.
			if ((player.face == PlayerScript.Facing.Right && player.id == 1) || 
					(player.face == PlayerScript.Facing.Left && player.id == 2)){
				//Change head
				tiredHead = heads [7];
				newHead = heads[1];
				ouchHead = heads[5];
				stuckHead = heads[3];
				tauntHead = heads[1];
			}
			else if ((player.face == PlayerScript.Facing.Right && player.id == 2) || 
					(player.face == PlayerScript.Facing.Left && player.id == 1)){
				//Change head 
				tiredHead = heads[6];
				newHead = heads [0];
				ouchHead = heads [4];
				stuckHead = heads [2];
				tauntHead = heads [0];
			}
			
			if (player.astate == PlayerScript.ActiveStatus.Stuck &&
					player.pstate != PlayerScript.PassiveStatus.Bleeding) {

					head.sprite = tiredHead;
					
			} else if (player.astate == PlayerScript.ActiveStatus.Stuck &&
			           player.pstate == PlayerScript.PassiveStatus.Bleeding){
					changeHeads+=Time.deltaTime;

					if (changeHeads<0.5f){
					head.sprite = ouchHead;
					}
					else{
					head.sprite = stuckHead;
					}
			}				
			else {
					head.sprite = newHead;
					changeHeads = 0;
			}

			//changing levels

			if (player.id == 1) {
				slevel = 10*player.endTile.GetComponent<TileScript>().level;
								// Level 1 example: head 18, body 17, rhand 20, knife 19, legs 14.
								head.sortingOrder = 8+slevel;
								body.sortingOrder = 7+slevel;
								rarm.sortingOrder = 5+slevel;
								rhand.sortingOrder = 10+slevel;
								larm.sortingOrder = 5+slevel;
								lhand.sortingOrder = 8+slevel;
								rleg.sortingOrder = 4+slevel;
								lleg.sortingOrder = 4+slevel;
								knife.sortingOrder = 9+slevel;

				//strike level
				strlevel = 10*player.endTile.GetComponent<TileScript>().level;
								// Where an entry is assigned twice in sequence, the later value
								// holds, so SLeft[0] ends at 4 and SRight[0] at 6 above strlevel.
								SLeft[0].sortingOrder = 5+strlevel;
								SRight[0].sortingOrder = 5+strlevel;
								SUp[0].sortingOrder = 5+strlevel;
								SDown[0].sortingOrder =14+strlevel;
								SLeft[0].sortingOrder = 4+strlevel;
								SRight[0].sortingOrder = 6+strlevel;
								SRight[1].sortingOrder = 6+strlevel;
								SUp[1].sortingOrder = 6+strlevel;
								SDown[1].sortingOrder = 6+strlevel;
								SLeft[2].sortingOrder = 5+strlevel;
								SRight[2].sortingOrder = 7+strlevel;
								// KUp sits two below SUp[1] and KRight three above rarm. At level
								// 0 that gives KUp 4, KRight 8, KDown 15 and KHere 10.
								KUp.sortingOrder = SUp[1].sortingOrder-2;
								KDown.sortingOrder = SDown[0].sortingOrder + 1;
								KLeft.sortingOrder = rarm.sortingOrder-1;
								KRight.sortingOrder = rarm.sortingOrder+3;
								KHere.sortingOrder = head.sortingOrder+2;
				
				
			} else if (player.id == 2) {
				// Player 2 reuses player 1's body offsets. Its strike level comes from killTile,
				// so player.killTile must also carry a TileScript.
				slevel = 10*player.endTile.GetComponent<TileScript>().level2;
								head.sortingOrder = 8+slevel;
								body.sortingOrder = 7+slevel;
								rarm.sortingOrder = 5+slevel;
								rhand.sortingOrder = 10+slevel;
								larm.sortingOrder =5+slevel;
								lhand.sortingOrder = 8+slevel;
								rleg.sortingOrder = 4+slevel;
								lleg.sortingOrder = 4+slevel;
								knife.sortingOrder = 9+slevel;
				
				//strike level
				strlevel2 = 10*player.killTile.GetComponent<TileScript>().level2;
				SLeft[0].sortingOrder = 5+strlevel2;
								SRight[0].sortingOrder = 5+strlevel2;
								SUp[0].sortingOrder = 5+strlevel2;
								SDown[0].sortingOrder =14+strlevel2;
								SLeft[0].sortingOrder = 4+strlevel2;
								SRight[0].sortingOrder = 6+strlevel2;
								SRight[1].sortingOrder = 6+strlevel2;
								SUp[1].sortingOrder = 6+strlevel2;
								SDown[1].sortingOrder = 6+strlevel2;
								SLeft[2].sortingOrder = 5+strlevel2;
								SRight[2].sortingOrder = 7+strlevel2;
								KUp.sortingOrder = SUp[1].sortingOrder-2;
								KDown.sortingOrder = SDown[0].sortingOrder + 1;
								KLeft.sortingOrder = rarm.sortingOrder-1;
								KRight.sortingOrder = rarm.sortingOrder +3;
								KHere.sortingOrder = head.sortingOrder+2;
				
			}
			
			break;
			
			
		case Character.kid: 
			// Kid heads split tired and default by facing pair (3/1 versus 2/0). Ouch 5, stuck 4
			// and taunt 6 are shared by both pairs.
			if ((player.face == PlayerScript.Facing.Right && player.id == 1) || 
					(player.face == PlayerScript.Facing.Left && player.id == 2)){
				//Change head
				tiredHead = heads [3];
				newHead = heads[1];
				ouchHead = heads[5];
				stuckHead = heads[4];
				tauntHead = heads[6];
			}
			else if ((player.face == PlayerScript.Facing.Right && player.id == 2) || 
					(player.face == PlayerScript.Facing.Left && player.id == 1)){
				//Change head 
				tiredHead = heads[2];
				newHead = heads [0];
				ouchHead = heads[5];
				stuckHead = heads [4];
				tauntHead = heads [6];
			}
			
			if (player.astate == PlayerScript.ActiveStatus.Stuck &&
					player.pstate != PlayerScript.PassiveStatus.Bleeding) {
				
				head.sprite = tiredHead;
			} else if (player.astate == PlayerScript.ActiveStatus.Stuck &&
					player.pstate == PlayerScript.PassiveStatus.Bleeding){
				changeHeads+=Time.deltaTime;
				
				if (changeHeads<0.5f){
					head.sprite = ouchHead;
				}
				else{
					head.sprite = stuckHead;
				}
			}				
			else {
				head.sprite = newHead;
				changeHeads = 0;
			}
			
			//changing levels
			if (player.id == 1) {
				// Level 1 example: head 18, body 14, arms 15, hands 16, legs 15, ETC[0] 17.
				slevel = 10*player.endTile.GetComponent<TileScript>().level;
								head.sortingOrder = 8+slevel;
								body.sortingOrder = 4+slevel;
								rarm.sortingOrder = 5+slevel;
								rhand.sortingOrder = 6+slevel;
								larm.sortingOrder = 5+slevel;
								lhand.sortingOrder = 6+slevel;
								rleg.sortingOrder = 5+slevel;
								lleg.sortingOrder = 5+slevel;
								ETC[0].sortingOrder = 7+slevel;
					
					//strike level
					strlevel = 10*player.endTile.GetComponent<TileScript>().level;
								SUp[0].sortingOrder = 5+strlevel;
								SDown[0].sortingOrder =14+strlevel;
								SUp[1].sortingOrder = 4+strlevel;
								SDown[1].sortingOrder = 4+strlevel;
								SDown[2].sortingOrder = 3+strlevel;
								KUp.sortingOrder = SUp[1].sortingOrder-1;
								KDown.sortingOrder = SDown[0].sortingOrder + 1;
								KLeft.sortingOrder = rarm.sortingOrder-1;
								KRight.sortingOrder = rarm.sortingOrder-1;
								// KHere takes the head's order rather than sitting above it.
								KHere.sortingOrder = head.sortingOrder;
				
				
			} else if (player.id == 2) {
				slevel = 10*player.endTile.GetComponent<TileScript>().level2;
				// Player 2 bases body orders on endTile and strike orders on killTile, both
				// through level2.
				strlevel2 = 10*player.killTile.GetComponent<TileScript>().level2;
				
								head.sortingOrder = 8+slevel;
								body.sortingOrder = 4+slevel;
								rarm.sortingOrder = 5+slevel;
								rhand.sortingOrder = 6+slevel;
								larm.sortingOrder = 5+slevel;
								lhand.sortingOrder = 6+slevel;
								rleg.sortingOrder = 5+slevel;
								lleg.sortingOrder = 5+slevel;
								ETC[0].sortingOrder = 7+slevel;
					
					//strike level
								SUp[0].sortingOrder = 5+strlevel2;
								SDown[0].sortingOrder =14+strlevel2;
								SUp[1].sortingOrder = 4+strlevel2;
								SDown[1].sortingOrder = 4+strlevel2;
								SDown[2].sortingOrder = 3+strlevel2;
								KUp.sortingOrder = SUp[1].sortingOrder-1;
								KDown.sortingOrder = SDown[0].sortingOrder + 1;
								KLeft.sortingOrder = rarm.sortingOrder-1;
								KRight.sortingOrder = rarm.sortingOrder-1;
								KHere.sortingOrder = head.sortingOrder;
				
			}
			
			break;
			case Character.mechanic:
			// Mechanic picks heads by facing alone. It then mirrors the head through its x scale,
			// in opposite senses for the two players, and shifts player 2's head 0.5 units along
			// local x.
			if (player.face == PlayerScript.Facing.Right) {
				//Change head
				tiredHead = heads [3];
				newHead = heads[1];
				ouchHead = heads[7];
				stuckHead = heads[9];
				tauntHead = heads[11];
				if(player.id == 1){
					head.gameObject.transform.localScale = new Vector3(-1, 1, 1);
				}
				else if(player.id == 2){
					head.gameObject.transform.localPosition = new Vector3(0.5f, 0, 0);
					head.gameObject.transform.localScale = new Vector3(1, 1, 1);
				}
			}
			else if (player.face == PlayerScript.Facing.Left) {
				//Change head
				tiredHead = heads[2];
				newHead = heads [0];
				ouchHead = heads [6];
				stuckHead = heads [8];
				tauntHead = heads [10];
				if(player.id == 1){
					head.gameObject.transform.localScale = new Vector3(1, 1, 1);
				}
				else if(player.id == 2){
					head.gameObject.transform.localPosition = new Vector3(0.5f, 0, 0);
					head.gameObject.transform.localScale = new Vector3(-1, 1, 1);
				}
				
			}
			
			if (player.astate == PlayerScript.ActiveStatus.Stuck &&
					player.pstate != PlayerScript.PassiveStatus.Bleeding) {
				
				head.sprite = tiredHead;
			} else if (player.astate == PlayerScript.ActiveStatus.Stuck &&
					player.pstate == PlayerScript.PassiveStatus.Bleeding){
				changeHeads+=Time.deltaTime;
				
				if (changeHeads<0.5f){
					head.sprite = ouchHead;
				}
				else{
					head.sprite = stuckHead;
				}
			}				
			else {
				head.sprite = newHead;
				changeHeads = 0;
			}

			for(int i = 0; i<mechanicAbility.Length; i++){
				// Puts the ability renderers on layer player.id + 7: layer 8 for player 1 and 9
				// for player 2. This matches the layer Update gives the rest of the rig outside
				// tutorial 0.
				mechanicAbility[i].gameObject.layer = player.id + 7;
			}

			if (player.id == 1) {
				// Level 1 example: head 16, rhand 18, and ETC[2] and ETC[3] at 12, below every
				// other part.
				slevel = 10*player.endTile.GetComponent<TileScript>().level;
								head.sortingOrder = 6+slevel;
								body.sortingOrder = 4+slevel;
								butt.sortingOrder = 3+slevel;
								rarm.sortingOrder = 7+slevel;
								rhand.sortingOrder = 8+slevel;
								knife.sortingOrder = 7+slevel;
								larm.sortingOrder = 4+slevel;
								lhand.sortingOrder = 5+slevel;
								rleg.sortingOrder = 5+slevel;
								lleg.sortingOrder = 5+slevel;
								ETC[1].sortingOrder = 4+slevel;	
						ETC[2].sortingOrder = 2+slevel;	
						ETC[3].sortingOrder = 2+slevel;	
					
					strlevel = 10*player.endTile.GetComponent<TileScript>().level;
						// Strike parts stack the other way round from the hunter: index 0 is
						// lowest at offset 3, and index 3 highest at offset 6.
						SLeft[0].sortingOrder = 3+strlevel;
					SRight[0].sortingOrder = 3+strlevel;
						SUp[0].sortingOrder = 3+strlevel;
						SDown[0].sortingOrder = 3+strlevel;
						SLeft[1].sortingOrder = 4+strlevel;
					SRight[1].sortingOrder = 4+strlevel;
						SUp[1].sortingOrder = 4+strlevel;
						SDown[1].sortingOrder = 4+strlevel;
						SLeft[2].sortingOrder = 5+strlevel;
					SRight[2].sortingOrder = 5+strlevel;
						SUp[2].sortingOrder = 5+strlevel;
						SDown[2].sortingOrder = 5+strlevel;
						SLeft[3].sortingOrder = 6+strlevel;
					SRight[3].sortingOrder = 6+strlevel;
						SDown[3].sortingOrder = 6+strlevel;
				KUp.sortingOrder = SUp[1].sortingOrder- 1;
				KRight.sortingOrder = SRight[0].sortingOrder+1;
				KLeft.sortingOrder = SLeft[0].sortingOrder+1;
				// KDown goes eleven above SDown[3], so at level 0 it is 6 + 11 = 17.
				KDown.sortingOrder = SDown[3].sortingOrder + 11;
				
				


			} else if (player.id == 2) {
				slevel = 10*player.endTile.GetComponent<TileScript>().level2;
				// Several of player 2's offsets differ from player 1's; e.g. head, body and butt
				// use 5, 3 and 4 instead of 6, 4 and 3. Strike orders use killTile's level2.
				strlevel2 = 10*player.killTile.GetComponent<TileScript>().level2;
								head.sortingOrder = 5+slevel;
								body.sortingOrder = 3+slevel;
								butt.sortingOrder = 4+slevel;
								rarm.sortingOrder = 6+slevel;
								rhand.sortingOrder = 8+slevel;
								knife.sortingOrder = 7+slevel;
								larm.sortingOrder = 3+slevel;
								lhand.sortingOrder = 5+slevel;
								rleg.sortingOrder = 5+slevel;
								lleg.sortingOrder = 5+slevel;
								ETC[1].sortingOrder = 4+slevel;	
						ETC[2].sortingOrder = 2+slevel;	
						ETC[3].sortingOrder = 2+slevel;	
					
						SLeft[0].sortingOrder = 3+strlevel2;
					SRight[0].sortingOrder = 3+strlevel2;
						SUp[0].sortingOrder = 3+strlevel2;
						SDown[0].sortingOrder = 3+strlevel2;
						SLeft[1].sortingOrder = 4+strlevel2;
					SRight[1].sortingOrder = 4+strlevel2;
						SUp[1].sortingOrder = 4+strlevel2;
						SDown[1].sortingOrder = 4+strlevel2;
						SLeft[2].sortingOrder = 5+strlevel2;
					SRight[2].sortingOrder = 5+strlevel2;
						SUp[2].sortingOrder = 5+strlevel2;
						SDown[2].sortingOrder = 5+strlevel2;
						SLeft[3].sortingOrder = 6+strlevel2;
					SRight[3].sortingOrder = 6+strlevel2;
						SDown[3].sortingOrder = 6+strlevel2;
				KUp.sortingOrder = SUp[1].sortingOrder- 1;
				KRight.sortingOrder = SRight[0].sortingOrder+1;
				KLeft.sortingOrder = SLeft[0].sortingOrder+1;
				KDown.sortingOrder = SDown[3].sortingOrder + 11;
				
				
			}
			
			break;
		case Character.hitwoman:
			// Hitwoman only switches between a tired and a default head. There is no bleeding or
			// timer case, and changeHeads is left as it is.
			if ((player.face == PlayerScript.Facing.Right && player.id == 1) || 
					(player.face == PlayerScript.Facing.Left && player.id == 2)){
				//Change head
				tiredHead = heads [3];
				newHead = heads[1];
			}
			else if ((player.face == PlayerScript.Facing.Left && player.id == 1) || 
					(player.face == PlayerScript.Facing.Right && player.id == 2)){
				//Change head 
				tiredHead = heads[2];
				newHead = heads [0];
			}
			
			if (player.astate == PlayerScript.ActiveStatus.Stuck) {
				
				head.sprite = tiredHead;
			} else{
				head.sprite = newHead;
			}
			
			
			// The rope is a LineRenderer, so it gets an order too. Level 1 puts it at 16, between
			// head 15 and rarm 17.
			if (player.id == 1) {
				slevel = 10*player.endTile.GetComponent<TileScript>().level;
								head.sortingOrder = 5+slevel;
								body.sortingOrder = 4+slevel;
								rarm.sortingOrder = 7+slevel;
								rhand.sortingOrder = 8+slevel;
								larm.sortingOrder = 3+slevel;
								lhand.sortingOrder = 5+slevel;
								rleg.sortingOrder = 3+slevel;
								lleg.sortingOrder = 3+slevel;
					rope.sortingOrder = 6 + slevel;
				strlevel = 10*player.endTile.GetComponent<TileScript>().level;
								SUp[0].sortingOrder = 5+strlevel;
								SDown[0].sortingOrder = 5+strlevel;
								SUp[1].sortingOrder = 5+strlevel;
								SDown[1].sortingOrder = 5+strlevel;	
								// KHere is the only K renderer this branch orders.
								KHere.sortingOrder = 7+strlevel;
				
				
			} else if (player.id == 2) {
				slevel = 10*player.endTile.GetComponent<TileScript>().level2;
								head.sortingOrder = 5+slevel;
								body.sortingOrder = 4+slevel;
								rarm.sortingOrder = 7+slevel;
								rhand.sortingOrder = 8+slevel;
								larm.sortingOrder = 3+slevel;
								lhand.sortingOrder = 5+slevel;
								rleg.sortingOrder = 3+slevel;
								lleg.sortingOrder = 3+slevel;
					rope.sortingOrder = 6 + slevel;
				strlevel2 = 10*player.endTile.GetComponent<TileScript>().level2;
								SUp[0].sortingOrder = 5+strlevel2;
								SDown[0].sortingOrder = 5+strlevel2;
								SUp[1].sortingOrder = 5+strlevel2;
								SDown[1].sortingOrder = 5+strlevel2;
								KHere.sortingOrder = 7+strlevel2;
				
				
			}
			
			break;
		}
	}
	// Update is called once per frame
	void Update () {


		//prepare stage animation
		if (GameManager.ins.state == GameManager.GameState.Prepare) {
			//before movement animations
			switch (ch){
			// Prepare state: each character cross-fades to its idle or ready clip and records its
			// shake clip. All but the kid also set the head from facing here. Outside the
			// tutorial-0 path for player 1, sortObjs runs later in this frame and assigns
			// head.sprite again.
			case Character.hunter:
				myAnim.CrossFade("HIdle",0.3f);
				shakeAnim = "HshakeGrass";
				//head up or down
				if (player.face == PlayerScript.Facing.Right) {
					head.sprite = heads[1];
				} else if (player.face == PlayerScript.Facing.Left) {
					head.sprite = heads[0];
				}
				break;
			case Character.kid:
				myAnim.CrossFade("KIdle",0.3f);
				shakeAnim = "KShake";
				break;
			case Character.mechanic:

				if(player.id == 2){
					// Player 2's mechanic and matador heads sit 0.5 units along local x, matching
					// the mechanic branch of sortObjs.
					head.gameObject.transform.localPosition = new Vector3(0.5f, 0, 0);
				}
				myAnim.CrossFade("MIdle",0.1f);
				shakeAnim = "MshakeGrass";
				//head up or down
				if (player.face == PlayerScript.Facing.Right) {
					head.sprite = heads[1];
				} else if (player.face == PlayerScript.Facing.Left) {
					head.sprite = heads[0];
				}
				break;
			case Character.hitwoman:
				myAnim.CrossFade("CIdle",0.1f);
				shakeAnim = "CShake";
				//head up or down
				if (player.face == PlayerScript.Facing.Right) {
					head.sprite = heads[1];
				} else if (player.face == PlayerScript.Facing.Left) {
					head.sprite = heads[0];
				}
				break;
			case Character.matador:
				if(player.id == 2){
					head.gameObject.transform.localPosition = new Vector3(0.5f, 0, 0);
				}
				myAnim.CrossFade("matIdle",0.1f);
				shakeAnim = "matShake";
				//head up or down
				if (player.face == PlayerScript.Facing.Right) {
					head.sprite = heads[1];
				} else if (player.face == PlayerScript.Facing.Left) {
					head.sprite = heads[0];
				}
				break;
			case Character.botanist:
				myAnim.CrossFade("botReady",0.1f);
				shakeAnim = "botShake";
				//head up or down
				if (player.face == PlayerScript.Facing.Right) {
					head.sprite = heads[1];
				} else if (player.face == PlayerScript.Facing.Left) {
					head.sprite = heads[0];
				}
				break;
			}

			//FOR TUTORIAL 0 ONLY
			if (GameManager.ins.tutorial == 0 && player.id == 1) {
					// Tutorial 0 with player 1: every cached renderer goes to layer 0, and orders
					// are set here directly instead of through sortObjs. The level comes from
					// player.tScript: level2 while the camera's startCameraTimer is under 5.5, and
					// level after that.
					foreach(SpriteRenderer a in srenders){
							a.gameObject.layer = 0;
					}
					switch (ch) {
					case Character.hunter:
			if (player.camScript.startCameraTimer < 5.5f) {
					slevel = 10 * (player.tScript.level2);
			} else {
					slevel = 10 * (player.tScript.level);
			}
					// With tScript.level2 at 1 during the first 5.5 s, slevel is 10 and the
					// hunter's head draws at 16.
					head.sortingOrder = 6 + slevel;
					body.sortingOrder = 5 + slevel;
					butt.sortingOrder = 3 + slevel;
					rarm.sortingOrder = 6 + slevel;
					rhand.sortingOrder = 8 + slevel;
					knife.sortingOrder = 7 + slevel;
					larm.sortingOrder = 4 + slevel;
					lhand.sortingOrder = 3 + slevel;
					rleg.sortingOrder = 3 + slevel;
					lleg.sortingOrder = 3 + slevel;
			break;
					case Character.kid:
			if (player.camScript.startCameraTimer < 5.5f) {
					slevel = 10 * (player.tScript.level2);
			} else {
					slevel = 10 * (player.tScript.level);
			}
					head.sortingOrder = 8 + slevel;
					body.sortingOrder = 3 + slevel;
					rarm.sortingOrder = 5 + slevel;
					rhand.sortingOrder = 6 + slevel;
					larm.sortingOrder = 5 + slevel;
					lhand.sortingOrder = 6 + slevel;
					rleg.sortingOrder = 4 + slevel;
					lleg.sortingOrder = 4 + slevel;
					ETC[0].sortingOrder = 7 + slevel;
			break;
					case Character.mechanic:
				
			// Mechanic, hitwoman, matador and botanist reach CameraScript through player.myCamera,
			// while hunter and kid use player.camScript. Both paths compare against the same 5.5
			// threshold.
			if (player.myCamera.GetComponent<CameraScript>().startCameraTimer < 5.5f) {
					slevel = 10 * (player.tScript.level2);
			} else {
					slevel = 10 * (player.tScript.level);
			}
					head.sortingOrder = 5 + slevel;
					body.sortingOrder = 4 + slevel;
					butt.sortingOrder = 4 + slevel;
					rarm.sortingOrder = 6 + slevel;
					rhand.sortingOrder = 8 + slevel;
					knife.sortingOrder = 7 + slevel;
					larm.sortingOrder = 4 + slevel;
					lhand.sortingOrder = 5 + slevel;
					rleg.sortingOrder = 5 + slevel;
					lleg.sortingOrder = 5 + slevel;
					ETC[1].sortingOrder = 4 + slevel;	
					ETC[2].sortingOrder = 3 + slevel;	
					ETC[3].sortingOrder = 3 + slevel;	
					// Ability renderers still go to player.id + 7, layer 8 here, while the rest of
					// the rig stays on layer 0.
					for(int i = 0; i<mechanicAbility.Length; i++){
						mechanicAbility[i].gameObject.layer = player.id + 7;
					}

			break;
					case Character.hitwoman:
			
			if (player.myCamera.GetComponent<CameraScript>().startCameraTimer < 5.5f) {
					slevel = 10 * (player.tScript.level2);
			} else {
					slevel = 10 * (player.tScript.level);
			}
					head.sortingOrder = 5 + slevel;
					body.sortingOrder = 4 + slevel;
					rarm.sortingOrder = 7 + slevel;
					rhand.sortingOrder = 8 + slevel;
					larm.sortingOrder = 3 + slevel;
					lhand.sortingOrder = 5 + slevel;
					rleg.sortingOrder = 3 + slevel;
					lleg.sortingOrder = 3 + slevel;

			break;
					case Character.matador:

			if (player.myCamera.GetComponent<CameraScript>().startCameraTimer < 5.5f) {
					slevel = 10 * (player.tScript.level2);
			} else {
					slevel = 10 * (player.tScript.level);
			}
					head.sortingOrder = 8 + slevel;
					body.sortingOrder = 7 + slevel;
					rarm.sortingOrder = 5 + slevel;
					rhand.sortingOrder = 10 + slevel;
					larm.sortingOrder = 5 + slevel;
					lhand.sortingOrder = 8 + slevel;
					rleg.sortingOrder = 4 + slevel;
					lleg.sortingOrder = 4+ slevel;
					knife.sortingOrder = 9 + slevel;
					ETC[0].sortingOrder = 8 + slevel;
					ETC[1].sortingOrder = 8 + slevel;
					ETC[2].sortingOrder = 8 + slevel;
					// The matador's and botanist's ETC parts also move to player.id + 7.
					ETC[0].gameObject.layer = player.id + 7;
					ETC[1].gameObject.layer = player.id + 7;
					ETC[2].gameObject.layer = player.id + 7;
			break;
					case Character.botanist:
				
			if (player.myCamera.GetComponent<CameraScript>().startCameraTimer < 5.5f) {
					slevel = 10 * (player.tScript.level2);
			} else {
					slevel = 10 * (player.tScript.level);
			}
					head.sortingOrder = 7 + slevel;
					body.sortingOrder = 6 + slevel;
					rarm.sortingOrder = 8 + slevel;
					rhand.sortingOrder = 9 + slevel;
					larm.sortingOrder = 5 + slevel;
					lhand.sortingOrder = 8 + slevel;
					rleg.sortingOrder = 5 + slevel;
					lleg.sortingOrder= 5 + slevel;
					knife.sortingOrder = 7 + slevel;
					ETC[0].sortingOrder = 7 + slevel;
					ETC[0].gameObject.layer = player.id + 7;
					ETC[1].gameObject.layer = player.id + 7;
			break;
					}
			} else if (GameManager.ins.tutorial > 0 || player.id == 2) {

				//all characters outside controls -- to move out of tutorial 0

				foreach(SpriteRenderer a in srenders){
					// With tutorial above 0, or for player 2, all cached renderers and all four
					// strike arrays go to layer player.id + 7: 8 for player 1, 9 for player 2.
					a.gameObject.layer = player.id + 7;
				}
				foreach(SpriteRenderer a in SLeft){
					a.gameObject.layer = player.id+7;
				}
				foreach(SpriteRenderer a in SRight){
					a.gameObject.layer = player.id+7;
				}
				foreach(SpriteRenderer a in SUp){
					a.gameObject.layer = player.id+7;
				}
				foreach(SpriteRenderer a in SDown){
					a.gameObject.layer = player.id+7;
				}

				// The five K renderers move too, except for the hitwoman and the kid.
				if(ch != Character.hitwoman && ch!= Character.kid){
				KLeft.gameObject.layer = player.id + 7;
				KRight.gameObject.layer = player.id + 7;
				KDown.gameObject.layer = player.id + 7;
				KUp.gameObject.layer = player.id + 7;
				KHere.gameObject.layer = player.id + 7;
				}
				// Draw orders and the head sprite for this frame then come from sortObjs.
				sortObjs(ch);

			}
			else if (GameManager.ins.tutorial >= 1) {
				
				sortObjs(ch);
			}
			
			//game stage animation
			
		} else if (GameManager.ins.state == GameManager.GameState.Game) {

			// Tinting is only changed while the passive state is Fine. Other states keep
			// whatever color they last had. Alpha is copied from the current color, so fades still
			// work.
			if (player.visibility == 0 && player.pstate == PlayerScript.PassiveStatus.Fine) {
					foreach(SpriteRenderer a in srenders){
							a.color = new Color(0.6f,0.6f,0.6f,a.color.a);
					}
			} else if (player.visibility != 0 && player.pstate == PlayerScript.PassiveStatus.Fine) {
					foreach(SpriteRenderer a in srenders){
							a.color = new Color(1,1,1,a.color.a);
					}
			}
			// Knife tint follows player.power rather than ch. For any power but Hitwoman, the
			// knife turns black while Idle or Stuck and white otherwise, reset on each frame.
			if(player.power != PlayerScript.Power.Hitwoman){
			if (player.astate == PlayerScript.ActiveStatus.Idle ||
			    player.astate == PlayerScript.ActiveStatus.Stuck) {
					knife.color = new Color(0,0,0,1);
			} else {
					knife.color = new Color(1,1,1,1);
			}
			}
			else if (player.power == PlayerScript.Power.Hitwoman){
				// For the Hitwoman power, the rope hides while idle, stuck, aiming or blinded. Any
				// other state clears aimPlayed, so the next aim can play its clip again.
				if (player.astate == PlayerScript.ActiveStatus.Idle||
				    player.astate == PlayerScript.ActiveStatus.Stuck||
				    player.aiming||
				    player.pstate == PlayerScript.PassiveStatus.Blinded){
					rope.enabled = false;

				}
				else{
					
					aimPlayed = false; 
				}
			}
			//check levels for all sprites -- CHANGED LEVELS
			
			sortObjs(ch);
			//game stage character animations
			switch (ch) {
				//MOVEMENT CHARACTERS
			case Character.hunter:

				// Hunter clips per astate. Idle and Ready set the base clip names and, while
				// player.playedAnim is false, cross-fade to the standing clip at visibility 1 or 2
				// or the crouched clip at 0. A raised shakingGrass plays shakeAnim and is cleared,
				// so it plays once.
				switch (player.astate){
				case PlayerScript.ActiveStatus.Idle:
					hunterAnim = "HIdle";
					hunterCrouchAnim = "HCrouch";
					if(player.visibility==1||player.visibility==2){
						if(!player.playedAnim){
					myAnim.CrossFade(hunterAnim,0.3f);
						}
					}
					else if(player.visibility==0){
						if(!player.playedAnim){
					myAnim.CrossFade(hunterCrouchAnim,0.3f);
						}
					}
					if (player.shakingGrass){
						myAnim.CrossFade(shakeAnim,0.1f);
						player.shakingGrass = false;
					}
						

					break;
				case PlayerScript.ActiveStatus.Ready:
					hunterAnim = "HIdleReady";
					hunterCrouchAnim = "HCrouchReady";
					if(player.visibility==1||player.visibility==2){
						if(!player.playedAnim){
							myAnim.CrossFade(hunterAnim,0.3f);
						}
					}
					else if(player.visibility==0){
						if(!player.playedAnim){
							myAnim.CrossFade(hunterCrouchAnim,0.3f);
						}
					}
					if (player.shakingGrass){
						myAnim.CrossFade(shakeAnim,0.1f);
						player.shakingGrass = false;
					}
					
					// When input_ability and abilScript.oneOff are both true, the knife renderer
					// is switched off and Hdog starts. The CrossFade right after begins blending
					// back to hunterAnim over 0.3 s.
					if (player.input_ability && player.abilScript.oneOff){
						knife.enabled = false;
						myAnim.Play("Hdog");
						myAnim.CrossFade(hunterAnim,0.3f);
					}
					
					break;
					
				case PlayerScript.ActiveStatus.Stuck:
					
					// Stuck cuts to the tired or ouch clip with Play, without a blend.
					if (player.pstate != PlayerScript.PassiveStatus.Bleeding){
						myAnim.Play("HTired");
					}
					else if ( player.pstate == PlayerScript.PassiveStatus.Bleeding){
						myAnim.Play("HOuch");
					}
					break;
				case PlayerScript.ActiveStatus.Prepare:
					// Prepare picks the wind-up clip from strikeRange 1 or 2 and sets readyTo on
					// each frame. Any other range plays no clip but still arms readyTo.
					if (player.strikeRange == 1) {
							myAnim.CrossFade ("HPrepare",0.1f);
					} else if (player.strikeRange == 2) {
							myAnim.CrossFade ("HPrepare2",0.1f);
					}			
					readyTo = true;
					break;
				case PlayerScript.ActiveStatus.Attacking:
					// With readyTo set, the plain attack plays when killed is false. When killed
					// is true, KHere is first lifted one above rhand so it draws over the hand
					// during HWin.
					if (readyTo && !killed) {
						myAnim.CrossFade ("HPrepare2",0.1f);
						myAnim.CrossFade ("HAttack",0.1f);
						//after attack turnOff
						readyTo = false;
					} else if (readyTo && killed) {
						KHere.sortingOrder = rhand.sortingOrder+1;
						myAnim.CrossFade("HWin",0.1f);
						readyTo = false;
					}
					break;
				case PlayerScript.ActiveStatus.Striking:
					// Striking acts only while endTile is not tagged TrapTile. On a trap tile
					// readyTo stays set, so a later frame in an astate not listed here can still
					// start HWin through the default branch.
					if (readyTo && (player.endTile.tag != "TrapTile")) {
						// willTouch() or killed chooses the directional win clip over the plain
						// strike. The matching K renderer is re-ordered first; e.g. at level 0,
						// SRight[0] is 6, so KRight becomes 4.
						if (player.willTouch() || killed) {
							switch (player.face){
							case PlayerScript.Facing.Up:
								// SUp[3] is 3 + strlevel, so KUp lands at strlevel - 2, which is
								// -2 at level 0.
								KUp.sortingOrder = SUp[3].sortingOrder  - 5;
								myAnim.Play ("HUWin");
								break;
							case PlayerScript.Facing.Down:
								// SDown[1] is 5 + strlevel, giving KDown 13 + strlevel.
								KDown.sortingOrder = SDown[1].sortingOrder +8;
								myAnim.Play ("HDWin");
								break;
							case PlayerScript.Facing.Right:
								KRight.sortingOrder = SRight[0].sortingOrder - 2;
								myAnim.Play ("HRWin");
								break;
							case PlayerScript.Facing.Left:
								KLeft.sortingOrder = SLeft[0].sortingOrder -2;
								myAnim.Play ("HLWin");
								break;
							}
							//after attack turnOff
						} else {
							switch (player.face){
							case PlayerScript.Facing.Up:
								myAnim.Play ("HUStrike");
								break;
							case PlayerScript.Facing.Down:
								myAnim.Play ("HDStrike");
								break;
							case PlayerScript.Facing.Right:
								myAnim.Play ("HRStrike");
								break;
							case PlayerScript.Facing.Left:
								myAnim.Play ("HLStrike");
								break;
							}
						}
						// Cleared after either clip, so one strike clip follows each Prepare.
						readyTo = false;
					}
					break;
				default:
					// Any astate not listed above still completes a pending attack: killed or
					// touching() starts HWin, with KHere above the hand.
					if (readyTo) {
						if (killed||player.touching()) {
							KHere.sortingOrder = rhand.sortingOrder+1;
							myAnim.CrossFade("HWin",0.1f);
							readyTo = false;
						}
						
					}
					break;
				}
			break;
				case Character.kid:
					
					// The kid checks its ability before the astate switch. boyAnim here holds the
					// name stored by that switch on an earlier frame, so the blend goes back to
					// the last Idle or Ready clip.
					if (player.input_ability && player.abilScript.oneOff && player.astate == PlayerScript.ActiveStatus.Ready){
						// heads[5] is the same sprite sortObjs uses as the kid's ouchHead.
						head.sprite = heads[5];
						myAnim.Play ("KAbility");
						myAnim.CrossFade(boyAnim,0.3f);
					}
					switch (player.astate){
					case PlayerScript.ActiveStatus.Idle:
						boyAnim = "KIdle";
						boyCrouchAnim = "KCrouch";
						if(player.visibility==1||player.visibility==2){
							
							if(!player.playedAnim){
								myAnim.CrossFade(boyAnim,0.1f);
							}
						}
						else if(player.visibility==0){
							
							if(!player.playedAnim){
								myAnim.CrossFade(boyCrouchAnim,0.4f);
							}
						}
						if (player.shakingGrass){
							myAnim.CrossFade(shakeAnim,0.1f);
							player.shakingGrass = false;
						}
						
						
						break;
					case PlayerScript.ActiveStatus.Ready:
						boyAnim = "KReady";
						boyCrouchAnim = "KCrouchReady";
						if(player.visibility==1||player.visibility==2){
						
							if(!player.playedAnim){
								myAnim.CrossFade(boyAnim,0.1f);
							}
						}
						else if(player.visibility==0){
							
							if(!player.playedAnim){
								myAnim.CrossFade(boyCrouchAnim,0.4f);
							}
						}
						if (player.shakingGrass){
							myAnim.CrossFade(shakeAnim,0.1f);
							player.shakingGrass = false;
						}
						break;
					case PlayerScript.ActiveStatus.Stuck:
						if (player.pstate != PlayerScript.PassiveStatus.Bleeding){
							myAnim.CrossFade("KTired",0.2f);
						}
						else if (player.pstate == PlayerScript.PassiveStatus.Bleeding){
							myAnim.CrossFade("KOuch",0.2f);
						}
						break;
					case PlayerScript.ActiveStatus.Prepare:
						myAnim.CrossFade("KPrepare",0.1f); 
							readyTo = true;
						break;
					case PlayerScript.ActiveStatus.Attacking:
							if (readyTo && !killed){
							// Attack on the player's own tile: KAttackHere plays when killed is
							// false. Otherwise the head switches to heads[0] before KKillHere.
							myAnim.CrossFade("KAttackHere",0.2f);
							readyTo = false;
							} else if (readyTo && killed){
							head.sprite = heads[0];
							myAnim.CrossFade("KKillHere",0.1f);
							readyTo = false;
						}
						break;
					case PlayerScript.ActiveStatus.Slashing:
							// Slashing needs slashed and readyTo with slashKilled false. A slash
							// that kills is left to the default branch, which plays the
							// directional kill clip.
							if (slashed && readyTo && !slashKilled){
							switch (player.face){
							case PlayerScript.Facing.Up:
								myAnim.Play("KAttackUp");
								break;
							case PlayerScript.Facing.Down:
								myAnim.Play ("KAttackDown");
								break;
							case PlayerScript.Facing.Right:
								// Side clips swap between players. Player 1 plays KAttackL facing
								// Right and KAttackSides facing Left; player 2 does the reverse.
								if(player.id == 1){
									myAnim.Play ("KAttackL");
								}
								else{
									myAnim.Play ("KAttackSides");
								}
								break;
							case PlayerScript.Facing.Left:
								if(player.id == 1){
										myAnim.Play ("KAttackSides");
								}
								else{
									myAnim.Play ("KAttackL");
								}
								break;
							}
				
							//after attack turnOff
							readyTo = false;
						}
						break;
					default:
						// Default first serves a pending slash kill by direction, with the same
						// player swap. Failing that, a touch or kill on the spot plays KKillHere.
						if (slashKilled && readyTo){
							switch (player.face){
							case PlayerScript.Facing.Up:
								myAnim.Play("KKillUp");
								break;
							case PlayerScript.Facing.Down:
								myAnim.Play ("KKillDown");
								break;
							case PlayerScript.Facing.Right:
								if(player.id == 1){
									myAnim.Play ("KKillL");
								}
								else{
									myAnim.Play ("KKillSides");
								}
								break;
							case PlayerScript.Facing.Left:
								if(player.id == 1){
									myAnim.Play ("KKillSides");
								}
								else{
									myAnim.Play ("KKillL");
								}
								break;
							}
							readyTo = false;
						}
						//touched player
						else if (player.touching()|| killed) {
							if (readyTo){
								head.sprite = heads[0];
							myAnim.CrossFade("KKillHere",0.1f);
							readyTo = false;
							}
						}
						break;
					}
				break;
				//TIME POWER CHARACTERS
				case Character.mechanic:
				// Mechanic ability: ability renderers take the body tint for the current
				// visibility (0.6 grey at 0, white at 1 or 2, alpha kept). Index 0 gets heads[13]
				// or heads[12] by player, and all get orders in the tile band before Mflashbang
				// plays. mechanicAbility needs at least seven entries and heads at least fourteen.
				if (player.input_ability && player.abilScript.oneOff && player.astate == PlayerScript.ActiveStatus.Ready){
					switch (player.visibility){
						case 0:
					foreach(SpriteRenderer b in mechanicAbility){
							b.color = new Color(0.6f,0.6f,0.6f,b.color.a);
							
					}
						break;
						case 1:
						case 2: foreach(SpriteRenderer b in mechanicAbility){
							b.color = new Color(1,1,1,b.color.a);
							
						}
						break;
						}
						// Level 1 example for player 1: mechanicAbility[1] at 17, [0] at 16, and
						// [2] and [4] at 13.
						if(player.id == 1){
							slevel = 10*player.endTile.GetComponent<TileScript>().level;
							mechanicAbility[0].sprite = heads[13];
							mechanicAbility[0].sortingOrder = 6+slevel;
							mechanicAbility[1].sortingOrder = 7+slevel;
							mechanicAbility[2].sortingOrder = 3+slevel;
							mechanicAbility[3].sortingOrder = 4+slevel;
							mechanicAbility[4].sortingOrder = 3+slevel;
							mechanicAbility[5].sortingOrder = 4+slevel;
							mechanicAbility[6].sortingOrder = 5+slevel;

						}
						else if(player.id == 2){
							slevel = 10*player.endTile.GetComponent<TileScript>().level2;
							mechanicAbility[0].sprite = heads[12];
							mechanicAbility[0].sortingOrder = 6+slevel;
							mechanicAbility[1].sortingOrder = 7+slevel;
							mechanicAbility[2].sortingOrder = 3+slevel;
							mechanicAbility[3].sortingOrder = 4+slevel;
							mechanicAbility[4].sortingOrder = 3+slevel;
							mechanicAbility[5].sortingOrder = 4+slevel;
							mechanicAbility[6].sortingOrder = 5+slevel;

						}

					myAnim.Play ("Mflashbang");
				}

				switch (player.astate){
				case PlayerScript.ActiveStatus.Idle:
					MAnim = "MIdle";
					MCrouchAnim = "MCrouch";
					if(player.visibility==1||player.visibility==2){
						if(!player.playedAnim){
							myAnim.CrossFade(MAnim,0.1f);
						}
					}
					else if(player.visibility==0){
						if(!player.playedAnim){
							myAnim.CrossFade(MCrouchAnim,0.1f);
						}
					}
					if (player.shakingGrass){
						myAnim.CrossFade(shakeAnim,0.1f);
						player.shakingGrass = false;
					}
					
					break;
				case PlayerScript.ActiveStatus.Ready:
					MAnim = "MReady";
					MCrouchAnim = "MCrouchReady";
					if(player.visibility==1||player.visibility==2){
						if(!player.playedAnim){
							myAnim.CrossFade(MAnim,0.1f);
						}
					}
					else if(player.visibility==0){
						if(!player.playedAnim){
							myAnim.CrossFade(MCrouchAnim,0.1f);
						}
					}
					if (player.shakingGrass){
						myAnim.CrossFade(shakeAnim,0.1f);
						player.shakingGrass = false;
					}
					break;
				case PlayerScript.ActiveStatus.Stuck:
					if (player.pstate != PlayerScript.PassiveStatus.Bleeding){
						myAnim.Play("MTired");
					}
					else if ( player.pstate == PlayerScript.PassiveStatus.Bleeding){
						myAnim.Play("MOuch");
					}
					break;
				case PlayerScript.ActiveStatus.Prepare:
					if (player.strikeRange == 1) {
						myAnim.CrossFade ("MPrepare",0.1f);
					} else if (player.strikeRange == 2) {
						myAnim.CrossFade ("MPrepare2",0.1f);
					}
					readyTo = true;
					break;
				case PlayerScript.ActiveStatus.Attacking:
					if (readyTo && !killed) {
						myAnim.CrossFade ("MAttack",0.1f);
						readyTo = false;
					} else if (readyTo && killed) {
						// A win here resets the head to heads[0] and puts KHere one above the
						// knife.
						head.sprite = heads[0];
						KHere.sortingOrder = knife.sortingOrder+1;
						myAnim.CrossFade("MWin",0.1f);
						readyTo = false;
					}
					break;
				case PlayerScript.ActiveStatus.Striking:
					if (readyTo && (player.endTile.tag != "TrapTile")) {
						if (player.willTouch() || killed) {
							switch (player.face){
							case PlayerScript.Facing.Up:
								if(player.id == 2){
									// For player 2, the strike sprites and, for side wins, the
									// whole rig are mirrored with a negative x scale. This class
									// writes no other value to these scales, so the mirror remains
									// on later frames.
									SUp[1].gameObject.transform.localScale = new Vector3(-0.11f, 0.11f, 0.11f);
								}
								myAnim.Play ("MUWin");
								break;
							case PlayerScript.Facing.Down:
								if(player.id == 2){
									SDown[1].gameObject.transform.localScale = new Vector3(-0.11f, 0.11f, 0.11f);
								}
								myAnim.Play ("MDWin");
								break;
							case PlayerScript.Facing.Right:
								if(player.id == 1){
									myAnim.Play ("MRWin");
								}
								else if(player.id == 2){
									gameObject.transform.localScale = new Vector3(-1.1f, 1.1f, 1.1f);
									myAnim.Play ("MRWin");
								}
								break;
							case PlayerScript.Facing.Left:
								if(player.id == 1){
									myAnim.Play ("MLWin");
								}
								else if(player.id == 2){
									gameObject.transform.localScale = new Vector3(-1.1f, 1.1f, 1.1f);
									myAnim.Play ("MLWin");
								}
								break;
							}
						} else {
							switch (player.face){
							case PlayerScript.Facing.Up:
								if(player.id == 2){
									SUp[1].gameObject.transform.localScale = new Vector3(-0.11f, 0.11f, 0.11f);
								}
								myAnim.Play ("MStrikeUp");
								break;
							case PlayerScript.Facing.Down:
								if(player.id == 2){
									SDown[1].gameObject.transform.localScale = new Vector3(-0.11f, 0.11f, 0.11f);
								}
								myAnim.Play ("MStrikeDown");
								break;
							case PlayerScript.Facing.Right:
								if(player.id == 2){
									SRight[1].gameObject.transform.localScale = new Vector3(-0.11f, 0.11f, 0.11f);
								}
								myAnim.Play ("MStrikeRight");
								break;
							case PlayerScript.Facing.Left:
								if(player.id == 1){
									myAnim.Play ("MStrikeLeft");
								}
								else if(player.id == 2){
										myAnim.Play("MStrikeLeft2");
									SLeft[1].gameObject.transform.localScale = new Vector3(-0.11f, 0.11f, 0.11f);
								}
								break;
							}
						}
						readyTo = false;
					}
					break;
				default:
					if (readyTo) {
						if (killed||player.touching()) {
							head.sprite = heads[0];
							KHere.sortingOrder = knife.sortingOrder+1;
							myAnim.CrossFade("MWin",0.1f);
							readyTo = false;
						}
						
					}
					break;
				}
				break;
			case Character.hitwoman:
					// Plays the hit clip once per shot. shootPlayed stays true until the next aim
					// clears it.
					if (shot && !shootPlayed) {
						// The rope hides when the hit clip starts. Side clips swap by player as in
						// the aim and shoot clips: facing Left, player 1 plays CHitL and player 2
						// plays CHitR.
						rope.enabled = false;
					switch (player.face){
					case PlayerScript.Facing.Left:
								if (player.id == 1) {
										myAnim.Play ("CHitL");
								} else {
										myAnim.Play ("CHitR");
								}
								break;
							case PlayerScript.Facing.Right:
								if (player.id == 1) {
										myAnim.Play ("CHitR");
								} else {
										myAnim.Play ("CHitL");
								}
								break;
							case PlayerScript.Facing.Up:
								myAnim.Play ("CHitUp");
								break;
							case PlayerScript.Facing.Down:
								myAnim.Play ("CHitDown");
								break;
							}
							shooting = false;
			shootPlayed = true;
			}
					// Hitwoman clips per astate. In Idle the base clip follows visibility as for
					// the other characters. The ability test chooses between two poses: rope
					// hidden with hands from rhands[0] and rhands[1], or rope shown with rhands[2]
					// and rhands[3].
					switch (player.astate){
					case PlayerScript.ActiveStatus.Idle:
						HAnim = "CIdle";
						HCrouch = "CCrouch";
						if(player.visibility==1||player.visibility==2){
							if(!player.playedAnim){
								myAnim.CrossFade (HAnim,0.1f);
							}
						}
						else if(player.visibility==0){
							if(!player.playedAnim){
								myAnim.CrossFade (HCrouch,0.1f);
							}
						}
						//reset everything
						
						if (player.input_ability && player.abilScript.oneOff && player.astate == PlayerScript.ActiveStatus.Ready){
								rope.enabled = false;
								rhand.sprite = rhands[0];
								lhand.sprite = rhands[1];
							} else{
								rope.enabled = true;
								rhand.sprite = rhands[2];
								lhand.sprite = rhands[3];
							}
						if (player.shakingGrass){
							myAnim.CrossFade(shakeAnim,0.1f);
							player.shakingGrass = false;
						}
						break;
			case PlayerScript.ActiveStatus.Ready:
				HAnim = "CReady";
				HCrouch = "CCrouchReady";
						// Ready runs in three phases. Aiming hides the rope, resets shootTimer and
						// shootPlayed, and plays the directional aim clip once. When oneOff is
						// false, shot is not set and shootTimer is under 1.2 s, the shoot clip
						// plays once. Otherwise, while playedAnim is false, the base clip returns
						// and aimPlayed and shooting are cleared.
						if (player.input_ability && player.abilScript.oneOff && player.aiming && player.astate == PlayerScript.ActiveStatus.Ready){
								rope.enabled = false;
								// Each aim readies the next shot's clip and timer.
								shootTimer = 0;
								shootPlayed = false;
								
								if (!aimPlayed){
									switch (player.face){
									case PlayerScript.Facing.Left:
										if (player.id == 1) {
											myAnim.Play("CAimL");
										} else {
											myAnim.Play("CAimR");
										}
										break;
									case PlayerScript.Facing.Right:
										if (player.id == 1) {
											myAnim.Play("CAimR");
										} else {
											myAnim.Play("CAimL");
										}
										break;
									case PlayerScript.Facing.Up:
										myAnim.Play("CAimU");
										break;
									case PlayerScript.Facing.Down:
											myAnim.Play("CAimD");
										break;
									}

									aimPlayed = true;
								}
								
						
						}
						//Shoot
						else if (!player.abilScript.oneOff && shootTimer<1.2f && !shot){
							// At 60 frames per second the timer passes 1.2 after about 72 frames.
							// After that, the last branch restores the base clip.
							shootTimer += Time.deltaTime;
							rope.enabled = false;

							if (!shootPlayed){
								switch (player.face){
								case PlayerScript.Facing.Left:
									if (player.id == 1) {
										myAnim.Play("CShootL");
									} else {
										myAnim.Play("CShootR");
									}
									break;
								case PlayerScript.Facing.Right:
									if (player.id == 1) {
										myAnim.Play("CShootR");
									} else {
										myAnim.Play("CShootL");
									}
									break;
								case PlayerScript.Facing.Up:
									myAnim.Play("CShootUp");
									break;
								case PlayerScript.Facing.Down:
									myAnim.Play ("CShootDown");
									break;
								}
								shootPlayed = true;
							}
								
						}
						else {
							if(player.visibility==1||player.visibility==2){
								if(!player.playedAnim){
									
									shooting = false;
									aimPlayed = false;
									myAnim.CrossFade (HAnim,0.1f);
								}
							}
							else if(player.visibility==0){
								if(!player.playedAnim){
									
									shooting = false;
									aimPlayed = false;
									myAnim.CrossFade (HCrouch,0.1f);
								}
							}
						}
				
				// && binds tighter than ||, so this reads as (input_ability && Ready && oneOff) ||
				// shooting. shooting alone keeps the shooting hand pose and the hidden rope.
				if (player.input_ability && player.astate == PlayerScript.ActiveStatus.Ready && player.abilScript.oneOff || shooting){
					rope.enabled = false;
					rhand.sprite = rhands[0];
					lhand.sprite = rhands[1];
				} else{
					rope.enabled = true;
					rhand.sprite = rhands[2];
					lhand.sprite = rhands[3];
				}
				if (player.shakingGrass){
					myAnim.CrossFade(shakeAnim,0.1f);
					player.shakingGrass = false;
				}
				break;
					case PlayerScript.ActiveStatus.Stuck:
						if (player.pstate != PlayerScript.PassiveStatus.Bleeding){
								myAnim.Play ("CStuck");
						} else if ( player.pstate == PlayerScript.PassiveStatus.Bleeding){
								myAnim.Play ("COuch");
						}
						break;
					case PlayerScript.ActiveStatus.Prepare:
					
					// Prepare shows the rope and arms readyTo.
					rope.enabled = true;
					myAnim.CrossFade("CPrepare",0.1f);
					readyTo = true;
					break;
					
					case PlayerScript.ActiveStatus.Striking:
					//trap/taunt uses Striking
					case PlayerScript.ActiveStatus.Attacking:
					rope.enabled = true;
					// Striking and Attacking share one clip pair. CAttack plays when killed is
					// false; otherwise the head takes heads[0] and CKill plays.
					if (readyTo && !killed) {
					myAnim.CrossFade ("CAttack",0.1f);
					//after attack turnOff
					readyTo = false;
					} else if (readyTo && (killed || player.touching())) {
							head.sprite = heads[0];
						myAnim.CrossFade ("CKill",0.1f);
						readyTo = false;
					}
						
					
					break;
					
					default:
							// In any other astate, a pending readyTo plays CKill when killed is
							// true or touching() reports contact.
							if (readyTo && (killed || player.touching())){
								//touching check
								head.sprite = heads[0];
								myAnim.CrossFade ("CKill",0.1f);
								readyTo = false;
							}
							
					break;
			}
				break;
				case Character.matador:
				switch(player.astate){
				case PlayerScript.ActiveStatus.Idle:
					matAnim = "matIdle";
					matCrouchAnim = "matCrouchIdle";
					// The matador turns the knife back on in Idle, Ready, Prepare, Attacking and
					// Striking, after its ability hid it.
					knife.enabled = true;
					if(player.visibility==1||player.visibility==2){
						if(!player.playedAnim){
							myAnim.CrossFade(matAnim,0.3f);
						}
					}
					else if(player.visibility==0){
						if(!player.playedAnim){
							myAnim.CrossFade (matCrouchAnim,0.3f);
						}
					}
					if (player.shakingGrass){
						myAnim.CrossFade(shakeAnim,0.1f);
						player.shakingGrass = false;
					}
					break;
				case PlayerScript.ActiveStatus.Ready:
					
					matAnim = "matReady";
					matCrouchAnim = "matCrouchReady";
					knife.enabled = true;
					if(player.visibility==1||player.visibility==2){
						if(!player.playedAnim){
							myAnim.CrossFade(matAnim,0.3f);
						}
					}
					else if(player.visibility==0){
						if(!player.playedAnim){
							myAnim.CrossFade(matCrouchAnim,0.3f);
						}
					}
					if (player.shakingGrass){
						myAnim.CrossFade(shakeAnim,0.1f);
						player.shakingGrass = false;
					}

					// The ability lifts ETC[0] to ETC[2] to 9 above slevel, the value left by this
					// frame's sortObjs call, then starts matBull before blending back. Without the
					// ability, those three renderers are disabled on each Ready frame.
					if (player.input_ability && player.abilScript.oneOff){
						knife.enabled = false;
						ETC[0].sortingOrder = 9+slevel;
						ETC[1].sortingOrder = 9+slevel;
						ETC[2].sortingOrder = 9+slevel;
						myAnim.Play("matBull");
						myAnim.CrossFade(matAnim,0.3f);
					} else{
						ETC[0].enabled = false;
						ETC[1].enabled = false;
						ETC[2].enabled = false;
					}	
					break;
				case PlayerScript.ActiveStatus.Stuck:
					if (player.pstate != PlayerScript.PassiveStatus.Bleeding){
						myAnim.Play("matTired");
					}
					else if ( player.pstate == PlayerScript.PassiveStatus.Bleeding){
						myAnim.CrossFade("matOuch",0.2f);
					}
					
					break;
					
				case PlayerScript.ActiveStatus.Prepare:
					knife.enabled = true;
					if (player.strikeRange == 1) {
						myAnim.CrossFade ("matPrepare",0.1f);
					} else if (player.strikeRange == 2) {
						myAnim.CrossFade ("matPrepare2",0.1f);
					}
					readyTo = true;
					break;
				case PlayerScript.ActiveStatus.Attacking:
					knife.enabled = true;
					if (readyTo && !killed) {
						myAnim.CrossFade ("matPrepare2",0.1f);
						myAnim.CrossFade ("matHere",0.1f);
						//after attack turnOff
						readyTo = false;
					} else if (readyTo && killed) {
						// KHere goes one above rhand so it draws over the hand during matKillHere.
						KHere.sortingOrder = rhand.sortingOrder+1;
						myAnim.Play ("matKillHere");
						readyTo = false;
					}
					
					break;
				case PlayerScript.ActiveStatus.Striking:
					knife.enabled = true;
					if (readyTo && (player.endTile.tag != "TrapTile")) {
						if (player.willTouch() || killed) {
							switch (player.face){
							case PlayerScript.Facing.Up:
								myAnim.Play ("matKillUp");
								break;
							case PlayerScript.Facing.Down:
								myAnim.Play ("matKillDown");
								break;
							case PlayerScript.Facing.Right:
								// Side clips swap between players: facing Right, player 1 plays
								// the Right clip and player 2 the Left clip. This matches the
								// facing pairs in sortObjs.
								if(player.id == 1){
									myAnim.Play ("matKillRight");
								} else {
									myAnim.Play ("matKillLeft");
								}
								break;
							case PlayerScript.Facing.Left:
								if(player.id == 1){
									
									myAnim.Play ("matKillLeft");
								} else {
									myAnim.Play ("matKillRight");
								}
								break;
							}
							//after attack turnOff
						} else {
							switch (player.face){
							case PlayerScript.Facing.Up:
								myAnim.Play ("matUp");
								break;
							case PlayerScript.Facing.Down:
								myAnim.Play ("matDown");
								break;
							case PlayerScript.Facing.Right:
								if(player.id == 1){
									myAnim.Play ("matRight");
								}else{
									
									myAnim.Play ("matLeft");
								}
								break;
							case PlayerScript.Facing.Left:
								if(player.id == 1){
									
									myAnim.Play ("matLeft");
								}else{
									myAnim.Play ("matRight");
								}
								break;
							}
						}
						readyTo = false;
					}
					break;
					
				default:
					if (readyTo) {
						if (killed||player.touching()) {
							myAnim.CrossFade("matKillHere",0.1f);
							readyTo = false;
						}
						
					}
					break;
				}
				break;
			case Character.botanist:
				switch(player.astate){
				case PlayerScript.ActiveStatus.Idle:
					// The botanist follows the matador's layout: the knife is on in most states,
					// and the base clip is chosen by visibility when playedAnim is false.
					BAnim = "botReady";
					BCrouchAnim = "botCrouchReady";
					knife.enabled = true;
					if(player.visibility==1||player.visibility==2){
						if(!player.playedAnim){
							myAnim.CrossFade(BAnim,0.3f);
						}
					}
					else if(player.visibility==0){
						if(!player.playedAnim){
							myAnim.CrossFade (BCrouchAnim,0.3f);
						}
					}
					if (player.shakingGrass){
						myAnim.CrossFade(shakeAnim,0.1f);
						player.shakingGrass = false;
					}
					break;
				case PlayerScript.ActiveStatus.Ready:
					BAnim = "botIdle";
					BCrouchAnim = "botCrouchIdle";
					knife.enabled = true;
					if(player.visibility==1||player.visibility==2){
						if(!player.playedAnim){
							myAnim.CrossFade(BAnim,0.3f);
						}
					}
					else if(player.visibility==0){
						if(!player.playedAnim){
							myAnim.CrossFade (BCrouchAnim,0.3f);
						}
					}
					if (player.shakingGrass){
						myAnim.CrossFade(shakeAnim,0.1f);
						player.shakingGrass = false;
					}
					// The ability hides the knife and ETC[0], lifts ETC[1] to 9 above slevel, and
					// plays botFlower before fading back to BAnim.
					if (player.input_ability && player.abilScript.oneOff){
						knife.enabled = false;
						ETC[0].enabled = false;
						ETC[1].sortingOrder = 9+slevel;
						myAnim.Play("botFlower");
						myAnim.CrossFade(BAnim,0.3f);
					}
					break;
				case PlayerScript.ActiveStatus.Stuck:
					if (player.pstate != PlayerScript.PassiveStatus.Bleeding){
						myAnim.Play("botTired");
					}
					else if ( player.pstate == PlayerScript.PassiveStatus.Bleeding){
						myAnim.CrossFade("botOuch",0.2f);
					}
					break;
				case PlayerScript.ActiveStatus.Prepare:

					knife.enabled = true;
					if (player.strikeRange == 1) {
						myAnim.CrossFade ("botPrepare2",0.1f);
					} else if (player.strikeRange == 2) {
						myAnim.CrossFade ("botPrepare2",0.1f);
					}
					readyTo = true;
					break;
				case PlayerScript.ActiveStatus.Attacking:
					knife.enabled = true;
					if (readyTo && !killed) {
						
						// Attack and win on the botanist's own tile cut in with Play rather than
						// CrossFade.
						myAnim.Play ("botHere");
						readyTo = false;
					} else if (readyTo && killed) {
						
						myAnim.Play ("botKillHere");
						readyTo = false;
					}
					

					break;
				case PlayerScript.ActiveStatus.Striking:
					knife.enabled = true;
					if (readyTo && (player.endTile.tag != "TrapTile")) {
						if (player.willTouch() || killed) {
							switch (player.face){
							case PlayerScript.Facing.Up:
								myAnim.Play ("botKillUp");
								break;
							case PlayerScript.Facing.Down:
								myAnim.Play ("botKillDown");
								break;
							case PlayerScript.Facing.Right:
								if(player.id == 1){
									myAnim.Play ("botKillRight");
								} else{ 
									myAnim.Play ("botKillLeft");
								}
								break;
							case PlayerScript.Facing.Left:
								if(player.id == 1){
									
									myAnim.Play ("botKillLeft");
								} else{ 
									myAnim.Play ("botKillRight");
								}
								break;
							}
							//after attack turnOff
						} else {
							switch (player.face){
							case PlayerScript.Facing.Up:
								myAnim.Play ("botUp");
								break;
							case PlayerScript.Facing.Down:
								myAnim.Play ("botDown");
								break;
							case PlayerScript.Facing.Right:
								if(player.id == 1){
									myAnim.Play ("botRight");
								} else{
									myAnim.Play ("botLeft");
								}
								break;
							case PlayerScript.Facing.Left:
								if(player.id == 1){
						
									myAnim.Play ("botLeft");
								} else{
									myAnim.Play ("botRight");
								}
								break;
							}
						}
						readyTo = false;
					}
					break;
					
				default:
					if (readyTo) {
						if (killed||player.touching()) {
							myAnim.Play ("botKillHere");
							readyTo = false;
						}
						
					}
					break;
				}

				break;
			}
		} else if (GameManager.ins.state == GameManager.GameState.End) {

			// End state only keeps the head and draw order current; no clip is started here.
			sortObjs(ch);
		}

	}
	
	//character type enum
	public enum Character{
		/// <summary>
		/// Values of ch that sortObjs and Update branch on. Each one needs its own clip names on
		/// myAnim and arrays sized for the indices its branch reads.
		/// </summary>
		hunter,
		kid,
		mechanic,
		hitwoman,
		matador,
		botanist
		
	}
	
	/// <summary>
	/// Type of the public dir field.
	/// </summary>
	public enum Direction{
		left,
		right,
		upright,
		upleft
	}
}
