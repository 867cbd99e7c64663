namespace Game.Tests;

/// <summary>Hide-and-seek: the coin toss, 30-second turns, the loser seeks next round.</summary>
public class HideSeekTests
{
	[Fact]
	public void TossTurnsAndTheLoserStartsTheNextRound()
	{
		// PLAY, Hide-and-seek, best of 3, characters. In Prepare: toss (Return), confirm with no
		// player called (refused), call P2 (LeftArrow), confirm. Both walk (P1 Idle too) to row 13;
		// after the swap P1 (Mechanic, now Ready) strikes P2 two tiles up; both go again.
		GameRun run = GameRun.Start("60\n2 Return\n60\n2 RightArrow\n30\n2 Return\n60\n2 Return\n60\n2 Slash\n30\n2 C\n30\n2 Slash\n30\n2 C\n300\n" +
			"2 Return\n120\n2 Return\n30\n2 LeftArrow\n30\n2 Return\n218\n264 UpArrow W\n60 UpArrow\n1500\n" +
			"40 RightShift\n10 RightShift UpArrow\n300\n2 Slash C\n400\n", 1);
		run.NoExceptions();
		Assert.Contains("Prepare menu 1 score 0-0 | P1 (13,13) Idle Fine vis 0 Mechanic | P2 (0,0) Idle Fine vis 0 Hunter | seek active 0 coin CallIt", run.Find(" Prepare ", "Mechanic"));
		Assert.Equal(677, run.FrameOf("seek active 0 flipCoin flipped coin side"));
		Assert.Equal(831, run.FrameOf("seek active 2 flipCoin flipped coin"));
		Assert.Equal(863, run.FrameOf("seek active 2 flipped turnDecided coin"));
		// Only the called player is Ready; the stopwatch counts down from 30.
		Assert.Equal(1076, run.FrameOf(" Game ", "P1 (13,13) Idle", "P2 (0,0) Ready", "seek active 2 flipped turnDecided P1 roles1 P2 roles0"));
		Assert.Equal(1137, run.FrameOf("text turnTimer: 29"));
		Assert.Equal(2877, run.FrameOf(" Game ", " Ready ", " Idle ", "seek active 1 flipped turnDecided P1 roles0 P2 roles1"));
		Assert.True(run.FrameOf(" Won ", "score 1-0") < run.FrameOf(" End ", "seek active 2"));
		// Next round: the loser, P2, seeks.
		Assert.Contains(run.Lines, l => l.Contains(" Game menu 1 score 1-0 ") && l.Contains(" Idle ") && l.Contains(" Ready ") && l.Contains("seek active 2 P1 roles1 P2 roles0"));
	}
}
