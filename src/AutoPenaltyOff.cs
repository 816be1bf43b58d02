/*
 * Runs a ten-second countdown that, if a penalty is still pending on the sibling CenterControll
 * when it ends, restarts open play by resetting player positions inside a pause and resuming the
 * PlayTimeGUI timer. StartTimer arms it, PauseTimer suspends it and StopTimer cancels it.
 */
using UnityEngine;

[System.Serializable]
public class AutoPenaltyOff:MonoBehaviour{
	public	bool		pause;
	public bool		valid;
	public float		thetime;
	
	/// <summary>
	/// Starting paused means Update counts nothing until StartTimer runs.
	/// </summary>
	public AutoPenaltyOff() {
		pause = true;
	}
	
	public void Start () {
	
	}
	
	public void Update () {
		if(!pause && valid){
			
			thetime += Time.deltaTime;
			
			// Fires on the first frame after more than ten unpaused seconds; valid is cleared
			// whether or not a penalty was pending, so it fires once per StartTimer.
			if(thetime>10f){
				if(GetComponent<CenterControll>().penalty){
					GetComponent<CenterControll>().isPlayOn = true;
					GetComponent<CenterControll>().penalty = false;
					GetComponent<CenterControll>().GamePause(true);
					GetComponent<CenterControll>().ResetPlayerPosition();
					GetComponent<CenterControll>().GamePause(false);
					GetComponent<PlayTimeGUI>().ResumeTimer_S2();
				}
				pause = false;
				valid = false;
			}
		
		}
	}
	
	public void	StartTimer(){
		thetime = 0;
		pause = false;
		valid = true;
	}
	public void	PauseTimer(bool s){
		pause = s;
	}
	public void	StopTimer(){
		valid = false;
	}
}
