/*
 * Runs a twelve-team cup for the player. Two pools of six play a full round robin over days 0 to
 * 4, then the top two of each pool meet in semifinals on day 5 and the winners in the final on day
 * 6. feedScore records the player's result, has RefillDayScore draw every other score and update
 * the table, then advances cur_day and picks semifinalists and finalists at stage boundaries.
 * _Teams keeps fixed indices used by every schedule and by myWCTeamId, while _sortedTeams orders
 * the same objects. State is saved to PlayerPrefs under the user name plus "WCDATA".
 */
using System;
using UnityEngine;

[System.Serializable]
public class WorldCup
{
	/// <summary>
	/// Index into _Teams, not a team id; the constructor maps the team id to it.
	/// </summary>
	public int myWCTeamId;
	public PoolTag myPoolTag;
	public int cur_day;
	public WCTeam[] _Teams;
	public GameDay[] gameDay;
	public string user;
	public WorldCupResult cur_status;
	public int[] semifinalist;
	public int[] finalist;
	public WCTeam[] _sortedTeams;

	//constructor
	public WorldCup(int id, string name)
	{
		cur_status = WorldCupResult.Playing;
		user = name;
		// These must exist before CreateGame, which reads their zero values to build the
		// placeholder days 5 and 6.
		semifinalist = new int[4];
		finalist = new int[2];
		CreateGame();
		// id is compared with the team ids given in CreateGame. If none matches, myWCTeamId and
		// myPoolTag keep their default values.
		for(int i=0; i< 12;i++)
			if(_Teams[i].GetTeamId()== id)
			{
				myWCTeamId=i;
				myPoolTag= _Teams[i].GetPoolTag();
			}
		return;
	}

	//basically save all the info of this cup session to save file in hashdata format
	public virtual string GetHashData()
	{
		string data=null;
		string hData =null;
		string poolTag =null;
		string wcstat=null;

		//0=a 1=b
		if(myPoolTag == PoolTag.PoolA)
			poolTag="0";
		else poolTag="1";

		// Any status other than the four listed is saved as -1 and read back as Lost.
		if(cur_status == WorldCupResult.Playing)
			wcstat="0";

		else if(cur_status == WorldCupResult.SemifinalPlaying)
			wcstat="1";

		else if(cur_status == WorldCupResult.FinalPlaying)
			wcstat="2";
		else if(cur_status == WorldCupResult.Won)
			wcstat="3";
		else wcstat="-1";
		// Field order: team index, pool, day, status, the seven day score lists joined by '*',
		// four semifinalists, two finalists, then the twelve team records. LoadGameData reads
		// these back at positions 0 to 11. Pairings are not saved.
		data =myWCTeamId + "/" + poolTag + "/" + cur_day + "/" + wcstat + "/";
		int counter;

		for(counter=0; counter <7; counter++)
		{
			hData+=gameDay[counter].GetHashData()+"*";
		}

		data+=hData+"/" +semifinalist[0]+"/"+semifinalist[1]+"/"+semifinalist[2]+"/"+semifinalist[3]+"/"+finalist[0]+"/"+finalist[1]+"/";


		hData=string.Empty;
		for(counter=0; counter <12; counter++)
		{
			hData+=_Teams[counter].GetHashData()+"*";
		}
		data+=hData;
		return data;
	}

