// The host example: starts the game in its first scene, runs frames at the fixed step and plays
// the typed commands, a line each, printing what the game shows.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public const string Help = "commands: wait S | click NAME | key K | stick X Y | touch NAME [S] | type TEXT | screen | quit";

	public static void Main()
	{
		Scenes.Install();
		Host.Load("GameGUI");
		// One frame before the help line runs Start and OnGUI, so LastGui already holds the menu's
		// buttons when the first command arrives; touch searches only LastGui.
		Host.Frame();
		Console.WriteLine(Help);
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null) Run(line);
	}

	public static void Run(string line)
	{
		// At most two parts, so the argument keeps its spaces: "type New Player" gives arg "New
		// Player".
		string[] parts = line.Trim().Split(new[] { ' ' }, 2);
		string arg = parts.Length > 1 ? parts[1].Trim() : "";
		switch (parts[0])
		{
			case "":
				break;
			case "wait":
				Host.Wait(Number(arg));
				break;
			case "click":
				// Only the next frame's GUI pass can take the click; Host clears it after that
				// frame.
				Host.Click = arg;
				Host.Frame();
				break;
			case "key":
				// The key is held for exactly one frame, so GetKeyDown is true on that frame only.
				Host.Keys.Add(arg);
				Host.Frame();
				Host.Keys.Remove(arg);
				break;
			case "stick":
				string[] xy = arg.Split(' ');
				// No frame runs here; the stick stays set for every later frame until the next
				// stick command.
				Host.Stick = new Vector2(Number(xy[0]), Number(xy[1]));
				break;
			case "touch":
				string[] touch = arg.Split(' ');
				Touch(touch[0], touch.Length > 1 ? Number(touch[1]) : 0);
				break;
			case "type":
				Host.Typed = arg;
				Host.Frame();
				break;
			case "screen":
				Console.WriteLine("[scene] " + Host.LoadedScene);
				foreach (GuiEntry e in Host.LastGui) Console.WriteLine("[" + e.kind + "] " + e.text);
				foreach (string shown in Host.ShownTexts()) Console.WriteLine("[shown] " + shown);
				break;
			case "quit":
				Host.QuitRequested = true;
				break;
			default:
				// Unknown words print the help; words starting with # are skipped silently.
				if (!parts[0].StartsWith("#")) Console.WriteLine(Help);
				break;
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// Two touches: one on the joystick, one at the centre of the named button, held, then released.
	static void Touch(string name, float seconds)
	{
		GuiEntry? button = null;
		foreach (GuiEntry e in Host.LastGui)
			if (e.kind == "button" && e.text == name) button = e;
		if (button == null)
		{
			Console.WriteLine("(no button '" + name + "' on screen)");
			return;
		}
		Vector2 c = button.Value.rect.center;
		// GUI rects count y from the top and touches from the bottom: a button centred at y 100 is
		// touched at 768 - 100 = 668.
		Vector2 at = new Vector2(c.x, Screen.height - c.y);
		Vector2 stick = new Vector2(120, 120);
		// One frame per 0.02 s held, plus one each for Began and Ended: 0.1 s gives 5 + 2 = 7
		// frames, and no seconds gives just Began then Ended.
		TouchPhase[] phases = new TouchPhase[(int)Math.Round(seconds / Host.deltaTime) + 2];
		for (int i = 0; i < phases.Length; i++) phases[i] = i == 0 ? TouchPhase.Began : i == phases.Length - 1 ? TouchPhase.Ended : TouchPhase.Stationary;
		foreach (TouchPhase phase in phases)
		{
			Host.Touches = new[] { new UnityEngine.Touch { position = stick, phase = phase }, new UnityEngine.Touch { position = at, phase = phase } };
			Host.Frame();
		}
		Host.Touches = new UnityEngine.Touch[0];
	}
}
