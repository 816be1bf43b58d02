/*
 * Draws the start screen as a single GUI window whose contents follow a screen string: profiles,
 * main, friendly, opponent, championship, worldcup, or the result view for anything else. Start
 * first reads the twelve World Cup team ids. Then, if the shared messenger says a match just
 * ended, it feeds that score into the user's season or cup, saves and opens the result view. OnGUI
 * records the screen size that Row uses to place every line, and MenuWindow draws the current
 * screen. Play hands both teams, the chosen formation, the match flags and the kits picked by
 * jersey id to GameManager.StartMatch.
 */
using UnityEngine;

/// <summary>
/// The GameGUI screen: choose, add or remove a profile, then play a friendly, the championship or
/// the World Cup. Back from a match it shows the result and feeds it once into the season or cup.
/// </summary>
[System.Serializable]
public class MainMenu:MonoBehaviour{
	public GameManager gameManager;
	public GUISkin menuSkin;
	// Both arrays are indexed by the team's jersey id.
	public Texture[] kitTextures;
	public Texture[] keeperTextures;
	
	private string screen = "profiles";
	private string newName = string.Empty;
	private string resultText = string.Empty;
	private int myTeam;
	/// <summary>
	/// A friendly opponent defaults to team 1 if Play is pressed before one is chosen.
	/// </summary>
	private int oppTeam = 1;
	/// <summary>
	/// Starts at the enum's first value, which FormationButtons shows as 2-2-1.
	/// </summary>
	private PlayFormation formation;
	private int[] cupTeams;
	/// <summary>
	/// Set at the start of each OnGUI; Row reads them, so rows follow the current screen size.
	/// </summary>
	private float w;
	private float h;
	
	public void Start () {
		// A temporary WorldCup is built only to read its twelve teams' ids for the cup's team
		// chooser.
		WorldCup cup = new WorldCup(-1, string.Empty);
		cupTeams = new int[12];
		for(int i=0;i<12;i++)
			cupTeams[i] = cup._Teams[i].GetTeamId();
		
		SharedVariables messanger = gameManager.messanger;
		if(!messanger.returnedFrmPlaying)
			return;
		User user = gameManager.cur_user;
		resultText = messanger.GetTeamName()+"  "+messanger.GetScores();
		// The flags are cleared once the score is fed, so a match counts only once.
		if(messanger.returnFrmChampionship){
			messanger.returnFrmChampionship = false;
			user.season.FeedScore(messanger.teamA_Score, messanger.teamB_Score);
			resultText += "  "+SeasonOutcome(user.EvaluateResult());
		}
		if(messanger.returnFrmWorldCup){
			messanger.returnFrmWorldCup = false;
			WorldCupResult status = user.wc.feedScore(messanger.teamA_Score, messanger.teamB_Score);
			// A won cup adds to the count; a win or a loss ends the cup, so the next visit to the
			// World Cup screen offers a team choice again.
			if(status == WorldCupResult.Won)
				user.wcCupWon++;
			if(status == WorldCupResult.Won || status == WorldCupResult.Lost)
				user.wc_playing = false;
			resultText += "  "+CupOutcome(status);
		}
		gameManager.SaveUserData();
		screen = "result";
	}
	
	public void OnGUI () {
		w = Screen.width;
		h = Screen.height;
		GUI.skin = menuSkin;
		GUI.Window(2, new Rect(w*0.1f, h*0.05f, w*0.8f, h*0.9f), id => MenuWindow(), screen);
	}
	
