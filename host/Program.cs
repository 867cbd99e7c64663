// The start: builds the scene as the engine would load it, runs 1/60 s frames while holding the
// keys that the input script names, and prints what the screen would show.
// dotnet run --project host -- [--seed N] [--prefs FILE] SCRIPT
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = "game.prefs", script = null;
		int? seed = null;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--seed" && i + 1 < args.Length) seed = int.Parse(args[++i]);
			else if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
			else script = args[i];
		}
		if (script == null)
		{
			Console.Error.WriteLine("usage: host [--seed N] [--prefs FILE] SCRIPT");
			return 2;
		}
		if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
		PlayerPrefs.Open(prefs);
		Run(File.ReadAllLines(script), Console.Out);
		return 0;
	}

	/// <summary>Parses the script: one line each, "N KEY KEY..." holds the keys for N frames.</summary>
	public static List<(int frames, KeyCode[] keys)> Parse(IEnumerable<string> lines)
	{
		var steps = new List<(int, KeyCode[])>();
		foreach (string raw in lines)
		{
			string line = raw.Split('#')[0].Trim();
			if (line.Length == 0) continue;
			string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			steps.Add((int.Parse(words[0]), words.Skip(1).Select(w => (KeyCode)Enum.Parse(typeof(KeyCode), w, true)).ToArray()));
		}
		return steps;
	}

	public static void Run(IEnumerable<string> lines, TextWriter output)
	{
		ScreenPrinter screen = new ScreenPrinter(output);
		Engine.Log = screen.Line;
		Engine.AfterEachUpdate = screen.Watch;
		Engine.Unloading = screen.Unloading;
		AudioSource.Played = screen.Sound;
		Engine.SceneBuilder = Scene.Build;
		Engine.LoadFirstScene();
		foreach (var (frames, keys) in Parse(lines))
		{
			Input.held.Clear();
			Input.held.UnionWith(keys);
			for (int i = 0; i < frames; i++)
			{
				Engine.Step();
				screen.Show();
				if (Engine.quitRequested)
				{
					output.WriteLine(Engine.frame + " quit");
					return;
				}
			}
		}
	}
}
