using System.Text.RegularExpressions;

namespace Game.Tests;

/// <summary>
/// Match result per style and the match HUD (jobs 13, 14), on seed 2: P1 Mechanic, P2 Hunter; the
/// first round is a handmade map with P1 on (9,9) and P2 on (0,0), the later ones as the seed draws
/// them. Rounds are won by walking onto the other player's tile along the map's edges and attacking.
/// </summary>
public class ResultTests
{
	// Title, PLAY, Normal, the style keys on the style screen, both characters; 620 frames into
	// the first round's 10 s intro.
	static string Start(string styleKeys) =>
		"60\n2 Return\n60\n2 Return\n58\n" + styleKeys + "2 Return\n60\n2 Slash\n30\n2 C\n30\n2 Slash\n30\n2 C\n620\n";

	const string P2WinsRound1 = "300 D\n240 W\n10 C\n200\n";            // (0,0) -> (9,9)
	const string P1WinsRound2 = "100\n360 DownArrow\n10 Slash\n200\n";   // (0,0) -> (0,13)
	const string P1WinsRound3 = "100\n250 UpArrow\n250 LeftArrow\n10 Slash\n200\n"; // (0,0) -> (9,9)
	const string Again = "22 Slash C\n";
	// Both finish on the results, then open PLAY and Normal: the style screen shows the settings.
	const string BackToTitle = "22 Backspace Z\n100\n2 Return\n60\n2 Return\n60\n";

	[Fact]
	public void BestOfThreeGoesAgainWithTheScoresKeptThenShowsTheResultsAndReturnsToTheTitle()
	{
		GameRun run = GameRun.Start(Start("") + P2WinsRound1 + Again + P1WinsRound2 + Again + P1WinsRound3 + BackToTitle, seed: 2);
		run.NoExceptions();
		int end = run.FrameOf(" End menu 1 score 0-1 ");
		Assert.True(run.FrameOf("win P2 anim HWin", " kill on scene Mechanics0,Mechanics1,Mechanics2,Mechanics3") > end);
		// Both pressing Attack reloads the scene; the kept GameManager starts the next round at 0-1.
		int next = run.FrameOf(end, " Setup0 menu 1 score 0-1 ");
		run.FrameOf(next, " Game menu 1 score 0-1 ");
		end = run.FrameOf(next, " End menu 1 score 1-1 ");
		Assert.True(run.FrameOf("win P1 anim MWin", " kill on scene Hunters0,Hunters1,Hunters2,Hunters3") > end);
		// The split screen: P2's view narrows from the full screen in the first intro, each winner's
		// view widens to it, and every round starts split again (in-between widths left out).
		string split = "views P1 (0.50,0.00,0.50,1.00) P2 (0.00,0.00,0.50,1.00)", p2Full = "views P1 (0.50,0.00,0.50,1.00) P2 (0.00,0.00,1.00,1.00)";
		string p1Full = "views P1 (0.00,0.00,1.00,1.00) P2 (0.00,0.00,0.50,1.00)";
		Assert.Equal(new[] { split, p2Full, split, p2Full, split, p1Full, split, p1Full },
			run.Lines.Select(l => l.Substring(l.IndexOf(' ') + 1)).Where(l => l.StartsWith("views ") && !Regex.IsMatch(l, @"\d\.(?!00|50)\d\d")));
		// 2 of 3 is past half: the results show P1's score, best round time, streak and arm.
		int epilogue = run.FrameOf(end, " Epilogue menu 1 score 2-1 ");
		run.FrameOf(epilogue, "results on arm arms2");
		run.FrameOf(epilogue, "text numbers0: 2");
		run.FrameOf(epilogue, "text numbers1: 00 : 06");
		run.FrameOf(epilogue, "text numbers2: 2");
		// The loser's streak goes back to 0 at the other's win.
		Assert.Equal(new[] { "0-0", "0-1", "1-0", "2-0" }, run.Lines.Where(l => l.Contains(" round ")).Select(l => l.Split(' ').Last()).Distinct());
		int title = run.FrameOf(epilogue, " Splash menu 1 ", " score 0-0 ");
		run.FrameOf(title, "text styleText0: 3");
		// The kept AudioManager's song goes on through the reloads: the menu song, the match song, the menu song again.
		Assert.Equal(new[] { "Songs0", "Songs1", "Songs0" }, run.Lines.Where(l => l.Contains("sound AudioManager plays")).Select(l => l.Split(' ').Last()));
	}

