namespace Game.Tests;

public class TitleTests
{
	[Fact]
	public void TitleSlidesInOnTheMainMenuWithTheMenuSong()
	{
		GameRun run = GameRun.Start("120\n");
		run.NoExceptions();
		Assert.NotNull(run.Find("sound AudioManager plays Songs0"));
		// The panels open to -18.7 and the slide ends there, on menu 1 in Splash.
		Assert.EndsWith("panel -18.7", run.Lines.Last(l => l.Contains(" Splash ")).Split(" score")[0]);
		Assert.Contains("Splash menu 1 ", run.Lines.Last(l => l.Contains(" Splash ")));
	}
}
