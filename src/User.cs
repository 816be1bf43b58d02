/*
 * Tracks one player profile: a league from 1 at the top to 3 at the bottom, an optional six-match
 * league season and an optional world cup. All of it is saved and restored as one '#'-separated
 * string, which the constructor parses and GetHashData writes; Season's own data fills five of
 * those fields. A saved world cup is read back separately by WorldCup.LoadGameData. CreateSeason
 * starts a run, Season.FeedScore records each match, and EvaluateResult then moves leagueID and
 * clears playing once the run ends.
 */
using System;
using UnityEngine;

[System.Serializable]
public class User {

	public string name;
	int leagueID;
	bool playing;
	public bool wc_playing;
	public Season season;
	public WorldCup wc;
	public int seasonPlayed;
	public int wcCupWon;
	public bool easyControlOn;

	public User(string hashData, bool newProfile)
	{
		
		// A new profile takes the raw string as its name and starts in league 3, the bottom one,
		// with nothing in progress.
		if(newProfile)
		{
			name=hashData;
			leagueID=3;
			playing = false;
			wc_playing = false;
		}
		else
		{
			string[] parsedData;
			parsedData = hashData.Split ("#"[0]);
			
			name=parsedData[0];
			leagueID = int.Parse(parsedData[1]);
			seasonPlayed= int.Parse(parsedData[2]);
			playing = bool.Parse(parsedData[3]);
			// If field 4 is missing or unreadable, the profile keeps its name, league and seasons
			// played but drops any season, world cup and setting.
			try
			{
				wc_playing = bool.Parse(parsedData[4]);
			}
			catch(Exception e)
			{
				Debug.Log (e.Message);
				playing = false;
				wc_playing = false;
				season = null;
				wc = null;
				wcCupWon = 0;
				easyControlOn = false;
				return;
			}
			if(playing)
			{
				// With a season stored, fields 5 to 10 hold the team id and the five season parts,
				// so the last two fields move to 11 and 12. Field 9 is the second-try flag and
				// field 10 the shown scores.
				int teamId= int.Parse (parsedData[5]);
				season = new Season(teamId,leagueID);
				season.LoadGame(parsedData[6],parsedData[7],parsedData[8],parsedData[10],parsedData[9]);
				wcCupWon = int.Parse(parsedData[11]);
				easyControlOn = bool.Parse(parsedData[12]);
			}
			else
			{
				season = null;
				wcCupWon = int.Parse(parsedData[5]);
				easyControlOn = bool.Parse(parsedData[6]);
			}
			if(wc_playing)
			{
				// LoadGameData overwrites myWCTeamId and the pool tag from the saved string, so
				// the -1 passed here does not decide them.
				wc = new WorldCup(-1, name);
				wc.LoadGameData();
			}
			else wc = null;
		}
	}

	public virtual void CreateWorldCup(int tm)
	{
		wc = new WorldCup(tm, name);
		wc_playing = true;
	}

	public virtual void CreateSeason(int tm)
	{
		// Opponents come from the current league, and the season counts as played as soon as it
		// starts.
		season = new Season(tm, leagueID);
		season.GenerateGame();
		playing = true;
		seasonPlayed++;

	}

	/// <summary>
	/// Needs a non-null season and returns Playing while matches remain. Each match gives 3, 1 or
	/// 0, so six matches give at most 18; for example 3+3+3+3+1+0 = 13 in league 2 gives a second
	/// try.
	/// </summary>
	public virtual ResultType EvaluateResult()
	{
		ResultType result;
		int sumScore;
		if(!season.secondtry)
		{
			sumScore = season.GetScore(6);
			if(season.GetMatchID()!=-1)
				result = ResultType.Playing;
			else if(sumScore>=15)
			{
				if(leagueID ==1)
				{
					playing =false;
					result = ResultType.Champion;
				}
				else
				{
					leagueID--;
					playing=false;
					result = ResultType.Promotion;
				}
			}
			else if(sumScore>=12)
			{
				if(leagueID ==1)
				{
					playing = false;
					result =ResultType.StandBy;
				}
				else
				{
					// Only leagues below the top get a second try. ResetMatchID clears the scores
					// but keeps oppID, so the two replayed matches are against oppID[0] and
					// oppID[1].
					season.secondtry=true;
					season.ResetMatchID();
					result =ResultType.SecondTry;
				}
			}
			else if(sumScore>=8)
			{
				playing=false;
				result=ResultType.StandBy;
			}
			else
			{
				if(leagueID==3)
				{
					playing=false;
					result=ResultType.LuckyToBeInMinorLeague;
				}
				else
				{
					playing=false;
					leagueID++;
					result=ResultType.Demotion;
				}
			}
		}
		else
		{
			// Only the first two slots count, since GetMatchID reports the end after match 1; 4
			// needs at least a win and a draw.
			sumScore= season.GetScore(2);
			if(season.GetMatchID()!=-1)
				result = ResultType.Playing;
			else if(sumScore>=4)
			{
				if(leagueID ==1)
				{
					playing = false;
					result=ResultType.Champion;
				}
				else
				{
					playing = false;
					leagueID--;
					result=ResultType.Promotion;
				}
			}
			else
			{
				playing = false;
				result = ResultType.StandBy;
			}
		}
		return result;
	}