	public virtual void LoadGameData()
	{
		string recData = null;
		// Relies on the schedule the constructor built, since only scores are stored. Days 0 to 4
		// keep their CreateGame pairings, and days 5 and 6 are rebuilt from the saved
		// semifinalists and finalists below.
		recData = PlayerPrefs.GetString(user+"WCDATA","NULL");
		if(recData != "NULL")
		{
			Debug.Log ("rec -- " + recData);
			string[] mainData = recData.Split ("/"[0]);
			myWCTeamId = int.Parse(mainData[0]);
			if(mainData[1]=="0")
				myPoolTag=PoolTag.PoolA;
			else myPoolTag=PoolTag.PoolB;

			cur_day = int.Parse(mainData[2]);
			if(mainData[3]=="0")
				cur_status=WorldCupResult.Playing;
			else if(mainData[3]=="1")
				cur_status=WorldCupResult.SemifinalPlaying;
			else if(mainData[3]=="2")
				cur_status=WorldCupResult.FinalPlaying;
			else if(mainData[3]=="3")
				cur_status=WorldCupResult.Won;
			else if(mainData[3]=="-1")
				cur_status=WorldCupResult.Lost;
			else Debug.Log ("Unexpected ERROR Occured "+mainData[3]);

			string[] gDays =mainData[4].Split ("*"[0]);
			int counter;
			for(counter=0; counter < 7; counter++)
				gameDay[counter].LoadData(gDays[counter]);

			//semifinalist
			semifinalist[0]= int.Parse(mainData[5]);
			semifinalist[1]= int.Parse(mainData[6]);
			semifinalist[2]= int.Parse(mainData[7]);
			semifinalist[3]= int.Parse(mainData[8]);
			//finalist
			finalist[0]= int.Parse(mainData[9]);
			finalist[1]= int.Parse(mainData[10]);

			//GameDay[5]
			gameDay[5].side1[0]=semifinalist[0];
			gameDay[5].side1[1]=semifinalist[1];
			gameDay[5].side2[0]=semifinalist[3];
			gameDay[5].side2[1]=semifinalist[2];
			//GameDay[6]
			gameDay[6].side1[0]=finalist[0];
			gameDay[6].side2[0]=finalist[1];
			string[] teamData = mainData[11].Split ("*"[0]);
			for(counter=0;counter <12; counter++)
				_Teams[counter].LoadData(teamData[counter]);

			// Reset to _Teams order, with pool A at 0-5 and pool B at 6-11, because SortTeam only
			// sorts within those two ranges.
			for(int i=0;i<12;i++)
				_sortedTeams[i] = _Teams[i];

			SortTeam();

		} else Debug.Log ("Unexpected Error Occured");
	}

	public virtual void SaveGameData()
	{
		string hashData;

		hashData = GetHashData();
		PlayerPrefs.SetString(user+"WCDATA",hashData);
		Debug.Log ("save data : "+hashData);
	}

	//bubble sort
	public virtual void SortTeam()
	{
		// The first loop orders indices 0 to 5 and the second 6 to 11, so each pool is ranked on
		// its own. The order is more points, then larger GetGoalDiff, then more goals for, then
		// fewer goals against. Each pass fixes the last slot of its range and shrinks the range by
		// one. A pass without a swap ends the loop, and the sixth pass has an empty range, so
		// counter never hits its reset.
		bool noChange = true;
		int counter;
		counter=0;
		WCTeam holder;
		int displayed = 6;

		while(noChange)
		{
			noChange = false;
			counter++;
			if(counter > displayed)
				counter =0;
			int cnt2;
			for(cnt2=0;cnt2<(displayed-counter);cnt2++)
			{
				if(_sortedTeams[cnt2].points < _sortedTeams[cnt2+1].points)
				{
					holder = _sortedTeams[cnt2];
					_sortedTeams[cnt2] = _sortedTeams[cnt2+1];
					_sortedTeams[cnt2+1] = holder;
					noChange = true;
				}
				else if(_sortedTeams[cnt2].points  == _sortedTeams[cnt2+1].points)
				{
					if(_sortedTeams[cnt2].GetGoalDiff() < _sortedTeams[cnt2+1].GetGoalDiff())
					{
						holder = _sortedTeams[cnt2];
						_sortedTeams[cnt2] = _sortedTeams[cnt2+1];
						_sortedTeams[cnt2+1] = holder;
						noChange=true;
					}
					else if(_sortedTeams[cnt2].GetGoalDiff() == _sortedTeams[cnt2+1].GetGoalDiff())
					{
						if(_sortedTeams[cnt2].goalFor < _sortedTeams[cnt2+1].goalFor)
						{
							holder = _sortedTeams[cnt2];
							_sortedTeams[cnt2] = _sortedTeams[cnt2+1];
							_sortedTeams[cnt2+1] = holder;
							noChange = true;
						}else if(_sortedTeams[cnt2].goalFor == _sortedTeams[cnt2+1].goalFor)
						{
							if(_sortedTeams[cnt2].goalAgainst > _sortedTeams[cnt2+1].goalAgainst)
							{
								holder = _sortedTeams[cnt2];
								_sortedTeams[cnt2] = _sortedTeams[cnt2+1];
								_sortedTeams[cnt2+1] = holder;
								noChange = true;
							}
						}	
					}
				}
			}
		}

		noChange = true;
		counter =0;
		displayed =12;
		while(noChange)
		{
			noChange = false;
			counter++;
			if(counter > displayed)
				counter =0;
			int cnt2;
			for(cnt2=6; cnt2<(displayed-counter);cnt2++)
			{
				if(_sortedTeams[cnt2].points < _sortedTeams[cnt2+1].points)
				{
					holder = _sortedTeams[cnt2];
					_sortedTeams[cnt2] = _sortedTeams[cnt2+1];
					_sortedTeams[cnt2+1] = holder;
					noChange = true;
				}
				else if(_sortedTeams[cnt2].points  == _sortedTeams[cnt2+1].points)
				{
					if(_sortedTeams[cnt2].GetGoalDiff() < _sortedTeams[cnt2+1].GetGoalDiff())
					{
						holder = _sortedTeams[cnt2];
						_sortedTeams[cnt2] = _sortedTeams[cnt2+1];
						_sortedTeams[cnt2+1] = holder;
						noChange=true;
					}
					else if(_sortedTeams[cnt2].GetGoalDiff() == _sortedTeams[cnt2+1].GetGoalDiff())
					{
						if(_sortedTeams[cnt2].goalFor < _sortedTeams[cnt2+1].goalFor)
						{
							holder = _sortedTeams[cnt2];
							_sortedTeams[cnt2] = _sortedTeams[cnt2+1];
							_sortedTeams[cnt2+1] = holder;
							noChange = true;
						}else if(_sortedTeams[cnt2].goalFor == _sortedTeams[cnt2+1].goalFor)
						{
							if(_sortedTeams[cnt2].goalAgainst > _sortedTeams[cnt2+1].goalAgainst)
							{
								holder = _sortedTeams[cnt2];
								_sortedTeams[cnt2] = _sortedTeams[cnt2+1];
								_sortedTeams[cnt2+1] = holder;
								noChange = true;
							}
						}	
					}
				}
			}
		}


	}

