/*
 * Referee runs match events from the scene controller. Start builds a field rectangle in the
 * ground plane from three corner flags and takes the player list from CenterControll, and Update
 * records where the ball first leaves that rectangle. HalfTime and SetFault are coroutines that
 * pause the game through CenterControll, move players, ball or camera, show a flash window, wait
 * two seconds and resume play. SetFault uses CenterControll.event_switch so that only one foul is
 * handled at a time. EndGame only pauses the game.
 */
using UnityEngine;
using System.Collections;

// Add the script to the Scene Controller, not to every individual Player
[System.Serializable]
public class Referee : MonoBehaviour
{
		public Transform topLeftFlag;
		public Transform topRightFlag;
		public Transform downLeftFlag;
		
		public Transform oppGoalCenter;
		public Transform tmGoalCenter;
		
		public GameObject ball;
		public Transform ballBasePos;       // Ball position to place at game start
		
		private float d_radius=12f; //goalkeeper dependency radius
		private Rect fRect;
		private Vector2 ballpos;
		
		private string lastBallParentTag;
		private GameObject[] players;
		
		private Vector3 pos;
		private bool firstBallOut=true;
		
		// Use this for initialization
		public void Start ()
		{
			//get the screen rect for playing area
			float left=downLeftFlag.position.x;
			float down=downLeftFlag.position.z;
			float h=topLeftFlag.position.z-downLeftFlag.position.z;
			float w=topRightFlag.position.x-topLeftFlag.position.x;
			// World x becomes the rect's x and world z becomes its y. For example, downLeft at
			// (-20, -30), topLeft z 30 and topRight x 20 give Rect(-20, -30, 40, 60). The flags
			// must give a positive width and height, or Contains never returns true.
			fRect=new Rect(left,down,w,h);	
			
			// get the players that are in control
			players=GetComponent <CenterControll>().players;
			
		}
		
		// Update is called once per frame
		public void Update ()
		{
			// Height is dropped so the ball can be tested against fRect, which lies in the x/z
			// plane.
			ballpos=new Vector2(ball.transform.position.x,ball.transform.position.z);
			// firstBallOut latches after the first exit and nothing in this class sets it back, so
			// pos only ever keeps that first position.
			if(!fRect.Contains(ballpos)&&firstBallOut)
			{
				firstBallOut=false;
				pos=ball.transform.position;
			}
		}
				
