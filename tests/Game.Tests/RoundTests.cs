using System.Text.RegularExpressions;

namespace Game.Tests;

/// <summary>
/// Map building, the start of a round, moving, hiding, fighting and tile hazards (jobs 7 to 11),
/// each run from the title through the menus. Seed 1 builds a procedural 12x13 map with P1 (the
/// Mechanic) on (11,12) facing west and P2 (the Hunter) on (0,0) facing north; Game begins at
/// about frame 1044, after the first round's intro camera and countdown.
/// </summary>
public class RoundTests
{
	// PLAY, Normal, best of rounds, then both players ready and confirm; `pick` goes before the
	// first ready (character select's up/down keys).
	static string Menus(string pick = "") =>
		"60\n2 Return\n60\n2 Return\n60\n2 Return\n60\n" + pick + "2 Slash\n30\n2 C\n30\n2 Slash\n30\n2 C\n";

	// From the last menu key to the first frames of Game: 720 frames on the default characters.
	static string InGame(string play, string pick = "", int wait = 720) => Menus(pick) + wait + "\n" + play;

	// n presses of the keys, one tile each, with time for the step between them.
	static string Steps(string keys, int n) => string.Concat(Enumerable.Repeat("2 " + keys + "\n30\n", n));

	// P2's part of the state lines in Game from `frame` on, matched by `pattern`, repeats dropped.
	static string[] P2(GameRun run, int frame, string pattern)
	{
		var seen = new List<string>();
		foreach (string l in run.From(frame, " Game menu"))
		{
			string v = Regex.Match(l, "P2 " + pattern).Groups[1].Value;
			if (seen.Count == 0 || seen[^1] != v) seen.Add(v);
		}
		return seen.ToArray();
	}

	[Fact]
	public void ProceduralMapPassesTheSetupStatesInOrderAndFillsEveryCell()
	{
		GameRun run = GameRun.Start(Menus() + "110\n", seed: 1);
		run.NoExceptions();
		int setup0 = run.FrameOf(" Setup0 menu");
		Assert.Equal(setup0 + 1, run.FrameOf("states Setup0>Setup1>Setup2>Setup3"));
		Assert.Equal(setup0 + 2, run.FrameOf(" Setup4 menu"));
		// Size in GameManager's ranges; every cell holds a tile, block or water; three bird and
		// three bramble tiles; levels count along each player's facing; the first round's corners.
		Match m = Regex.Match(run.Find(" map ")!, @"map Procedural (\d+)x(\d+) \| Birds 3 .*\| TrapTile 3 .*levels P1 0\.\.(\d+) P2 0\.\.(\d+) \| start P1 \((\d+),(\d+)\) facing 4 P2 \(0,0\) facing 1");
		Assert.True(m.Success, run.Find(" map "));
		int w = int.Parse(m.Groups[1].Value), h = int.Parse(m.Groups[2].Value);
		Assert.InRange(w, 12, 15);
		Assert.InRange(h, 12, 15);
		Assert.Equal(new[] { w - 1, h - 1, w - 1, h - 1 }, new[] { 3, 4, 5, 6 }.Select(g => int.Parse(m.Groups[g].Value)));
		Assert.DoesNotContain("empty", run.Find(" map "));
	}

	[Theory]
	[InlineData(7, "map Handmade 0 10x10 |", "Block 4 (3,1) (8,4) (2,7) (6,9) | River 11 (0,4) (1,4) (2,4) (3,4) (3,5) (4,5) (6,6) (7,6) (7,7) (8,7) (9,7) |")]
	[InlineData(4, "map Handmade 1 10x10 |", "| River 23 (3,0) (4,0) (5,0) (6,0) (3,1) (4,1) (5,1) (6,1) (5,2) (6,2) (2,4) (3,4) (7,5) (6,6) (7,6) (3,8) (4,8) (5,8) (6,8) (3,9) (4,9) (5,9) (6,9) |")]
	public void HandmadeLayoutsBuildFromTheirStringsAndPlayWithoutErrors(int seed, string map, string cells)
	{
		// Layout 0 places the rocks, layout 1 wakes the swamp; both then run into Game.
		GameRun run = GameRun.Start(Menus() + "760\n", seed);
		run.NoExceptions();
		Assert.Contains(" " + map, run.Find(" map "));
		Assert.Contains(cells, run.Find(" map "));
		Assert.Contains("levels P1 0..9 P2 0..9 | start P1 (9,9) facing 4 P2 (0,0) facing 1", run.Find(" map "));
		Assert.NotNull(run.Find(" Game menu 1 score 0-0 | P1 (9,9) Ready Fine vis 0 Mechanic | P2 (0,0) Ready Fine vis 0 Hunter"));
	}

