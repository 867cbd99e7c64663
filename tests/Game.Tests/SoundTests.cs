namespace Game.Tests;

/// <summary>Job 17: the menu and match songs, the options' music volume, steps, prepare and win sounds.</summary>
public class SoundTests
{
	[Fact]
	public void SongsChangeAndAStrikePlaysStepPrepareAndWinSounds()
	{
		// OPTIONS, music two steps down, back, PLAY; in the round both walk, P1 (Mechanic)
		// charges and strikes P2 (Hunter) two tiles ahead.
		GameRun run = GameRun.Start("60\n2 RightArrow\n30\n2 Return\n60\n2 LeftArrow\n30\n2 LeftArrow\n30\n2 Backspace\n60\n" +
			"2 LeftArrow\n30\n2 Return\n60\n2 Return\n60\n2 Return\n60\n2 Slash\n30\n2 C\n30\n2 Slash\n30\n2 C\n720\n" +
			"216 UpArrow W\n30 W\n40 RightShift\n10 RightShift UpArrow\n120\n", 1);
		run.NoExceptions();
		Assert.Equal("2 sound AudioManager plays Songs0", run.Find(" sound AudioManager "));
		Assert.Equal("188 volume AudioManager: 0.6", run.Lines.Last(l => l.Contains("volume AudioManager")));
		// The match song from Prepare on.
		Assert.Equal(run.FrameOf(" Prepare menu") + 1, run.FrameOf("sound AudioManager plays Songs1"));
		Assert.Matches(@"^1318 sound GrassSource one-shot grass_walk pitch (0\.9[5-9]|1\.[0-4]\d) of Sound2$", run.Find("grass_walk", "Sound2"));
		Assert.Equal(run.FrameOf(" Prepare Fine vis 1 Mechanic"), run.FrameOf("one-shot prepareFX2 of Sound1"));
		// The Mechanic's win sound 0.2 s (slowed time) after Won.
		Assert.True(run.FrameOf("one-shot attackFX2 of Sound1") > run.FrameOf(" Won Fine vis 1 Mechanic"));
		Assert.Null(run.Find("prepareFX0"));
	}

	[Fact]
	public void TheHitwomansAimAndShotAndTheHuntersWhistle()
	{
		// P1 picks the Hitwoman (UpArrow on the character screen); in play, P1 aims up with
		// Ability held past a second and lets go (a miss); P2 (Hunter) taps Ability meanwhile.
		GameRun run = GameRun.Start("60\n2 Return\n60\n2 Return\n60\n2 Return\n60\n2 UpArrow\n30\n2 Slash\n30\n2 C\n30\n2 Slash\n30\n2 C\n668\n" +
			"216 UpArrow W\n10 Period UpArrow E\n60 Period UpArrow\n60\n", 1);
		run.NoExceptions();
		Assert.Contains(" Hitwoman ", run.Find(" Game "));
		Assert.Equal("1261 sound ActionSource one-shot prepareFX3 of Sound1", run.Find("prepareFX3"));
		Assert.Equal("1261 sound ActionSource one-shot whistle of Sound2", run.Find("whistle"));
		Assert.Matches(@"^1337 sound ActionSource one-shot attackFX3 pitch (0\.9[5-9]|1\.[0-4]\d) of Sound1$", run.Find("attackFX3"));
	}
}
