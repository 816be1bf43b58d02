/*
 * Keeps the ball attached to whichever player holds it and launches it on shots and passes. While
 * the ball is available, Update attaches it to any player within about 0.7 units and places it in
 * front of that holder each frame. The Shoot coroutine plays the kick, detaches the ball after a
 * short delay and sets its rigidbody velocity. That velocity follows either the shooter's facing
 * or a pass aim that GetPassPlayerDirection puts on demoPlayer. SetParent records the last
 * holder's tag, transform and attack skill, and it and Shoot toggle the canTackle and shooting
 * flags that other code queries.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BallPhysics: MonoBehaviour{
	/// <summary>
	/// Base kick speed: a shot's forward speed is speed + sFactor, and an aimed pass uses speed *
	/// passVelocity.
	/// </summary>
	private  int speed = 12;
	private  int i;
	private  float newDistance;
	/// <summary>
	/// Stays true from the start of a kick until 0.4 seconds after launch. This blocks a second
	/// Shoot and stops Update from re-grabbing the ball during that time.
	/// </summary>
	private  bool shooting;
	private  GameObject myParent;
	private  Transform thisTransform;
	private  bool isBallAvailable;
	private  string lastParentTag;
	private  int lastParentAttackSkill;
	private  Transform lastParent;
	/// <summary>
	/// True only for shots taken within 8 units of the target goal point. It enables the lifted
	/// shot and is exposed through IsShootedInsideCircle.
	/// </summary>
	private  bool shootedInsideCircle;
	private  bool canTackle= true;
	SoundManager soundMg;
	public  CenterControll centercontroller;
	public  Transform oppGoalPoint;
	public  Transform tmGoalPoint;
	internal  bool isDribbling;
	/// <summary>
	/// Scale factor for aimed passes, set by GetPassPlayerDirection from the receiver's distance.
	/// </summary>
	private  float passVelocity;
	/// <summary>
	/// Helper object that is moved to the passer and turned toward the receiver; its forward axis
	/// is the direction of an aimed pass.
	/// </summary>
	public  GameObject demoPlayer;
	
	public virtual void Start(){
		thisTransform = transform;
		soundMg = (SoundManager) GameObject.Find("Control Center").GetComponent(typeof(SoundManager));
	}
	public virtual bool isAvailable ()
	{
		return isBallAvailable;
	}
		
	public virtual void Update ()
	{
		if (isBallAvailable) {
			// Without this shooting check, the shooter would recapture the ball as soon as it is
			// released.
			if (!myParent && !shooting) {
				FindMyParent ();
			}
			if (myParent && !shooting && !isDribbling) {
				// A held ball sits 0.5 units to the holder's right and 0.6 ahead; a dribbled ball
				// sits at the holder's origin.
				transform.position = myParent.transform.position + myParent.transform.right * 0.5f + myParent.transform.forward * .6f;	
			}
			if (myParent && !shooting && isDribbling) {
				transform.position = myParent.transform.position;		
			}
		}
	}
	
	public virtual IEnumerator Shoot(ShootType shootType, float sFactor)
	{
		var distance = default(float);
		Transform targetGoalPost = null;
		var attackSkill = default(int);
		var orientedPass = false;
		Vector3 passDirection = default(Vector3);
		if (shooting || centercontroller.IsHardTackling ()) {
			yield break;
		}
		if (myParent!=null)
		{
			canTackle = false;
			shooting = true;
			SetDribble (false);
			var wasShootersDribbling = myParent.transform.root.gameObject.GetComponent<PlayerController> ().DribblingOff ();
			if (shootType == ShootType.Shoot) {
				if (myParent.tag == "TeamPlayer") {
					targetGoalPost = oppGoalPoint;
					attackSkill = myParent.transform.root.gameObject.GetComponent<PlayerAI> ().player.GetAttackSkill ();
				} else {
					targetGoalPost = tmGoalPoint;
					attackSkill = myParent.transform.root.gameObject.GetComponent<OpponentAI> ().player.GetAttackSkill ();
				}
				distance = Mathf.Abs (Vector3.Distance (myParent.transform.position, targetGoalPost.position));
				// Close shots disable the shooter's controller, turn the shooter to face the goal
				// and roll for a miss.
				if (distance < 8) {
					shootedInsideCircle = true;
					myParent.GetComponent<PlayerController> ().enabled = false;
					myParent.transform.LookAt (targetGoalPost);
					// Random.Range with ints excludes its maximum, so shoot_luck is 1..10. The
					// miss chance is 40% for skill 1, 30% for skill 2 and 10% for skill 3, and
					// other skill values never miss. A miss adds 45 degrees of yaw to the shooter.
					var shoot_luck = Random.Range (1, 11);
					if (attackSkill == 1 && shoot_luck < 5) {
						var miss_direction = myParent.transform.rotation.eulerAngles.y;
						miss_direction = miss_direction + 45;
						var quat = myParent.transform.rotation;
						var vect = quat.eulerAngles;
						vect.y = miss_direction;
						quat.eulerAngles = vect;
						myParent.transform.rotation = quat;
					}
					if (attackSkill == 2 && shoot_luck < 4) {
						var miss_direction = myParent.transform.rotation.eulerAngles.y;
						miss_direction = miss_direction + 45;
						var quat = myParent.transform.rotation;
						var vect = quat.eulerAngles;
						vect.y = miss_direction;
						quat.eulerAngles = vect;
						myParent.transform.rotation = quat;
					}
					if (attackSkill == 3 && shoot_luck == 1) {
						var miss_direction = myParent.transform.rotation.eulerAngles.y;
						miss_direction = miss_direction + 45;
						var quat = myParent.transform.rotation;
						var vect = quat.eulerAngles;
						vect.y = miss_direction;
						quat.eulerAngles = vect;
						myParent.transform.rotation = quat;
					}
				}
				else{
					shootedInsideCircle = false;
				}
				
			} else if (shootType == ShootType.Pass) {
				shootedInsideCircle = false;
				passDirection = GetPassPlayerDirection(transform.root.gameObject);
				// A zero vector means no target within 20 degrees of the passer's facing, so the
				// pass falls back to the shooter-facing kick.
				if(passDirection == Vector3.zero){
					orientedPass = false;
					passVelocity = 1;
				}else{
					passDirection.Normalize();
					orientedPass = true;
				}
			}
			Transform previous_player = null;
			// Because myParent is already set, this call tells the old holder's root Lost_Ball,
			// records it as last parent, then reparents the ball to the root and calls Got_Ball
			// there. myParent therefore becomes the root, which previous_player then holds.
			SetParent (myParent.transform.root.transform);
			previous_player = myParent.transform;
			transform.position = previous_player.transform.position + previous_player.transform.right * 0.5f + previous_player.transform.forward * .6f;
			// Re-enables the controller that close shots disabled.
			myParent.GetComponent<PlayerController> ().enabled = true;
			previous_player.transform.root.gameObject.GetComponent<PlayerController> ().Lost_Ball ();
			StartCoroutine (previous_player.transform.root.gameObject.GetComponent<PlayerController> ().ShootAnimation ());
			// If the ball lost its holder during this wait, the flags are restored and the kick is
			// abandoned.
			yield return new WaitForSeconds(0.15f);
			if(myParent){
				if (shootType == ShootType.Shoot) {
					soundMg.PlayShootClip (myParent.transform.root.gameObject);
				} else if (shootType == ShootType.Pass) {
					soundMg.PlayPassClip (myParent.transform.root.gameObject);
				}
			}else{
				canTackle = true;
				shooting = false;
				yield break;
			}
			SetParent (null);
			var ySpeed = 0.0f;
			// Only close shots with sFactor above 4 get an upward speed of 5.
			if (sFactor > 4 && shootedInsideCircle) {
				ySpeed = 5;
			}
			
			// Aimed passes travel along demoPlayer's forward axis at speed * passVelocity. Other
			// kicks go along the shooter's facing; for example, sFactor 3 gives 15 forward.
			if(orientedPass){
				passDirection.z = passDirection.z * ((passVelocity * speed) * -1);
				rigidbody.velocity = demoPlayer.transform.TransformDirection (new Vector3 (0, 0, (speed * passVelocity)));
			}
			else{
				rigidbody.velocity = previous_player.transform.TransformDirection (new Vector3 (0, ySpeed, speed + sFactor));
			}
			yield return new WaitForSeconds (0.4f);
			canTackle = true;
		}
		shooting = false;		
	}
	
	/// <summary>
	/// Returns a direction only when the best candidate lies within 20 degrees of p's facing on the
	/// XZ plane. As a side effect it sets passVelocity and aims demoPlayer.
	/// </summary>
	public virtual Vector3 GetPassPlayerDirection(GameObject p)
	{
		GameObject[] teamPlayer = null;
		var pPos = new Vector2();
		var tpPos = new Vector2();
		var distancePath = new Vector2();
		var pVelocity = new Vector2();
		var passMinDist = new Vector2();
		var passMaxDist = new Vector2();
		var ang = new Vector2();
		GameObject receiver = null;
		// The candidate bound starts as the point (100,100), so a teammate must be nearer to p
		// than that point and then nearer than each earlier pick.
		passMinDist = new Vector2(100,100);
		pPos = new Vector2(p.transform.position.x, p.transform.position.z);
		pVelocity = new Vector2(p.transform.forward.x, p.transform.forward.z);
		teamPlayer =  GameObject.FindGameObjectsWithTag(p.tag);
		// Reads exactly five entries, so at least five objects must carry p's tag.
		for(int i = 0; i < 5; i++){
			if(teamPlayer[i] != p){
				tpPos = new Vector2(teamPlayer[i].transform.position.x, teamPlayer[i].transform.position.z);
				distancePath = tpPos - pPos;
				if(!((Vector2.Angle(pVelocity, distancePath) >= 20) || 
					(Vector2.Distance(pPos, tpPos) >= Vector2.Distance(pPos, passMinDist)))){
					passMinDist = tpPos;
					receiver = teamPlayer[i];
				}
			}
		}
		ang = passMinDist-pPos;
		// With no receiver, the angle test is made against the point (100,100) itself.
		if(!(Vector2.Angle(pVelocity, ang) >= 20)){
			// Distance divided by 11, clamped to 0..1.3; for example, 5.5 units gives 0.5 and 22
			// units gives 1.3.
			passVelocity = Mathf.Clamp(Mathf.Abs(Vector2.Distance(pPos, passMinDist))/11, 0, 1.3f);
			demoPlayer.transform.position = transform.root.transform.position;
			if(receiver != null)
				demoPlayer.transform.LookAt(receiver.transform);
			else
				demoPlayer.transform.LookAt(transform);
			// The y of 1 is kept, and Shoot normalizes the result.
			return new Vector3(ang.x, 1, ang.y);
		}else{
			return Vector3.zero;
		}
	}
	public virtual bool IsShootedInsideCircle ()
	{
		return shootedInsideCircle;
	}
		
	/// <summary>
	/// The first player in array order whose squared distance is under 0.5 becomes the holder.
	/// </summary>
	public virtual void FindMyParent ()
	{
		GameObject[] gameObjArr = centercontroller.players;
		for (int i = 0; i < gameObjArr.Length; i++) {
			newDistance = (transform.position - gameObjArr [i].transform.position).sqrMagnitude;
			if (newDistance < 0.5f) {
				SetParent (gameObjArr [i].transform);
				break;
			}
		}			
	}
		
	public virtual void SetDribble (bool state)
	{
		isDribbling = state;
	}
	
	public virtual bool GetDribbleState ()
	{
		return isDribbling;
	}
	
	public virtual bool GetShootingState ()
	{
		return shooting;
	}
	
	/// <summary>
	/// A non-null p transfers possession: it resets the power-up, records the old holder, parents
	/// the ball, stops it and tells the new holder Got_Ball. A null p records the current parent's
	/// root and detaches the ball.
	/// </summary>
	public virtual void SetParent (Transform p)
	{
		Transform pIter;
		if (p!=null) {
			centercontroller.ResetPowerUp ();
			if (myParent) {
				transform.root.gameObject.GetComponent<PlayerController> ().Lost_Ball ();
				pIter = transform.root;
				// Exceptions from a missing AI component are logged so that the transfer still
				// completes.
				try {
					lastParentTag = pIter.tag;
					lastParent = pIter.transform;
					if (pIter.tag == "TeamPlayer") {
						lastParentAttackSkill = pIter.GetComponent<PlayerAI> ().player.GetAttackSkill ();
					} else if (pIter.tag == "OppPlayer") {
						lastParentAttackSkill = pIter.GetComponent<OpponentAI> ().player.GetAttackSkill ();
					} else {
						Debug.Log ("GameBUG");
					}
				} catch (System.Exception ex) {
					Debug.Log (ex.Message);	
				}
			}
			transform.parent = p;
			myParent = p.gameObject;
			if (p.tag == "TeamPlayer") {
				// A TeamPlayer who takes the ball cannot be tackled until CountTimeToTackle ends 2
				// seconds later.
				canTackle = false;
				StartCoroutine (CountTimeToTackle ());
			}
			rigidbody.velocity = Vector3.zero;
			p.gameObject.GetComponent<PlayerController> ().Got_Ball ();
			SetDribble (false);
		} else {
			if (transform.parent) {
				pIter = transform.parent.root;
				lastParentTag = pIter.tag;
				lastParent = pIter.transform;
				if (pIter.tag == "TeamPlayer") {
					lastParentAttackSkill = pIter.GetComponent<PlayerAI> ().player.GetAttackSkill ();
				} else {
					lastParentAttackSkill = pIter.GetComponent<OpponentAI> ().player.GetAttackSkill ();
				}		
			}
			transform.parent = null;
			myParent = null;
		}
	}
		
	public virtual IEnumerator CountTimeToTackle ()
	{
		yield return new WaitForSeconds(2);
		canTackle = true;
	}
		
	public virtual bool CanTackle ()
	{
		return canTackle;
	}
		
	public virtual string GetLastParentTag ()
	{
		return lastParentTag;
	}
		
	public virtual Transform GetLastParent ()
	{
		return lastParent;
	}
		
	public virtual int GetLastParentAttackSkill ()
	{
		return lastParentAttackSkill;
	}
	
	/// <summary>
	/// Sets the parent without calling Lost_Ball or Got_Ball, without recording the last holder and
	/// without resetting velocity. Passing null attaches the ball to its current root.
	/// </summary>
	public virtual void SetDummyParent (Transform p)
	{
		if (p!=null) {
			transform.parent = p;
			myParent = p.gameObject;
		} else {
			transform.parent = transform.root.transform;
			myParent = transform.root.gameObject;
		}
	}
	
	public virtual IEnumerator SetBall (bool a)
	{
		// Availability changes at once, but disabling stops the ball and freezes its rotation only
		// after 1 second.
		isBallAvailable = a;
		if (!a) {
			yield return new WaitForSeconds(1);
			rigidbody.velocity = Vector3.zero;
			rigidbody.freezeRotation = true;
		} else {
			rigidbody.freezeRotation = false;
		}
	}
	
	public virtual Transform FindTransform (Transform parent, string name)
	{
		Component[] cA;
		Transform tReturn;
		// Returns parent on a name match, else the first descendant with that name in
		// GetComponentsInChildren order, else null.
		if (parent.name == name) {
			tReturn = parent;
		} else {
			cA = parent.GetComponentsInChildren(typeof(Transform));
			foreach(var c in cA){
				if (((Transform)c).name == name) {
					tReturn = (Transform)c;
					return (tReturn);
				}
			}
			tReturn = null;
		}
		return (tReturn);
	}
}