	public void MenuWindow () {
		User user = gameManager.cur_user;
		if(screen == "profiles"){
			int i = 0;
			foreach(string s in gameManager.users){
				// Profiles fill rows 0 to n-1, and the name field skips a row: with two profiles
				// it lands on row 3 and Add Profile on row 4.
				if(GUI.Button(Row(i), s)){
					gameManager.LoadUserData(s);
					screen = "main";
				}
				i++;
			}
			newName = GUI.TextField(Row(i+1), newName);
			if(GUI.Button(Row(i+2), "Add Profile") && newName != string.Empty){
				gameManager.AddUser(newName);
				gameManager.LoadUserData(newName);
				newName = string.Empty;
				screen = "main";
			}
		}
		else if(screen == "main"){
			GUI.Label(Row(0), user.name+"  League "+user.GetLeagueID()+"  Seasons "+user.seasonPlayed+"  Cups "+user.wcCupWon);
			if(GUI.Button(Row(1), "Friendly"))
				screen = "friendly";
			if(GUI.Button(Row(2), "Championship"))
				screen = "championship";
			if(GUI.Button(Row(3), "World Cup"))
				screen = "worldcup";
			if(GUI.Button(Row(4), user.easyControlOn ? "Easy Control: On" : "Easy Control: Off")){
				user.easyControlOn = !user.easyControlOn;
				gameManager.SaveUserData();
			}
			if(GUI.Button(Row(5), "Change Profile"))
				screen = "profiles";
			if(GUI.Button(Row(6), "Remove Profile")){
				gameManager.RemoveUser(user.name);
				screen = "profiles";
			}
		}
		else if(screen == "friendly"){
			GUI.Label(Row(0), "Choose your team");
			int team = TeamButtons(13, null);
			if(team != -1){
				myTeam = team;
				screen = "opponent";
			}
		}
		else if(screen == "opponent"){
			GUI.Label(Row(0), TeamName(myTeam)+" vs. "+TeamName(oppTeam)+": choose the opponent");
			int team = TeamButtons(13, null);
			if(team != -1)
				oppTeam = team;
			if(FormationButtons())
				StartMatch(myTeam, oppTeam, false, false, false);
		}
		else if(screen == "championship"){
			if(!user.isPlaying()){
				GUI.Label(Row(0), "League "+user.GetLeagueID()+": choose your team");
				int team = TeamButtons(13, null);
				if(team != -1){
					// The screen stays on championship, so the next pass shows the new season's
					// fixtures.
					user.CreateSeason(team);
					gameManager.SaveUserData();
				}
			}
			else{
				Season season = user.season;
				GUI.Label(Row(0), "League "+user.GetLeagueID()+"  "+TeamName(season.teamID)+(season.secondtry ? "  second try" : string.Empty));
				// A second try has two matches and a normal season six.
				int matches = season.secondtry ? 2 : 6;
				for(int i=0;i<matches;i++)
					GUI.Label(Row(i+1), (i+1)+". "+TeamName(season.oppID[i])+"  "+season.fullScores[i]);
				GUI.Label(Row(matches+1), "Points "+season.GetScore(matches));
				if(FormationButtons()){
					int[] match = season.GetMatch();
					StartMatch(match[0], match[1], true, false, false);
				}
			}
		}
		else if(screen == "worldcup"){
			if(!user.wc_playing){
				GUI.Label(Row(0), "World Cup: choose your team");
				// cupTeams maps each button to a team id, so a click returns the team's id rather
				// than its place in the cup.
				int team = TeamButtons(12, cupTeams);
				if(team != -1){
					user.CreateWorldCup(team);
					gameManager.SaveUserData();
				}
			}
			else{
				CupTables(user.wc);
				// Semifinal mode from the semifinal on: a draw is settled by a shootout.
				if(FormationButtons()){
					int[] match = user.wc.GetMatch();
					StartMatch(match[0], match[1], false, true, user.wc.GetCurrentDay() >= 5);
				}
			}
		}
		else{
			GUI.Label(Row(0), resultText);
			if(GUI.Button(Row(1), "Continue"))
				screen = "main";
		}
		// Back sits on row 15 (y at 87.5% of the height) and shows on every screen except
		// profiles, main and the result view.
		if(screen != "profiles" && screen != "main" && screen != "result" && GUI.Button(Row(15), "Back"))
			screen = "main";
	}
	
	private Rect Row(int n){
		// Row n starts at 5% + n x 5.5% of the height and is 5% tall, leaving 0.5% between rows;
		// the left column starts 2% in and is 36% wide.
		return new Rect(w*0.02f, h*0.05f+n*h*0.055f, w*0.36f, h*0.05f);
	}
	
	private string TeamName(int id){
		return gameManager._Teams[id].GetName();
	}
	