	[Fact]
	public void TimedClockCountsDownRedAtTheEndAndTheLeaderWinsAtTimeUp()
	{
		GameRun run = GameRun.Start(Start("2 RightArrow\n") + P2WinsRound1 + Again + "3300\n200\n" + BackToTitle, seed: 2);
		run.NoExceptions();
		int game = run.FrameOf(" Game menu 1 score 0-0 ");
		Assert.Equal(game, run.FrameOf("text gameTimerText: 01:00"));
		Assert.Equal(game + 1, run.FrameOf("text gameTimerText: 00:59"));
		// The end-of-round panel: round time, new record (first round of the session), score ticks.
		int end = run.FrameOf(" End menu 1 score 0-1 ");
		Assert.Equal(end + 1, run.FrameOf("text timer: 00 : 07"));
		Assert.Equal(end + 1, run.FrameOf("hud banner off clock white ticks 0-1 panel on record"));
		// The next round's countdown banner, then the clock goes on from where it stopped.
		int banner = run.FrameOf(end, "hud banner circumstances0 clock white ticks 0-1");
		int red = run.FrameOf(banner, "hud banner off clock red ticks 0-1 panel off");
		Assert.Equal(red, run.FrameOf("text gameTimerText: 00:09"));
		int epilogue = run.FrameOf(red, " Epilogue menu 1 score 0-1 ");
		Assert.Equal(epilogue + 1, run.FrameOf(epilogue, "results on arm arms0"));
		int title = run.FrameOf(epilogue, " Splash menu 1 ", " score 0-0 ");
		run.FrameOf(title, "text styleText2: 01");
	}

	[Fact]
	public void TiedAtHalfOfAnEvenCountGoesToSuddenDeathAndTheRoundsArePutBack()
	{
		GameRun run = GameRun.Start(Start("2 DownArrow\n") + P2WinsRound1 + Again + P1WinsRound2 + P1WinsRound3 + BackToTitle, seed: 2);
		run.NoExceptions();
		int end = run.FrameOf(" End menu 1 score 1-1 ");
		Assert.Equal(end + 1, run.FrameOf(end, "hud banner circumstances2"));
		// With no one pressing, the next round starts a second later under the sudden-death banner.
		int next = run.FrameOf(end, " Setup0 menu 1 score 1-1 ");
		Assert.InRange(next - end, 55, 65);
		run.FrameOf(next, "hud banner circumstances2 clock off ticks 1-1");
		int epilogue = run.FrameOf(next, " Epilogue menu 1 score 2-1 ");
		int title = run.FrameOf(epilogue, " Splash menu 1 ", " score 0-0 ");
		run.FrameOf(title, "text styleText0: 2");
	}

	[Fact]
	public void TimedTieTurnsIntoASuddenDeathRound()
	{
		// P1 walks from (0,5) two steps to row 7, then onto P2 on (11,7).
		GameRun run = GameRun.Start(Start("2 RightArrow\n") + "3760\n100\n40 LeftArrow\n320 UpArrow\n10 Slash\n200\n" + BackToTitle, seed: 2);
		run.NoExceptions();
		int end = run.FrameOf(" End menu 1 score 0-0 ");
		Assert.Equal(end, run.FrameOf("text timer: 01 : 00"));
		Assert.Equal(end, run.FrameOf("hud banner circumstances2 clock red"));
		int next = run.FrameOf(end, " Setup0 menu 1 score 0-0 ");
		// The sudden-death round is a round match now: no clock; its win ends the match.
		run.FrameOf(next, "hud banner circumstances2 clock off ticks 0-0");
		int epilogue = run.FrameOf(next, " Epilogue menu 1 score 1-0 ");
		run.FrameOf(epilogue, "results on arm arms2");
		run.FrameOf(epilogue, " Splash menu 1 ", " score 0-0 ");
	}
}
