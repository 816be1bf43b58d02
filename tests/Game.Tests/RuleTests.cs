/*
 * Checks the menu's rules directly on GameManager, User, Season and WorldCup objects, with fed
 * scores in place of played matches. It covers profiles saved and reloaded across a Play restart,
 * season outcomes from points, a season's opponents and the cup's semifinal slots. The draw checks
 * loop over 20 Random seeds so the rule holds for each seeded draw, not just one.
 */
using System.Linq;
using Xunit;

// The rules the menu rests on: saving profiles, the season's outcomes, the cup's draw.
public class RuleTests
{
	/// <summary>
	/// Ann is saved partway through a season that is on its second try, and Bob partway through a
	/// cup; both must load back after a restart.
	/// </summary>
	[Fact]
	public void ProfilesWithASeasonOrACupInProgressSurviveARestart()
	{
		using (Play play = new Play(3))
		{
			GameManager manager = play.Manager;
			manager.LoadUserData("Ann");
			User ann = manager.cur_user;
			ann.CreateSeason(9);
			// A 2-1 win gives 3 points and a 0-3 loss gives 0, as the reloaded scores show.
			ann.season.FeedScore(2, 1);
			ann.season.FeedScore(0, 3);
			ann.season.secondtry = true;
			ann.easyControlOn = true;
			manager.SaveUserData();
			manager.LoadUserData("Bob");
			User bob = manager.cur_user;
			bob.CreateWorldCup(5);
			bob.wc.feedScore(3, 1);
			bob.wcCupWon = 2;
			manager.SaveUserData();

			play.Restart();
			manager = play.Manager;
			manager.LoadUserData("Ann");
			User a = manager.cur_user;
			Assert.True(a.isPlaying());
			Assert.Equal(9, a.season.teamID);
			Assert.Equal(ann.season.oppID, a.season.oppID);
			Assert.Equal(new[] { 3, 0, 0, 0, 0, 0 }, a.season.scores);
			Assert.Equal(new[] { "2-1", "3-0", "-", "-", "-", "-" }, a.season.fullScores);
			Assert.True(a.season.secondtry);
			Assert.Equal(-1, a.season.GetMatchID());
			Assert.True(a.easyControlOn);
			manager.LoadUserData("Bob");
			User b = manager.cur_user;
			Assert.True(b.wc_playing);
			Assert.Equal(2, b.wcCupWon);
			Assert.Equal(bob.wc.myWCTeamId, b.wc.myWCTeamId);
			Assert.Equal(1, b.wc.GetCurrentDay());
			// Teams are compared by their hash data and the sorted table by team ids, so the saved
			// cup keeps each team's record and the standings order.
			Assert.Equal(bob.wc._Teams.Select(t => t.GetHashData()), b.wc._Teams.Select(t => t.GetHashData()));
			Assert.Equal(bob.wc._sortedTeams.Select(t => t.teamID), b.wc._sortedTeams.Select(t => t.teamID));
		}
	}

	// A cup that has ended is saved and loaded again as won or lost.
	[Theory]
	[InlineData(3, WorldCupResult.Won)]
	[InlineData(0, WorldCupResult.Lost)]
	public void AnEndedCupIsLoadedAsEnded(int goals, WorldCupResult outcome)
	{
		// The Play supplies the host setup and the prefs file the cup is saved into.
		using (new Play())
		{
			WorldCup cup = new WorldCup(1, "Ann");
			// The same score is fed each day until the cup ends, for at most 7 days: 3-1 every day
			// wins it, 0-1 loses it.
			for (int day = 0; day < 7 && cup.cur_status != WorldCupResult.Won && cup.cur_status != WorldCupResult.Lost; day++)
				cup.feedScore(goals, 1);
			Assert.Equal(outcome, cup.cur_status);
			cup.SaveGameData();
			// The -1 id is replaced by the saved data, so the loaded status can only come from
			// LoadGameData.
			WorldCup loaded = new WorldCup(-1, "Ann");
			loaded.LoadGameData();
			Assert.Equal(outcome, loaded.cur_status);
		}
	}