	[Fact]
	public void FirstRoundSpawnsTheChosenCharactersThenRunsTheIntroAndTutorialIntoGame()
	{
		GameRun run = GameRun.Start(Menus() + "1610\n", seed: 1);
		run.NoExceptions();
		Assert.NotNull(run.Find("spawn P1 camera Player1Cam(Clone) MECHANIC sprite Mechanic(Clone) shadow MechanicShadow(Clone) taunt taunts2"));
		Assert.NotNull(run.Find("spawn P2 camera Player2Cam(Clone) HUNTER sprite Hunter(Clone) shadow HunterShadow(Clone) taunt taunts0"));
		int prepare = run.FrameOf(" Prepare menu 1 score 0-0 | P1 (11,12) Idle");
		// Eight seconds of intro camera, then howTo: go 2, 1, 0 a second apart, both Ready.
		int intro = run.FrameOf("round 0 go 0 inst 14 tutorial 1");
		Assert.InRange(intro - prepare, 475, 485);
		int go2 = run.FrameOf("round 0 go 2 inst 14 tutorial 1");
		Assert.Equal(go2 + 61, run.FrameOf("round 0 go 1 inst 14"));
		Assert.Equal(go2 + 122, run.FrameOf(go2, "go 0 inst 14"));
		Assert.Equal(go2 + 123, run.FrameOf(" Game menu 1 score 0-0 | P1 (11,12) Ready Fine vis 0 Mechanic | P2 (0,0) Ready Fine vis 0 Hunter"));
		Assert.Equal(new[] { "1", "2", "3", "4", "5" }, run.From(go2, " inst ").Select(l => Regex.Match(l, @"inst (\d+)").Groups[1].Value).Where(i => i != "14"));
	}

	// P1 walks up to (7,12), P2 right and up to (7,10) and hides; P1 charges 0.7 s (range 2) and
	// strikes left, two tiles down its column.
	static readonly string Fight = InGame(Steps("D UpArrow", 4) + Steps("D", 3) + Steps("W", 10) + "170\n40 RightShift\n2 RightShift LeftArrow\n");

	[Fact]
	public void LaterRoundsStartWithTheOneSecondCountdown()
	{
		GameRun run = GameRun.Start(Fight + "230\n30 Slash C\n130\n", seed: 1);
		run.NoExceptions();
		int again = run.Lines.Where(l => l.Contains(" Setup0 menu 1 score 1-0")).Select(GameRun.Frame).Single();
		Assert.Equal(again + 1, run.FrameOf(again, "states Setup0>Setup1>Setup2>Setup3"));
		Match m = Regex.Match(run.From(again, " map ").Single(), @"start P1 \((\d+),(\d+)\) facing \d P2 \((\d+),(\d+)\)");
		// No intro: go 2 from the first Prepare frame, go 0 a second later, Game with both Ready.
		int go2 = run.FrameOf(again, "round 1 go 2 ");
		Assert.Equal(go2 + 61, run.FrameOf(go2, "round 1 go 0"));
		Assert.Contains(string.Format("| P1 ({0},{1}) Ready Fine vis 0 Mechanic | P2 ({2},{3}) Ready Fine vis 0 Hunter", m.Groups.Values.Skip(1).Select(g => g.Value).ToArray()),
			run.From(go2, " Game menu 1 score 1-0").First());
	}

	[Fact]
	public void StepsFollowEachPlayersViewStopAtEdgesWaterAndBlocksAndStillnessHides()
	{
		// Seed 7, handmade layout 0: water at (0,4), a block at (3,1). P2 presses down at the edge,
		// up four times, right three times, down twice.
		GameRun run = GameRun.Start(InGame(Steps("S", 1) + Steps("W", 4) + Steps("D", 3) + Steps("S", 2) + "150\n"), seed: 7);
		run.NoExceptions();
		Assert.Equal(new[] { "(0,0)", "(0,1)", "(0,2)", "(0,3)", "(1,3)", "(2,3)", "(3,3)", "(3,2)" }, P2(run, 0, @"(\(\d+,\d+\))"));
		// Steps show the player and bend the grass entered; standing still hides it again.
		int last = run.FrameOf("| P2 (3,2) Ready Fine vis 1");
		Assert.NotNull(run.Find("grass (3,2) "));
		int hidden = run.FrameOf("| P2 (3,2) Ready Fine vis 0");
		Assert.InRange(hidden - last, 100, 160);
	}

