/*
 * Starts the goalkeeper's GoalProcess coroutine when an object tagged "Ball" is in this trigger
 * and the ball reports itself available.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GoalPost:MonoBehaviour{
	public	GoalKeeperAI	goalKeeper;
	private	bool	flag;
	public	BallPhysics		ball;
	
	public	GoalPost() {
		flag = true;
	}
	
	public void Start () {
		Debug.Log("call from "+gameObject.name);
	}
	
	
	public void Update () {
	
	}
	
	public IEnumerator TurnThisOff(){
		yield return new WaitForSeconds(2);
		
		flag = true;
	}
	
	/// <summary>
	/// Unlike OnTriggerEnter, this runs every physics step the ball stays inside and passes the
	/// same check each time; flag is cleared here and set again two seconds later by TurnThisOff.
	/// </summary>
	public void	OnTriggerStay(Collider colider){
		if((colider.gameObject.tag=="Ball") && (ball.isAvailable())){
			flag = false;
		 	StartCoroutine(TurnThisOff());
			
			StartCoroutine(goalKeeper.GoalProcess());
		}
	}
	
	public void	OnTriggerEnter(Collider colider){
		if((colider.gameObject.tag=="Ball") && ball.isAvailable()){
			StartCoroutine(goalKeeper.GoalProcess());
		}
	}
}
