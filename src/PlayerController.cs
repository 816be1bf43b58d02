using UnityEngine;
using System.Collections;

/// <summary>
/// Moves an outfield player through its CharacterController: along its AI's direction while the
/// AI is on, otherwise along the touch pad. Also keeps whether the player holds the ball, dribbles
/// or soft-tackles.
/// </summary>
[System.Serializable]
public class PlayerController : MonoBehaviour
{
	public float walkSpeed = 6;
	public Joystick touchPad;
	internal bool isAIon = true;
	internal bool ht;
	private bool paused;
	private bool hasBall;
	private bool dribbling;
	private bool softTackle;
	private CharacterState state;
	private CharacterController controller;
	private PlayerAI playerAI;
	private OpponentAI opponentAI;
	private BallPhysics ball;

	public virtual void Awake()
	{
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		playerAI = (PlayerAI)GetComponent(typeof(PlayerAI));
		opponentAI = (OpponentAI)GetComponent(typeof(OpponentAI));
		ball = (BallPhysics)GameObject.Find("Ball").GetComponent(typeof(BallPhysics));
	}

	public virtual void Update()
	{
		if(paused)
			return;
		Vector2 direction;
		if(isAIon)
			direction = playerAI ? playerAI.position : opponentAI.position;
		else
		{
			direction = touchPad.position;
			// After half time the camera looks the other way, so the stick works reversed.
			if(ht)
				direction = -direction;
		}
		Vector3 move = new Vector3(direction.x, 0, direction.y);
		controller.SimpleMove(move * walkSpeed);
		if(move.sqrMagnitude > 0.01f)
			transform.rotation = Quaternion.LookRotation(move);
		// A shot or a hard tackle plays to its end before idle or run take over again.
		if(state == CharacterState.Shooting || state == CharacterState.H_Tackling)
			return;
		state = move.sqrMagnitude > 0.01f ? CharacterState.Running : CharacterState.Idle;
		animation.Play(state == CharacterState.Running ? "Player_Run" : "Player_Idle");
	}

	/// <summary>
	/// Holds the player still, as the kick-off taker until the kick-off.
	/// </summary>
	public virtual void PausePlayer(bool s)
	{
		paused = s;
		if(s)
			animation.Play("Player_Idle");
	}

	public virtual void DribblingOn()
	{
		if(hasBall)
		{
			dribbling = true;
			ball.SetDribble(true);
		}
	}

	/// <summary>
	/// Returns whether the player was dribbling.
	/// </summary>
	public virtual bool DribblingOff()
	{
		bool wasDribbling = dribbling;
		if(hasBall)
			ball.SetDribble(false);
		dribbling = false;
		return wasDribbling;
	}

	public virtual void Got_Ball()
	{
		hasBall = true;
	}

	public virtual void Lost_Ball()
	{
		hasBall = false;
		dribbling = false;
	}

	public virtual void SoftTackleOn()
	{
		softTackle = true;
	}

	public virtual void SoftTackleOff()
	{
		softTackle = false;
	}

	public virtual bool SoftTackleStatus()
	{
		return softTackle;
	}

	public virtual IEnumerator ShootAnimation()
	{
		state = CharacterState.Shooting;
		animation.Play("Player_Shoot");
		yield return new WaitForSeconds(0.3f);
		state = CharacterState.Idle;
	}

	public virtual IEnumerator HardTackleAnimation()
	{
		state = CharacterState.H_Tackling;
		animation.Play("Player_HardTackle");
		yield return new WaitForSeconds(0.5f);
		state = CharacterState.Idle;
	}
}