	//update result
	//return value indicated the state of WC (after)
	public virtual WorldCupResult feedScore(int a, int b)
	{
		// a is the player's goals and b the opponent's. Scores are only drawn for days 0 to 5;
		// final scores are written in the cur_day == 7 branch.
		if(cur_day < 6)
			RefillDayScore(a,b,myWCTeamId,gameDay[cur_day]);
		cur_day++;
		// After five pool days, the top two of each pool's final table decide the semifinals.
		if(cur_day == 5)
		{
			SortTeam();
			cur_status = EvaluateResult();
		}

		else if(cur_day == 6)
		{
			// Only a < b is a semifinal loss, so a draw takes the player through. The other
			// finalist comes from the other pairing's scores, which RefillDayScore rerolls until
			// they differ.
			if(a < b)
			{
				cur_status = WorldCupResult.Lost;
				// On a loss, the team that beat the player in the same pairing becomes that
				// pairing's finalist, and the final on gameDay[6] is built either way.
				if(semifinalist[0]==myWCTeamId || semifinalist[3] == myWCTeamId)
				{
					if(semifinalist[0]==myWCTeamId)
						finalist[0]=semifinalist[3];
					else if(semifinalist[3] == myWCTeamId)
						finalist[0]=semifinalist[0];
					
					if(gameDay[5].side1score[1]>gameDay[5].side2score[1])
						finalist[1] = semifinalist[1];
					else finalist[1] = semifinalist[2];
				}
				else if(semifinalist[1]==myWCTeamId || semifinalist[2] == myWCTeamId)
				{
					if(semifinalist[1]== myWCTeamId)
						finalist[1]=semifinalist[2];
					else if(semifinalist[2]==myWCTeamId)
						finalist[1]=semifinalist[1];
					
					if(gameDay[5].side1score[0]>gameDay[5].side2score[0])
						finalist[0]=semifinalist[0];
					else finalist[0]=semifinalist[3];
				}	
			}
			else
			{
				if(semifinalist[0]==myWCTeamId || semifinalist[3] == myWCTeamId)
				{
					if(semifinalist[0]==myWCTeamId)
						finalist[0]=semifinalist[0];
					else if(semifinalist[3] == myWCTeamId)
						finalist[0]=semifinalist[3];
					
					if(gameDay[5].side1score[1]>gameDay[5].side2score[1])
						finalist[1]=semifinalist[1];
					else finalist[1]=semifinalist[2];
				}
				else if(semifinalist[1]==myWCTeamId || semifinalist[2] == myWCTeamId)
				{
					if(semifinalist[1]== myWCTeamId)
						finalist[1]=semifinalist[1];
					else if(semifinalist[2]==myWCTeamId)
						finalist[1]=semifinalist[2];
					
					if(gameDay[5].side1score[0]>gameDay[5].side2score[0])
						finalist[0]=semifinalist[0];
					else finalist[0]=semifinalist[3];
				}
				cur_status = WorldCupResult.FinalPlaying;
			}
			
			// finalist[0] is the winner of semifinal slot 0 and finalist[1] of slot 1.
			gameDay[6] = new GameDay(new int[]{finalist[0],0,0,0,0,0},new int[]{finalist[1],0,0,0,0,0});
		}
		else if(cur_day == 7)
		{
			// Only a > b wins the final, so a draw is Lost. Each side's own goals go into its own
			// slot, whichever side the player holds.
			if(a>b)
			{
				cur_status = WorldCupResult.Won;
				if(gameDay[6].side1[0]==myWCTeamId)
				{
					gameDay[6].side1score[0]=a;
					gameDay[6].side2score[0]=b;
				}
				else
				{
					gameDay[6].side1score[0]=b;
					gameDay[6].side2score[0]=a;
				}
			}
			else
			{
				cur_status = WorldCupResult.Lost;
				if(gameDay[6].side1[0]==myWCTeamId)
				{
					gameDay[6].side1score[0]=a;
					gameDay[6].side2score[0]=b;
				}
				else
				{
					gameDay[6].side1score[0]=b;
					gameDay[6].side2score[0]=a;
				}
			}
		}
		else{
			cur_status = WorldCupResult.Playing;
		}

		SortTeam();
		return cur_status;
	}


