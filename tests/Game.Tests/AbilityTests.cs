namespace Game.Tests;

// Holding Ability two seconds in Ready fires each character's ability. Seed 1: P1 starts at
// (11,12) on the grid's edge, P2 (the Hunter unless said) at (0,0).
public class AbilityTests
{
	// P1 (11,12) to (6,7) and P2 (0,0) to (4,5).
	static readonly string Approach = string.Concat(Enumerable.Repeat("8 UpArrow D\n40\n8 LeftArrow W\n40\n", 5));

	// From the title to the first round's Game: P1 steps its pick from the Mechanic with `pick`
	// (UpArrow: Hitwoman, Botanist, Matador; DownArrow: Kid), P2 keeps the Hunter; then `play`.
	static GameRun Match(string pick, string play)
	{
		string steps = string.Concat(pick.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(k => "2 " + k + "\n20\n"));
		GameRun run = GameRun.Start("60\n2 Return\n60\n2 Return\n60\n2 Return\n60\n" + steps +
			"2 Slash\n30\n2 C\n30\n2 Slash\n30\n2 C\n720\n" + play, 1);
		run.NoExceptions();
		return run;
	}

	[Fact]
	public void MechanicsFlashbangBlindsTheOpponentWhoComesNearThenGoes()
	{
		GameRun run = Match("", Approach + "60 Period\n60\n150 Period\n30\n8 D\n40\n8 W\n40\n8 W\n300\n");
		// A one-second hold fills the icon halfway and, released, empties it without firing.
		int half = run.FrameOf("abilities P1 icon shown 50%");
		int spawned = run.FrameOf("Flashbang(Clone) (6,7)");
		Assert.Contains(run.From(half, "abilities P1 icon shown 0%"), l => GameRun.Frame(l) < spawned);
		Assert.Contains("P1 icon hidden", run.Find("Flashbang(Clone)"));
		// P2 steps to (5,6), within two units: blinded, it cannot step on.
		int blind = run.FrameOf("P2 (5,6) Ready Blinded");
		Assert.All(run.From(blind, "Game menu", "Blinded"), l => Assert.Contains("P2 (5,6)", l));
		// The flashbang goes three seconds later; the blindness wears off.
		string gone = run.From(blind, "abilities").First(l => !l.Contains("Flashbang"));
		Assert.InRange(GameRun.Frame(gone) - blind, 170, 190);
		Assert.NotEmpty(run.From(blind, "P2 (5,6) Ready Fine"));
	}

	[Fact]
	public void HuntersDogWalksToTheOpponentBarksMarksThemAndDisappears()
	{
		string whistled = "60\n2 Return\n60\n2 Return\n60\n2 Return\n60\n2 Slash\n30\n2 C\n30\n2 Slash\n30\n2 C\n720\n150 E\n" +
			string.Concat(Enumerable.Repeat("8 LeftArrow\n40\n", 6));
		GameRun run = GameRun.Start(whistled + "1100\n8 UpArrow\n900\n", 1);
		run.NoExceptions();
		int spawned = run.FrameOf("dog(Clone) (0,0)");
		Assert.Contains("P2 icon hidden", run.Find("dog(Clone) (0,0)"));
		// The Hunter whistles as it presses Ability.
		Assert.Equal("1065 sound ActionSource one-shot whistle of Sound2", run.Find("whistle"));
		// It walks tile by tile to P1, who went to (11,6), and barks there.
		int bark = run.FrameOf("sound dog(Clone) one-shot barkSound");
		Assert.Contains("dog(Clone) (11,6) barks", run.Lines.First(l => GameRun.Frame(l) == bark && l.Contains("abilities")));
		Assert.True(run.From(spawned, "dog(Clone)").Where(l => GameRun.Frame(l) < bark).Select(l => l.Split("dog(Clone) ")[1]).Distinct().Count() > 10);
		// P1 steps away: the dog marks them; ten seconds after finding them it stops, 2.5 s later it is gone.
		Assert.NotEmpty(run.From(bark, "dog(Clone) (11,6) barks marks P1"));
		int quiet = GameRun.Frame(run.From(bark, "abilities").First(l => !l.Contains("barks")));
		Assert.InRange(quiet - bark, 595, 605);
		Assert.InRange(GameRun.Frame(run.From(quiet, "abilities").First(l => !l.Contains("dog"))) - quiet, 145, 155);

		// P1 attacks on (11,6) as the dog comes: touching it there removes the dog 2.5 s later, unbarked.
		GameRun attacked = GameRun.Start(whistled + "700\n40 RightShift\n5 RightShift Slash\n400\n", 1);
		attacked.NoExceptions();
		int touch = attacked.FrameOf("dog(Clone) (11,6)");
		Assert.Contains("| P1 (11,6) Attacking", attacked.Lines.Last(l => GameRun.Frame(l) <= touch && l.Contains(" Game menu")));
		Assert.InRange(GameRun.Frame(attacked.From(touch, "abilities").First(l => !l.Contains("dog"))) - touch, 145, 155);
		Assert.Null(attacked.Find("barks"));
	}

