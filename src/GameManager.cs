/*
 * Holds the team table, the saved user list and the current user, and hands match settings to the
 * persistent SharedVariables messenger before loading the match. Users are kept in PlayerPrefs as
 * one '#'-terminated string under "Users", and each user's data under a key equal to their name.
 * Awake loads teams and users, Start restores the current user after a match, and StartMatch fills
 * the messenger and switches scenes.
 */
using UnityEngine;

using System;

[System.Serializable]
public class GameManager:MonoBehaviour{
	public GameObject tk2dManager;
	
	private	bool		onGameMode;
	public	Team[]	_Teams;
	private Team	teamA;
	private Team	teamB;
	private PlayFormation	formation;
	
	private string all_users;
	public UnityScript.Lang.Array users = new UnityScript.Lang.Array();
	public User cur_user;
	
	public SharedVariables messanger;
	
	public void Awake() {
		bool a = LoadTeamData();
		a = LoadUserList();
	}
	
	public void Start () {
		// messanger is assigned in SharedVariables.Awake, which runs before this Start; StartMatch
		// sets this flag before the match scene loads.
		if(messanger.returnedFrmPlaying){
			cur_user = messanger.cur_user;
		}
	}
	
	
	public void Update () {
	
	}
	
	
	public bool	LoadUserList(){
		all_users = PlayerPrefs.GetString("Users", "DefaultPlayer#");
		
		// Each name ends with '#', so the split leaves an empty last element that the loop skips:
		// "A#B#" gives "A", "B", "". With no saved key the default yields the single user
		// "DefaultPlayer".
		string[] user_array = all_users.Split("#"[0]);
		for(int i=0;i<user_array.Length-1;i++)
			users.Add(user_array[i]);
		
		return true;
	}
	public void	SaveUserList(){
		string user_string = string.Empty;
		// Rebuilds the whole string with a '#' after every name, the form LoadUserList parses.
		foreach(string s in users)
			user_string = user_string+s+"#";
		Debug.Log(user_string);
		PlayerPrefs.SetString("Users",user_string);
	}
	
	public void AddUser(string user){
		users.Add(user);
		SaveUserList();
	}
	public void RemoveUser(string user){
		users.Remove(user);
		SaveUserList();
		
		// Also deletes the user's saved data, which SaveUserData stores under the user's name.
		if(PlayerPrefs.HasKey(user))
			PlayerPrefs.DeleteKey(user);
	}
	public void SaveUserData(){
		string data = cur_user.GetHashData();
		PlayerPrefs.SetString(cur_user.name,data);
		// World-cup progress is saved separately through the user's wc object, and only while one
		// is being played.
		if(cur_user.wc_playing && cur_user.wc!=null){
			cur_user.wc.SaveGameData();
		}
	}
	public void LoadUserData(string user){
		string data = PlayerPrefs.GetString(user,"NoData");
		
		// "NoData" is the fallback for a missing key; a new user is built from the name and saved
		// at once, an existing one is rebuilt from the stored string.
		if(data=="NoData"){
			Debug.Log("this is a new user");
			cur_user = new User(user,true);
			SaveUserData();
		}else{
			cur_user = new User(data,false);
		}
		
		messanger.cur_user = cur_user;
	}
	
	
	public void StartMatch(
		int tm1,
		int tm2,
		PlayFormation form,
		bool isChampionship, 
		bool isWc,
		bool sfMode,
		Texture tmPlayerText,
		Texture oppPlayerText,
		Texture tmGkText,
		Texture oppGkText){
		
		onGameMode = true;
		// tm1 and tm2 index the 13-entry table from LoadTeamData, so they must lie in 0 to 12.
		teamA = _Teams[tm1];
		teamB = _Teams[tm2];
		formation = form;
		
		messanger.teamA = teamA;
		messanger.teamB = teamB;
		messanger.formation = formation;
		messanger.cur_user = cur_user;
		
		messanger.teamA_Score = 0;
		messanger.teamB_Score = 0;
		
		messanger.tmPlayerTexture = tmPlayerText;
		messanger.oppPlayerTexture = oppPlayerText;
		messanger.tmGkTexture = tmGkText;
		messanger.oppGkTexture = oppGkText ;
		
		messanger.returnFrmChampionship = isChampionship;
		messanger.returnFrmWorldCup = isWc;
		// Tells GameManager.Start to restore cur_user from the messenger when this scene loads
		// again.
		messanger.returnedFrmPlaying = true;
		messanger.easyControll = cur_user.easyControlOn;
		
		messanger.semifinalMode = sfMode;
		
		// The tk2dManager object is destroyed before the transition scene loads; GUIToGame then
		// loads "Field" after one second.
		Destroy(tk2dManager);
		Application.LoadLevel("GUIToGame");
	}
	
