// What the screen would show, as lines: the game's state when it changes, text that changes, the
// sounds that start, and what the game logs.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class ScreenPrinter
{
	readonly TextWriter output;
	string lastState, lastAbilities = "- | -";
	readonly Dictionary<TileScript, string> grass = new Dictionary<TileScript, string>();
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
		Abilities(p1, p2);
		Grass();
		foreach (TextMesh t in Engine.SceneComponents<TextMesh>()) Text(t, t.text);
		foreach (UnityEngine.UI.Text t in Engine.SceneComponents<UnityEngine.UI.Text>()) Text(t, t.text);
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
			grass.TryGetValue(t, out string had);
			if (clip == had) continue;
			grass[t] = clip;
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