	public virtual string GetHashData()
	{
		string result=null;
		// Must keep the field order the constructor reads. The season data carries its own '#'
		// separators, so a live season adds six fields. bool.ToString writes True or False, which
		// bool.Parse reads back.
		result = name + "#" + leagueID.ToString() + "#" + seasonPlayed.ToString() + "#" + playing.ToString() + "#" + wc_playing.ToString()+ "#";
		if(playing)
			result +=season.teamID.ToString() + "#" + season.GetSeasonData() + "#";
		result+=wcCupWon.ToString()+"#"+easyControlOn.ToString();
			Debug.Log (result);
		return result;
	}

	public virtual bool isPlaying(){ return playing;}
	public virtual int GetLeagueID(){ return leagueID ;}
	

}

[System.Serializable]
public class Season
{
	public int teamID;
	public int[] oppID;
	public int[] scores;
	public string[] fullScores;
	public bool secondtry;
	int leagueID;
	int matchID;

	public Season(int t, int l)
	{
		oppID = new int[6];
		scores = new int[6];
		fullScores = new string[6];
		teamID = t;
		leagueID = l;
		
	}

	public virtual void GenerateGame()
	{
		// League l covers team ids (l-1)*4 to (l-1)*4+3, and league 3 also takes 12; league 2 is
		// therefore 4 to 7. The player's team is left out, or a random league team if the player's
		// team lies outside the range. League 3 leaves out a second random team, so three
		// opponents remain, each placed at slot n and n+3. Example: league 2, team 5 gives
		// {4,6,7,4,6,7}.
		int firstTm = (leagueID-1) * 4;
		int lastTm = firstTm + 3;
		int targetId;
		if(leagueID==3)
			lastTm++;
		targetId = default(int);
		int secondTargetId =-1;
		if(teamID < firstTm || teamID > lastTm)
		{
			targetId = UnityEngine.Random.Range(firstTm, lastTm+1);
		}
		else
		{
			targetId = teamID;
		}
		if(leagueID ==3)
		{
			secondTargetId = targetId;
			while(secondTargetId == targetId)
				secondTargetId = UnityEngine.Random.Range(firstTm, lastTm+1);

		}
		int count = 0;
		int n=firstTm;
		while(n <= (lastTm))
		{
			if(n==targetId || n== secondTargetId)
			{
				n++;
				continue;
			}
			oppID[count]= n;
			oppID[count+3]=n;
			count++;
			n++;
		}

		matchID =0;
		for(n=0;n<6;n++)
		{
			scores[n]=0;
			fullScores[n]="-";
		}
	}

	public virtual string GetSeasonData()
	{
		string result =null;
		int counter;
		for(counter =0;counter<6;counter++)
		{
			// Ids 10 to 12 become one letter so every opponent takes exactly one character, which
			// LoadGame reads by position. Scores are 0, 1 or 3, also one character each.
			if(oppID[counter]==10)
				result +="A";
			else if(oppID[counter]==11)
				result +="B";
			else if(oppID[counter]==12)
				result +="C";
			
			else 
				result+= oppID[counter].ToString();
		}
		result +="#";
		for(counter =0;counter<6;counter++)
		{
			result+= scores[counter].ToString();
		}
		result +="#" + matchID.ToString()+ "#" + secondtry.ToString()+"#";
		for(counter =0;counter<6;counter++)
		{
			result+= fullScores[counter]+"*";
		}
		return result;
	}

	/// <summary>
	/// Reads back the five parts GetSeasonData writes, in the order User passes them.
	/// </summary>
	public virtual void LoadGame(string opp, string score, string match, string shownScores, string secondTry)
	{
		int counter;
		for(counter =0;counter<6;counter++)
		{
			// Letters A to C stand for ids 10 to 12.
			if(opp[counter]>='A')
				oppID[counter]= opp[counter]-'A'+10;
			else
				oppID[counter]= opp[counter]-'0';
			scores[counter]= score[counter]-'0';
		}
		matchID = int.Parse(match);
		secondtry = bool.Parse(secondTry);
		// The trailing '*' gives a seventh, empty piece, which is ignored.
		string[] shown = shownScores.Split("*"[0]);
		for(counter =0;counter<6;counter++)
			fullScores[counter]= shown[counter];
	}

	public virtual int GetScore(int n)
	{
		int sum = 0;
		for(int i=0;i<n;i++)
		{
			sum+=scores[i];
		}
		return sum;
	}

	public virtual int[] GetMatch()
	{
		int[] temp = new int[2];
		temp[0]=teamID;
		temp[1]=oppID[matchID];

		return temp;
	}

	public virtual int GetMatchID()
	{
		// -1 marks the run as finished: after two matches on a second try, after six otherwise.
		if(secondtry)
		{
			if(matchID <=1)
			return matchID;
			else return -1;
		}
		else
		{
			if(matchID <= 5)
			return matchID;
			else return -1;
		}
	}

	public virtual void ResetMatchID()
	{
		int n;
		matchID=0;
		for(n=0;n<6;n++)
		{
			scores[n]=0;
			fullScores[n]="-";
		}
	}

	public virtual void FeedScore(int s1, int s2)
	{
		int result;
		result = default(int);
		// s1 is the player's goals: a win stores 3, a draw 1 and a loss 0 in the current slot. Odd
		// slots show the score reversed, so 2-1 at slot 1 becomes "1-2". Six calls fill the
		// arrays.
		if(s1 > s2)
			result = 3;
		else if(s1 < s2)
			result = 0;
		else if(s1 == s2)
			result = 1;

		scores[matchID]=result;
		if(matchID%2==0)
			fullScores[matchID] = s1.ToString()+"-"+s2.ToString();
		else fullScores[matchID] = s2.ToString()+"-"+s1.ToString();
		matchID++;
	}
}