	public void OnGUI(){}
	
	public Team	GetTeamA() {
		return teamA;
	}
	public Team	GetTeamB() {
		return teamB;
	}
	public PlayFormation	GetFormation() {
		return formation;
	}
	
	public bool	LoadTeamData(){
		// Each team's array index equals the third constructor argument; goalkeeper skill is 3 for
		// indexes 0 to 3, 2 for 4 to 7 and 1 for 8 to 12.
		_Teams = new Team[13];
		_Teams[12] = new Team("Malaysia","MAL",12);
			_Teams[12].SetGoalKeeperSkill(1);
			_Teams[12].SetTeamPlayerSkills(1111,1111,1111,1111,1111);
		_Teams[11] = new Team("South Africa", "SAF",11);
			_Teams[11].SetGoalKeeperSkill(1);
			_Teams[11].SetTeamPlayerSkills(1111,1111,1111,1111,1111);
		_Teams[10] = new Team("India", "IND",10);
			_Teams[10].SetGoalKeeperSkill(1);
			_Teams[10].SetTeamPlayerSkills(1211, 1111, 2112, 1121, 1111);
		_Teams[9] = new Team("Argentina","ARG",9);
			_Teams[9].SetGoalKeeperSkill(1);
			_Teams[9].SetTeamPlayerSkills(1211, 1111, 2112, 2121,1111);
		_Teams[8] = new Team("Pakistan","PAK",8);
			_Teams[8].SetGoalKeeperSkill(1);
			_Teams[8].SetTeamPlayerSkills(1211, 1111, 2112, 2122, 1121);
		_Teams[7] = new Team("Korea","KOR",7);
			_Teams[7].SetGoalKeeperSkill(2);
			_Teams[7].SetTeamPlayerSkills(1211, 1211, 2112, 2122, 1121);
		_Teams[6] = new Team("Spain","SPA",6);
			_Teams[6].SetGoalKeeperSkill(2);
			_Teams[6].SetTeamPlayerSkills(1211, 1211, 2122, 2122, 2121);
		_Teams[5] = new Team("New Zealand","NZE",5);
			_Teams[5].SetGoalKeeperSkill(2);
			_Teams[5].SetTeamPlayerSkills(1221, 1211, 2122, 2122, 2122);
		_Teams[4] = new Team("Belgium","BEL",4);
			_Teams[4].SetGoalKeeperSkill(2);
			_Teams[4].SetTeamPlayerSkills(1221, 1221, 2122, 2122, 2122);
		_Teams[3] = new Team("England","ENG",3);
			_Teams[3].SetGoalKeeperSkill(3);
			_Teams[3].SetTeamPlayerSkills(1332, 1222, 2133, 3123, 2122);
		_Teams[2] = new Team("Netherland","NED",2);
			_Teams[2].SetGoalKeeperSkill(3);
			_Teams[2].SetTeamPlayerSkills(1332, 1222, 2133, 3133,3123);
		_Teams[1] = new Team("Australia","AUS",1);
			_Teams[1].SetGoalKeeperSkill(3);
			_Teams[1].SetTeamPlayerSkills(1332, 1222, 3133, 3133,3133);
		_Teams[0] = new Team("Germany","GER",0);
			_Teams[0].SetGoalKeeperSkill(3);
			_Teams[0].SetTeamPlayerSkills(1333, 1332, 3233, 3133,3133);
		
		return true;
	}
}
