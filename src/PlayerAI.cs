/*
 * Drives one player of the team using the ball's position and the team's shared state. Each frame,
 * Update may temporarily change the player's field characteristic, choose a 2D target on the pitch
 * (x, z), and turn it into a unit direction stored in position. Soft tackles are switched on from
 * outside through EngageSoftTackle; after that, Update calls DoSoftTackle each frame until
 * DisEngageSoftTackle clears the flag. SetForceMove overrides target selection.
 * UpdatePlayerPosition writes this player's spot into centralTeamAI.player_positions, and Update
 * reads that array back.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class PlayerAI : MonoBehaviour
{
	internal GameObject ball;
	internal CenterControll CC;
	internal CentralTeamAI centralTeamAI;
	/// <summary>
	/// Unit direction toward target, or zero once the player is within 0.2 units of it.
	/// </summary>
	internal Vector2 position=new Vector2(0,0);
	internal Player player;
	public InFieldCharacteristic fieldCharac;
	/// <summary>
	/// The characteristic that fieldCharac falls back to after a temporary change; only
	/// SetCharacteristic sets it.
	/// </summary>
	internal InFieldCharacteristic baseFieldCharac;
	private Vector2 target;
	private Vector2 ballpos;
	private bool workingFlag=true;
	/// <summary>
	/// While true, Update skips target selection and only steers toward the target given to
	/// SetForceMove.
	/// </summary>
	private bool faultMove;
	private PlayerController playerController;
	private Transform ballOwner;
	private bool switchable;
	private bool sTackleSwitch1;
	/// <summary>
	/// Blocks DoSoftTackle when nobody holds the ball; it is set true again only after a tackle
	/// attempt within range.
	/// </summary>
	private bool sTackleSwitch2=true;
	private string role;
	private PlayFormation f;
	/// <summary>
	/// Goes false for half a second after each return-to-zone decision, so that decision is made at
	/// most twice per second.
	/// </summary>
	private bool can_go_back=true;
	private GUIText info;

	public virtual void Start ()
	{
		info=(GUIText)GameObject.Find("log_gui_text").GetComponent(typeof(GUIText));
		f=CC.formation;
		playerController=(PlayerController)GetComponent(typeof(PlayerController));
		// Slower pace skills scale the base walk speed: a walkSpeed of 10 becomes 8.5 at skill 2
		// and 7 at skill 1.
		if(player.GetPaceSkill()==2)
		{
			playerController.walkSpeed=playerController.walkSpeed*0.85f;
		}
		if(player.GetPaceSkill()==1)
		{
			playerController.walkSpeed=playerController.walkSpeed*0.7f;
		}
		// Only the first ten entries of CC.players are searched. role must already be set through
		// SetRole, or the name ends in an empty role.
		int i;
		for(i=0;i<10;i++)
		{
			if(CC.players[i]==this.gameObject)
			{
				CC.players[i].name="User"+role;
				break;
			}
		}
	}
	
	public virtual void  Update ()
	{
		Transform ball_owner=ball.transform.root;
		// Offset from the ball holder (or the loose ball, which is its own root) to the opponent
		// goal centre.
		Vector3 PositionToGoalDelta = GameObject.Find("OppGoalCenter").transform.position - ball_owner.position;
		bool promoted=false;
		// A midfielder becomes a temporary Attack_ext when a teammate holds the ball, is more than
		// 4 units to either side of the goal and less than 10 units from it in z. For example, an
		// offset of (5, 0, 8) promotes.
		if(ball.transform.root.tag=="TeamPlayer")
			if(fieldCharac._playerType==PlayerType.MidField_R || fieldCharac._playerType==PlayerType.Midfilder)
				if((PositionToGoalDelta.x>4 || PositionToGoalDelta.x<-4) && PositionToGoalDelta.z<10)
				{
					InFieldCharacteristic aChar;
					aChar=new InFieldCharacteristic(PlayerType.Attack_ext,centralTeamAI._PureAttackRect,centralTeamAI._PureAttackRect);
					fieldCharac=aChar;
					promoted=true;
				}
				
		// The player drops back to its base characteristic once the ball holder is within 1 unit
		// of the goal's x or more than 20 units away in z.
		if(!promoted && fieldCharac._playerType==PlayerType.Attack_ext)
			if((PositionToGoalDelta.x<1 && PositionToGoalDelta.x>-1) || PositionToGoalDelta.z>20)
				fieldCharac=baseFieldCharac;
		UpdatePlayerPosition();
		// A squared distance below 20 means the ball is within about 4.47 units.
		if(Mathf.Abs((ball.transform.position-transform.position).sqrMagnitude)<20)
			switchable=true;
		else
			switchable=false;
		if(faultMove)
			Move();
		else
		{
			ballpos=new Vector2(ball.transform.position.x,ball.transform.position.z);

			if(ball.transform.parent)
				ballOwner=ball.transform.root;
			else
				ballOwner=null;
			// Target priority: return to the own zone, then a loose ball in the zone, then a
			// formation spot while a teammate holds the ball in the follow zone, then an
			// opponent's ball in the zone, and otherwise the zone's rest point.
			if(PlayerInTheZone()==false && can_go_back)
			{
				StartCoroutine(CanGoBack());
				target=GetCenterPoint();
			}
			else
				if(fieldCharac.coverZone.Contains(ballpos) && ball.transform.parent==null)
					target=ballpos;
				else
					if(fieldCharac.ballFollowZone.Contains(ballpos) && ball.transform.root.tag=="TeamPlayer")
					{

					if(fieldCharac._playerType==PlayerType.Defense || fieldCharac._playerType==PlayerType.Defense_L ||fieldCharac._playerType==PlayerType.Defense_R || 
						fieldCharac._playerType==PlayerType.Attack_R ||fieldCharac._playerType==PlayerType.Attack_L)
						{
						// Defenders and wide attackers keep their zone's x and follow the ball's
						// z.
						target=new Vector2(fieldCharac.coverZone.center.x,ballpos.y);
						}
					else
						if(fieldCharac._playerType==PlayerType.Attack_ext)
						{
							target=GetCenterPoint();
						}
					else
					{
						// The slot read depends on the formation's layout in UpdatePlayerPosition:
						// slot 2 is MidField in F212 and MidField_R in the other formation, and
						// slot 3 is MidField_R in F221.
						float def_l_pos_y=0;
						if(f==PlayFormation.F212)
						{
							def_l_pos_y=centralTeamAI.player_positions[2].y;
						}
						else
							if(f==PlayFormation.F221)
						{
							def_l_pos_y=centralTeamAI.player_positions[3].y;
						}
						else
						{
							def_l_pos_y=centralTeamAI.player_positions[2].y;
						}
						// The cast assumes the ball holder has a PlayerAI. The tag check before
						// this branch makes that holder a TeamPlayer.
						if(ball.transform.root.position.z>-3 &&  fieldCharac._playerType==PlayerType.Attack)
							if(def_l_pos_y>-3 && ((PlayerAI)ball.transform.root.GetComponent(typeof(PlayerAI))).fieldCharac._playerType!=PlayerType.Midfilder &&
								((PlayerAI)ball.transform.root.GetComponent(typeof(PlayerAI))).fieldCharac._playerType!=PlayerType.MidField_R &&
								 ((PlayerAI)ball.transform.root.GetComponent(typeof(PlayerAI))).fieldCharac._playerType!=PlayerType.Attack_ext)
							{
								target=GetCenterPoint();
							}	
							else
								target=new Vector2(-36.99775f,0f-0.05f);
						else
						target=new Vector2(fieldCharac.coverZone.center.x,ballpos.y+4);
					}
					}
					else
						if(fieldCharac.coverZone.Contains(ballpos) && ball.transform.root.tag=="OppPlayer")
							target=ballpos;
						else
							target=GetCenterPoint();
			Move();
			if(sTackleSwitch1)
				DoSoftTackle(this.gameObject);
			// Gaining possession makes this player CC's ball carrier and hands user control to it,
			// once per change of carrier.
			if(ball.transform.parent==transform)
				if(CC.player_with_ball!=gameObject)
				{
					CC.player_with_ball=this.gameObject;
					CC.SwitchPlayer(this.gameObject);
				}
		}
	}
	
	public virtual bool CanSwitch()
	{
		return switchable;
	}
	
	/// <summary>
	/// p must carry a PlayerAI and a PlayerController. Within 1.5 units of an opponent carrier, the
	/// opponent keeps the ball only if it is dribbling and its attack skill is higher than p's
	/// defense skill; otherwise the ball is parented to p. In every outcome the tackle is
	/// disengaged.
	/// </summary>
	public virtual void DoSoftTackle(GameObject p)
	{
		if(sTackleSwitch2==false && ballOwner==null)
			return;
		sTackleSwitch2=false;
		GameObject p2=null;
		if(ballOwner)
			p2=ballOwner.gameObject;
		// When nobody holds the ball, or the holder is not an opponent, the tackle ends at once.
		if(p2==null || p2.GetComponent(typeof(OpponentAI))==null)
			StartCoroutine(DisEngageSoftTackle(p,false));
		else
		{
			if(Mathf.Abs(Vector3.Distance(p.transform.position,p2.transform.position))<1.5)
			{
				if(((OpponentAI)p2.GetComponent(typeof(OpponentAI))).player.GetAttackSkill()>((PlayerAI)p.GetComponent(typeof(PlayerAI))).player.GetDeffenseSkill() &&
					((BallPhysics)ball.GetComponent(typeof(BallPhysics))).GetDribbleState())
				{
					StartCoroutine(DisEngageSoftTackle(p,false));
				}
				else
					if(((OpponentAI)p2.GetComponent(typeof(OpponentAI))).player.GetAttackSkill()==((PlayerAI)p.GetComponent(typeof(PlayerAI))).player.GetDeffenseSkill() &&
					((BallPhysics)ball.GetComponent(typeof(BallPhysics))).GetDribbleState() && UnityEngine.Random.Range(1,2)==1)
				{
					StartCoroutine(DisEngageSoftTackle(p,false));	
					((BallPhysics)ball.GetComponent(typeof(BallPhysics))).SetParent(p.transform);
				}
				else
				{
					StartCoroutine(DisEngageSoftTackle(p,false));
					((BallPhysics)ball.GetComponent(typeof(BallPhysics))).SetParent(p.transform);
				}
				sTackleSwitch2=true;
			}
		}
	}
	
	/// <summary>
	/// With wait false, the tackle switch is cleared in the same frame as the call.
	/// </summary>
	public virtual IEnumerator DisEngageSoftTackle(GameObject p,bool wait)
	{
		if(wait)
			yield return new WaitForSeconds(1);
		((PlayerController)p.GetComponent(typeof(PlayerController))).SoftTackleOff();
		sTackleSwitch1=false;
	}
	
	public virtual void EngageSoftTackle(GameObject p)
	{
		((PlayerController)p.GetComponent(typeof(PlayerController))).SoftTackleOn();
		sTackleSwitch1=true;
	}

	public virtual void Move()
	{
		if(workingFlag)
		{
		workingFlag=false;
		Vector2 direction=new Vector2();
		float dir_abs=0;
		Vector2 delta_position;
		// When dir_abs is zero, delta_position is NaN, but the 0.2 threshold sends that case to
		// the zeroing branch.
		direction=target-new Vector2(transform.position.x,transform.position.z);
		dir_abs=direction.magnitude;
		delta_position=direction/dir_abs;
		if(Mathf.Abs(dir_abs)>0.2)
		{
			position.x=delta_position.x;
			position.y=delta_position.y;
		}
		else
		{
			position=new Vector2(0,0);
		}
		workingFlag=true;
		}
	}
	
	public virtual bool PlayerInTheZone()
	{
		Vector2 temp=new Vector2(transform.position.x,transform.position.z);
		if(fieldCharac.coverZone.Contains(temp))
			return true;
		else
			return false;
	}
	
	/// <summary>
	/// Midfielders pick the nearer of two points a third of the zone height below and above its
	/// centre. For example, a centre z of 0 with height 9 gives -3 and 3. Other types use a fixed
	/// offset from the centre, or the centre itself.
	/// </summary>
	public virtual Vector2 GetCenterPoint()
	{
		Vector2 c=fieldCharac.coverZone.center;
		Vector2 target;
		target=new Vector2();
		Vector2 target_temp;
		target_temp=new Vector2();
		
		Vector2 pos=new Vector2(transform.position.x,transform.position.z);
		
		float dist1,dist2;
		dist1=0;
		dist2=0;
		if(fieldCharac._playerType==PlayerType.Midfilder || fieldCharac._playerType==PlayerType.MidField_L ||
			   fieldCharac._playerType==PlayerType.MidField_R)
		{
			target=new Vector2(c.x,c.y-fieldCharac.coverZone.height/3);
			target_temp=new Vector2(c.x,c.y+fieldCharac.coverZone.height/3);
			dist1=Vector2.Distance(pos,target);
			dist2=Vector2.Distance(pos,target_temp);
			if(dist1<dist2)
				return target;
			else
				return target_temp;
		}
		else
			if(fieldCharac._playerType==PlayerType.Attack_ext)
		{
				c.y=c.y-3;
				return c;
		}
					else
						if(fieldCharac._playerType==PlayerType.Defense_L)
				{
					c.x=c.x+1;
					c.y=c.y-2;
					return c;
				}
			else
				if(fieldCharac._playerType==PlayerType.Defense_R)
				{
					c.x=c.x-1;
					c.y=c.y-2;
					return c;
				}
			else
				if(fieldCharac._playerType==PlayerType.Attack)
				{
					c.y=c.y-2;
					return c;
				}
					else
					return c;
	}

	/// <summary>
	/// A call with state false only clears the override and leaves the target as it was.
	/// </summary>
	public virtual void SetForceMove(Vector3 iTarget, bool state)
	{
		if(state)
		{
			target=new Vector2(iTarget.x,iTarget.z);
			faultMove=true;
		}
		if(state==false)
			faultMove=false;
	}
	
	public virtual void SetCharacteristic(InFieldCharacteristic c)
	{
		fieldCharac=c;
		baseFieldCharac=c;
	}
	
	public virtual void SetRole(string r)
	{
		role=r;
	}
	
	/// <summary>
	/// Unlike SetCharacteristic, this leaves baseFieldCharac alone, so Update or ResetCharac can
	/// restore the base characteristic later.
	/// </summary>
	public virtual void SetTempCharacteristic(InFieldCharacteristic c)
	{
		fieldCharac=c;
	}
	
	public virtual InFieldCharacteristic GetCharacteristic()
	{
		return fieldCharac;
	}
	
	public virtual void ResetCharac()
	{
		fieldCharac=baseFieldCharac;
		((PlayerController)GetComponent(typeof(PlayerController))).SoftTackleOff();
	}

	/// <summary>
	/// Slot indices depend on both the formation and the role string. A role with no match in the
	/// active formation writes nothing.
	/// </summary>
	public virtual void UpdatePlayerPosition()
	{
		if(f==PlayFormation.F221)
		{
			if(role=="Defense_L")
				centralTeamAI.player_positions[0]=new Vector2(transform.position.x,transform.position.z);
			if(role=="Defense_R")
				centralTeamAI.player_positions[1]=new Vector2(transform.position.x,transform.position.z);
			if(role=="MidField_L")
				centralTeamAI.player_positions[2]=new Vector2(transform.position.x,transform.position.z);
			if(role=="MidField_R")
				centralTeamAI.player_positions[3]=new Vector2(transform.position.x,transform.position.z);
			if(role=="Attack")
				centralTeamAI.player_positions[4]=new Vector2(transform.position.x,transform.position.z);
		}
		else
		if(f==PlayFormation.F212)
		{
			if(role=="Defense_L")
				centralTeamAI.player_positions[0]=new Vector2(transform.position.x,transform.position.z);
			if(role=="Defense_R")
				centralTeamAI.player_positions[1]=new Vector2(transform.position.x,transform.position.z);
			if(role=="MidField")
				centralTeamAI.player_positions[2]=new Vector2(transform.position.x,transform.position.z);
			if(role=="Attack_L")
				centralTeamAI.player_positions[3]=new Vector2(transform.position.x,transform.position.z);
			if(role=="Attack_R")
				centralTeamAI.player_positions[4]=new Vector2(transform.position.x,transform.position.z);
		} 
		else
		{
			if(role=="Defense")
				centralTeamAI.player_positions[0]=new Vector2(transform.position.x,transform.position.z);
			if(role=="MidField_L")
				centralTeamAI.player_positions[1]=new Vector2(transform.position.x,transform.position.z);
			if(role=="MidField_R")
				centralTeamAI.player_positions[2]=new Vector2(transform.position.x,transform.position.z);
			if(role=="Attack_L")
				centralTeamAI.player_positions[3]=new Vector2(transform.position.x,transform.position.z);
			if(role=="Attack_R")
				centralTeamAI.player_positions[4]=new Vector2(transform.position.x,transform.position.z);
		}
	}
	/// <summary>
	/// Started from Update when the player is outside its zone. During the wait, Update falls
	/// through to the other target rules.
	/// </summary>
	public virtual IEnumerator CanGoBack()
	{
		can_go_back=false;
		yield return new WaitForSeconds(0.5f);
		can_go_back=true;
	}
}
