using System.Diagnostics;

namespace Game.Tests;

/// <summary>One run of the game from the host's start, on an input script; the lines it printed.</summary>
public sealed class GameRun
{
	public readonly string[] Lines;
	public readonly string Prefs;

	GameRun(string[] lines, string prefs) { Lines = lines; Prefs = prefs; }

	public static GameRun Start(string script, int? seed = null, string prefs = null)
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		string scriptFile = Path.Combine(dir, "script.txt");
		File.WriteAllText(scriptFile, script);
		prefs ??= Path.Combine(dir, "game.prefs");
		var info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
		info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "host.dll"));
		if (seed.HasValue) { info.ArgumentList.Add("--seed"); info.ArgumentList.Add(seed.Value.ToString()); }
		info.ArgumentList.Add("--prefs");
		info.ArgumentList.Add(prefs);
		info.ArgumentList.Add(scriptFile);
		using Process p = Process.Start(info);
		string output = p.StandardOutput.ReadToEnd();
		p.WaitForExit();
		Assert.Equal(0, p.ExitCode);
		return new GameRun(output.Split('\n', StringSplitOptions.RemoveEmptyEntries), prefs);
	}

	/// <summary>The frame number a printed line starts with.</summary>
	public static int Frame(string line) { return int.Parse(line.Split(' ')[0]); }

	/// <summary>The lines from frame `frame` on that contain every part.</summary>
	public IEnumerable<string> From(int frame, params string[] parts)
	{
		return Lines.Where(l => Frame(l) >= frame && parts.All(l.Contains));
	}

	/// <summary>The first line that contains every part, or null.</summary>
	public string Find(params string[] parts) { return Lines.FirstOrDefault(l => parts.All(l.Contains)); }

	/// <summary>The frame of the first line from frame `frame` on that contains every part.</summary>
	public int FrameOf(int frame, params string[] parts)
	{
		string line = From(frame, parts).FirstOrDefault();
		Assert.True(line != null, "no line from frame " + frame + " with: " + string.Join(" & ", parts));
		return Frame(line);
	}

	public int FrameOf(params string[] parts) { return FrameOf(0, parts); }

	public void NoExceptions()
	{
		Assert.DoesNotContain(Lines, l => l.Contains("Exception"));
	}
}
