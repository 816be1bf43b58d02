using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example does, with a fresh prefs file, and plays host commands.
public sealed class Play : IDisposable
{
	public readonly StringWriter Log = new StringWriter();
	readonly string prefs = Path.GetTempFileName();

	public Play(int seed = 1)
	{
		Host.PrefsFile = prefs;
		Restart(seed);
	}

	// A new run of the program on the same prefs file.
	public void Restart(int seed = 1)
	{
		Host.Reset();
		Host.Output = Log;
		UnityEngine.Random.seed = seed;
		Scenes.Install();
		Host.Load("GameGUI");
		Host.Frame();
	}

	public void Run(params string[] lines)
	{
		foreach (string line in lines) Program.Run(line);
	}

	public bool Shows(string text) { return Host.LastGui.Exists(e => e.text == text); }
	public bool Logged(string text) { return Log.ToString().Contains(text); }
	public GameObject Find(string name) { return GameObject.Find(name); }
	public CenterControll CC { get { return Find("Control Center").GetComponent<CenterControll>(); } }
	public PlayTimeGUI Clock { get { return Find("Control Center").GetComponent<PlayTimeGUI>(); } }
	public GameManager Manager { get { return Find("GameManager").GetComponent<GameManager>(); } }
	public SharedVariables Messenger { get { return Find("FHGMessanger").GetComponent<SharedVariables>(); } }
	public GameObject Ball { get { return Find("Ball"); } }
	public GameObject Holder { get { return Ball.transform.parent ? Ball.transform.parent.root.gameObject : null; } }
	public bool UserHasTheBall { get { return Holder && Holder == CC.GetPlayerInControl(); } }

	// Runs frames until the condition holds, at most the given seconds of game time.
	public bool Until(Func<bool> condition, float seconds)
	{
		for (int i = 0; i < seconds / Host.deltaTime; i++)
		{
			if (condition()) return true;
			Host.Frame();
		}
		return condition();
	}

	// From the profile screen to a friendly's kick-off.
	public void Friendly(string team, string opponent, string formation = "2-2-1")
	{
		Run("click DefaultPlayer", "click Friendly", "click " + team, "click " + opponent, "click " + formation, "click Play", "wait 1.1");
		Host.Frame();
	}

	// Kicks off and waits until the user's side holds the ball under the user's control.
	public GameObject UserOnTheBall(string opponent)
	{
		Friendly("Germany", opponent);
		if (Holder == CC.players[4]) Run("click pass", "wait 0.5");
		Assert.True(Until(() => UserHasTheBall, 10));
		return Holder;
	}

	public bool ShowsStart(string text) { return Host.LastGui.Exists(e => e.text.StartsWith(text)); }
	public bool ShowsEnd(string text) { return Host.LastGui.Exists(e => e.text.EndsWith(text)); }

	// From the click on Play: kicks off and plays the match out; the test holds the user's side one
	// goal ahead, or forfeits at once.
	public void PlayMatch(bool win)
	{
		Run("click Play", "wait 1.2");
		if (Holder == CC.players[4]) Run("click pass");
		Assert.True(Until(() => CC.isPlayOn, 3));
		if (win)
		{
			PlayTimeGUI clock = Clock;
			Assert.True(Until(() => { clock.teamAScore = clock.teamBScore + 1; return Host.LoadedScene != "Field"; }, 400));
		}
		else
			Run("click pause", "click Forfeit Game", "wait 0.1", "click Yes");
		Run("wait 1.2");
		Assert.Equal("GameGUI", Host.LoadedScene);
	}

	public void Dispose()
	{
		Host.Output = Console.Out;
		File.Delete(prefs);
	}
}
