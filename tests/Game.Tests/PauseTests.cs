namespace Game.Tests;

/// <summary>Jobs 15 and 18: pause, resume, quit to the title, the Steam overlay.</summary>
public class PauseTests
{
	// From the title into a Normal round: seed 1 reaches Game at frame 1044 (the script is at
	// frame 344 here), then `play` frames more.
	static string ToGame(int play)
	{
		return "60\n2 Return\n60\n2 Return\n60\n2 Return\n60\n2 Slash\n30\n2 C\n30\n2 Slash\n30\n2 C\n" + (700 + play) + "\n";
	}

	const string PausedLook = "| time 0.01 shown Bush,BackToMenu,Ctrl paused 2";

	static string StateAt(GameRun run, int frame)
	{
		return run.Lines.Last(l => int.Parse(l.Split(' ')[0]) <= frame && l.Contains(" menu ") && l.Contains(" score "));
	}

	[Fact]
	public void StartOrEscapePausesAndCancelOrAReleaseAfterTheWaitResumes()
	{
		// Escape a few frames into play; held 30 frames, past the wait, its release resumes.
		// P (P1's Start) after a second of play: released at once it does not resume, Backspace does.
		// Q and Z do the same for P2.
		GameRun run = GameRun.Start(ToGame(5) + "30 Escape\n60\n2 P\n60\n2 Backspace\n60\n2 Q\n60\n2 Z\n60\n", 1);
		run.NoExceptions();
		Assert.EndsWith(PausedLook, StateAt(run, 1050));
		Assert.StartsWith("1050 Paused ", StateAt(run, 1050));
		Assert.StartsWith("1080 Game ", StateAt(run, 1080));
		Assert.DoesNotContain("| time", StateAt(run, 1080));
		Assert.StartsWith("1140 Paused ", StateAt(run, 1200));
		Assert.StartsWith("1202 Game ", StateAt(run, 1202));
		Assert.StartsWith("1264 Paused ", StateAt(run, 1325));
		Assert.StartsWith("1326 Game ", StateAt(run, 1326));
		Assert.DoesNotContain("| time", run.Lines.Last());
	}

	[Fact]
	public void AttackWhilePausedQuitsToTheTitleAndANewMatchStarts()
	{
		GameRun run = GameRun.Start(ToGame(100) + "20 Escape\n60\n1 Slash\n120\n" + ToGame(0).Replace("700\n", "400\n"), 1);
		Assert.StartsWith("1145 Paused ", StateAt(run, 1145));
		// The old scene's last look: the cameras gone, Dark shown; time is back to 1.
		Assert.Equal("1225 scene reloads | player cameras 0 | shown Dark", run.Find("scene reloads"));
		Assert.StartsWith("1226 Splash menu 1 cam (0,0)", StateAt(run, 1226));
		Assert.DoesNotContain("| time", StateAt(run, 1226));
		// The kept AudioManager goes back to the menu song; the reloaded copy removed itself.
		Assert.Equal("1226 sound AudioManager plays Songs0", run.Find("1226 sound"));
		Assert.DoesNotContain(run.Lines, l => l.Contains("_AudioManager"));
		Assert.Contains(run.Lines, l => l.Contains(" Setup0 menu 1 ") && int.Parse(l.Split(' ')[0]) > 1226);
		Assert.Contains(" Prepare menu 1 ", StateAt(run, int.MaxValue));
	}

	[Fact]
	public void TheSteamOverlayPausesWhileOpen()
	{
		GameRun run = GameRun.Start(ToGame(100) + "1 F12\n60\n1 F12\n60\n", 1);
		run.NoExceptions();
		Assert.Equal("1145 log Steam Overlay has been activated", run.Find("activated"));
		Assert.EndsWith(PausedLook, StateAt(run, 1145));
		Assert.Equal("1206 log Steam Overlay has been closed", run.Find("closed"));
		Assert.EndsWith(" Hunter", StateAt(run, 1206));
	}
}
