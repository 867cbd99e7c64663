// What the screen would show, as lines: the game's state when it changes, text that changes, the
// sounds that start, and what the game logs.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class ScreenPrinter
{
	readonly TextWriter output;
	string lastState;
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

	// While the match is paused or the title fades in: the time scale when not 1, the pause and
	// fade images shown, and how many InGameBehaviours are paused.
	static string Pause()
	{
		string s = Time.timeScale != 1f ? " time " + Time.timeScale : "";
		var shown = Engine.SceneComponents<UnityEngine.UI.Image>().Where(i => i.enabled && (i.CompareTag("Bush") || i.name == "Ctrl" || i.name == "BackToMenu"))
			.Select(i => i.CompareTag("Bush") ? "Bush" : i.name).Concat(Engine.SceneComponents<SpriteRenderer>().Where(r => r.enabled && r.name == "Dark").Select(r => r.name));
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
		if (state != lastState)
		{
			output.WriteLine(Engine.frame + " " + state);
			lastState = state;
		}
		foreach (TextMesh t in Engine.SceneComponents<TextMesh>()) Text(t, t.text);
		foreach (UnityEngine.UI.Text t in Engine.SceneComponents<UnityEngine.UI.Text>()) Text(t, t.text);
		foreach (AudioSource a in Engine.SceneComponents<AudioSource>())
		{
			if ((volumes.TryGetValue(a, out float had) ? had : 1f) == a.volume) continue;
			volumes[a] = a.volume;
			output.WriteLine(Engine.frame + " volume " + a.name + ": " + a.volume);
		}
	}

	void Text(Component c, string text)
	{
		if (texts.TryGetValue(c, out string had) ? had == text : text == null) return;
		texts[c] = text;
		output.WriteLine(Engine.frame + " text " + c.name + ": " + (text ?? "").Replace("\n", " / "));
	}
}
