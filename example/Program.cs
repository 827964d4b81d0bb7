using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host: does Unity's part and nothing more. It registers the scenes, loads the garage and
/// plays the player: one command a line, then prints the screen (every active Text and the log).
/// Tests call Setup and Execute exactly as Main does.
/// </summary>
public static class Host
{
	// Log lines already shown by Screen.
	static int logShown;

	// A new game: clean engine, no managers left from a previous game, garage loaded, one frame run.
	public static void Setup()
	{
		EngineHost.Reset();
		CarManager.Instance = null;
		PlayerManager.Instance = null;
		SetManager.Instance = null;
		MapManager.Instance = null;
		GameMgr.Instance = null;
		ResManager.Instance = null;
		GameContext.gameContext = null;
		logShown = 0;
		EngineHost.AddScene("Garage", GarageScene.Build);
		for (int s = 0; s < 4; s++)
		{
			for (int w = 0; w < 3; w++)
			{
				int sceneId = s;
				EngineHost.AddScene("Play" + s + w, () => PlayScene.Build(sceneId));
			}
		}
		EngineHost.LoadScene(0);
		EngineHost.Frame();
	}

	// Runs one command, then one frame (two when it loaded a scene; `wait` runs its seconds instead),
	// and returns the screen.
	public static string Execute(string commandLine)
	{
		string[] args = commandLine.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		string note = null;
		string command = args.Length > 0 ? args[0] : "";
		switch (command)
		{
			case "click":
				int n = 0;
				if (args.Length < 2 || (args.Length > 2 && !int.TryParse(args[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out n))) return Usage("click NAME [N]");
				if (!EngineHost.Click(args[1], n)) note = "(no active, interactable button " + args[1] + (n > 0 ? " #" + n : "") + ")";
				break;
			case "down":
			case "up":
				if (args.Length < 2) return Usage(command + " NAME");
				bool found = command == "down" ? EngineHost.PointerDown(args[1]) : EngineHost.PointerUp(args[1]);
				if (!found) note = "(no active control " + args[1] + ")";
				break;
			case "select":
				int value;
				if (args.Length < 3 || !int.TryParse(args[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out value)) return Usage("select NAME VALUE");
				if (!EngineHost.Select(args[1], value)) note = "(no active dropdown " + args[1] + ")";
				break;
			case "tilt":
				float x;
				if (args.Length < 2 || !float.TryParse(args[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)) return Usage("tilt X");
				EngineHost.SetTilt(x);
				break;
			case "wait":
				float seconds;
				if (args.Length < 2 || !float.TryParse(args[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return Usage("wait SECONDS");
				EngineHost.RunSeconds(seconds);
				return Screen();
			case "quit":
				EngineHost.QuitRequested = true;
				return "";
			default:
				return Usage("click NAME [N] | down NAME | up NAME | select NAME VALUE | tilt X | wait SECONDS | quit");
		}
		GameContext context = GameContext.gameContext;
		EngineHost.Frame();
		// A scene loaded at the end of that frame starts in the next one, so its screen shows.
		if (GameContext.gameContext != context) EngineHost.Frame();
		return (note == null ? "" : note + "\n") + Screen();
	}

	// Every active Text as `name: text` in hierarchy order, then the log lines since the last screen.
	public static string Screen()
	{
		var sb = new StringBuilder();
		foreach (Text t in EngineHost.FindAll<Text>())
		{
			if (t.enabled) sb.Append(t.name).Append(": ").Append(t.text).Append('\n');
		}
		for (; logShown < EngineHost.Log.Count; logShown++)
		{
			sb.Append(EngineHost.Log[logShown]).Append('\n');
		}
		return sb.ToString();
	}

	static string Usage(string usage)
	{
		return "usage: " + usage + "\n";
	}

	public static void Main(string[] args)
	{
		// Engine prints reach the player through the screen's log lines only.
		TextWriter stdout = Console.Out;
		Console.SetOut(TextWriter.Null);
		Setup();
		stdout.Write(Screen());
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0) continue;
			stdout.WriteLine("> " + line);
			if (line == "quit") break;
			stdout.Write(Execute(line));
		}
		stdout.Flush();
	}
}
