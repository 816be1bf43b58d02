using System.Linq;
using UnityEngine;
using Xunit;

// The match's events, reached by play; a seeded Random decides the dice.
public class EventTests
{
	// Dribbles with the stick held until the player is past the line given, or loses the ball.
	static void DribbleTo(Play play, GameObject player, string stick, System.Func<Vector3, bool> there)
	{
		play.Run("key x", "stick " + stick);
		play.Until(() => play.Holder != player || play.CC.event_switch || there(player.transform.position), 10);
		play.Run("stick 0 0");
	}

	// A shot from close in: the keeper dives, and the dice give a goal or a save.
	[Theory]
	[InlineData(1, true)]
	[InlineData(5, false)]
	public void AShotIsScoredOrSavedByTheDice(int seed, bool goal)
	{
		using (Play play = new Play(seed))
		{
			GameObject shooter = play.UserOnTheBall("Malaysia");
			DribbleTo(play, shooter, "0 1", p => p.z > 0.5f);
			play.Run("key z", "wait 1");
			Assert.True(play.Logged("saving from here"));
			Animator keeper = play.Find("goal_keeper_opp").GetComponent<Animator>();
			Assert.True(keeper.bools.ContainsKey("Left_Defend") || keeper.bools.ContainsKey("R8_Defend"));
			Assert.Equal(goal ? 1 : 0, play.Clock.teamAScore);
			Assert.Equal(goal, play.Logged("sound: crowd_goal"));
			if (goal)
			{
				Assert.Contains("goal", Host.ShownTexts());
				Assert.True(play.Until(() => play.Holder == play.CC.players[9], 3));
				Assert.Equal(play.CC.positions[0].position, play.CC.players[0].transform.position);
			}
			else
				Assert.True(play.Ball.rigidbody.velocity.z < -5 || (play.Holder && play.Holder.tag == "OppPlayer"));
		}
	}

	// Over a side line the other team throws in; over a goal line, a goal kick or a corner.
	[Theory]
	[InlineData("-1 0", "OppPlayer", false)]
	[InlineData("-0.35 1", "ComputerDefense_L", false)]
	[InlineData("-0.35 -1", "ComputerMidField_L", true)]
	public void ABallOutRestartsWithTheOtherSide(string stick, string taker, bool corner)
	{
		using (Play play = new Play(1))
		{
			GameObject player = play.UserOnTheBall("Malaysia");
			DribbleTo(play, player, stick, p => p.x < -46 || p.z > 7 || p.z < -31);
			Assert.True(play.CC.event_switch);
			Assert.True(play.Until(() => play.Holder && play.CC.players.All(p => p.GetComponent<PlayerController>().enabled), 6));
			Assert.True(play.Holder.tag == taker || play.Holder.name == taker);
			Vector3 at = play.Holder.transform.position;
			if (corner)
				Assert.Equal(new Vector2(-45, -30), new Vector2(at.x, at.z));
			else if (taker == "OppPlayer")
				Assert.InRange(at.x, -46, -45);
		}
	}

	// A failed hard tackle is a free kick: the tackler moves back and the fouled side restarts.
	[Fact]
	public void AFailedHardTackleGivesAFreeKick()
	{
		using (Play play = new Play(2))
		{
			play.Friendly("Germany", "Malaysia");
			play.Run("click pass");
			Assert.True(play.Until(() => play.Holder && play.Holder.tag == "OppPlayer" && play.CC.isPlayOn
				&& Vector3.Distance(play.CC.GetPlayerInControl().transform.position, play.Holder.transform.position) < 1.4f, 30));
			GameObject fouled = play.Holder;
			GameObject tackler = play.CC.GetPlayerInControl();
			float z = tackler.transform.position.z;
			play.Run("key z", "wait 1.1");
			Assert.True(play.Logged("sound: foul_whistle") && play.Logged("sound: crowd_boo"));
			Assert.Contains("foul", Host.ShownTexts());
			Assert.Equal(Mathf.Clamp(z - 6, -30, 5), tackler.transform.position.z, 1);
			play.Run("wait 2");
			Assert.Equal(fouled, play.Holder);
			Assert.True(play.CC.players.All(p => p.GetComponent<PlayerController>().enabled));
		}
	}

	// Fouled near the goal, the user takes a penalty with the shoot button; one left pending
	// is called off after 10 s.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void APenaltyIsShotOrCalledOff(bool shoot)
	{
		using (Play play = new Play(4))
		{
			GameObject player = play.UserOnTheBall("Spain");
			DribbleTo(play, player, "0 1", p => p.z > 3);
			Assert.True(play.Until(() => play.CC.penalty && play.Holder && play.Holder.name == "UserAttack", 5));
			Assert.Equal(play.CC.GetPlayerInControl(), play.Holder);
			Assert.Equal(new Vector2(-36, 1), new Vector2(play.Holder.transform.position.x, play.Holder.transform.position.z));
			play.Run("wait 0.1");
			Assert.True(play.Shows("shoot"));
			if (shoot)
			{
				play.Run("click shoot", "wait 1");
				Assert.False(play.CC.penalty);
				Assert.True(play.Logged("sound: ball_shoot") && play.Logged("saving from here"));
			}
			else
			{
				play.Run("wait 10.1");
				Assert.False(play.CC.penalty);
				Assert.True(play.CC.isPlayOn);
				Assert.True(play.CC.players.All(p => p.GetComponent<PlayerController>().enabled));
				string time = play.Clock.timeString;
				play.Run("wait 1");
				Assert.NotEqual(time, play.Clock.timeString);
			}
		}
	}

	// A drawn semifinal goes to five kicks each, then sudden death; the user shoots with the
	// shoot button and dives with the block keys, and the keeper moves with the stick.
	[Fact]
	public void ADrawnSemifinalIsSettledByAShootout()
	{
		using (Play play = new Play(1))
		{
			play.Run("click DefaultPlayer");
			MainMenu menu = play.Find("Menu").GetComponent<MainMenu>();
			play.Manager.StartMatch(0, 12, PlayFormation.F221, false, false, true, menu.kitTextures[0], menu.kitTextures[12], menu.keeperTextures[0], menu.keeperTextures[12]);
			play.Run("wait 1.2");
			if (play.Holder == play.CC.players[4]) play.Run("click pass");
			PlayTimeGUI clock = play.Clock;
			// Level at full time, whatever the match gave.
			Assert.True(play.Until(() => { clock.teamBScore = clock.teamAScore; return play.CC.penaltyShootOut; }, 400));
			CenterControll cc = play.CC;
			Transform keeper = play.Find("goal_keeper_tm").transform;
			bool dived = false, moved = false, marked = false;
			int aiKick = -1;
			Assert.True(play.Until(() =>
			{
				marked |= Host.LastGui.Exists(e => e.text == "penalty_goal" || e.text == "penalty_miss");
				if (cc.penalty && play.Shows("shoot"))
					play.Run("click shoot");
				if (cc.penalty && play.Shows("block_left") && aiKick != cc.aiPenaltyNo)
				{
					aiKick = cc.aiPenaltyNo;
					float x = keeper.position.x;
					play.Run("stick 1 0", "wait 0.1", "stick 0 0", aiKick % 2 == 0 ? "key x" : "key c");
					moved |= keeper.position.x != x;
					dived |= play.Logged("h_input value");
				}
				return Host.LoadedScene != "Field";
			}, 200));
			Assert.True(cc.onebyoneMode && marked && dived && moved);
			Assert.NotEqual(play.Messenger.teamA_Score, play.Messenger.teamB_Score);
		}
	}
}