	// Points 3 a win, 1 a draw: 15 or more goes up (or wins league 1), 12-14 gives a second try
	// outside league 1, under 8 goes down except from league 3.
	[Theory]
	[InlineData(2, "WWWWWD", ResultType.Promotion, 1)]
	[InlineData(1, "WWWWWD", ResultType.Champion, 1)]
	[InlineData(2, "WWWWLL", ResultType.SecondTry, 2)]
	[InlineData(1, "WWWWLL", ResultType.StandBy, 1)]
	[InlineData(2, "WWDDLL", ResultType.StandBy, 2)]
	[InlineData(2, "WDLLLL", ResultType.Demotion, 3)]
	[InlineData(3, "WDLLLL", ResultType.LuckyToBeInMinorLeague, 3)]
	[InlineData(2, "WWWWL", ResultType.Playing, 2)]
	public void ASeasonEndsByItsPoints(int league, string results, ResultType outcome, int leagueAfter)
	{
		// The profile string is "#"-separated, with the league as its second field.
		User user = new User("Ann#" + league + "#0#False#False#0#False", false);
		// The team id is 4 times (league - 1): league 1 gives 0, league 2 gives 4, league 3 gives
		// 8.
		user.CreateSeason(4 * (league - 1));
		ResultType result = ResultType.Playing;
		foreach (char r in results)
		{
			// Each W, D or L is fed as 2-1, 1-1 or 0-1. For example, WWWWWD gives 16 points,
			// WWWWLL 12, WWDDLL 8 and WDLLLL 4; WWWWL is five matches, so the season is still
			// playing.
			user.season.FeedScore(r == 'W' ? 2 : r == 'D' ? 1 : 0, 1);
			result = user.EvaluateResult();
		}
		Assert.Equal(outcome, result);
		Assert.Equal(leagueAfter, user.GetLeagueID());
		Assert.Equal(outcome == ResultType.Playing || outcome == ResultType.SecondTry, user.isPlaying());
	}

	[Theory]
	[InlineData("WD", ResultType.Promotion, 1)]
	[InlineData("DD", ResultType.StandBy, 2)]
	public void ASecondTryReplaysTheFirstTwoOpponents(string results, ResultType outcome, int leagueAfter)
	{
		User user = new User("Ann#2#0#False#False#0#False", false);
		user.CreateSeason(5);
		foreach (char r in "WWWWLL")
			user.season.FeedScore(r == 'W' ? 2 : 0, 1);
		// Twelve points in league 2 gives a second try.
		Assert.Equal(ResultType.SecondTry, user.EvaluateResult());
		// The next match is against the first opponent, at index 1 of GetMatch's array.
		int[] first = user.season.GetMatch();
		Assert.Equal(user.season.oppID[0], first[1]);
		foreach (char r in results)
			user.season.FeedScore(r == 'W' ? 2 : 1, 1);
		Assert.Equal(outcome, user.EvaluateResult());
		Assert.Equal(leagueAfter, user.GetLeagueID());
	}

	// A new profile starts in league 3 (teams 8-12); a team from outside it meets three of them.
	[Fact]
	public void AFirstSeasonWithATeamFromOutsideLeagueThreeMeetsThreeOpponentsTwice()
	{
		for (int seed = 0; seed < 20; seed++)
		{
			UnityEngine.Random.seed = seed;
			User user = new User("Ann", true);
			// A new profile is in league 3, while team 0 comes from league 1.
			user.CreateSeason(0);
			int[] opp = user.season.oppID;
			// The last three opponents repeat the first three in the same order.
			Assert.Equal(opp.Take(3), opp.Skip(3));
			Assert.Equal(3, opp.Distinct().Count());
			Assert.All(opp, id => Assert.InRange(id, 8, 12));
		}
	}

	// After the fifth pool day the semifinalists are the top two of each pool's final table.
	[Fact]
	public void TheSemifinalistsLeadTheirPoolsAfterTheLastPoolDay()
	{
		for (int seed = 0; seed < 20; seed++)
		{
			UnityEngine.Random.seed = seed;
			WorldCup cup = new WorldCup(1, "Ann");
			for (int day = 0; day < 5; day++)
				cup.feedScore(day % 2, 1);
			// The test reads the pools' leaders at indices 0, 1, 6 and 7 of _sortedTeams. The
			// semifinalist entries are slots into _Teams, so both sides are compared by teamID.
			int[] leaders = { cup._sortedTeams[0].teamID, cup._sortedTeams[1].teamID, cup._sortedTeams[6].teamID, cup._sortedTeams[7].teamID };
			Assert.Equal(leaders, cup.semifinalist.Select(slot => cup._Teams[slot].teamID));
		}
	}
}
