/*
 * Keeps and draws the match clock, score line and penalty shootout record. Update advances play
 * time while both pause switches are on, starts the half-time and game-over coroutines, and
 * rebuilds the text display. OnGUI draws the score bar and, during a shootout, a row of five kick
 * icons per team. Other components start the clock with team names and report goals and misses,
 * which fill the per-kick arrays.
 */
using UnityEngine;

[System.Serializable]
public class PlayTimeGUI : MonoBehaviour {

	public GUIText display;
	public Texture displayBar;
	public GUISkin skin;
	public Texture penaltyScoreBar;
	public Texture penaltyNull;
	public Texture penaltyGoal;
	public Texture penaltyMiss;
	/// <summary>
	/// Two independent pause switches: time runs only while both are true, so resuming one source
	/// does not undo a pause from the other.
	/// </summary>
	private bool timerSwitch1;
	private bool timerSwitch2;
	/// <summary>
	/// Real seconds of play in the current half.
	/// </summary>
	private float theTime;
	internal string timeString;
	/// <summary>
	/// True during the first half; cleared when the first half ends.
	/// </summary>
	internal bool halfTime=true;
	private string teamA;
	private string teamB;
	internal int teamAScore;
	internal int teamBScore;
	internal string score;
	/// <summary>
	/// One slot per kick, where -1 means not taken, 0 missed and 1 scored; the index fields point
	/// at the next free slot.
	/// </summary>
	private int[] userPenalty;
	private int[] aiPenalty;
	private int userPenaltyIndex;
	private int aiPenaltyIndex;
	private CenterControll cc;
	private int g;
	private float w;
	private float h;

	public virtual void Start (){
		userPenalty=new int[5];
		aiPenalty=new int[5];
		for(int ctr=0;ctr<5;ctr++)
		{
			userPenalty[ctr]=-1;
			aiPenalty[ctr]=-1;
		}
		cc=((CenterControll)(GetComponent(typeof(CenterControll))));
	}
	
	public virtual void WriteTeamNames ( string a , string b  ){
		teamA=a;
		teamB=b;
		}
	
	public virtual void Update (){
		if(timerSwitch1 && timerSwitch2)
			theTime += Time.deltaTime;
		
		// Each half lasts 120 real seconds; resetting theTime to 0 here keeps the second block
		// from also firing in the same frame.
		if(!(theTime<=120) && halfTime)
		{
			this.halfTime=false;
			this.StartCoroutine(((Referee)GetComponent(typeof(Referee))).HalfTime());
			this.theTime=0;
		}
		if(!(theTime<=120) && !halfTime)
		{
			this.theTime=0;
			this.StartCoroutine(((CenterControll)GetComponent(typeof(CenterControll))).GameOver());
		}
		score=teamA+" "+teamAScore.ToString()+":"+teamBScore.ToString()+" "+teamB;
		// The clock counts down 2100 game seconds per half at 17.5 per real second, so 120 seconds
		// reaches 00:00; e.g. theTime 60 gives 1050, shown as 17:30.
		timeString=(UnityScript.Lang.UnityBuiltins.parseInt((2100 - this.theTime*17.5f) / 60)).ToString("00")+":"+(UnityScript.Lang.UnityBuiltins.parseInt((2100 - this.theTime*17.5f) % 60)).ToString("00");
		display.text=timeString + "  " +score;
		
		}