	//helper methods
	WorldCupResult EvaluateResult()
	{

		// Only day 5 produces a value; any other day returns the enum's default.
		WorldCupResult result = default(WorldCupResult);
		if(cur_day == 5)
		{
			
			int[] pABest2;
			int[] pBBest2;
			pABest2 = null;
			pBBest2 = null;
			pABest2=FindBestTwo(PoolTag.PoolA);
			pBBest2=FindBestTwo(PoolTag.PoolB);
			
			semifinalist[0]=pABest2[0];
			semifinalist[1]=pABest2[1];
			semifinalist[2]=pBBest2[0];
			semifinalist[3]=pBBest2[1];
			//check if this team qualified..if yes put the info into gameDay[5]
			if(pABest2[0]== myWCTeamId || pABest2[1]== myWCTeamId || pBBest2[0]== myWCTeamId || pBBest2[1]== myWCTeamId)
			{
				// Built only when the player qualified; otherwise gameDay[5] keeps its placeholder
				// pairings. The other four slots hold index 0 on both sides.
				gameDay[5] = new GameDay(new int[]{pABest2[0],pABest2[1],0,0,0,0}
				                   ,new int[]{pBBest2[1],pBBest2[0],0,0,0,0});
				result = WorldCupResult.SemifinalPlaying;
			}
			else
				result = WorldCupResult.Lost;
		}
		
		
		return result;
	}

	
	/// <summary>
	/// Returns the _Teams indices of the pool's top two rows in _sortedTeams, matched by team id,
	/// so SortTeam must have run first. Returns null if either team is not found.
	/// </summary>
	public virtual int[] FindBestTwo(PoolTag tag)
	{
		int first=-1;
		int second=-1;
		int nFrom;
		int nTo;
		nFrom = default(int); nTo = default(int);
		int counter;

		if(tag == PoolTag.PoolA)
		{
			nFrom = 0;
			nTo=6;
		}else
		{
			nFrom = 6;
			nTo=12;
		}

		for(counter=nFrom;counter<nTo;counter++)
		{
						
			if(_Teams[counter].GetTeamId() == _sortedTeams[nFrom].GetTeamId())
				first=counter;
			if(_Teams[counter].GetTeamId() == _sortedTeams[nFrom+1].GetTeamId())
				second=counter;
		}
		
		if(first == -1 || second ==-1)
			return null;
		return new int[] {first, second};
	}

