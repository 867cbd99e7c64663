namespace Game.Tests;

/// <summary>Pause, resume, quit to the title, the Steam overlay.</summary>
public class PauseTests
{
	// From the title into a Normal round: seed 1 reaches Game at frame 1044 (the script is at
	// frame 344 here), then `play` frames more.
	static string ToGame(int play)
	{
		return "60\n2 Return\n60\n2 Return\n60\n2 Return\n60\n2 Slash\n30\n2 C\n30\n2 Slash\n30\n2 C\n" + (700 + play) + "\n";
	}

	const string PausedLook = "| time 0.01 shown Bush,BackToMenu,Ctrl paused 2";

	[Fact]
	public void StartOrEscapePausesAndCancelOrAReleaseAfterTheWaitResumes()
	{
		// Escape a few frames into play; held 30 frames, past the wait, its release resumes.
		// P (P1's Start) after a second of play: released at once it does not resume, Backspace does.
		// Q and Z do the same for P2.
		GameRun run = GameRun.Start(ToGame(5) + "30 Escape\n60\n2 P\n60\n2 Backspace\n60\n2 Q\n60\n2 Z\n60\n", 1);
		run.NoExceptions();
		// The state lines from frame 1050 on.
		string[] states = run.From(1050, " menu ", " score ").ToArray();
		Assert.EndsWith(PausedLook, states[0]);
		Assert.StartsWith("1050 Paused ", states[0]);
		Assert.StartsWith("1080 Game ", states[1]);
		Assert.DoesNotContain("| time", states[1]);
		Assert.StartsWith("1140 Paused ", states[2]);
		Assert.StartsWith("1202 Game ", states[3]);
		Assert.StartsWith("1264 Paused ", states[4]);
		Assert.StartsWith("1326 Game ", states[5]);
		Assert.DoesNotContain("| time", run.Lines.Last());
	}

	[Fact]
	public void AttackWhilePausedQuitsToTheTitleAndANewMatchStarts()
	{
		// Escape after 100 frames of play, held past the wait: its release resumes, however long
		// the play before it. Then a short Escape pauses, and Attack quits.
		GameRun run = GameRun.Start(ToGame(100) + "20 Escape\n60\n2 Escape\n60\n1 Slash\n120\n" + ToGame(0).Replace("700\n", "400\n"), 1);
		string[] states = run.From(1145, " menu ", " score ").ToArray();
		Assert.StartsWith("1145 Paused ", states[0]);
		Assert.StartsWith("1165 Game ", states[1]);
		Assert.StartsWith("1225 Paused ", run.From(1225, " menu ", " score ").First());
		// The old scene's last look: the cameras gone, Dark shown; time is back to 1.
		Assert.Equal("1287 scene reloads | player cameras 0 | shown Dark", run.Find("scene reloads"));
		string title = run.From(1288, " menu ", " score ").First();
		Assert.StartsWith("1288 Splash menu 1 cam (0,0)", title);
		Assert.DoesNotContain("| time", title);
		// The kept AudioManager goes back to the menu song; the reloaded copy removed itself.
		Assert.Equal("1288 sound AudioManager plays Songs0", run.Find("1288 sound"));
		Assert.DoesNotContain(run.Lines, l => l.Contains("_AudioManager"));
		Assert.NotEmpty(run.From(1289, " Setup0 menu 1 "));
		Assert.Contains(" Prepare menu 1 ", run.From(0, " menu ", " score ").Last());
	}

	[Fact]
	public void TheSteamOverlayPausesWhileOpen()
	{
		GameRun run = GameRun.Start(ToGame(100) + "1 F12\n60\n1 F12\n60\n", 1);
		run.NoExceptions();
		Assert.Equal("1145 log Steam Overlay has been activated", run.Find("activated"));
		Assert.EndsWith(PausedLook, run.From(1145, " menu ", " score ").First());
		Assert.Equal("1206 log Steam Overlay has been closed", run.Find("closed"));
		Assert.EndsWith(" Hunter", run.From(1206, " menu ", " score ").First());
	}
}
