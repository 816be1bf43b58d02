/*
 * Handles the ball crossing a goal line into this trigger volume. It pauses play and takes the
 * ball off any holder. It then picks one of two restarts, based on the last team to hold the ball:
 * this side's defender restarts, or the other team's midfielder takes a corner. It places the ball
 * and the taker, then hands the ball over and resumes. Start caches scene objects by name, and
 * both trigger callbacks start the same coroutine, which is guarded by its own eventFlag and by
 * CenterControll.event_switch, shared with other events.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GoalSideBallOut : MonoBehaviour {

	/// <summary>
	/// Spot the ball is moved to when the outcome is a corner; only the corner branch reads it.
	/// </summary>
	public Transform cornerPoint;
	/// <summary>
	/// Which end and half this volume covers; it selects both the restart branch and the names of
	/// the players looked up.
	/// </summary>
	public Side side;
	private Transform oppGoalCenter;
	private Transform tmGoalCenter;
	private CameraScript Gcamera;
	/// <summary>
	/// Restart spot chosen by one branch of BallOutsideField and read after its wait, when the ball
	/// and taker are moved.
	/// </summary>
	private Vector3 pos;
	private GameObject ball;
	private GameObject controlcenter;
	private CenterControll CC;
	private string lastBallParentTag;
	private GameObject[] players;
	private bool eventFlag=true;

	public virtual void Start (){
		// Main Camera, Ball and Control Center are found by exact scene name, so Start must run
		// before the first trigger and these names must exist.
		Gcamera =((CameraScript)(GameObject.Find("Main Camera").GetComponent(typeof(CameraScript))));
		ball=GameObject.Find("Ball");
		controlcenter=GameObject.Find("Control Center");
		CC=((CenterControll)(controlcenter.GetComponent(typeof(CenterControll))));
		// Both goal centers come from the Referee on the Control Center object and are used only
		// for turning players.
		oppGoalCenter=(((Referee)(controlcenter.GetComponent(typeof(Referee)))).oppGoalCenter);
		tmGoalCenter=(((Referee)(controlcenter.GetComponent(typeof(Referee)))).tmGoalCenter);
	}
	
	public virtual void Update (){ 
		
		}
	
	/// <summary>
	/// Enter and Stay both start the coroutine; starts made while eventFlag is false return at
	/// once.
	/// </summary>
	public virtual void OnTriggerStay ( Collider colider  ){
		
		if(colider.gameObject.tag=="Ball")
		StartCoroutine(BallOutsideField());
		
		}
	
	public virtual void OnTriggerEnter ( Collider colider  ){
		
		if(colider.gameObject.tag=="Ball")
		StartCoroutine(BallOutsideField());
		
		}
	
	/// <summary>
	/// OnTriggerStay fires on every physics step while the ball overlaps, so eventFlag stops this
	/// from running more than once at a time. Every path that gets past the checks sets eventFlag
	/// back to true.
	/// </summary>
	public virtual IEnumerator BallOutsideField (){
		if(!eventFlag)
		yield break;
		eventFlag=false;
		// event_switch is shared with other match events. If another event holds it, this call
		// frees eventFlag and leaves, so a later contact can try again.
		if(CC.event_switch){
			eventFlag=true;
			yield break;
		}
		CC.event_switch=true;
		Debug.Log("its a goal side ball out");
		// In a shootout the ball is not restarted. After 1 second the camera is held for 2.1
		// seconds and the ball is parked at x -36, z -12 with its height kept. The penalty is then
		// ended, and both switches are released 1 second later.
		if(CC.penaltyShootOut)
		{
			yield return new WaitForSeconds(1);
			StartCoroutine(Gcamera.TempFreezCamera(2.1f));
			Vector3 pB=ball.transform.position;
			pB.x=-36;
			ball.transform.position=pB;
			Vector3 pB1=ball.transform.position;
			pB1.z=-12;
			ball.transform.position=pB1;
			CC.TurnOffPenalty_Basic();
			yield return new WaitForSeconds(1);
			CC.event_switch=false;
			eventFlag=true;
			yield break;
		}
		players=CC.players;
		GameObject xParent=null;
		// Play stays paused from here until the ball is handed to the taker at the end.
		CC.GamePause(true);
		// A held ball takes its tag from its root object, which must carry a PlayerController; a
		// free ball takes it from BallPhysics.GetLastParentTag.
		if(ball.transform.parent)
		{
			lastBallParentTag=ball.transform.root.tag;
			xParent=ball.transform.root.gameObject;
			((BallPhysics)ball.GetComponent(typeof(BallPhysics))).SetParent(null);
			((PlayerController)xParent.GetComponent(typeof(PlayerController))).Lost_Ball();
			// An OppPlayer holder faces tmGoalCenter and any other holder faces oppGoalCenter,
			// then it moves 10 units along its own forward axis.
			if(lastBallParentTag=="OppPlayer")
				xParent.transform.LookAt(tmGoalCenter);
			else
				xParent.transform.LookAt(oppGoalCenter);
			xParent.transform.Translate(Vector3.forward * 10);
		}
			
		else
		lastBallParentTag=((BallPhysics)(ball.GetComponent(typeof(BallPhysics)))).GetLastParentTag();
		GameObject nearestPlayer=null;
		// Set only by the corner branch; later it picks whether the taker faces a goal or an
		// attacker.
		bool corner=false;
		// The team without the ball reaches this volume's line last, or no holder is known, so
		// this side's defender restarts from its own GetCenterPoint, raised to y 0.9.
		if((side==Side.UserSideLeft || side==Side.UserSideRight) && lastBallParentTag!="TeamPlayer")
		{
			nearestPlayer=this.FindDefender(side);
			Vector2 centerPoint=((PlayerAI)nearestPlayer.GetComponent(typeof(PlayerAI))).GetCenterPoint();
			pos=new Vector3(centerPoint.x,0.9f,centerPoint.y);
			CC.ResetPlayerPosition();
		}
		else
		if((side==Side.ComputerSideLeft || side==Side.ComputerSideRight) && lastBallParentTag!="OppPlayer")
		{
			nearestPlayer=this.FindDefender(side);
			Vector2 centerPoint=((OpponentAI)nearestPlayer.GetComponent(typeof(OpponentAI))).GetCenterPoint();
			pos=new Vector3(centerPoint.x,0.9f,centerPoint.y);
			CC.ResetPlayerPosition();
		}
		else
		if(((side==Side.ComputerSideLeft || side==Side.ComputerSideRight) && lastBallParentTag=="OppPlayer") || ((side==Side.UserSideLeft || side==Side.UserSideRight) && lastBallParentTag=="TeamPlayer"))
		{
			// The other team's midfielder on the same left or right half takes the corner, e.g.
			// UserSideRight with a TeamPlayer tag looks up ComputerMidField_R.
			if(side==Side.UserSideLeft)
				nearestPlayer=this.FindMidfielder(Side.ComputerSideLeft); else if(side==Side.UserSideRight)
				nearestPlayer=this.FindMidfielder(Side.ComputerSideRight); else if(side==Side.ComputerSideLeft)
				nearestPlayer=this.FindMidfielder(Side.UserSideLeft); else if(side==Side.ComputerSideRight)
				nearestPlayer=this.FindMidfielder(Side.UserSideRight);
			pos=cornerPoint.position;
			corner=true;
			CC.ResetPlayerPosition();
			// This extra half second makes a corner wait 1.5 seconds in total before the ball is
			// placed.
			yield return new WaitForSeconds(0.5f);
		}
		else
		{
			Debug.Log("You can See This Line for a GameBug");	
		}
		
	
		yield return new WaitForSeconds(1);
		// The ball gets the full pos, but the taker only gets its x and z, so the taker keeps its
		// own height.
		ball.transform.position=pos;
		Vector3 pos1=nearestPlayer.transform.position;
		pos1.x=pos.x;
		nearestPlayer.transform.position=pos1;
		Vector3 pos11=nearestPlayer.transform.position;
		pos11.z=pos.z;
		nearestPlayer.transform.position=pos11;
		// A user-team taker becomes the player the user controls.
		if(nearestPlayer.tag=="TeamPlayer")
			CC.SwitchPlayer(nearestPlayer.gameObject);
		// The first else binds to the inner tag test and the second to if(!corner), so non-corner
		// takers face a goal and corner takers face an attacker.
		if(!corner)
		if(nearestPlayer.tag=="OppPlayer")
			nearestPlayer.transform.LookAt(tmGoalCenter);
		else
			nearestPlayer.transform.LookAt(oppGoalCenter);
		else
		{
			GameObject attacker=null;
			// Both corner cases look up the Left attacker of the team taking the corner and move
			// it to a fixed spot at x -36, whichever corner the ball went out at.
			if(nearestPlayer.tag=="OppPlayer")
			{
				attacker= this.FindAttacker(Side.ComputerSideLeft); 
				attacker.transform.position=new Vector3(-36,0.9f,-25);
				nearestPlayer.transform.LookAt(attacker.transform);
			}
			else 
			{
				attacker=this.FindAttacker(Side.UserSideLeft);
				attacker.transform.position=new Vector3(-36,0.9f,-0.2f);
				nearestPlayer.transform.LookAt(attacker.transform);
			}
		}
		// After 2 seconds the ball is parented to the taker to give possession. Unpausing and
		// clearing both flags come last, so no new event starts during setup.
		yield return new WaitForSeconds(2);
		((BallPhysics)(ball.GetComponent(typeof(BallPhysics)))).SetParent(nearestPlayer.transform);
		CC.GamePause(false);
		CC.event_switch=false;
		eventFlag=true;
		}
	
	/// <summary>
	/// Tries the _L or _R midfielder name first and falls back to the plain name when that half has
	/// a single midfielder; any other Side value gives null.
	/// </summary>
	public virtual GameObject FindMidfielder (Side side){
		GameObject xPlayer;
		if(side==Side.UserSideLeft)
		{
			xPlayer=GameObject.Find("UserMidField_L");
			return ((xPlayer == null)? GameObject.Find("UserMidField") : xPlayer);
		}
		else 
		if(side==Side.UserSideRight)
		{
			xPlayer=GameObject.Find("UserMidField_R");
			return ((xPlayer == null)? GameObject.Find("UserMidField") : xPlayer);	
		}
		else 
		if(side==Side.ComputerSideLeft)
		{
			xPlayer=GameObject.Find("ComputerMidField_L");
			return ((xPlayer == null)? GameObject.Find("ComputerMidField") : xPlayer);	
		}
		else 
		if(side==Side.ComputerSideRight)
		{
			xPlayer=GameObject.Find("ComputerMidField_R");
			return ((xPlayer == null)? GameObject.Find("ComputerMidField") : xPlayer);	
		}
		return null;
		}
	
	/// <summary>
	/// Same lookup as FindMidfielder for defenders, with the same null result for unlisted Side
	/// values.
	/// </summary>
	public virtual GameObject FindDefender (Side side){
		GameObject xPlayer;
		if(side==Side.UserSideLeft)
		{
			xPlayer=GameObject.Find("UserDefense_L");
			return ((xPlayer == null)? GameObject.Find("UserDefense") : xPlayer);
		}
		else 
		if(side==Side.UserSideRight)
		{
			xPlayer=GameObject.Find("UserDefense_R");
			return ((xPlayer == null)? GameObject.Find("UserDefense") : xPlayer);	
		}
		else 
		if(side==Side.ComputerSideLeft)
		{
			xPlayer=GameObject.Find("ComputerDefense_L");
			return ((xPlayer == null)? GameObject.Find("ComputerDefense") : xPlayer);	
		}
		else 
		if(side==Side.ComputerSideRight)
		{
			xPlayer=GameObject.Find("ComputerDefense_R");
			return ((xPlayer == null)? GameObject.Find("ComputerDefense") : xPlayer);	
		}
		return null;	
	}
	
	/// <summary>
	/// Unlike the other finders, any Side not listed falls through to the ComputerAttack_R lookup,
	/// not null.
	/// </summary>
	public virtual GameObject FindAttacker (Side side){
		GameObject xPlayer=null;
		if(side==Side.UserSideLeft)
		{
			xPlayer=GameObject.Find("UserAttack_L");
			GameObject retPlayer =(xPlayer == null)? GameObject.Find("UserAttack") : xPlayer;
			return retPlayer;
		}
		else 
		if(side==Side.UserSideRight)
		{
			xPlayer=GameObject.Find("UserAttack_R");
			return ((xPlayer == null)? GameObject.Find("UserAttack") : xPlayer);	
		}
		else 
		if(side==Side.ComputerSideLeft)
		{
			xPlayer=GameObject.Find("ComputerAttack_L");
			return ((xPlayer == null)? GameObject.Find("ComputerAttack") : xPlayer);	
		}
		else
		{
			xPlayer=GameObject.Find("ComputerAttack_R");
			return ((xPlayer == null)? GameObject.Find("ComputerAttack") : xPlayer);	
		}
	}
	
	/// <summary>
	/// players is filled only by BallOutsideField, so this needs an out-of-bounds event first. It
	/// scans indices 5 to 9 for OppPlayer and 0 to 4 for any other tag, and returns the smallest
	/// squared distance to the ball, which ranks the same as true distance.
	/// </summary>
	public virtual GameObject GetNearestPlayer ( string teamtag  ){
		float distance=0;
		int index=0;
		float distMin=100000;
		int start;
		start=0;
		if(teamtag=="OppPlayer")
			start=5;
		else
			start=0;
		for(int i=start;i<(start+5);i++)
		{
			if(players[i])
			Debug.Log("got");
			distance=Mathf.Abs((ball.transform.position-players[i].transform.position).sqrMagnitude);
			if(distance<distMin)
			{
				distMin=distance;
				index=i;
			}
		}
		return players[index];
	}
}
