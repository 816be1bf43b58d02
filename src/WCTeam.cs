/*
 * Keeps one team's standings within a pool and converts its seven counters to and from a
 * dollar-separated string. GetHashData writes them in a fixed order that LoadData reads back by
 * index, so both must keep that order. The id and pool tag are set only by the constructor and are
 * not in the string.
 */
using Boo.Lang.Runtime;

using System;

using UnityEngine;

[Serializable]
public class WCTeam
{
    public WCTeam(int id, PoolTag tag)
    {
        this.teamID = id;
        this.poolTag = tag;
        this.gamePlayed = 0;
        this.gameWon = 0;
        this.gameLost = 0;
        this.gameDraw = 0;
        this.goalAgainst = 0;
        this.goalFor = 0;
        this.points = 0;
    }
    public virtual string GetHashData()
    {
        string result = null;
        // For example, 3 played, 2 won, 1 lost, 0 drawn, 2 against, 5 for and 6 points gives
        // "3$2$1$0$2$5$6".
        result = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.gamePlayed.ToString(), "$"), this.gameWon.ToString()), "$"), this.gameLost.ToString()), "$"), this.gameDraw.ToString()), "$"), this.goalAgainst.ToString()), "$"), this.goalFor.ToString()), "$"), this.points.ToString());
        return result;
    }
    public virtual void LoadData(string data)
    {
        // Fewer than seven parts throws on indexing, a non-numeric part makes Parse throw, and
        // extra parts are ignored.
        string[] strPart = data.Split(new char[] { Convert.ToChar("$") });
        this.gamePlayed = System.Int32.Parse(strPart[0]);
        this.gameWon = System.Int32.Parse(strPart[1]);
        this.gameLost = System.Int32.Parse(strPart[2]);
        this.gameDraw = System.Int32.Parse(strPart[3]);
        this.goalAgainst = System.Int32.Parse(strPart[4]);
        this.goalFor = System.Int32.Parse(strPart[5]);
        this.points = System.Int32.Parse(strPart[6]);
    }
    public virtual PoolTag GetPoolTag()
    {
        return this.poolTag;
    }
    public virtual int GetTeamId()
    {
        return this.teamID;
    }
    public virtual int GetGoalDiff()
    {
        // Negative when more goals are conceded, e.g. 2 for and 5 against gives -3.
        return this.goalFor - this.goalAgainst;
    }

    public int teamID;
    public int gamePlayed;
    public int gameWon;
    public int gameLost;
    public int gameDraw;
    public int goalAgainst;
    public int goalFor;
    public int points;
    public PoolTag poolTag;
}
