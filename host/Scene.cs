// The host's scene: the objects the scripts find by name or tag, with the components and
// inspector fields they use, and the prefabs they instantiate (shared/SCENE.md). Art is blank.
using UnityEngine;
using UnityEngine.UI;
using static Placeholders;

public static class Scene
{
	// Order of GameManager's per-character arrays and of the Power enum.
	static readonly string[] characters = { "Hunter", "Kid", "Mechanic", "Hitwoman", "Matador", "Botanist" };

	/// <summary>
	/// Builds the whole scene in dependency order: the managers and menu camera, the per-character
	/// prefabs, the world, then the two players, whose objects and controllers the sound objects
	/// and the menu keep. When Engine runs this as its SceneBuilder, loading is set for the whole
	/// call, so no Awake or OnEnable runs until every object and field here is in place.
	/// </summary>
	public static void Build()
	{
		GameObject gmObj = Obj("_GameManager");
		GameManager gm = Add<GameManager>(gmObj);
		GameObject amObj = Obj("_AudioManager");
		Add<AudioSource>(amObj);
		AudioManager audio = Fill(Add<AudioManager>(amObj), "Songs=2");
		// Each clip that Songs holds after the Fill reports 180 s as its length.
		foreach (AudioClip song in audio.Songs) song.length = 180f;
		gm.audioManager = amObj;

		GameObject[] menus = {
			Obj("MainMenu"), Obj("CharMenu"), Obj("ModeMenu"), Obj("CtrlMenu"), Obj("CreditMenu")
		};
		gm.MainMenu = menus;
		GameObject menuCamera = Obj("MenuCamera");
		Add<Camera>(menuCamera);
		gm.roundNum = 3;
		gm.timeNum = 60;
		gm.turnSpeed = 1;
		gm.charObjs = new GameObject[6];
		gm.shadowObjs = new GameObject[6];
		gm.cameraObjs1 = new GameObject[6];
		gm.cameraObjs2 = new GameObject[6];
		// Engine.MakeAsset runs its lambda at once, so each prefab sees the current i even though
		// every pass of a for loop shares one i. The four arrays end up indexed like characters, 0
		// Hunter to 5 Botanist.
		for (int i = 0; i < 6; i++)
		{
			gm.charObjs[i] = Engine.MakeAsset(() => Character(i));
			gm.shadowObjs[i] = Engine.MakeAsset(() => Shadow(i));
			gm.cameraObjs1[i] = Engine.MakeAsset(() => PlayerCamera(1, i));
			gm.cameraObjs2[i] = Engine.MakeAsset(() => PlayerCamera(2, i));
		}

		GameObject mgmt = Obj("MGMT");
		MManager mm = Add<MManager>(mgmt);
		mm.randomOri = true;
		// These are four quarter turns about z. Through this stub's AngleAxis, Euler(0, 0, 90)
		// comes out as about (0, 0, 0.707, 0.707) and Euler(0, 0, 180) as about (0, 0, 1, 0).
		mm.Rotations = new[] {
			Quaternion.Euler(0, 0, 0), Quaternion.Euler(0, 0, 90), Quaternion.Euler(0, 0, 180), Quaternion.Euler(0, 0, 270)
		};
		World(mm);

		// The players come first because each sound object keeps both player objects and the menu
		// keeps both Controllers.
		PlayerScript p1 = Player(1), p2 = Player(2);
		for (int id = 1; id <= 2; id++)
		{
			SoundScript sound = Add<SoundScript>(Obj("Sound" + id));
			sound.id = id;
			sound.P1 = p1.gameObject;
			sound.P2 = p2.gameObject;
			Fill(sound, "GrassSource", "ActionSource", "grass_walk", "grass_kill", "attackFX=7", "prepareFX=7", "whistle");
		}
		Menu(menuCamera, p1.GetComponent<Controller>(), p2.GetComponent<Controller>());

		GameObject bush = Obj("PauseBush", null, "Bush");
		Add<Image>(bush).enabled = false;
		Add<Image>(Obj("BackToMenu")).enabled = false;
		Add<Image>(Obj("Ctrl")).enabled = false;
		Add<SpriteRenderer>(Obj("Dark")).enabled = false;
		// The pause menu's own quit item is not used by the scene: GameManager's Paused state reads
		// Attack and Cancel itself, and an enabled PauseMenu would quit on every Attack in play.
		Add<PauseMenu>(Obj("PauseMenu")).enabled = false;

		GameObject canvas = Obj("Canvas");
		CanvasScript hud = Add<CanvasScript>(canvas);
		hud.Border = Add<Image>(Obj("Border", canvas));
		Fill(hud, "readyText", "circumstances=3", "timer", "newHigh", "turnTimer", "gameTimerText", "P1Go", "P2Go",
			"Norths", "coin", "placeHere", "stopWatch=4", "stopWatchAnim", "coinAnim", "CallIt", "inst=6");
		// Shown by the scripts only when needed: the timed clock (Prepare), the end-of-round panel
		// with its record mark and the per-player panels (End).
		hud.gameTimerText.enabled = false;
		hud.timer.enabled = false;
		hud.newHigh.enabled = false;
		hud.P1Go.SetActive(false);
		hud.P2Go.SetActive(false);
		// The coin toss's coin, its call and the "place here" mark start hidden: CanvasScript shows
		// them for the first hide-and-seek round only.
		hud.coin.SetActive(false);
		hud.placeHere.SetActive(false);
		hud.CallIt.enabled = false;
		GameObject uiCam = Obj("UICamera");
		Add<Camera>(uiCam);
		UICamScript results = Fill(Add<UICamScript>(uiCam), "bottom", "top", "WonArm", "LostArm", "results=3", "numbers=3", "arms=6", "stats", "armObj");
		foreach (SpriteRenderer r in results.results) r.enabled = false;
		for (int id = 1; id <= 2; id++)
		{
			// Both Score objects are children of UICamera and carry the Score1 script, told apart
			// only by id; both fogs share the one MManager.
			Score1 score = Add<Score1>(Obj("Score" + id, uiCam));
			score.id = id;
			Fill(score, "ticks=20", "decSigns=2");
			foreach (SpriteRenderer tick in score.ticks) tick.enabled = false;
			foreach (GameObject sign in score.decSigns) sign.SetActive(false);
			FogScript fog = Add<FogScript>(Obj("Fog" + id));
			fog.id = id;
			fog.mm = mm;
		}
		// Add returns the TimerText script, and its gameObject then also gets the TextMesh.
		Add<TextMesh>(Add<TimerText>(Obj("TimerText")).gameObject);
		GameObject steam = Obj("Steam");
		Add<SteamManager>(steam);
		Add<SteamScript>(steam);
	}

