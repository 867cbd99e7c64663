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
	readonly Dictionary<Component, string> texts = new Dictionary<Component, string>();

	public ScreenPrinter(TextWriter output) { this.output = output; }

	public void Line(string message) { output.WriteLine(Engine.frame + " log " + message); }

	public void Sound(AudioSource source, AudioClip clip, bool oneShot)
	{
		output.WriteLine(Engine.frame + " sound " + source.name + (oneShot ? " one-shot " : " plays ") + clip.name);
	}

	static string Describe(PlayerScript p)
	{
		if (p == null || !p.enabled) return "-";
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

	public void Show()
	{
		GameManager gm = GameManager.ins;
		var players = Engine.SceneComponents<PlayerScript>().ToList();
		PlayerScript p1 = players.FirstOrDefault(p => p.GetComponent<Controller>().id == 1);
		PlayerScript p2 = players.FirstOrDefault(p => p.GetComponent<Controller>().id == 2);
		string state = gm == null ? "no GameManager" : gm.state + " menu " + MenuManager.menuNum + Menu(gm) + " score " + gm.p1score + "-" + gm.p2score +
			" | P1 " + Describe(p1) + " | P2 " + Describe(p2);
		if (state != lastState)
		{
			output.WriteLine(Engine.frame + " " + state);
			lastState = state;
		}
		Changed(ref lastMenu, MenuLine(gm));
		Changed(ref lastMatch, MatchLine(gm));
		Changed(ref lastHud, Hud());
		foreach (TextMesh t in Engine.SceneComponents<TextMesh>()) Text(t, t.text);
		foreach (UnityEngine.UI.Text t in Engine.SceneComponents<UnityEngine.UI.Text>()) Text(t, t.text);
	}

	void Text(Component c, string text)
	{
		if (texts.TryGetValue(c, out string had) ? had == text : text == null) return;
		texts[c] = text;
		output.WriteLine(Engine.frame + " text " + c.name + ": " + (text ?? "").Replace("\n", " / "));
	}
}