	[Fact]
	public void KidsZoomShowsOneToThreeRingsByDistanceForFiveSeconds()
	{
		// Two steps each, zoom at distance about 10.6, then both walk in during the zoom.
		string walk = string.Concat(Enumerable.Repeat("8 UpArrow D\n40\n8 LeftArrow W\n40\n", 2));
		GameRun run = Match("DownArrow", walk + "150 Period\n" + walk + walk + "8 UpArrow D\n40\n8 LeftArrow W\n100\n");
		int zoom = run.FrameOf("P1 icon hidden 75% view 1.4 rings 1 toward (-1,-1)");
		int two = run.FrameOf("view 1.4 rings 2");
		int three = run.FrameOf("view 1.4 rings 3");
		Assert.True(zoom < two && two < three);
		// P2 at (4,5), P1 at (6,7): within four units, all three rings.
		Assert.Contains("P1 (6,7)", run.Lines.Last(l => GameRun.Frame(l) <= three && l.Contains("Game menu")));
		Assert.Equal(zoom + 300, run.FrameOf("abilities P1 icon hidden 75% view 2.3 rings 0"));
	}

	[Fact]
	public void HitwomansAimedShotHitsOnTheSameRowAndAMissSpendsIt()
	{
		// Held a second (the icon fills twice as fast), aimed Up (toward x-), released.
		GameRun miss = Match("UpArrow", "80 Period\n10 Period UpArrow\n200\n");
		Assert.Contains(" Hitwoman ", miss.Find(" Game "));
		Assert.NotNull(miss.Find("abilities P1 icon shown 100%"));
		int nope = miss.FrameOf("log nope");
		Assert.Contains("P1 icon hidden", miss.Lines.First(l => GameRun.Frame(l) == nope && l.Contains("abilities")));
		Assert.Contains("P1 (11,12) Ready", miss.Lines.Last(l => l.Contains("Game menu")));
		// The aim's sound as Ability is pressed; the shot's, at a random pitch, after the release.
		Assert.Equal("1087 sound ActionSource one-shot prepareFX3 of Sound1", miss.Find("prepareFX3"));
		Assert.Matches(@"^1183 sound ActionSource one-shot attackFX3 pitch (0\.9[5-9]|1\.[0-4]\d) of Sound1$", miss.Find("attackFX3"));

		// P1 walks down to (11,0), P2's row.
		GameRun hit = Match("UpArrow", string.Concat(Enumerable.Repeat("8 LeftArrow\n40\n", 12)) + "80 Period\n10 Period UpArrow\n200\n");
		Assert.NotNull(hit.Find("Game menu 1 score 1-0 | P1 (11,0) Won"));
		Assert.Null(hit.Find("log nope"));
	}

	[Fact]
	public void MatadorsBullShakesOneTileBesideThemOnEachPressAtTheGridsEdge()
	{
		GameRun run = Match("UpArrow UpArrow UpArrow", "150 Period\n60\n5 Period\n60\n5 Period\n60\n5 Period\n100\n");
		int bull = run.FrameOf("Bull(Clone) (11,12) on Tile");
		string[] shakes = run.From(bull, " grass ").ToArray();
		// The holding press and three later presses: one tile each, within a step of (11,12).
		Assert.Equal(4, shakes.Length);
		Assert.All(shakes, l => Assert.Matches(@"grass \((10|11),(11|12)\) (021|122|223)$", l));
	}

	[Fact]
	public void BotanistsFernPoisonsTheTileForTheOpponentButNotTheBotanist()
	{
		// The botanist plants at (6,7), steps off, back on and off; P2 walks onto it.
		GameRun run = Match("UpArrow UpArrow", Approach + "150 Period\n30\n8 UpArrow\n40\n8 DownArrow\n40\n8 UpArrow\n40\n" +
			"8 D\n40\n8 D\n40\n8 W\n40\n8 W\n100\n");
		int fern = run.FrameOf("Fern(Clone) (6,7) on Poison");
		Assert.NotEmpty(run.From(fern, "P1 (6,7) Ready Fine"));
		Assert.DoesNotContain(run.Lines, l => System.Text.RegularExpressions.Regex.IsMatch(l, @"P1 \(\d+,\d+\) \w+ Poisoned"));
		Assert.NotEmpty(run.From(fern, "P2 (6,7) Ready Poisoned"));
	}
}
