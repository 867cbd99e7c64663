// What the screen would show, as lines: the game's state when it changes, text that changes, the
// sounds that start, and what the game logs.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class ScreenPrinter
{
	readonly TextWriter output;
	string lastState, lastMenu, lastMatch, lastHud;
	// GameManager's state at the frame's start and each one it passes, seen after each script's Update.
	readonly List<string> trail = new List<string>();
	string lastRound, lastWin, lastViews;
	readonly Dictionary<PlayerScript, string> flags = new Dictionary<PlayerScript, string>();
	readonly Dictionary<TileScript, int> grass = new Dictionary<TileScript, int>();
	readonly HashSet<Component> effects = new HashSet<Component>();
	readonly Dictionary<PlayerScript, string> spawned = new Dictionary<PlayerScript, string>();
	Grid mapShown;
	string lastAbilities = "- | -";
	readonly Dictionary<TileScript, string> grassClips = new Dictionary<TileScript, string>();
	readonly Dictionary<Component, string> texts = new Dictionary<Component, string>();
	readonly Dictionary<AudioSource, float> volumes = new Dictionary<AudioSource, float>();

	public ScreenPrinter(TextWriter output) { this.output = output; }

	public void Line(string message) { output.WriteLine(Engine.frame + " log " + message); }

	public void Sound(AudioSource source, AudioClip clip, bool oneShot)
	{
		Transform parent = source.transform.parent;
		output.WriteLine(Engine.frame + " sound " + source.name + (oneShot ? " one-shot " : " plays ") + clip.name +
			(source.pitch != 1f ? " pitch " + source.pitch.ToString("F2") : "") + (parent != null ? " of " + parent.name : ""));
	}

	static string Describe(PlayerScript p)
	{
		if (p == null || !p.enabled && p.astate != PlayerScript.ActiveStatus.Dead) return "-";
		return "(" + p.pX + "," + p.pY + ") " + p.astate + " " + p.pstate + " vis " + p.visibility + " " + p.power;
	}

	// On the title screens: where the menu camera looks and how far the panels have opened.
	static string Menu(GameManager gm)
	{
		MenuManager menu = MenuManager.mins;
		if (gm.state != GameManager.GameState.Splash || menu == null || menu.menuCam == null) return "";
		Vector3 cam = menu.menuCam.transform.position;
		return string.Format(" cam ({0:F0},{1:F0}) panel {2:F1}", cam.x, cam.y, menu.bottom.transform.localPosition.y);
	}

	// The menu screens' choices: main-menu border x, music and effects volume, tutorial sprite,
	// each player's shown character and status, the instruction page, the key overlay.
	static string MenuLine(GameManager gm)
	{
		MenuManager m = MenuManager.mins;
		if (gm == null || gm.state != GameManager.GameState.Splash || m == null || m.mainBorder == null) return "";
		string[] names = { "hunter", "kid", "mechanic", "hitwoman", "botanist", "matador" };
		int c1 = System.Array.FindIndex(m.chars1, c => c.activeSelf), c2 = System.Array.FindIndex(m.chars2, c => c.activeSelf);
		return string.Format("menu border {0:F2} music {1:F1} fx {2:F3} tutOpt {3} | P1 {4} {5} | P2 {6} {7} | page {8} | overlay {9}",
			m.mainBorder.transform.localPosition.x, AudioManager.ins.asource.volume, m.SoundFX[0].volume,
			m.tutOpt.sprite == null ? "-" : m.tutOpt.sprite.name, c1 < 0 ? "-" : names[c1], m.stat1, c2 < 0 ? "-" : names[c2], m.stat2,
			m.instructions.enabled && m.instructions.sprite != null ? m.instructions.sprite.name : "-", m.Overlay.enabled ? "on" : "off");
	}

	// The match settings the menus set, and both Controllers' keys (Attack Charge Ability Zoom Shake Cancel).
	static string MatchLine(GameManager gm)
	{
		if (gm == null) return "";
		var ctrls = Engine.SceneComponents<Controller>().OrderBy(c => c.id);
		return "match " + gm.mode + " " + gm.map + " " + gm.style + " rounds " + gm.roundNum + " time " + gm.timeNum + " tutOn " + gm.tutOn +
			" chars " + gm.oneChar + "/" + gm.twoChar + " keys " +
			string.Join(" / ", ctrls.Select(c => c.Attk + "," + c.Chrge + "," + c.Abil + "," + c.Zoom + "," + c.Grass + "," + c.Ccl));
	}

	static string Name(Object o) { return o == null ? "none" : o.name; }

	// The match HUD: the round banner, the timed clock's colour, the score ticks, the end-of-round
	// panel with its new-record mark, and the epilogue's results with the winner's arm.
	static string Hud()
	{
		CanvasScript hud = Engine.SceneComponents<CanvasScript>().FirstOrDefault();
		UICamScript ui = Engine.SceneComponents<UICamScript>().FirstOrDefault();
		if (hud == null || ui == null) return null;
		string ticks = string.Join("-", Engine.SceneComponents<Score1>().OrderBy(s => s.id).Select(s => s.ticks.Count(t => t.enabled)));
		return "hud banner " + (hud.readyText.enabled ? Name(hud.readyText.sprite) : "off") +
			" clock " + (!hud.gameTimerText.enabled ? "off" : hud.gameTimerText.color == Color.red ? "red" : "white") +
			" ticks " + ticks + " panel " + (hud.timer.enabled ? "on" : "off") + (hud.newHigh.enabled ? " record" : "") +
			" results " + (ui.results[0].enabled ? "on arm " + Name(ui.WonArm.sprite) : "off");
	}

	// Prints a line when it differs from the last one shown; an empty line shows nothing.
	void Changed(ref string last, string now)
	{
		if (now == last) return;
		if (!string.IsNullOrEmpty(now)) output.WriteLine(Engine.frame + " " + now);
		last = now;
	}

	public void Watch()
	{
		GameManager gm = GameManager.ins;
		if (gm == null) return;
		string now = gm.state.ToString();
		if (trail.Count == 0 || trail[trail.Count - 1] != now) trail.Add(now);
	}

	static bool Playing(Component c, string clip)
	{
		Animation a = c ? c.GetComponent<Animation>() : null;
		return a != null && clip != null && a.playing == clip && a.isPlaying;
	}

	// While the match is paused or the title fades in: the time scale when not 1, the pause and
	// fade images shown, and how many InGameBehaviours are paused.
	static string Pause()
	{
		string s = Time.timeScale != 1f ? " time " + Time.timeScale : "";
		var shown = Engine.SceneComponents<UnityEngine.UI.Image>().Where(i => i.enabled && (i.tag == "Bush" || i.name == "Ctrl" || i.name == "BackToMenu"))
			.Select(i => i.tag == "Bush" ? "Bush" : i.name).Concat(Engine.SceneComponents<SpriteRenderer>().Where(r => r.enabled && r.name == "Dark").Select(r => r.name));
		if (shown.Any()) s += " shown " + string.Join(",", shown);
		int paused = Engine.SceneComponents<InGameBehaviour>().Count(b => b.paused);
		if (paused > 0) s += " paused " + paused;
		return s.Length == 0 ? "" : " |" + s;
	}

	// The old scene's last look when Application.LoadLevel takes effect: the pause and fade images
	// and how many player cameras are left.
	public void Unloading()
	{
		output.WriteLine(Engine.frame + " scene reloads | player cameras " + Engine.SceneComponents<CameraScript>().Count() + Pause());
	}

	// In hide-and-seek: the active player, the coin toss's flags, and the coin and its call shown.
	static string Seek(GameManager gm)
	{
		if (gm.mode != GameManager.GameMode.HideSeek) return "";
		string s = " | seek active " + gm.activePlayer + (gm.flipCoin ? " flipCoin" : "") + (gm.flipped ? " flipped" : "") + (gm.turnDecided ? " turnDecided" : "");
		CanvasScript hud = Engine.SceneComponents<CanvasScript>().FirstOrDefault();
		if (hud != null && hud.coin.activeSelf) s += " coin" + (hud.coinAnim.playing != null ? " " + hud.coinAnim.playing : "");
		if (hud != null && hud.CallIt.enabled) s += " CallIt";
		foreach (PlayerScript p in Engine.SceneComponents<PlayerScript>().Where(p => p.enabled && p.abilScript != null && !p.abilScript.oneOff))
			s += " P" + p.id + " ability spent";
		foreach (CameraScript cam in Engine.SceneComponents<CameraScript>().Where(c => c.roleText.enabled))
			s += " P" + cam.id + " " + (cam.roleText.sprite == null ? "-" : cam.roleText.sprite.name);
		return s;
	}

	public void Show()
	{
		GameManager gm = GameManager.ins;
		var players = Engine.SceneComponents<PlayerScript>().ToList();
		PlayerScript p1 = players.FirstOrDefault(p => p.GetComponent<Controller>().id == 1);
		PlayerScript p2 = players.FirstOrDefault(p => p.GetComponent<Controller>().id == 2);
		string state = gm == null ? "no GameManager" : gm.state + " menu " + MenuManager.menuNum + Menu(gm) + " score " + gm.p1score + "-" + gm.p2score +
			" | P1 " + Describe(p1) + " | P2 " + Describe(p2) + Seek(gm) + Pause();
		// A frame that passed through more than one state: every state it went through, in order.
		if (trail.Count > 2) output.WriteLine(Engine.frame + " states " + string.Join(">", trail));
		trail.Clear();
		if (gm != null) trail.Add(gm.state.ToString());
		if (state != lastState)
		{
			output.WriteLine(Engine.frame + " " + state);
			lastState = state;
		}
		Changed(ref lastMenu, MenuLine(gm));
		Changed(ref lastMatch, MatchLine(gm));
		Changed(ref lastHud, Hud());
		if (gm != null)
		{
			string round = "round " + gm.currentRound + " go " + gm.go + " inst " + gm.inst + " tutorial " + gm.tutorial +
				" streak " + gm.currentStreak1 + "-" + gm.currentStreak2;
			if (round != lastRound && gm.state >= GameManager.GameState.Setup4) output.WriteLine(Engine.frame + " " + round);
			lastRound = round;
		}
		foreach (PlayerScript p in new[] { p1, p2 })
		{
			if (p == null || !p.enabled || p.myCamera == null) continue;
			// What the round start gave this player: camera, character sprite, shadow, taunt.
			string spawn = "P" + p.id + " camera " + p.myCamera.name + " " + p.camScript.CP + " sprite " + (p.sObj ? p.sObj.name : "-") +
				" shadow " + (p.fObj ? p.fObj.name : "-") + " taunt " + (p.tauntBubble.sprite ? p.tauntBubble.sprite.name : "-");
			if (spawned.TryGetValue(p, out string had) && had == spawn) continue;
			spawned[p] = spawn;
			output.WriteLine(Engine.frame + " spawn " + spawn);
		}
		Changed(ref lastViews, Views());
		// The winner's side of a round: the clip its character plays, the game's time scale, the
		// kill graphic and the win scene's sprites (WinScript's Down, Up, Side, Here).
		PlayerScript won = new[] { p1, p2 }.FirstOrDefault(p => p != null && p.astate == PlayerScript.ActiveStatus.Won);
		string win = won == null || won.myS == null ? null : "win P" + won.id + " anim " + won.myS.GetComponent<Animation>().playing + " timescale " + Time.timeScale +
			" kill " + (won.camScript.killObj.activeSelf ? "on" : "off") + " scene " + WinScene(won.myS.GetComponentInChildren<WinScript>());
		if (win != null && win != lastWin) output.WriteLine(Engine.frame + " " + win);
		lastWin = win;
		foreach (PlayerScript p in new[] { p1, p2 })
		{
			if (p == null || !p.enabled) continue;
			// What a player does besides moving: zoom, look around, taunt (and the taunt clip), shake grass.
			string f = string.Join(",", new[] {
				p.getClose ? "zoom" : null, p.lookingAround ? "look" : null, p.taunting ? "taunt" : null,
				p.ouchAnim.playing == "TAUNTanim" && p.ouchAnim.isPlaying ? "TAUNTanim" : null, Playing(p.myS, p.myS ? p.myS.shakeAnim : null) ? "shake" : null
			}.Where(x => x != null));
			if ((flags.TryGetValue(p, out string had) ? had : "") != f) output.WriteLine(Engine.frame + " P" + p.id + " does " + (f == "" ? "-" : f));
			flags[p] = f;
		}
		// In play: grass that changes its state, birds that fly off, ripples on the water.
		if (gm != null && gm.state == GameManager.GameState.Game)
		{
			foreach (TileScript t in Engine.SceneComponents<TileScript>())
			{
				if (grass.TryGetValue(t, out int had) && had != t.grassState)
					output.WriteLine(Engine.frame + " grass (" + t.pos.x + "," + t.pos.y + ") " + had + ">" + t.grassState);
				grass[t] = t.grassState;
			}
			foreach (Component c in Engine.SceneComponents<BirdScript>().Cast<Component>().Concat(Engine.SceneComponents<RippleScript>()))
				if (effects.Add(c))
					output.WriteLine(Engine.frame + " " + (c is BirdScript ? "birds" : "ripple") + " at (" + c.transform.position.x.ToString("0.#") + "," + c.transform.position.y.ToString("0.#") + ")");
		}
		else grass.Clear();
		Grid world = Engine.SceneComponents<Grid>().FirstOrDefault();
		if (gm != null && world != null && world != mapShown && world.grid != null && gm.state >= GameManager.GameState.Setup4)
		{
			output.WriteLine(Engine.frame + " " + Map(gm, world));
			mapShown = world;
		}
		Abilities(p1, p2);
		Grass();
		foreach (TextMesh t in Engine.SceneComponents<TextMesh>()) Text(t, t.text);
		foreach (UnityEngine.UI.Text t in Engine.SceneComponents<UnityEngine.UI.Text>()) Text(t, t.text);
		foreach (AudioSource a in Engine.SceneComponents<AudioSource>())
		{
			if ((volumes.TryGetValue(a, out float had) ? had : 1f) == a.volume) continue;
			volumes[a] = a.volume;
			output.WriteLine(Engine.frame + " volume " + a.name + ": " + a.volume);
		}
	}

	// The player cameras' viewports as drawn: each rect clipped to the screen, as the engine does.
	static string Views()
	{
		var cams = Engine.SceneComponents<CameraScript>().OrderBy(c => c.id).ToList();
		if (cams.Count == 0) return "";
		return "views" + string.Concat(cams.Select(c =>
		{
			Rect r = c.GetComponent<Camera>().rect;
			float x = Mathf.Clamp01(r.x), y = Mathf.Clamp01(r.y);
			return string.Format(" P{0} ({1:F2},{2:F2},{3:F2},{4:F2})", c.id, x, y, Mathf.Clamp01(r.x + r.width) - x, Mathf.Clamp01(r.y + r.height) - y);
		}));
	}

	static string WinScene(WinScript w)
	{
		if (w == null) return "-";
		return string.Join(",", new[] { w.Down, w.Up, w.Side, w.Here }.Select(r => r.sprite == null ? "-" : r.sprite.name));
	}

	// The built map: kind and size, what each cell holds, the tagged tiles, the start cells and
	// facings, and the range of each player's levels over the cells.
	static string Map(GameManager gm, Grid world)
	{
		int empty = 0, min1 = int.MaxValue, max1 = int.MinValue, min2 = int.MaxValue, max2 = int.MinValue;
		var tags = new SortedDictionary<string, List<string>>();
		for (int y = 0; y < world.grid.GetLength(1); y++)
			for (int x = 0; x < world.grid.GetLength(0); x++)
			{
				GameObject cell = world.grid[x, y];
				if (cell == null) { empty++; continue; }
				if (!tags.TryGetValue(cell.tag, out List<string> at)) tags[cell.tag] = at = new List<string>();
				at.Add("(" + x + "," + y + ")");
				TileScript t = cell.GetComponent<TileScript>();
				if (t == null) continue;
				min1 = System.Math.Min(min1, t.level); max1 = System.Math.Max(max1, t.level);
				min2 = System.Math.Min(min2, t.level2); max2 = System.Math.Max(max2, t.level2);
			}
		MManager mm = world.mgmt;
		string text = "map " + gm.map + (gm.map == GameManager.Map.Handmade ? " " + world.whichMap : "") + " " +
			world.width + "x" + world.length + (empty > 0 ? " empty " + empty : "");
		foreach (var tag in tags)
			text += " | " + tag.Key + " " + tag.Value.Count + (tag.Key == "Tile" ? "" : " " + string.Join(" ", tag.Value));
		text += " | levels P1 " + min1 + ".." + max1 + " P2 " + min2 + ".." + max2;
		text += " | start P1 (" + mm.startPos[0].x + "," + mm.startPos[0].y + ") facing " + mm.mapOrientation1 +
			" P2 (" + mm.startPos[1].x + "," + mm.startPos[1].y + ") facing " + mm.mapOrientation2;
		return text;
	}

	// The abilities' part of the screen: each player's ability icon (shown or hidden, how full its
	// circle is), view size, kid's listening rings, and the ability objects on the map.
	void Abilities(PlayerScript p1, PlayerScript p2)
	{
		string line = Ability(p1) + " | " + Ability(p2);
		foreach (DogScript d in Engine.SceneComponents<DogScript>())
			line += " | " + d.name + Cell(d.transform.position) + (d.bark ? " barks" : "") + (d.enemy.here.enabled ? " marks P" + d.eid : "");
		foreach (abilObjScript a in Engine.SceneComponents<abilObjScript>())
			line += " | " + a.name + Cell(a.transform.position) + " on " + TileAt(a.transform.position).tag;
		if (line == lastAbilities) return;
		lastAbilities = line;
		output.WriteLine(Engine.frame + " abilities " + line);
	}

	static string Ability(PlayerScript p)
	{
		if (p == null || !p.enabled) return "-";
		abilityIcon icon = Engine.SceneComponents<abilityIcon>().FirstOrDefault(i => i.myPlayer == p);
		string s = "P" + p.id;
		if (icon != null) s += " icon " + (icon.icons[0].enabled ? "shown " : "hidden ") + (int)(icon.circle.transform.localScale.x / 0.08f * 4) * 25 + "%";
		s += " view " + p.cameraSize.ToString("F1") + " rings " + p.mySound.GetComponent<Listen>().kidSound.Count(r => r.enabled);
		if (p.GetComponent<AbilityScript>().kidZoomed)
		{
			Vector3 d = p.lookMarker.transform.position - p.transform.position;
			s += " toward (" + System.Math.Sign(System.Math.Round(d.x, 1)) + "," + System.Math.Sign(System.Math.Round(d.y, 1)) + ")";
		}
		return s;
	}

	// A tile's grass clip that starts playing (a step, a shake, the dog or the bull in the grass).
	void Grass()
	{
		foreach (TileScript t in Engine.SceneComponents<TileScript>())
		{
			string clip = t.tileAnim != null && t.tileAnim.isPlaying ? t.tileAnim.playing : null;
			grassClips.TryGetValue(t, out string had);
			if (clip == had) continue;
			grassClips[t] = clip;
			if (clip != null) output.WriteLine(Engine.frame + " grass" + Cell(t.transform.position) + " " + clip);
		}
	}

	static GameObject TileAt(Vector3 v)
	{
		return Engine.SceneComponents<Grid>().First().grid[(int)System.Math.Round(v.x), (int)System.Math.Round(v.y)];
	}

	static string Cell(Vector3 v) { return " (" + (int)System.Math.Round(v.x) + "," + (int)System.Math.Round(v.y) + ")"; }

	void Text(Component c, string text)
	{
		if (texts.TryGetValue(c, out string had) ? had == text : text == null) return;
		texts[c] = text;
		output.WriteLine(Engine.frame + " text " + c.name + ": " + (text ?? "").Replace("\n", " / "));
	}
}