	static void Menu(GameObject menuCamera, Controller c1, Controller c2)
	{
		GameObject obj = Obj("MenuManager");
		MenuManager menu = Add<MenuManager>(obj);
		menu.menuCam = menuCamera.GetComponent<Camera>();
		menu.p1ctrl = c1;
		menu.p2ctrl = c2;
		menu.instBoxPos = new Vector3[7];
		menu.chars1 = new GameObject[6];
		menu.chars2 = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			Add<SpriteRenderer>(Add<Animation>(Obj("chars1_" + i, obj)).gameObject);
			// Find looks the child up by the name just passed to Obj, so the two strings must stay
			// equal.
			menu.chars1[i] = obj.transform.Find("chars1_" + i).gameObject;
			Add<SpriteRenderer>(Add<Animation>(Obj("chars2_" + i, obj)).gameObject);
			menu.chars2[i] = obj.transform.Find("chars2_" + i).gameObject;
		}
		menu.SoundFX = new AudioSource[5];
		// Each of the five sound-effect sources sits on its own child of MenuManager.
		for (int i = 0; i < 5; i++) menu.SoundFX[i] = Add<AudioSource>(Obj("SoundFX" + i, obj));
		Fill(menu, "bottom", "top", "mainBorder", "color1", "color2", "text1", "text2", "flags1=3", "flags2=3",
			"banner1", "banner2", "charObjs1=6", "charObjs2=6", "Obj1", "Obj2", "box", "box2", "tabM", "tabS", "tabMP",
			"tabSP", "musicObj", "ctrlObj", "ctrlLine", "tabC", "tabCP", "instObj", "tutObj", "instructions", "Overlay",
			"Overlay2", "tutOpt", "instText", "Attack", "Charge", "Ability", "Zoom", "Shake", "Cancel",
			"PlayerControllers", "instPile=7", "instBox", "vsa", "vsb", "hunta", "huntb", "flaga", "flagb", "ctrlAnim",
			"abilities=6", "abilSprite1", "abilSprite2", "styleRound", "styleTimed", "styleTimedHolder", "styleText=6",
			"Arm", "backGrass", "frontGrass", "Brand", "styleForever", "shadows=2");
		// The key overlays show only while a key is being chosen or the instruction pages are open.
		menu.Overlay.enabled = false;
		menu.Overlay2.enabled = false;
	}

	static PlayerScript Player(int id)
	{
		GameObject obj = Obj("Player" + id, null, "Player" + id);
		Controller ctrl = Add<Controller>(obj);
		ctrl.id = id;
		PlayerScript ps = Add<PlayerScript>(obj);
		// While disabled, PlayerScript still gets Awake when the scene loads, but Engine calls
		// none of OnEnable, Start or Update on it until something enables it.
		ps.enabled = false;
		ps.id = id;
		// eid is the other player's id: 3 - 1 = 2 for player 1 and 3 - 2 = 1 for player 2.
		// rewiredID counts from 0.
		ps.eid = 3 - id;
		ps.rewiredID = id - 1;
		ps.attackLasts = 0.3f;
		GameObject mySound = Obj("mySound", obj);
		ps.mySound = Add<SpriteRenderer>(mySound);
		Listen listen = Fill(Add<Listen>(mySound), "kidSound=3");
		listen.playerObj = obj;
		// The kid's listening rings show only while the kid listens.
		foreach (SpriteRenderer ring in listen.kidSound) ring.enabled = false;
		Fill(ps, "fakePlayer", "spPos", "sound", "lookMarker", "exclamation", "sweatAnim", "ouchAnim", "whiteOut", "here",
			"theirSound", "ouchSpeech", "ouches=5", "tauntBubble", "taunts=6", "bubbles", "tutAnim");
		// The dog's marker on this player shows only once a dog has found them.
		ps.here.enabled = false;
		AbilityScript abil = Add<AbilityScript>(obj);
		// Every Player call runs these MakeAsset calls afresh, so each player has its own dog and
		// ability prefabs.
		abil.dogObj = Engine.MakeAsset(Dog);
		abil.flashObj = Engine.MakeAsset(() => AbilityObject(abilObjScript.objectType.Flashbang));
		abil.bullObj = Engine.MakeAsset(() => AbilityObject(abilObjScript.objectType.Bull));
		abil.fernObj = Engine.MakeAsset(() => AbilityObject(abilObjScript.objectType.Fern));
		Collision col = Add<Collision>(obj);
		col.me = ps;
		// Clone keeps a reference to an object outside the cloned tree as it is. Every clone of a
		// player therefore shares this ripple prefab, which is a separate prefab from the dog's.
		col.ripple = Engine.MakeAsset(Ripple);
		Add<Collider2D>(obj).size = new Vector2(0.3f, 0.3f);
		return ps;
	}

	static void World(MManager mm)
	{
		GameObject obj = Obj("World");
		Grid grid = Add<Grid>(obj);
		grid.mgmt = mm;
		grid.rivNum = 2;
		grid.rockNum = 3;
		grid.birdNum = 3;
		grid.brambleNum = 3;
		grid.brambles = true;
		grid.tile = Engine.MakeAsset(() => Tile("tile", "Tile", TileScript.TType.Grass));
		grid.tile2 = Engine.MakeAsset(() => Tile("tile2", "Tile", TileScript.TType.Grass));
		grid.tile3 = Engine.MakeAsset(() => Tile("tile3", "Tile", TileScript.TType.Grass));
		grid.block = Engine.MakeAsset(() => Tile("block", "Block", TileScript.TType.Block));
		grid.river = Engine.MakeAsset(() =>
		{
			GameObject r = Obj("river", null, "River");
			Add<SpriteRenderer>(r);
			Add<Collider2D>(r);
			return r;
		});
		// The handmade rocks: one drawing for each player's view (id 1 on layer 8, id 2 on layer 9).
		grid.Rock1 = Engine.MakeAsset(() =>
		{
			GameObject r = Obj("Rock1");
			for (int id = 1; id <= 2; id++)
			{
				GameObject side = Obj("Rock1_" + id, r);
				side.layer = 7 + id;
				Add<SpriteRenderer>(side);
				Add<River3Rocks>(side).id = id;
			}
			return r;
		});
		grid.Rock2 = Engine.MakeAsset(() =>
		{
			GameObject r = Obj("Rock2");
			for (int id = 1; id <= 2; id++)
				foreach (string name in new[] { "Rock2", "Rock3" })
				{
					GameObject rock = Obj(name, r);
					rock.layer = 7 + id;
					Add<SpriteRenderer>(rock);
					Add<Rocks2>(rock).id = id;
					Add<RockRender>(rock).id = id;
				}
			return r;
		});
		grid.Shadows1 = new GameObject[4];
		grid.Shadows2 = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// As in Build, MakeAsset calls the lambda before i changes.
			grid.Shadows1[i] = Engine.MakeAsset(() => Add<SpriteRenderer>(Obj("Shadows1_" + i)).gameObject);
			grid.Shadows2[i] = Engine.MakeAsset(() => Add<SpriteRenderer>(Obj("Shadows2_" + i)).gameObject);
		}
		GameObject swamp = Obj("swampStuff", obj);
		for (int i = 1; i <= 2; i++) Add<swampScript>(Obj("swamp" + i, swamp)).id = i;
		// The swamp children are inactive in the hierarchy when Build returns, so the load pass
		// wakes none of their swampScripts.
		swamp.SetActive(false);
		grid.swampStuff = swamp;
	}

	static GameObject Tile(string name, string tag, TileScript.TType type)
	{
		GameObject obj = Obj(name, null, tag);
		TileScript ts = Add<TileScript>(obj);
		ts.tileType = type;
		ts.tileAnim = Add<Animation>(obj);
		ts.a0to1 = "021";
		ts.a1to2 = "122";
		ts.a2to3 = "223";
		// Block tiles get 5 pieces in each renderers array and grass tiles 14. Tile("block", ...)
		// fills "renderers=5", and the three grass tiles fill "renderers=14".
		int pieces = type == TileScript.TType.Block ? 5 : 14;
		// Each Tile call builds its own bird prefab, so the four tile prefabs hold four separate
		// ones.
		ts.BirdObj = Engine.MakeAsset(() =>
		{
			BirdScript birds = Fill(Add<BirdScript>(Obj("BirdObj")), "birds=3", "burds=5");
			birds.fly = true;
			return birds.gameObject;
		});
		Fill(ts, "renderers=" + pieces, "renderers2=" + pieces, "GrassStates1=4", "GrassStates2=4", "Grass1", "Grass2",
			"Brambles=2", "blades1", "blades2", "asource", "aclip", "bushes=28", "brushFront", "brushFront2", "tell", "tell2",
			"tells=38", "specialSprites=6", "shadowRenderer1", "shadowRenderer2",
			"shadowSprites=3");
		// A trap tile's brambles, one for each player's view, shown when the tile is tagged TrapTile.
		for (int id = 1; id <= 2; id++)
		{
			// id 1 uses Brambles[0] and id 2 uses Brambles[1], the two entries that "Brambles=2"
			// asks for.
			GameObject bramble = ts.Brambles[id - 1];
			Add<Animation>(bramble);
			Fill(Add<brambleScript>(bramble), "bramble2").id = id;
			// The bramble is built inactive, so Engine wakes no brambleScript until that bramble
			// is activated.
			bramble.SetActive(false);
		}
		Add<Collider2D>(obj).size = new Vector2(0.9f, 0.9f);
		return obj;
	}

	static GameObject Character(int index)
	{
		GameObject obj = Obj(characters[index]);
		Add<Animation>(obj);
		mySprite sprite = Add<mySprite>(obj);
		// The cast ties index straight to mySprite.Character, so that enum's values must follow
		// the order of characters.
		sprite.ch = (mySprite.Character)index;
		// There is one size list per character, indexed like characters. Split turns the Kid's
		// entry into "heads=7", "ETC=1", "SUp=2" and "SDown=3" before Fill gets them.
		string[] sizes = {
			"heads=12,SLeft=4,SRight=4,SUp=4,SDown=4,ETC=4,bodies=2,rarms=2,rhands=2,larms=2,lhands=2",
			"heads=7,ETC=1,SUp=2,SDown=3",
			"heads=14,ETC=4,mechanicAbility=7,SLeft=4,SRight=4,SUp=3,SDown=4",
			"heads=4,rhands=4,SUp=2,SDown=2",
			"heads=8,ETC=3,SLeft=3,SRight=3,SUp=2,SDown=2",
			"heads=8,ETC=2,SUp=2,SDown=2",
		};
		Fill(sprite, "matReady", "head", "body", "butt", "rarm", "rhand", "knife", "larm", "lhand", "rleg", "lleg",
			"KLeft", "KRight", "KUp", "KDown", "KHere", "headHolder", "SR");
		EmptyArrays(Fill(sprite, sizes[index].Split(',')));
		WinScript win = Add<WinScript>(Obj("Win", obj));
		win.spriteScript = sprite;
		Fill(win, "Down", "Up", "Side", "Here", "Hunters=4", "Mechanics=4", "Hitwoman=4", "Kid=4", "Matador=4", "Botanist=4");
		// Index 3 is Hitwoman, the only character given a rope and a Shoot child.
		if (index == 3)
		{
			Fill(sprite, "rope");
			GameObject shot = Obj("Shoot", obj);
			Add<SpriteRenderer>(shot);
			shootScript shoot = Add<shootScript>(shot);
			shoot.spriteScript = sprite;
			Fill(shoot, "container", "Hunters=4", "Mechanics=4", "Hitwoman=4", "Kid=4", "Matador=4", "Botanist=4");
		}
		return obj;
	}

	static GameObject Shadow(int index)
	{
		GameObject obj = Obj(characters[index] + "Shadow");
		myShadow shadow = Add<myShadow>(obj);
		shadow.ch = (myShadow.Character)index;
		shadow.myAnim = Add<Animation>(obj);
		Fill(shadow, "blur", "srenderers=2");
		return obj;
	}

	static GameObject PlayerCamera(int id, int index)
	{
		GameObject obj = Obj("Player" + id + "Cam");
		// Each player's view is its own half of the screen: P1 the right, P2 the left.
		Add<Camera>(obj).rect = id == 1 ? new Rect(0.5f, 0f, 0.5f, 1f) : new Rect(0f, 0f, 0.5f, 1f);
		CameraScript cam = Add<CameraScript>(obj);
		cam.id = id;
		// As with mySprite and myShadow, index is cast straight to CameraPerson, so that enum must
		// share the order of characters.
		cam.CP = (CameraScript.CameraPerson)index;
		Add<ColorCorrectionCurves>(obj);
		Add<SpriteRenderer>(Obj("Black", obj));
		// The charge circle starts empty; holding Ability grows it.
		Fill(Add<abilityIcon>(Obj("abilityIcon", obj)), "circle", "icons=3").circle.transform.localScale = Vector3.zero;
		GameObject vis = Obj("VisibilityIcon", obj);
		Add<Animation>(vis);
		Add<SpriteRenderer>(vis);
		Add<VisibilityIconScript>(vis);
		Fill(cam, "roleText", "you", "killObj", "TopBorder", "BotBorder", "inst", "roles=2", "bodySwap=4", "HSprites=4", "KSprites=2", "MSprites=2", "CSprites=2", "MatSprites=2", "BSprites=2");
		// The kill graphic shows only once the winner's framing has begun.
		cam.killObj.SetActive(false);
		return obj;
	}

	static GameObject Dog()
	{
		GameObject obj = Obj("dog");
		Add<Animation>(obj);
		Add<AudioSource>(obj);
		Add<LineRenderer>(obj);
		DogScript dog = Add<DogScript>(obj);
		GameObject rippler = Obj("dogRipple", obj);
		dogRipple dr = Add<dogRipple>(rippler);
		dr.script = dog;
		// The inner MakeAsset restores the flag it found, which is still set, so the rest of the
		// dog is also built as an asset.
		dr.ripple = Engine.MakeAsset(Ripple);
		Add<Collider2D>(rippler).size = new Vector2(0.3f, 0.3f);
		Fill(dog, "myRenderers=5", "barkSound", "barkSprites=7", "dogSprite");
		Add<Collider2D>(obj).size = new Vector2(0.3f, 0.3f);
		return obj;
	}

	static GameObject AbilityObject(abilObjScript.objectType ability)
	{
		// The prefab is named after the enum member: Flashbang, Bull or Fern.
		GameObject obj = Obj(ability.ToString());
		Add<SpriteRenderer>(obj);
		abilObjScript script = Add<abilObjScript>(obj);
		script.obj = ability;
		// Only the Bull gets an Animator. The Flashbang and Fern get a Particles child instead,
		// and only the Flashbang's carries ParticleSortingLayerFix.
		if (ability == abilObjScript.objectType.Bull) Add<Animator>(obj);
		else
		{
			GameObject particles = Obj("Particles", obj);
			Add<ParticleSystem>(particles);
			Add<Renderer>(particles);
			if (ability == abilObjScript.objectType.Flashbang) Add<ParticleSortingLayerFix>(particles);
		}
		return obj;
	}

	static GameObject Ripple()
	{
		GameObject obj = Obj("ripple");
		Add<RippleScript>(obj);
		Add<SpriteRenderer>(Obj("ring", obj));
		return obj;
	}
}
