/*
 * Drives the title menus by handing GameRun.Start a key script and checks the lines the run logs.
 * A script is a list of lines, each a frame count optionally followed by a key name, which Press
 * builds and Frames sums. Logged lines begin with their frame number and their second word names
 * their kind, so Column can turn one field of one kind into the sequence of values it took. Each
 * test reaches a screen with Return and arrow presses, then asserts that sequence, the frame a
 * line first shows up, or the prefs file the run writes.
 */
namespace Game.Tests;

/// <summary>The title's menu screens: main menu, options, controls, mode and style, characters.</summary>
public class MenuTests
{
	// Each press holds the key 2 frames, then waits past the menus' 0.15 s cooldown.
	static string Press(string key, int times = 1) { return string.Concat(Enumerable.Repeat("2 " + key + "\n12\n", times)); }

	/// <summary>
	/// Adds the leading frame count of every script line, for example Press("X") gives "2 X" and
	/// "12", so 14 frames, which lets a test predict the frame its next key lands on.
	/// </summary>
	static int Frames(string script) { return script.Split('\n', StringSplitOptions.RemoveEmptyEntries).Sum(l => int.Parse(l.Split(' ')[0])); }

	/// <summary>
	/// Drops only immediate repeats: a, a, b, a gives a, b, a, so a value that comes back is listed
	/// again.
	/// </summary>
	static List<string> Changes(IEnumerable<string> values)
	{
		var seen = new List<string>();
		foreach (string v in values) if (seen.Count == 0 || seen[^1] != v) seen.Add(v);
		return seen;
	}

	// The word `at` places after `word` on the lines of `kind` ("menu", "match"), each change once.
	static List<string> Column(GameRun run, string kind, string word, int at = 1)
	{
		// Every line of the kind must contain the word, since a missing word makes IndexOf give -1
		// and the value read becomes w[at - 1]; with at = -1 the word before `word` is read
		// instead.
		return Changes(run.Lines.Select(l => l.Split(' ')).Where(w => w[1] == kind).Select(w => w[Array.IndexOf(w, word) + at]));
	}

	[Fact]
	public void MainMenuBorderFollowsTheChoiceAndExitQuits()
	{
		// The border starts on the left choice; Right and D each move one step right, Right from
		// the last choice wraps to the first, and Left wraps back to the last, where Return quits.
		GameRun run = GameRun.Start("60\n" + Press("RightArrow") + Press("D") + Press("RightArrow") + Press("LeftArrow") + "2 Return\n60\n");
		run.NoExceptions();
		Assert.Equal(new[] { "-4.12", "0.00", "4.12", "-4.12", "4.12" }, Column(run, "menu", "border"));
		Assert.EndsWith(" quit", run.Lines.Last());
	}

	[Fact]
	public void OptionsSetVolumesTutorialAndCredits()
	{
		string script = "60\n" + Press("RightArrow") + "2 Return\n60\n" + Press("LeftArrow", 2) + Press("A") + Press("LeftArrow", 3) +
			Press("RightArrow") + Press("D") + Press("DownArrow") + Press("LeftArrow", 2) + Press("DownArrow", 2) +
			Press("Slash") + Press("C") + Press("S") + "2 Return\n60\n1 Backspace\n60\n1 Z\n60\n";
		GameRun run = GameRun.Start(script);
		run.NoExceptions();
		// Six music steps, clamped at 0; both players drive them. The menu song plays from frame 2,
		// its source's volume following the steps.
		Assert.Equal(new[] { "1.0", "0.8", "0.6", "0.4", "0.2", "0.0", "0.2", "0.4" }, Column(run, "menu", "music"));
		Assert.Equal("2 sound AudioManager plays Songs0", run.Find(" sound AudioManager "));
		Assert.Equal("236 volume AudioManager: 0.4", run.Lines.Last(l => l.Contains("volume AudioManager")));
		Assert.Equal(new[] { "1.000", "0.170", "0.136", "0.102" }, Column(run, "menu", "fx"));
		Assert.Equal(new[] { "-", "instPile5", "instPile6", "instPile5" }, Column(run, "menu", "tutOpt"));
		Assert.Equal(new[] { "False", "True", "False", "True" }, Column(run, "match", "tutOn"));
		// Credits must open before the camera returns to the options screen, and that must happen
		// before it returns to the main menu.
		int credits = run.FrameOf("Splash menu 8"), back = run.FrameOf("Splash menu 2 cam (0,100)");
		Assert.True(credits < back && back < run.FrameOf("Splash menu 1 cam (0,50)"));
	}