		public IEnumerator HalfTime ()
		{
			var cc = GetComponent<CenterControll> ();
			cc.GamePause (true);
			// play the RefreeSound
			GetComponent<SoundManager> ().PlayRefreeStart ();
			// reset players position
			cc.ResetPlayerPosition ();
			// place the ball to base Position
			// reset ball position
			ball.transform.position = ballBasePos.position;

			// With user2nd set, player 4 gets the ball and becomes the controlled player.
			// Otherwise player 9 gets the ball and control is left unchanged.
			if (cc.user2nd) {
				cc.players [4].transform.position = ballBasePos.position;
				ball.GetComponent<BallPhysics> ().SetParent (cc.players [4].transform);
				cc.SwitchPlayer (cc.players [4]);
			} else {
				cc.players [9].transform.position = ballBasePos.position;
				ball.GetComponent<BallPhysics> ().SetParent (cc.players [9].transform);
			}
			
			var degree = 180;

			var rotation = GameObject.Find ("Main Camera").transform.rotation;
			var eulerAngle = rotation.eulerAngles;
			// Only the yaw is replaced, so the camera keeps its pitch and roll.
			eulerAngle.y = degree;
			rotation.eulerAngles = eulerAngle;			
			GameObject.Find ("Main Camera").transform.rotation = rotation;
			
			var dy = -10.14f;
			var pos = GameObject.Find ("Main Camera").transform.position;
			pos.z = dy;
			GameObject.Find ("Main Camera").transform.position = pos;
			
			GameObject.Find ("Main Camera").GetComponent<CameraScript> ().HalfTime ();
			
			cc.crowd_normal.SetActive (false);
			cc.crowd_rotated.SetActive (true);
			
			StartCoroutine (cc.ShowFlashWindow (FlashWindowType.HalfTime));
			// The players array must hold at least ten entries, each with a PlayerController, or
			// this loop throws.
			for (int i = 0; i < 10; i++)
				cc.players [i].GetComponent<PlayerController> ().ht = true;
			yield return new WaitForSeconds (2);
			cc.GamePause (false);
		}

	
		public void EndGame ()
		{
				GetComponent<CenterControll> ().GamePause (true);
				
				Debug.Log ("End of the game");
			
		}
		
		
		public IEnumerator SetFault (GameObject attacker, GameObject defender)
		{
				
				// While another foul is being handled, this one is dropped.
				if (GetComponent<CenterControll> ().event_switch) {
						yield break;
				} else {
						GetComponent<CenterControll> ().event_switch = true;
				}	
		
				var faultDis_frm_opp= new float ();
				var faultDis_frm_tm= new float ();
				faultDis_frm_opp = Mathf.Abs (Vector3.Distance (attacker.transform.position, oppGoalCenter.position));
				faultDis_frm_tm = Mathf.Abs (Vector3.Distance (attacker.transform.position, tmGoalCenter.position));
				
				// A penalty is given when the attacker is within 6.5 units of the goal the
				// defender guards. For example, an OppPlayer defender with the attacker 5 from
				// oppGoalCenter gives a penalty, and at 7 it is a plain foul.
				if (((faultDis_frm_opp < 6.5) && defender.tag == "OppPlayer") || ((faultDis_frm_tm < 6.5) && defender.tag == "TeamPlayer")) {
						GetComponent<SoundManager> ().PlayFaultSound ();
						Debug.Log ("its a penalty");
						GetComponent<CenterControll> ().GamePause (true);
						StartCoroutine (ball.GetComponent<BallPhysics> ().SetBall (false));
						ball.GetComponent<BallPhysics> ().SetParent (null);
						GetComponent<PlayTimeGUI> ().PauseTimer_S2 ();
						

						StartCoroutine (GetComponent<CenterControll> ().ShowFlashWindow (FlashWindowType.Penalty));
						yield return new WaitForSeconds (2);
						StartCoroutine (GetComponent<CenterControll> ().SetPenaltyPosition (attacker.tag));
						GetComponent<CenterControll> ().GamePause (false);
				} else {
						GetComponent<SoundManager> ().PlayFaultSound ();
						
						GetComponent<CenterControll> ().GamePause (true);
						// jump down the defender forwards or backwards
		
						if (defender.tag == "OppPlayer") {
								// OppPlayer defenders move 6 forward in z and others move 6 back,
								// both clamped to [-30, 5]. For example, z 2 becomes 8, which
								// clamps to 5.
								var thisDy = Mathf.Clamp (defender.transform.position.z + 6, -30, 5);
								var thisPos = defender.transform.position;
								thisPos.z = thisDy;
								defender.transform.position = thisPos;
						} else {
								var dy = Mathf.Clamp (defender.transform.position.z - 6, -30, 5);
								var pos = defender.transform.position;
								pos.z = dy;
								defender.transform.position = pos;
						}
		
						StartCoroutine (GetComponent<CenterControll> ().ShowFlashWindow (FlashWindowType.Foul));

						yield return new WaitForSeconds (2);

						// After a foul, the attacker keeps possession.
						ball.GetComponent<BallPhysics> ().SetParent (attacker.transform);
						GetComponent<CenterControll> ().GamePause (false);
		
				}
		
				// The guard stays set half a second after play resumes, so a collision right at
				// restart cannot start a new foul.
				yield return new WaitForSeconds (.5f);
				GetComponent<CenterControll> ().event_switch = false;
				
		}
		
}