	/// <summary>
	/// Returns the player's team id, the opponent's team id, and 1 if the player is on side1 or 0
	/// if not. Returns null when no pairing of the current day holds the player index; cur_day must
	/// be below 7.
	/// </summary>
	public virtual int[] GetMatch()
	{
		int[] mInfo;
		for(int counter=0; counter<6;counter++)
		{
			if(gameDay[cur_day].side1[counter] == myWCTeamId || gameDay[cur_day].side2[counter] == myWCTeamId )
				if(gameDay[cur_day].side1[counter] == myWCTeamId)
			{
				mInfo = new int[]{ _Teams[myWCTeamId].GetTeamId(),_Teams[gameDay[cur_day].side2[counter]].GetTeamId(),1};
				return mInfo;
			}
			else
			{
				mInfo = new int[]{ _Teams[myWCTeamId].GetTeamId(),_Teams[gameDay[cur_day].side1[counter]].GetTeamId(),0};
				return mInfo;
			}
		}

		mInfo = null;
		return mInfo;
	}

	public virtual int GetCurrentDay(){ return cur_day;}

	public virtual int CreateGame()
	{
		_Teams= new WCTeam[12];
		_sortedTeams = new WCTeam[12];
		gameDay = new GameDay[7];
		// The numbers passed here are the team ids that GetMatch reports and the constructor
		// searches for; every schedule below uses indices instead.
		_Teams[0]= new WCTeam(1, PoolTag.PoolA);
		_Teams[1]= new WCTeam(3, PoolTag.PoolA);
		_Teams[2]= new WCTeam(4, PoolTag.PoolA);
		_Teams[3]= new WCTeam(10,PoolTag.PoolA);
		_Teams[4]= new WCTeam(6, PoolTag.PoolA);
		_Teams[5]= new WCTeam(12,PoolTag.PoolA);
		
		_Teams[6]= new WCTeam(0, PoolTag.PoolB);
		_Teams[7]= new WCTeam(2, PoolTag.PoolB);
		_Teams[8]= new WCTeam(5, PoolTag.PoolB);
		_Teams[9]= new WCTeam(7, PoolTag.PoolB);
		_Teams[10]= new WCTeam(9,PoolTag.PoolB);
		_Teams[11]= new WCTeam(11,PoolTag.PoolB);
		
		for(int i=0;i<12;i++)
			_sortedTeams[i]=_Teams[i];
		
		// Each day pairs side1[i] with side2[i]: slots 0-2 play within pool A (indices 0-5) and
		// slots 3-5 within pool B. Over days 0 to 4, every team meets each other team of its pool
		// exactly once.
		gameDay[0] = new GameDay(new int[]{0,2,1,6,7,8},new int[]{5,3,4,11,10,9});
		gameDay[1] = new GameDay(new int[]{0,1,5,11,6,7},new int[]{4,3,2,8,10,9});
		gameDay[2] = new GameDay(new int[]{5,2,3,8,9,6},new int[]{1,0,4,10,11,7});
		
		gameDay[3] = new GameDay(new int[]{4,3,1,8,9,11},new int[]{2,5,0,6,10,7});
		gameDay[4] = new GameDay(new int[]{0,4,2,10,6,8},new int[]{3,5,1,11,9,7});
		
		//place holder
		gameDay[5] = new GameDay(new int[]{semifinalist[0],semifinalist[1],0,0,0,0}
		                   ,new int[]{semifinalist[3],semifinalist[2],0,0,0,0});
		
		gameDay[6] = new GameDay(new int[]{finalist[0],0,0,0,0,0},new int[]{finalist[1],0,0,0,0,0});
		
		return 0;
	}