	public virtual void OnGUI (){	
		w=Screen.width; 
		h=Screen.height;
		GUI.skin=skin;
		// Layout uses fractions of the screen, and the font scales from 20 at a 1024 pixel height,
		// e.g. 10 at 512.
		GUI.skin.label.fontSize=(int)(20f*(h/1024f));
		GUI.DrawTexture(new Rect(w*0.035f,h*0.0716f,w*0.262f,h*0.0521f),displayBar);
		GUI.Label(new Rect(w*0.035f,h*0.0716f,w*0.0655f,h*0.0521f),teamA);
		GUI.Label(new Rect(w*0.1005f,h*0.0716f,w*0.0655f,h*0.0521f),teamAScore.ToString()+"-"+teamBScore.ToString());
		GUI.Label(new Rect(w*0.166f,h*0.0716f,w*0.0655f,h*0.0521f),teamB);
		GUI.Label(new Rect(w*0.2315f,h*0.0716f,w*0.0655f,h*0.0521f),timeString);
		if(cc.penaltyShootOut)
		{
			GUI.DrawTexture(new Rect(w*0.042f,h*0.1231f,w*0.247f,h*0.051f),penaltyScoreBar);
			for(g=0;g<5;g++)
			{
				// User icons are squares of side h*0.025 spaced h*0.007 apart, starting at
				// w*0.065.
				if(userPenalty[g]==-1)
					GUI.DrawTexture(new Rect(w*0.065f+((h*0.025f)+(h*0.007f))*g,h*0.134f,h*0.025f,h*0.025f),penaltyNull); else if(userPenalty[g]==0)
					GUI.DrawTexture(new Rect(w*0.065f+((h*0.025f)+(h*0.007f))*g,h*0.134f,h*0.025f,h*0.025f),penaltyMiss);
				else 
					GUI.DrawTexture(new Rect(w*0.065f+((h*0.025f)+(h*0.007f))*g,h*0.134f,h*0.025f,h*0.025f),penaltyGoal);
			}
			for(g=0;g<5;g++)
			{
				// The AI row starts after the fifth user icon plus an h*0.035 gap and reads its
				// array backwards, so the AI's first kick is drawn rightmost.
				if(aiPenalty[4-g]==-1)
					GUI.DrawTexture(new Rect(w*0.065f+((h*0.025f)+(h*0.007f))*4+h*0.025f+h*0.035f+((h*0.025f)+(h*0.007f))*g,h*0.134f,h*0.025f,h*0.025f),penaltyNull); else if(aiPenalty[4-g]==0)
					GUI.DrawTexture(new Rect(w*0.065f+((h*0.025f)+(h*0.007f))*4+h*0.025f+h*0.035f+((h*0.025f)+(h*0.007f))*g,h*0.134f,h*0.025f,h*0.025f),penaltyMiss);
				else 
					GUI.DrawTexture(new Rect(w*0.065f+((h*0.025f)+(h*0.007f))*4+h*0.025f+h*0.035f+((h*0.025f)+(h*0.007f))*g,h*0.134f,h*0.025f,h*0.025f),penaltyGoal);
			}
		}
		}
	
	/// <summary>
	/// Restarts the half clock from zero and turns both switches on, clearing any earlier pause.
	/// </summary>
	public virtual void StartTimer ( string a , string b  ){
		theTime=0;
		teamA=a;
		teamB=b;
		timerSwitch1=true;
		timerSwitch2=true;
		}
	
	public virtual void PauseTimer (){
		timerSwitch1=false;
		}
	
	public virtual void ResumeTimer (){
		timerSwitch1=true;
		}
	
	public virtual void PauseTimer_S2 (){
		timerSwitch2=false;
		}
	
	public virtual void ResumeTimer_S2 (){
		timerSwitch2=true;
		}
	
	public virtual void ResetScore (){
		teamAScore=0;
		teamBScore=0;
		userPenaltyIndex=0;
		aiPenaltyIndex=0;
		for(int ctr=0;ctr<5;ctr++)
		{
			userPenalty[ctr]=-1;
			aiPenalty[ctr]=-1;
		}		
		}
	
	/// <summary>
	/// Any side other than UserSide counts as the AI team; each array holds five kicks, so more
	/// than five reports need ResetScore in between.
	/// </summary>
	public virtual void ReoprtMissedPenalty ( Side side  ){
		if(side==Side.UserSide){
			userPenalty[userPenaltyIndex]=0;
			userPenaltyIndex++;
		}else{
			aiPenalty[aiPenaltyIndex]=0;
			aiPenaltyIndex++;	
		}
		}
	
	/// <summary>
	/// A goal always adds to the match score; only during a shootout is it also written into the
	/// kick array.
	/// </summary>
	public virtual void ReportGoal ( Side side  ){
		if(side==Side.UserSide)
		{
			teamAScore++;
			if(cc.penaltyShootOut)
			{	
				userPenalty[userPenaltyIndex]=1;
				userPenaltyIndex++;
			}
		}
		else
		{
			teamBScore++;
			if(cc.penaltyShootOut)
			{	
				aiPenalty[aiPenaltyIndex]=1;
				aiPenaltyIndex++;
			}
		}	
	}
}
