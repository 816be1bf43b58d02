using UnityEngine;
using System.Collections;


/////////////////////////////////////////////////////////////////////////////////////////////

[System.Serializable]
public class FiledSideBallOut : MonoBehaviour
{

	private Transform oppGoalCenter;
	private Transform tmGoalCenter;

	private Vector3 pos;
	private GameObject ball;
	private GameObject controlcenter;
	private CenterControll CC;
	private Rect fieldRect;
	private CameraScript Gcamera;
	private string lastBallParentTag;

	private GameObject[] players;

	private bool eventFlag = true;

	public	virtual	void	Start()
	{
		Gcamera = (CameraScript) GameObject.Find("Main Camera").GetComponent(typeof(CameraScript));
		ball = GameObject.Find("Ball");
		controlcenter = GameObject.Find("Control Center");
		CC = (CenterControll) controlcenter.GetComponent(typeof(CenterControll));

		fieldRect = ((CentralTeamAI) controlcenter.GetComponent(typeof(CentralTeamAI))).fieldRect;

		oppGoalCenter = ((Referee) controlcenter.GetComponent(typeof(Referee))).oppGoalCenter;
		tmGoalCenter = ((Referee) controlcenter.GetComponent(typeof(Referee))).tmGoalCenter;
	}

	public	virtual	void	Update()
	{
	}

	/// <summary>
	/// This fires on every physics step while the ball stays inside, so coroutines pile up;
	/// eventFlag and CC.event_switch let only one run proceed.
	/// </summary>
	public virtual void OnTriggerStay( Collider colider )
	{
		if ( colider.gameObject.tag == "Ball" ) {
			StartCoroutine( BallOutsideField() );
			StartCoroutine( AutoExecution() );
		}
	}

	public virtual	void	OnTriggerEnter( Collider	colider )
	{
		if (colider.gameObject.tag == "Ball") {
			// Saved on entry only; the restart later puts the ball and the receiver back at this
			// point.
			pos = ball.transform.position;

			StartCoroutine( BallOutsideField() );
			StartCoroutine( AutoExecution() );
		}
	}

	/// <summary>
	/// Retries five seconds later if the ball is still outside fieldRect on the x/z plane, covering
	/// attempts that were blocked.
	/// </summary>
	public	IEnumerator AutoExecution()
	{
		// wait 5 seconds.
		yield return new WaitForSeconds(5);

		//ball position check
		Vector2 ballpos = new Vector2( ball.transform.position.x, ball.transform.position.z );

		// if it detect ball position field out, then called it!
		if ( !fieldRect.Contains( ballpos ) )
			StartCoroutine( BallOutsideField() );

	}

	public	IEnumerator	BallOutsideField()
	{
		//if event flag is OFF, stop event
		if ( !eventFlag ) {
			yield break;
		}

		//event flag off
		eventFlag = false;

		// Another event holds the switch, so eventFlag is restored to let a later attempt (see
		// AutoExecution) run.
		if ( CC.event_switch == true ) {
			eventFlag = true;
			yield break;
		}

		CC.event_switch = true;

		if (CC.penaltyShootOut) {

			yield return new WaitForSeconds(1);
			StartCoroutine(Gcamera.TempFreezCamera(2.1f));
			Vector3 ballPosition = ball.transform.position;
			// Only x and z are overwritten; the ball's height is kept.
			ballPosition.x = -36;
			ball.transform.position = ballPosition;
			ballPosition = ball.transform.position;
			ballPosition.z = -12;
			ball.transform.position = ballPosition;
			CC.TurnOffPenalty_Basic();
			yield return new WaitForSeconds(1);

			CC.event_switch = false;

			//event flag on, event start
			eventFlag = true;

			yield break;
		}

		players = CC.players;
		GameObject xParent = null;

		CC.GamePause(true);

		// A held ball is detached from its holder first, so its tag decides which team restarts.
		if ( ball.transform.parent ) {
			xParent = ball.transform.root.gameObject;
			lastBallParentTag = xParent.tag;

			((BallPhysics) ball.GetComponent(typeof(BallPhysics))).SetParent(null);
			((PlayerController) xParent.GetComponent(typeof(PlayerController))).Lost_Ball();

			//goal kick fail, look to the goal it attacks and run 10 points.
			if ( lastBallParentTag == "OppPlayer" )	//if last player is opp player
				xParent.transform.LookAt(tmGoalCenter);	//look to team goal
			//if last player is team player
			else
				xParent.transform.LookAt(oppGoalCenter);	//look to opp goal

			xParent.transform.Translate(Vector3.forward * 10 );
		} else {
			lastBallParentTag = ((BallPhysics) ball.GetComponent(typeof(BallPhysics))).GetLastParentTag();
		}

		GameObject nearestPlayer = null;
		// Any tag other than "OppPlayer" counts as the team, so the opponents receive the ball.
		if ( lastBallParentTag == "OppPlayer" )	//if last player is opp player
			nearestPlayer = GetNearestPlayer( "TeamPlayer" );	//find nearest team player
		else //if last player is team player
			nearestPlayer = GetNearestPlayer( "OppPlayer" );	//find nearest opp player


		yield return new WaitForSeconds(1);

		ball.transform.position = pos;
		// The receiver takes the ball's x and z but keeps its own height.
		nearestPlayer.transform.position = new Vector3( pos.x, nearestPlayer.transform.position.y, nearestPlayer.transform.position.z);
		nearestPlayer.transform.position = new Vector3( nearestPlayer.transform.position.x, nearestPlayer.transform.position.y, pos.z );

		if ( nearestPlayer.tag == "OppPlayer" )
			nearestPlayer.transform.LookAt(tmGoalCenter);
		else {
			nearestPlayer.transform.LookAt(oppGoalCenter);

			CC.SwitchPlayer(nearestPlayer.gameObject);
		}


		yield return new WaitForSeconds(2);

		//ball disassemble to character, and they are have to relationship to Parents and Child.
		((BallPhysics) ball.GetComponent(typeof(BallPhysics))).SetParent(nearestPlayer.transform);
		CC.GamePause(false);
		yield return new WaitForSeconds(1);

		// Cleared one second after play resumes, then eventFlag reopens the event.
		CC.event_switch = false;

		//event flag on, event start
		eventFlag = true;
	}

	public	virtual	GameObject	GetNearestPlayer( string teamtag )
	{
		float distance = 0;
		int minIdx = 0;
		float minValue = 100000;

		int start = 0;
		if ( teamtag == "OppPlayer" )
			start = 5;
		else
			start = 0;
		// Team players sit at indices 0-4 and opponents at 5-9 of players.
		for (int i = start; i < start + 5; i++)
		{
			// Squared distance keeps the same order without a square root: offset (3, 0, 4) gives
			// 25.
			distance = Mathf.Abs((ball.transform.position -
			                      players[i].transform.position).sqrMagnitude);
			if (distance >= minValue)
				continue;
			
			minValue = distance;
			minIdx = i;
		}
		return players[minIdx];
	}
}