	/// <summary>
	/// Must be called before cur_day is advanced. The player's pairing gets scoreA on the player's
	/// side. Other pairings draw 4 to 8 goals for indices 0, 1, 6 and 7 and 0 to 8 for the rest,
	/// since the integer Range excludes its upper bound.
	/// </summary>
	public virtual void RefillDayScore(int scoreA, int scoreB, int id, GameDay day)
	{
		for(int i=0; i<6; i++)
		{
			if(day.side1[i]==id || day.side2[i] == id)
				if(day.side1[i]==id)
			{
				day.side1score[i]=scoreA;
				day.side2score[i]=scoreB;
			}
			else
			{
				day.side2score[i]=scoreA;
				day.side1score[i]=scoreB;
			}
			else if(cur_day > 4)
				while(day.side1score[i] == day.side2score[i])
			{
					// After the pool days a draw is rerolled until there is a winner. The loop
					// runs at least once because unplayed scores start at -1 on both sides.
					if(day.side1[i]==0 || day.side1[i]==1 || day.side1[i]==6 || day.side1[i]==7)
						day.side1score[i] = UnityEngine.Random.Range(4,9);
					else day.side1score[i] = UnityEngine.Random.Range(0,9);
					
					if(day.side2[i]==0 || day.side2[i]==1 || day.side2[i]==6 || day.side2[i]==7)
						day.side2score[i] = UnityEngine.Random.Range(4,9);
					else day.side2score[i] = UnityEngine.Random.Range(0,9);
			}
			else 
			{
				if(day.side1[i]==0 || day.side1[i]==1 || day.side1[i]==6 || day.side1[i]==7)
					day.side1score[i] = UnityEngine.Random.Range(4,9);
				else day.side1score[i] = UnityEngine.Random.Range(0,9);
				
				if(day.side2[i]==0 || day.side2[i]==1 || day.side2[i]==6 || day.side2[i]==7)
					day.side2score[i] = UnityEngine.Random.Range(4,9);
				else day.side2score[i] = UnityEngine.Random.Range(0,9);
			}

			
				//if update tablescore
			if(cur_day<5)
			{
				//recalculate other team score
				_Teams[day.side1[i]].gamePlayed++;
				// The table is updated only for days 0 to 4: a win gives 3 points, a draw 1 to
				// each side.
				_Teams[day.side2[i]].gamePlayed++;
				
				_Teams[day.side1[i]].goalFor+= day.side1score[i];
				_Teams[day.side2[i]].goalFor+= day.side2score[i];
				
				_Teams[day.side1[i]].goalAgainst+= day.side2score[i];
				_Teams[day.side2[i]].goalAgainst+= day.side1score[i];
				
				if(day.side1score[i] > day.side2score[i])
				{
					_Teams[day.side1[i]].gameWon++;
					_Teams[day.side2[i]].gameLost++;
					_Teams[day.side1[i]].points +=3;
				}
				else if(day.side1score[i] < day.side2score[i])
				{
					_Teams[day.side2[i]].gameWon++;
					_Teams[day.side1[i]].gameLost++;
					_Teams[day.side2[i]].points +=3;
				}
				else
				{
					_Teams[day.side1[i]].gameDraw++;
					_Teams[day.side2[i]].gameDraw++;
					_Teams[day.side1[i]].points += 1;
					_Teams[day.side2[i]].points += 1;
				}
				
			}	
		}
	}

}

[System.Serializable]
public class GameDay
{
	public int[] side1;
	public int[] side2;
	public int[] side1score;
	public int[] side2score;

	public GameDay(int[] s1,int[] s2)
	{
		// side1 and side2 keep the caller's arrays rather than copies.
		side1 = new int[6];
		side1 = s1;
		side2 = new int[6];
		side2 = s2;
		side1score = new int[6];
		side2score = new int[6];

		for(int counter =0; counter <6; counter++)
		{
			// -1 on both sides marks a pairing as unplayed.
			side1score[counter]=-1;
			side2score[counter]=-1;
		}
	}

	public virtual void LoadData(string s)
	{
		Debug.Log ("rec: "+ s);
		// Expects the twelve values GetHashData writes, side1 scores first and then side2. The
		// trailing '$' gives a thirteenth, empty piece that is ignored.
		string[] data=s.Split ("$"[0]);
		int counter;
		for(counter=0; counter <6; counter++)
		{
			side1score[counter]=int.Parse(data[counter]);
		}
		for(counter=6; counter <12; counter++)
		{
			side2score[counter-6]=int.Parse(data[counter]);
		}
	}

	public virtual string GetHashData()
	{
		string data=null;
		int counter;
		for(counter=0; counter <6; counter++)
		{
			data+=side1score[counter]+"$";
		}
		for(counter=0; counter <6; counter++)
		{
			data+=""+side2score[counter]+"$";
		}
		Debug.Log ("Sent: "+data);
		return data;
	}	
}