	/// <summary>
	/// Two columns of team buttons from row 1; returns the clicked team's id, or -1.
	/// </summary>
	private int TeamButtons(int count, int[] ids){
		int clicked = -1;
		for(int i=0;i<count;i++){
			int id = ids == null ? i : ids[i];
			Rect r = Row(1+i/2);
			// Even indexes go left and odd ones right, 38% over, two to a row from row 1: thirteen
			// teams fill rows 1-7, with the last one alone on the left.
			r.x += (i%2)*w*0.38f;
			if(GUI.Button(r, TeamName(id)))
				clicked = id;
		}
		return clicked;
	}
	
	/// <summary>
	/// The formation buttons and Play, on the right; returns true when Play is clicked.
	/// </summary>
	private bool FormationButtons(){
		string[] names = {"2-2-1", "2-1-2", "1-2-2"};
		// The label sits on row 8 of the right column, the three formation buttons on rows 9-11
		// and Play on row 12.
		Rect r = Row(8);
		r.x += w*0.38f;
		GUI.Label(r, "Formation "+names[(int)formation]);
		for(int i=0;i<3;i++){
			r.y += h*0.055f;
			if(GUI.Button(r, names[i]))
				formation = (PlayFormation)i;
		}
		Rect play = Row(12);
		play.x += w*0.38f;
		return GUI.Button(play, "Play");
	}
	
	private void CupTables(WorldCup wc){
		for(int i=0;i<12;i++){
			WCTeam t = wc._sortedTeams[i];
			// Sorted teams 0-5 fill rows 1-6 under Pool A and teams 6-11 fill rows 8-13 under Pool
			// B: team 6 gives 6 % 6 + 8 = row 8.
			Rect r = Row(i%6+(i<6 ? 1 : 8));
			GUI.Label(r, TeamName(t.GetTeamId())+"  P"+t.gamePlayed+" W"+t.gameWon+" D"+t.gameDraw+" L"+t.gameLost+"  "+t.goalFor+"-"+t.goalAgainst+"  "+t.points+" pts");
		}
		GUI.Label(Row(0), "Pool A");
		GUI.Label(Row(7), "Pool B");
		// The user's results so far, a line a day: pool days, semifinal, final.
		for(int day=0;day<wc.GetCurrentDay() && day<7;day++){
			GameDay d = wc.gameDay[day];
			for(int i=0;i<6;i++)
				if(d.side1[i] == wc.myWCTeamId || d.side2[i] == wc.myWCTeamId){
					Rect r = Row(day+1);
					r.x += w*0.38f;
					GUI.Label(r, TeamName(wc._Teams[d.side1[i]].GetTeamId())+" "+d.side1score[i]+"-"+d.side2score[i]+" "+TeamName(wc._Teams[d.side2[i]].GetTeamId()));
					break;
				}
		}
		Rect status = Row(0);
		status.x += w*0.38f;
		GUI.Label(status, wc.cur_status.ToString());
	}
	
	private void StartMatch(int tm1, int tm2, bool isChampionship, bool isWc, bool sfMode){
		// Each team's jersey id picks both its outfield kit and its keeper kit.
		int kit1 = gameManager._Teams[tm1].GetJurseyID();
		int kit2 = gameManager._Teams[tm2].GetJurseyID();
		gameManager.StartMatch(tm1, tm2, formation, isChampionship, isWc, sfMode, kitTextures[kit1], kitTextures[kit2], keeperTextures[kit1], keeperTextures[kit2]);
	}
	
	private static string SeasonOutcome(ResultType r){
		switch(r){
		case ResultType.Playing: return "Next match";
		case ResultType.SecondTry: return "Second try: two more matches";
		case ResultType.Promotion: return "Promoted";
		case ResultType.Demotion: return "Relegated";
		case ResultType.Champion: return "Champions";
		default: return "Season over";
		}
	}
	
	private static string CupOutcome(WorldCupResult r){
		switch(r){
		case WorldCupResult.SemifinalPlaying: return "Into the semifinal";
		case WorldCupResult.FinalPlaying: return "Into the final";
		case WorldCupResult.Won: return "World Cup won";
		case WorldCupResult.Lost: return "Out of the World Cup";
		default: return "Next match";
		}
	}
}
