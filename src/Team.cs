/*
 * Keeps a team's name, code, jersey id, goalkeeper skill and five players. Each player's four
 * skills are packed into one decimal number, which Player splits into digits and can rebuild.
 * InFieldCharacteristic pairs a PlayerType with a cover rectangle and a ball-follow rectangle.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Team {

	string name;
	string code;
	int jerseyID;
	int goalKeeperSkill;
	public Player[] tmPlayers;

	public Team(string n,string c, int jid)
	{
		// The five slots stay null until SetTeamPlayerSkills fills them, so read players only
		// after that call.
		tmPlayers = new Player[5];
		name=n;
		code = c;
		jerseyID = jid;
	}

	public virtual void SetTeamPlayerSkills(int p0,int p1,int p2,int p3,int p4)
	{
		tmPlayers[0] = new Player();
		tmPlayers[0].SetSkills(p0);
		tmPlayers[1] = new Player();
		tmPlayers[1].SetSkills(p1);
		tmPlayers[2] = new Player();
		tmPlayers[2].SetSkills(p2);
		tmPlayers[3] = new Player();
		tmPlayers[3].SetSkills(p3);
		tmPlayers[4] = new Player();
		tmPlayers[4].SetSkills(p4);
		
	}
	
	public virtual void SetGoalKeeperSkill(int s){ goalKeeperSkill = s;}
	public virtual int GetGoalKeeperSkill(){ return goalKeeperSkill;}
	public virtual string GetName(){return name;}
	public virtual string GetCode(){ return code;}
	public virtual int GetJurseyID(){return jerseyID;}

}

[System.Serializable]
public class Player
{
	int attack;
	int defense;
	int pace;
	int control;
	public Player()
	{
	}
	/// <summary>
	/// Digits are taken from the right: 7358 gives control 8, pace 5, defense 3 and attack 7.
	/// Attack keeps every remaining leading digit, so 12345 gives attack 12.
	/// </summary>
	public virtual void SetSkills(int skill)
	{
		control= skill%10;
		skill/=10;
		pace=skill%10;
		skill/=10;
		defense=skill%10;
		skill/=10;
		attack= skill;
	}
	/// <summary>
	/// Rebuilds the packed number for non-negative input, so 12345 unpacked by SetSkills packs back
	/// to 12345.
	/// </summary>
	public virtual int GetSkills(){ return attack * 1000 + defense * 100 + pace * 10 + control;}
	public virtual int GetAttackSkill(){ return attack;}
	public virtual int GetDeffenseSkill(){ return defense;}
	public virtual int GetPaceSkill(){ return pace;}
	public virtual int GetControlSkill(){ return control;}
}

[System.Serializable]
public class InFieldCharacteristic
{
	public PlayerType _playerType;
	public Rect coverZone;
	public Rect ballFollowZone;

	public InFieldCharacteristic(PlayerType p, Rect c, Rect f)
	{
		_playerType = p;
		coverZone = c;
		ballFollowZone =f;
	}
}
