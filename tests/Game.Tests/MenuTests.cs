using System.Linq;
using UnityEngine;
using Xunit;

// The GameGUI menu: profiles, the championship and the World Cup.
public class MenuTests
{
	// The program starts in the menu scene with its profiles and the quit button.
	[Fact]
	public void TheGameStartsInTheMenu()
	{
		using (Play play = new Play())
		{
			Assert.Equal("GameGUI", Host.LoadedScene);
			Assert.True(play.Shows("DefaultPlayer") && play.Shows("Add Profile") && play.Shows("quit"));
			Assert.True(play.Find("FHGMessanger"));
			Assert.Empty(Host.Errors);
		}
	}

	// A profile is added, its easy control saved, restored after a restart, then removed.
	[Fact]
	public void ProfilesAreAddedRestoredAndRemoved()
	{
		using (Play play = new Play())
		{
			play.Run("type Ann", "click Add Profile", "click Easy Control: Off", "wait 0.1");
			Assert.True(play.Shows("Ann  League 3  Seasons 0  Cups 0") && play.Shows("Easy Control: On"));
			play.Restart();
			Assert.True(play.Shows("Ann") && play.Shows("DefaultPlayer"));
			play.Run("click Ann", "wait 0.1");
			Assert.True(play.Shows("Easy Control: On"));
			play.Run("click Remove Profile", "wait 0.1");
			Assert.False(play.Shows("Ann"));
			play.Restart();
			Assert.False(play.Shows("Ann") || PlayerPrefs.HasKey("Ann"));
			Assert.True(play.Shows("DefaultPlayer"));
		}
	}

	// A season's fixtures, each result fed once and kept over a restart, then its outcome.
	[Fact]
	public void AChampionshipSeasonIsPlayedSavedAndEnded()
	{
		using (Play play = new Play())
		{
			play.Run("click DefaultPlayer", "click Championship", "click Germany", "wait 0.1");
			Season season = play.Manager.cur_user.season;
			string first = play.Manager._Teams[season.oppID[0]].GetName();
			Assert.True(play.Shows("1. " + first + "  -") && play.Shows("Points 0"));
			Assert.All(season.oppID, id => Assert.InRange(id, 8, 12));
			play.PlayMatch(false);
			Assert.True(play.Shows("Germany vs. " + first + "  0-5  Next match"));
			play.Run("wait 0.5");
			Assert.Equal(1, play.Manager.cur_user.season.GetMatchID());

			play.Restart();
			play.Run("click DefaultPlayer", "click Championship", "wait 0.1");
			Assert.True(play.Shows("1. " + first + "  0-5"));
			for (int match = 1; match < 6; match++)
			{
				play.Run("wait 0.1");
				play.PlayMatch(false);
				Assert.True(play.ShowsEnd(match < 5 ? "0-5  Next match" : "0-5  Season over"));
				play.Run("click Continue", "click Championship");
			}
			play.Run("wait 0.1");
			Assert.True(play.Shows("League 3: choose your team"));
			User user = play.Manager.cur_user;
			Assert.False(user.isPlaying());
			Assert.Equal(1, user.seasonPlayed);
			play.Restart();
			play.Run("click DefaultPlayer", "wait 0.1");
			Assert.True(play.Shows("DefaultPlayer  League 3  Seasons 1  Cups 0"));
		}
	}

	// The cup's pools, the semifinal in semifinal mode, the final; the cup is kept over a
	// restart and a won cup counts.
	[Fact]
	public void AWorldCupIsPlayedThroughToTheFinal()
	{
		using (Play play = new Play())
		{
			play.Run("click DefaultPlayer", "click World Cup", "wait 0.1");
			Assert.False(play.Shows("Pakistan"));
			play.Run("click Australia", "wait 0.1");
			Assert.True(play.Shows("Pool A") && play.ShowsStart("Australia  P0"));
			play.PlayMatch(true);
			Assert.True(play.ShowsStart("Australia vs. ") && play.ShowsEnd("Next match"));
			play.Restart();
			play.Run("click DefaultPlayer", "click World Cup", "wait 0.1");
			Assert.True(play.ShowsStart("Australia  P1 W1 D0 L0"));
			for (int day = 1; day < 5; day++)
			{
				play.PlayMatch(true);
				play.Run("click Continue", "click World Cup", "wait 0.1");
			}
			Assert.True(play.Shows("SemifinalPlaying"));
			play.PlayMatch(true);
			Assert.True(play.Messenger.semifinalMode);
			Assert.True(play.ShowsEnd("Into the final"));
			play.Run("click Continue", "click World Cup");
			play.PlayMatch(true);
			Assert.True(play.ShowsEnd("World Cup won"));
			User user = play.Manager.cur_user;
			Assert.Equal(1, user.wcCupWon);
			Assert.False(user.wc_playing);
		}
	}
}