	[Fact]
	public void ControlsRebindP1AttackAndTheNextRunKeepsIt()
	{
		string toRow = "60\n" + Press("RightArrow") + "2 Return\n60\n" + Press("DownArrow", 2) + "2 Return\n30\n" +
			Press("DownArrow") + Press("RightArrow", 2) + Press("LeftArrow") + Press("UpArrow") + Press("RightArrow") +
			Press("DownArrow") + Press("RightArrow") + Press("Return") + Press("K") + Press("UpArrow", 2) + Press("Slash");
		GameRun run = GameRun.Start(toRow + "2 K\n30\n");
		run.NoExceptions();
		// Each page change of the controls screen is listed in order, starting and ending with no
		// page shown.
		Assert.Equal(new[] { "-", "instPile0", "instPile4", "instPile3", "instPile4", "-" }, Column(run, "menu", "page"));
		// Each set under its own header, by key name, the first run's defaults.
		int p1 = run.FrameOf("text PlayerControllers: PLAYER ONE CONTROLS");
		Assert.Equal(p1, run.FrameOf("text Attack: Slash"));
		Assert.Equal(run.FrameOf("text PlayerControllers: PLAYER TWO CONTROLS"), run.FrameOf("text Attack: C"));
		// The new key binds once: the overlay closes and stays closed.
		Assert.Equal(new[] { "off", "on", "off" }, Column(run, "menu", "overlay"));
		Assert.Contains("keys K,RightShift", run.Lines.Last(l => l.Contains(" match ")));
		Assert.NotNull(run.Find("text Attack: K"));
		// Slash no longer confirms on the tab row; K does.
		int bound = run.FrameOf("text Attack: K");
		// The "2 K" line starts on frame Frames(toRow) + 1, so the options screen must react on
		// the very first frame K is held.
		Assert.Equal(Frames(toRow) + 1, run.Lines.Where(l => l.Contains("Splash menu 2 ")).Select(GameRun.Frame).First(f => f > bound));
		string[] prefs = File.ReadAllLines(run.Prefs);
		Assert.Contains("Attack1=" + (int)'k', prefs);
		Assert.Contains("Cancel1=8", prefs);

		// The second run reuses the first run's prefs file: Slash is held on frames 61 and 62
		// without effect, then K, held from frame 60 + 2 + 30 + 1 = 93, must open menu 3 on that
		// same frame.
		GameRun again = GameRun.Start("60\n2 Slash\n30\n2 K\n30\n", prefs: run.Prefs);
		Assert.Equal(60 + 2 + 30 + 1, again.FrameOf("Splash menu 3"));
	}

	[Fact]
	public void ModeAndStyleSetRoundsTimeAndMode()
	{
		string script = "60\n2 Return\n60\n" + Press("RightArrow") + Press("LeftArrow") + "2 Return\n20\n" + Press("UpArrow", 20) +
			Press("DownArrow", 3) + Press("RightArrow") + Press("W", 10) + Press("S", 2) + Press("LeftArrow") +
			"1 Backspace\n20\n" + Press("RightArrow") + "2 Return\n20\n" + Press("DownArrow") + "2 Return\n60\n";
		GameRun run = GameRun.Start(script);
		run.NoExceptions();
		// Twenty Up presses step by 1 from 3 to 15 (12 presses), by 5 to 50 (7 presses) and once
		// more to 51, which Forever shows; the three Down presses then give 50, 45 and 40.
		string[] rounds = { "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14", "15", "20", "25", "30", "35", "40", "45", "50", "51", "50", "45", "40", "35" };
		Assert.Equal(rounds, Column(run, "match", "rounds"));
		// Ten W presses climb by 60 from 60 and stop at 600 after nine, so the tenth changes
		// nothing; the two S presses give 540 and 480.
		Assert.Equal(new[] { "60", "120", "180", "240", "300", "360", "420", "480", "540", "600", "540", "480" }, Column(run, "match", "time"));
		Assert.Equal(new[] { "ToRounds", "Forever", "ToRounds", "Timed", "ToRounds" }, Column(run, "match", "rounds", -1));
		Assert.NotNull(run.Find("match Normal Handmade Forever rounds 51"));
		Assert.NotNull(run.Find("text styleText2: 10"));
		Assert.Null(run.Find("text styleText2: 11"));
		Assert.True(run.FrameOf("match HideSeek Procedural ToRounds rounds 40") < run.FrameOf("Splash menu 5"));
	}

	[Fact]
	public void CharacterSelectRefusesAHeldCharacterAndStartsTheMatch()
	{
		string script = "60\n2 Return\n60\n2 Return\n30\n2 Return\n60\n2 Z\n30\n2 Return\n60\n" + Press("UpArrow", 6) + Press("W", 2) +
			Press("Slash") + Press("C") + Press("Backspace") + Press("C") + Press("Slash") + Press("DownArrow") +
			Press("Slash", 2) + Press("Z") + Press("C", 2) + "200\n";
		// A fixed seed keeps the random parts of the run the same from one test run to the next.
		GameRun run = GameRun.Start(script, seed: 1);
		run.NoExceptions();
		Assert.True(run.FrameOf("Splash menu 4 cam (50,-50)") < run.FrameOf("P1 hitwoman no"));
		// Splitting on " | " keeps player one's half of each border line, so only player one's
		// changes are listed.
		var p1 = Changes(run.Lines.Where(l => l.Contains(" menu border ")).Select(l => l.Split(" | ")[1]));
		Assert.Equal(new[] { "P1 hunter no", "P1 mechanic no", "P1 hitwoman no", "P1 botanist no", "P1 matador no", "P1 hunter no",
			"P1 kid no", "P1 mechanic no", "P1 mechanic ready", "P1 mechanic no", "P1 kid no", "P1 kid ready", "P1 kid go", "P1 kid no" }, p1);
		// Whoever holds mechanic first keeps it: the other's confirm does nothing.
		Assert.DoesNotContain(run.Lines, l => l.Contains("P1 mechanic ready | P2 mechanic ready"));
		Assert.True(run.FrameOf("P1 mechanic no | P2 mechanic ready") < run.FrameOf("P1 kid no | P2 mechanic ready"));
		int start = run.FrameOf("Splash menu 7");
		Assert.True(start > run.FrameOf("P1 kid go | P2 mechanic go"));
		Assert.True(run.FrameOf("Setup0 ") > start);
		Assert.Contains("chars kid/mechanic", run.Lines.Last(l => l.Contains(" match ")));
	}
}