	[Fact]
	public void ZoomTauntLookAroundAndShakeGrass()
	{
		GameRun run = GameRun.Start(InGame("2 Quote\n30\n2 Quote\n30\n2 Comma\n30\n20 Comma Backspace\n5 Comma Backspace RightShift\n30\n20 RightShift\n20 RightShift Keypad8\n20\n"), seed: 1);
		run.NoExceptions();
		Assert.Equal(new[] { "zoom", "-", "shake", "-", "taunt", "taunt,TAUNTanim", "TAUNTanim", "-", "look", "-" },
			run.Lines.Where(l => l.Contains(" P1 does ")).Select(l => l.Split(" does ")[1]));
	}

	[Fact]
	public void ChargedStrikeOnTheHiddenOpponentWinsTheRound()
	{
		GameRun run = GameRun.Start(Fight + "200\n", seed: 1);
		run.NoExceptions();
		int hidden = run.FrameOf("| P2 (7,10) Ready Fine vis 0 Hunter");
		int strike = run.FrameOf("| P1 (7,12) Striking Fine vis 1 Mechanic");
		Assert.True(strike > hidden);
		// The hit: Won and Dead, score and streak, slow motion for the win clip, End a slowed second later.
		Assert.Equal(strike + 1, run.FrameOf(" Game menu 1 score 1-0 | P1 (7,10) Won Fine vis 1 Mechanic | P2 (7,10) Dead"));
		Assert.Equal(strike + 1, run.FrameOf("round 1 go 0 inst 4 tutorial 2 streak 1-0"));
		Assert.Equal(strike + 1, run.FrameOf("win P1 anim MLWin timescale 0.04"));
		int normal = run.FrameOf("win P1 anim MLWin timescale 1");
		Assert.InRange(run.FrameOf(" End menu 1 score 1-0 | P1 (7,10) Won"), normal + 55, normal + 65);
		// The sounds: the match song from Prepare on, each step (at a random pitch), the Mechanic's
		// charge as it starts and its win sound after the hit; the Hunter never charges.
		Assert.Equal(run.FrameOf(" Prepare menu") + 1, run.FrameOf("sound AudioManager plays Songs1"));
		Assert.Matches(@"^1066 sound GrassSource one-shot grass_walk pitch (0\.9[5-9]|1\.[0-4]\d) of Sound2$", run.Find("grass_walk", "Sound2"));
		Assert.Equal(run.FrameOf("P1 (7,12) Prepare Fine"), run.FrameOf("one-shot prepareFX2 of Sound1"));
		Assert.True(run.FrameOf("one-shot attackFX2 of Sound1") > run.FrameOf(" Won Fine vis 1 Mechanic"));
		Assert.Null(run.Find("prepareFX0"));
	}

	[Fact]
	public void ChargeReachIsOneTileOnATapAndTwoOnAHoldAndAMissLeavesTheStrikerStuckThenIdle()
	{
		// P2 walks to (1,7), west of the water at (2,7); a tap-charge to the right stops at the
		// water, a held one leaps it to (3,7) with ripples. Both miss.
		string charges = "60\n10 LeftShift\n2 LeftShift D\n250\n40 LeftShift\n2 LeftShift D\n300\n";
		GameRun run = GameRun.Start(InGame(Steps("W", 7) + Steps("D", 1) + charges), seed: 1);
		run.NoExceptions();
		string[] p2 = P2(run, run.FrameOf("| P2 (1,7) Ready"), @"(\(\d+,\d+\) \w+)");
		Assert.Equal(new[] { "(1,7) Ready", "(1,7) Prepare", "(1,7) Striking", "(1,7) Stuck", "(1,7) Idle", "(1,7) Ready",
			"(1,7) Prepare", "(1,7) Striking", "(3,7) Striking", "(3,7) Stuck", "(3,7) Idle", "(3,7) Ready" }, p2);
		// Stuck after attackLasts + attackLength (0.3 + 0.35 s), Idle after the Hunter's 1.5 s.
		int stuck = run.FrameOf("P2 (3,7) Stuck"), striking = run.FrameOf("P2 (1,7) Striking");
		Assert.InRange(run.FrameOf("P2 (1,7) Stuck") - striking, 38, 41);
		Assert.InRange(run.FrameOf("P2 (3,7) Idle") - stuck, 89, 92);
		Assert.Equal(4, run.Lines.Count(l => l.Contains(" ripple at ")));
		Assert.Equal("0-0", Regex.Match(run.Lines.Last(l => l.Contains(" score ")), @"score (\d+-\d+)").Groups[1].Value);

		// Seed 7, layout 0: from (6,8) a held charge up meets the block at (6,9) on the edge and stays put.
		GameRun edge = GameRun.Start(InGame(Steps("D", 5) + Steps("W", 8) + Steps("D", 1) + "60\n40 LeftShift\n2 LeftShift W\n300\n"), seed: 7);
		edge.NoExceptions();
		Assert.Equal(new[] { "(6,8) Ready", "(6,8) Prepare", "(6,8) Striking", "(6,8) Stuck", "(6,8) Idle", "(6,8) Ready" },
			P2(edge, edge.FrameOf("| P2 (6,8) Ready"), @"(\(\d+,\d+\) \w+)"));
	}

