// What the screen would show, as lines: the game's state when it changes, text that changes, the
// sounds that start, and what the game logs.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class ScreenPrinter
{
	readonly TextWriter output;
	string lastState, lastHud;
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
		string hudLine = Hud();
		if (hudLine != lastHud)
		{
			if (hudLine != null) output.WriteLine(Engine.frame + " " + hudLine);
			lastHud = hudLine;
		}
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
