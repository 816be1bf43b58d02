/*
 * Drives whole matches through the Play helper. Each test builds a Play with a fixed seed so the
 * dice repeat, then issues host commands such as clicks, keys, stick, touches and waits. It then
 * checks the loaded scene, the GUI labels, the logged sounds and the control center's state.
 * Play.Friendly or UserOnTheBall bring a test to kick-off, and Until steps frames against a
 * game-time limit so a test waits on an event instead of a fixed delay. All tests share the static
 * Host, so they rely on the assembly's disabled test parallelization.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// A friendly played from the menu through the Field scene as the example builds it.
public class MatchTests
{
	// Teams, formation, the transition scene, kick-off.
	[Fact]
	public void AFriendlyGoesThroughTheTransitionToAKickOff()
	{
		using (Play play = new Play(2))
		{
			// These are Friendly's clicks without its final wait, so the GUIToGame scene can still
			// be checked before it moves on.
			play.Run("click DefaultPlayer", "click Friendly", "click Spain", "click Korea", "click 2-1-2", "click Play");
			Assert.Equal("GUIToGame", Host.LoadedScene);
			play.Run("wait 1.1");
			Assert.Equal("Field", Host.LoadedScene);
			GameObject[] players = play.CC.players;
			// Distinct keeps first-seen order, so this also checks that the user's side comes
			// first in the players array.
			Assert.Equal(new[] { "TeamPlayer", "OppPlayer" }, players.Select(p => p.tag).Distinct());
			// Index 4 holds the ball at kick-off; Play.UserOnTheBall and PlayMatch pass off with
			// "click pass" when it does.
			Assert.Equal(players[4], play.Holder);
			Assert.True(play.Shows("pass") && play.Shows("SPA") && play.Shows("KOR"));
			// The kit texture is read from a mesh found by name under player 0, so a renamed mesh
			// fails here rather than in the texture check.
			Assert.Equal("kit_SPA", play.CC.FindTransform(players[0].transform, "Mesh_polySurface30").renderer.material.textures["_MainTex"].name);

			play.Run("click pass", "wait 0.5");
			Assert.True(play.CC.isPlayOn);
			// The first five are the user's side in defence, midfield, attack order; index 9 is
			// the opponents' attacker.
			Assert.Equal(new[] { "UserDefense_L", "UserDefense_R", "UserMidField", "UserAttack_L", "UserAttack_R" }, players.Take(5).Select(p => p.name));
			Assert.Equal("ComputerAttack", players[9].name);
			Assert.True(play.Logged("sound: whistle") && play.Logged("sound: ball_pass"));
		}
	}

	// The keys with and without the ball.
	[Fact]
	public void KeysDribblePassShootTackleAndSwitch()
	{
		using (Play play = new Play(1))
		{
			play.UserOnTheBall("Malaysia");
			BallPhysics ball = play.Ball.GetComponent<BallPhysics>();
			// With the ball, x turns dribbling on and c passes, which ends it.
			play.Run("key x");
			Assert.True(ball.GetDribbleState());
			play.Run("key c", "wait 0.3");
			Assert.False(ball.GetDribbleState());
			Assert.True(play.Logged("sound: ball_pass"));

			GameObject before = play.CC.GetPlayerInControl();
			// Waits until someone else has the pass and a team-mate other than the passer can be
			// switched to; otherwise c would find no one to switch to.
			Assert.True(play.Until(() => play.Holder != before && play.CC.players.Take(5).Any(p => p != before && p.GetComponent<PlayerAI>().CanSwitch()), 5));
			play.Run("key c");
			Assert.NotEqual(before, play.CC.GetPlayerInControl());
			GameObject user = play.CC.GetPlayerInControl();
			// Without the ball x soft-tackles, unless the pass has already come back to the user.
			play.Run("key x");
			Assert.True(user.GetComponent<PlayerController>().SoftTackleStatus() || play.Holder == user);
			play.Run("key z");
			Assert.Equal("Player_HardTackle", user.animation.playing);

			Assert.True(play.Until(() => play.UserHasTheBall, 20));
			// With the ball z shoots, while without it z hard-tackles.
			play.Run("key z", "wait 0.2");
			Assert.True(play.Logged("sound: ball_shoot"));
		}
	}

	// A hard tackle beside a team-mate who holds the ball tackles no one.
	[Fact]
	public void AHardTackleBesideATeamMateWithTheBallTacklesNoOne()
	{
		using (Play play = new Play(1))
		{
			GameObject user = play.UserOnTheBall("Malaysia");
			BallPhysics ball = play.Ball.GetComponent<BallPhysics>();
			// Waits for any shot in flight to end before the ball is moved by hand.
			Assert.True(play.Until(() => !ball.GetShootingState(), 1));
			GameObject mate = play.CC.players.Take(5).First(p => p != user);
			// Both the ball's parent and the controller's player_with_ball are set, so the
			// team-mate one unit to the user's right holds the ball for every check.
			mate.transform.position = user.transform.position + Vector3.right;
			ball.SetParent(mate.transform);
			play.CC.player_with_ball = mate;
			play.Run("key z", "wait 0.1");
			Assert.Equal("Player_HardTackle", user.animation.playing);
			// The tackle animation plays, but the controller does not count it as a hard tackle on
			// a team-mate.
			Assert.False(play.CC.IsHardTackling());
			Assert.Equal(mate, play.Holder);
		}
	}

	// With easy control on, one button passes or shoots with the ball and soft-tackles without.
	[Fact]
	public void EasyControlUsesOneButton()
	{
		using (Play play = new Play(1))
		{
			// The button is a toggle labelled with the current state, so clicking "Off" turns easy
			// control on for this profile.
			play.Run("click DefaultPlayer", "click Easy Control: Off");
			play.UserOnTheBall("Malaysia");
			Assert.True(play.CC.messanger.easyControll);
			Assert.True(play.Shows("pass"));
			Assert.False(play.Shows("shoot"));
			play.Run("click pass", "wait 0.3");
			Assert.True(play.Logged("sound: ball_pass"));
			play.Run("wait 0.5");
			// Without the ball, the one button becomes soft_tackle, and the other action buttons
			// are hidden.
			Assert.True(play.Shows("soft_tackle") && play.Shows("pause"));
			Assert.False(play.Shows("hard_tackle") || play.Shows("switch") || play.Shows("dribble"));
		}
	}

	// The controller moves each player along its AI's direction, or the user's along the stick,
	// reversed once the camera has turned at half time; dribbling reaches the ball only from its holder.
	[Fact]
	public void PlayersFollowTheirAIOrTheStick()
	{
		using (Play play = new Play(2))
		{
			play.Friendly("Germany", "Malaysia");
			play.Run("click pass", "wait 1");
			// Only players whose AI direction is not near zero are picked, so the angle check
			// below has a real heading to compare.
			GameObject mate = play.CC.players.First(p => p.tag == "TeamPlayer" && p.GetComponent<PlayerController>().isAIon && p.GetComponent<PlayerAI>().position.magnitude > 0.9f);
			GameObject opponent = play.CC.players.First(p => p.tag == "OppPlayer" && p.GetComponent<OpponentAI>().position.magnitude > 0.9f);
			Vector3 mateFrom = mate.transform.position;
			Vector3 opponentFrom = opponent.transform.position;
			// One frame moves each player; its heading on the pitch must lie within 1 degree of
			// its AI's direction.
			Host.Frame();
			Vector2 mateWay = mate.GetComponent<PlayerAI>().position;
			Vector2 opponentWay = opponent.GetComponent<OpponentAI>().position;
			Assert.True(Vector2.Angle(mateWay, Flat(mate.transform.position - mateFrom)) < 1);
			Assert.True(Vector2.Angle(opponentWay, Flat(opponent.transform.position - opponentFrom)) < 1);

			GameObject user = play.CC.GetPlayerInControl();
			Vector3 from = user.transform.position;
			play.Run("stick 1 0", "wait 0.2", "stick 0 0");
			// Stick 1 0 held for 0.2 s moves the user 1 unit in +x, checked to two decimals, which
			// is a speed of 5 units a second.
			Assert.Equal(1, user.transform.position.x - from.x, 2);

			BallPhysics ball = play.Ball.GetComponent<BallPhysics>();
			Assert.True(play.Until(() => play.Holder, 10));
			GameObject other = play.CC.players.First(p => p != play.Holder);
			// DribblingOn from a player without the ball leaves the ball's dribble state off.
			other.GetComponent<PlayerController>().DribblingOn();
			Assert.False(ball.GetDribbleState());
			play.Holder.GetComponent<PlayerController>().DribblingOn();
			Assert.True(ball.GetDribbleState());
			Assert.True(play.Holder.GetComponent<PlayerController>().DribblingOff());
			Assert.False(ball.GetDribbleState());

			// The halfTime flag clearing marks the break (see the full-match test); 2.5 s later
			// the same stick moves the user -1 in x.
			Assert.True(play.Until(() => !play.Clock.halfTime, 200));
			play.Run("wait 2.5");
			user = play.CC.GetPlayerInControl();
			from = user.transform.position;
			play.Run("stick 1 0", "wait 0.2", "stick 0 0");
			Assert.Equal(-1, user.transform.position.x - from.x, 2);
		}
	}

	/// <summary>
	/// Drops y, so angles are measured on the pitch plane.
	/// </summary>
	static Vector2 Flat(Vector3 v) { return new Vector2(v.x, v.z); }

	// Two-finger touches pass and shoot; holding the shoot area charges the shot.
	[Fact]
	public void TouchesPassAndChargeAShot()
	{
		using (Play play = new Play(1))
		{
			play.UserOnTheBall("Malaysia");
			// The shoot area is held for 1.5 s, and 0.16 s after release the shot is logged.
			play.Run("key x", "touch shoot 1.5", "wait 0.16");
			Assert.True(play.Logged("sound: ball_shoot"));
			// 12 plus the full charge of 6, less a few frames of drag.
			Assert.InRange(play.Ball.rigidbody.velocity.magnitude, 16.5f, 18);
			Assert.True(play.Until(() => play.UserHasTheBall, 20));
			play.Run("wait 0.1", "touch pass", "wait 0.2");
			Assert.True(play.Logged("sound: ball_pass"));
		}
	}

	// The opponents tackle and shoot; while they hold the ball, control goes to the user's
	// player nearest to it.
	[Fact]
	public void OpponentsAttackAndControlFollowsTheBall()
	{
		using (Play play = new Play(2))
		{
			play.Friendly("Germany", "Malaysia");
			play.Run("click pass");
			Assert.True(play.Until(() => play.Holder && play.Holder.tag == "OppPlayer", 20));
			play.Run("wait 1.1");
			Assert.Equal("OppPlayer", play.Holder.tag);
			Vector3 ball = play.Ball.transform.position;
			// Only the first five players, the user's side, are ranked by squared distance to the
			// ball.
			GameObject nearest = play.CC.players.Take(5).OrderBy(p => (p.transform.position - ball).sqrMagnitude).First();
			Assert.Equal(nearest, play.CC.GetPlayerInControl());
			// Either a keeper's save is logged or the opponents score within 30 s.
			Assert.True(play.Until(() => play.Logged("saving from here") || play.Clock.teamBScore > 0, 30));
		}
	}

	// The clock and score bar, half time, full time and back to the menu with the score.
	[Fact]
	public void AMatchRunsTwoHalvesAndReturnsToTheMenu()
	{
		using (Play play = new Play(2))
		{
			play.Friendly("Germany", "Malaysia");
			play.Run("click pass", "wait 60");
			Assert.True(play.Shows("GER") && play.Shows("MAL") && play.Shows(play.Clock.timeString));
			// The score bar is one label: time, two spaces, then "GER a:b MAL".
			Assert.Contains(play.Clock.timeString + "  GER " + play.Clock.teamAScore + ":" + play.Clock.teamBScore + " MAL", Host.ShownTexts());
			// An ordinal compare works because the mm:ss string is fixed width; after 60 s the
			// clock is below its 35:00 start.
			Assert.True(string.CompareOrdinal(play.Clock.timeString, "35:00") < 0);
			Assert.True(play.Until(() => !play.Clock.halfTime, 120));
			Host.Frame();
			Assert.Contains("half_time", Host.ShownTexts());
			// At half time the camera has turned 180 degrees around y, and the crowd object is
			// swapped for its rotated copy.
			Assert.Equal(180, play.Find("Main Camera").transform.rotation.eulerAngles.y, 1);
			Assert.True(play.Find("crowd_rotated") && !play.Find("crowd_normal"));
			Assert.True(play.CC.players.All(p => p.GetComponent<PlayerController>().ht));
			PlayTimeGUI clock = play.Clock;
			// Playing on to full time loads GameToGUI, and the messenger then reports the score as
			// "a-b".
			Assert.True(play.Until(() => Host.LoadedScene == "GameToGUI", 200));
			string score = play.Messenger.GetScores();
			Assert.Equal(clock.teamAScore + "-" + clock.teamBScore, score);
			play.Run("wait 1.1");
			Assert.Equal("GameGUI", Host.LoadedScene);
			Assert.True(play.Shows("Germany vs. Malaysia  " + score));
		}
	}

	// Pause, resume, the forfeit's confirmation, and reset.
	[Fact]
	public void ThePauseMenuResumesForfeitsOrResets()
	{
		using (Play play = new Play(2))
		{
			play.Friendly("Germany", "Malaysia");
			play.Run("click pass", "wait 3");
			// A tap on the lower part of the pause button is not taken by the reset button below it.
			Rect pause = Host.LastGui.First(e => e.text == "pause").rect;
			// The point one unit above the pause button's bottom edge lies outside the reset
			// button's rect.
			Assert.False(Host.LastGui.First(e => e.text == "reset").rect.Contains(new Vector2(pause.center.x, pause.yMax - 1)));
			play.Run("click pause", "wait 0.1");
			string time = play.Clock.timeString;
			Vector3 at = play.CC.players[7].transform.position;
			play.Run("wait 2");
			Assert.True(play.Shows("Pause Menu") && play.Shows("Resume"));
			Assert.Equal(time, play.Clock.timeString);
			// While paused, both the clock string and a player's position stay fixed.
			Assert.Equal(at, play.CC.players[7].transform.position);
			play.Run("click Resume", "wait 2");
			Assert.NotEqual(time, play.Clock.timeString);
			// Answering No to the forfeit returns to play with the action buttons shown.
			play.Run("click pause", "click Forfeit Game", "click No", "wait 0.1");
			Assert.True(play.Shows("shoot") || play.Shows("hard_tackle"));
			play.Run("click pause", "click Forfeit Game", "wait 0.1");
			Assert.True(play.Shows("Sure Want to Exit?"));
			play.Run("click Yes", "wait 1.2");
			Assert.Equal("GameGUI", Host.LoadedScene);
			// A forfeit records the match as 0-5.
			Assert.True(play.Shows("Germany vs. Malaysia  0-5"));

			play.Run("click Continue");
			play.Friendly("Germany", "Malaysia");
			GameObject first = play.CC.players[0];
			play.Run("click pass", "wait 5", "click reset", "wait 0.1");
			Assert.Equal("Field", Host.LoadedScene);
			// The reset reloads Field, so the old player object is destroyed and tests false, and
			// the clock is back at 35:00.
			Assert.False(first);
			Assert.Equal("35:00", play.Clock.timeString);
		}
	}

	// Scene transitions, the camera following the ball, sounds, the menu's model and quit.
	[Fact]
	public void ScenesCameraSoundsModelAndQuit()
	{
		using (Play play = new Play(2))
		{
			GameObject messenger = play.Find("FHGMessanger");
			Transform model = play.Find("Model").transform;
			float turn = model.rotation.eulerAngles.y;
			play.Run("wait 1");
			// The menu's model turns 60 degrees in one second.
			Assert.Equal(turn + 60, model.rotation.eulerAngles.y, 1);
			play.Friendly("Germany", "Malaysia");
			// The same messenger object carries over from the menu into the Field scene.
			Assert.Equal(messenger, play.Find("FHGMessanger"));
			play.Run("click pass", "wait 3");
			Transform camera = play.Find("Main Camera").transform;
			// The camera's z follows the ball 12 units behind, clamped to the range -37 to -7.76
			// and compared to whole units.
			Assert.Equal(Mathf.Clamp(play.Ball.transform.position.z - 12, -37, -7.76f), camera.position.z, 0);
			Assert.True(play.Logged("sound: whistle") && play.Logged("sound: ball_pass"));
			play.Run("click pause", "click Forfeit Game", "click Yes");
			Assert.Equal("GameToGUI", Host.LoadedScene);
			play.Run("wait 1.1");
			Assert.Equal("GameGUI", Host.LoadedScene);
			// After returning to the menu there is exactly one untagged object with
			// SharedVariables, so the messenger is not duplicated.
			Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.GetComponent<SharedVariables>());
			play.Run("click quit");
			Assert.True(Host.QuitRequested);
		}
	}
}