	[Fact]
	public void AttackOnTheSharedTileKills()
	{
		// P2 walks onto P1's tile (7,12); P1 presses Attack.
		GameRun run = GameRun.Start(InGame(Steps("D UpArrow", 4) + Steps("D", 3) + Steps("W", 12) + "60\n3 Slash\n120\n"), seed: 1);
		run.NoExceptions();
		Assert.NotNull(run.Find("| P1 (7,12) Prepare Fine vis 0 Mechanic | P2 (7,12) Ready"));
		Assert.NotNull(run.Find(" score 1-0 | P1 (7,12) Won Fine vis 0 Mechanic | P2 (7,12) Dead"));
		Assert.NotNull(run.Find("win P1 anim MWin"));
	}

	[Fact]
	public void KidSlashesTheNextTile()
	{
		// P1 the Hitwoman, P2 the Kid. P1 walks to (11,6), P2 to (11,5) and slashes up.
		string walk = Steps("D LeftArrow", 6) + Steps("D", 5) + Steps("W", 5) + "120\n20 LeftShift\n2 LeftShift W\n120\n";
		GameRun run = GameRun.Start(InGame(walk, "2 UpArrow W\n30\n", 740), seed: 1);
		run.NoExceptions();
		int prepare = run.FrameOf("| P1 (11,6) Ready Fine vis 0 Hitwoman | P2 (11,5) Prepare");
		Assert.InRange(run.FrameOf(" score 0-1 | P1 (11,6) Dead Fine vis 0 Hitwoman | P2 (11,5) Won Fine vis 1 Kid"), prepare, prepare + 25);
		Assert.NotNull(run.Find("win P2 anim KKillUp"));

		// On (0,0) the Kid slashes down, past the grid's edge: a miss.
		GameRun edge = GameRun.Start(InGame("60\n20 LeftShift\n2 LeftShift S\n120\n", "2 UpArrow W\n30\n", 740), seed: 1);
		edge.NoExceptions();
		Assert.Equal(new[] { "Ready", "Prepare", "Slashing", "Stuck" }, P2(edge, 0, @"\(0,0\) (\w+)"));
	}

	[Fact]
	public void BirdTileSendsBirdsOffAndBramblesTrapTheWalker()
	{
		// P1 walks up to (9,12), then left onto the birds at (9,10) and on to the brambles at (9,7).
		GameRun run = GameRun.Start(InGame(Steps("UpArrow", 2) + Steps("LeftArrow", 5) + "2 LeftArrow\n200\n"), seed: 1);
		run.NoExceptions();
		int birds = run.FrameOf("| P1 (9,10) Ready");
		Assert.Equal(2, run.From(birds, " birds at (9,10)").Count(l => GameRun.Frame(l) == birds));
		Assert.NotNull(run.Find(birds + " sound asource one-shot aclip"));
		// Caught: Bleeding and Stuck, a press does nothing, free after 1 + 1.8 s (the Mechanic's recovery).
		int caught = run.FrameOf("| P1 (9,7) Stuck Bleeding");
		Assert.InRange(run.FrameOf("| P1 (9,7) Idle Fine") - caught, 162, 170);
		Assert.DoesNotContain(run.Lines, l => l.Contains("| P1 (9,6)"));

		// A held charge from (9,9) lands on the brambles; caught there when tired, the full stun holds.
		GameRun charge = GameRun.Start(InGame(Steps("UpArrow", 2) + Steps("LeftArrow", 3) + "60\n40 RightShift\n2 RightShift LeftArrow\n400\n"), seed: 1);
		charge.NoExceptions();
		caught = charge.FrameOf("| P1 (9,7) Stuck Bleeding");
		Assert.True(caught > charge.FrameOf("| P1 (9,7) Stuck Fine"));
		Assert.InRange(charge.FrameOf("| P1 (9,7) Idle Fine") - caught, 162, 170);
		Assert.Null(charge.Find("| P1 (9,7) Idle Bleeding"));
	}
}
