/*
 * Runs one match scene. It spawns ten players, user side at indices 0–4 and opponents at 5–9, and
 * turns touches, on-screen buttons and keys into dribble, pass, shoot, tackle and switch commands
 * for the user's current player and the ball. The flags isPlayOn, penalty, freez and gamePause
 * decide which input branch Update and OnGUI take. Penalties, the shoot-out schedule, pause and
 * forfeit move the match between these modes, and GameOver writes scores into the shared
 * SharedVariables object before loading "GameToGUI". Start must run first: it fetches that object
 * and begins LoadPlayers, which fills players and cur_player.
 */
using System;

[Serializable]
public class CenterControll : global::UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Holds the CameraScript whose target follows the controlled player; SwitchPlayer and
	/// LoadPlayers both retarget it.
	/// </summary>
	public global::UnityEngine.GameObject Gcamera;

	/// <summary>
	/// Possession is read from this object's transform parent. Update takes the root of that parent
	/// as the holder, and BallPhysics.SetParent is how tackles and penalties hand the ball over.
	/// </summary>
	public global::UnityEngine.GameObject theBall;

	/// <summary>
	/// Instantiated five times for the user side (players 0–4), which get PlayerAI and
	/// PlayerController wiring in LoadPlayers.
	/// </summary>
	public global::UnityEngine.GameObject playerPrefab;

	/// <summary>
	/// Instantiated for players 5–9, which are wired through OpponentAI instead of PlayerAI.
	/// </summary>
	public global::UnityEngine.GameObject opponentPrefab;

	public global::UnityEngine.GameObject ballPrefab;

	/// <summary>
	/// Handed to every spawned PlayerController in LoadPlayers, opponents included.
	/// </summary>
	public global::Joystick touchPad;

	public global::UnityEngine.GameObject oppGoalKeeperSkin;

	public global::UnityEngine.GameObject tmGoalKeeperSkin;

	/// <summary>
	/// Spawn and reset spots, indexed like players, so at least ten entries are needed;
	/// ResetPlayerPosition reads the same indices.
	/// </summary>
	public global::UnityEngine.Transform[] positions;

	/// <summary>
	/// Indexed by each team's GetJurseyID in PauseMenu, so the array must cover every id a team can
	/// return.
	/// </summary>
	public global::UnityEngine.Texture[] countryFlags;

	public global::UnityEngine.Texture easyControlTexture;

	public global::UnityEngine.Texture shootTexture;

	public global::UnityEngine.Texture passTexture;

	public global::UnityEngine.Texture dribleTexture;

	public global::UnityEngine.Texture softTackleTexture;

	public global::UnityEngine.Texture hardTackleTexture;

	public global::UnityEngine.Texture pswitchTexture;

	public global::UnityEngine.Texture pauseBtn;

	public global::UnityEngine.Texture leftBlockBtn;

	public global::UnityEngine.Texture rightBlockBtn;

	/// <summary>
	/// Skin for the in-match buttons; OnGUI sets it again at the start of every call because
	/// PauseMenu switches to menuSkin2.
	/// </summary>
	public global::UnityEngine.GUISkin controllerSkin;

	public global::UnityEngine.GUISkin menuSkin;

	public global::UnityEngine.GUISkin menuSkin2;

	/// <summary>
	/// Goal through reset textures feed ShowFlashWindow and the reset button; each flash type maps
	/// to one of them.
	/// </summary>
	public global::UnityEngine.Texture goalTexture;

	public global::UnityEngine.Texture foulTexture;

	public global::UnityEngine.Texture penaltyTexture;

	public global::UnityEngine.Texture halfTimeTexture;

	public global::UnityEngine.Texture fullTimeTexture;

	public global::UnityEngine.Texture resetTexture;

	/// <summary>
	/// Shown for two seconds at a time by ShowFlashWindow.
	/// </summary>
	public global::UnityEngine.GUITexture flashWindow;

	/// <summary>
	/// Spots for every non-striker during a penalty, indexed like players, so ten entries are
	/// needed.
	/// </summary>
	public global::UnityEngine.Transform[] penaltyPos;

	/// <summary>
	/// Spot used when the user side shoots; every player is turned to face it.
	/// </summary>
	public global::UnityEngine.Transform oppPenaltyPoint;

	/// <summary>
	/// Spot used when the opponents shoot.
	/// </summary>
	public global::UnityEngine.Transform tmPenaltyPoint;

	public global::UnityEngine.GameObject crowd_normal;

	public global::UnityEngine.GameObject crowd_rotated;

	/// <summary>
	/// User-side keeper, driven left or right by the block inputs while an opponent takes a
	/// penalty.
	/// </summary>
	public global::GoalKeeperAI tmGoalAI;

	/// <summary>
	/// The user-controlled player; its PlayerController has isAIon false. Changed through
	/// SwitchPlayer, which dereferences the old value, so it must be non-null before the first
	/// switch.
	/// </summary>
	internal global::UnityEngine.GameObject cur_player;

	/// <summary>
	/// Recomputed at the top of every Update from the ball's parent and null while the ball is
	/// free; DoHardTackle also sets it when a tackle wins the ball.
	/// </summary>
	internal global::UnityEngine.GameObject player_with_ball;

	public global::UnityEngine.Transform oppGoalPost;

	/// <summary>
	/// Ten entries after LoadPlayers: 0–4 user side, 5–9 opponents. Loops elsewhere hard-code these
	/// bounds.
	/// </summary>
	internal global::UnityEngine.GameObject[] players;

	internal global::PlayFormation formation;

	/// <summary>
	/// Player taking the current penalty; while penalty is set, GamePause(false) re-enables only
	/// this player's controller.
	/// </summary>
	internal global::UnityEngine.GameObject striker;

	internal bool event_switch;

	/// <summary>
	/// The button rectangles are computed once in Start and serve both as GUI buttons and as hit
	/// areas for touches, in GUI coordinates with the origin at the top left.
	/// </summary>
	private global::UnityEngine.Rect dribble_rect;

	private global::UnityEngine.Rect shoot_rect;

	private global::UnityEngine.Rect pass_rect;

	private global::UnityEngine.Rect pause_rect;

	private global::UnityEngine.Rect reset_rect;

	/// <summary>
	/// Ring under cur_player, cached by SwitchPlayer; Update recolours it each frame.
	/// </summary>
	private global::UnityEngine.GameObject cashed_ring_object;

	private float distance;

	internal bool isPlayOn;

	/// <summary>
	/// Set only by the pause button and cleared by Resume or "No"; while set, OnGUI draws just the
	/// reset button and the pause window, and Update ignores input.
	/// </summary>
	private bool gamePause;

	/// <summary>
	/// Set by GamePause(true) and cleared by GamePause(false) outside a shoot-out and by
	/// SetPenaltyPosition; blocks input without showing the pause window.
	/// </summary>
	private bool freez;

	/// <summary>
	/// True while a DoHardTackle coroutine runs, including its one-second wait before a foul;
	/// exposed through IsHardTackling.
	/// </summary>
	private bool hardTackling;

	/// <summary>
	/// Set by SetPenaltyPosition; when isPlayOn is false it switches Update and OnGUI to the
	/// penalty controls.
	/// </summary>
	internal bool penalty;

	/// <summary>
	/// Once set, GameOver keeps scheduling kicks instead of ending, and GamePause(false) leaves the
	/// timer and freez alone.
	/// </summary>
	internal bool penaltyShootOut;

	/// <summary>
	/// Kicks taken by each side in the current shoot-out round; GameOver compares the two to choose
	/// who kicks next.
	/// </summary>
	internal int userPenaltyNo;

	internal int aiPenaltyNo;

	/// <summary>
	/// Starts true from the constructor. Holding the easy-control shoot area for over a second
	/// clears it, so that release only stops dribbling; every release sets it back to true.
	/// </summary>
	private bool easy_ctrl_canshoot;

	/// <summary>
	/// Set when the user side is placed for a kick. TurnOffPenalty and TurnOffPenalty_Basic clear
	/// it and, when their checks pass, report a missed user penalty and call GameOver.
	/// </summary>
	internal bool penalty_nextTurn;

	/// <summary>
	/// Seconds the easy-control shoot area has been held while the controlled player has the ball;
	/// reset on release.
	/// </summary>
	private float stay_time;

	/// <summary>
	/// Found on the object "FHGMessanger" in Start; it supplies teams, textures and the control
	/// mode, and receives the final scores.
	/// </summary>
	internal global::SharedVariables messanger;

	internal global::Team teamA;

	internal global::Team teamB;

	/// <summary>
	/// Shot power charged while the shoot area is held, at 4 per second up to 6, and spent on a
	/// classic-control shot release.
	/// </summary>
	private float sPower;

	/// <summary>
	/// True when the random kick-off in LoadPlayers gives the opponents the ball.
	/// </summary>
	internal bool user2nd;

	/// <summary>
	/// Swaps the pause window between PauseMenu and ForfeitMenu.
	/// </summary>
	private bool forfeitConfirm;

	/// <summary>
	/// Set once the five-kick round ends level; GameOver then alternates single kicks.
	/// </summary>
	public bool onebyoneMode;

	/// <summary>
	/// Either "TeamPlayer" or "OppPlayer", set by SetPenaltyPosition; picks the shooter or keeper
	/// controls during a penalty.
	/// </summary>
	private string striker_tag;

	public CenterControll()
	{
		easy_ctrl_canshoot = true;
	}

	public virtual void Start()
	{
		// Everything later in the scene reads from messanger, so this lookup has to come before
		// the team and player setup.
		messanger = (global::SharedVariables)global::UnityEngine.GameObject.Find("FHGMessanger").GetComponent(typeof(global::SharedVariables));
		teamA = messanger.teamA;
		teamB = messanger.teamB;
		formation = messanger.formation;
		((global::PlayTimeGUI)GetComponent(typeof(global::PlayTimeGUI))).WriteTeamNames(teamA.GetCode(), teamB.GetCode());
		// The coroutine runs at once up to its first yield; on the user kick-off path it has no
		// yield, so players exist before Start continues.
		StartCoroutine_Auto(LoadPlayers());
		// Layout scales with screen width against a 1024-pixel base; a 2048-wide screen gives 2
		// and doubles every offset and size.
		float screenRatio = global::UnityEngine.Screen.width / 1024f;
		float offSetX = 20f * screenRatio;
		float offSetY = 10f * screenRatio;
		float panelWidth = 200f * screenRatio;
		float panelHeight = panelWidth * 1.05f;
		// On a 1024-wide screen the panel is 200 by 210, placed 20 from the right edge and 10 from
		// the bottom, at x = 804 and y = height − 220.
		global::UnityEngine.Rect qrect = new global::UnityEngine.Rect(global::UnityEngine.Screen.width - (offSetX + panelWidth), global::UnityEngine.Screen.height - (offSetY + panelHeight), panelWidth, panelHeight);
		// With a 200-wide panel, pass is 90 by 90 at the top left, dribble 90 by 90 starting 110
		// in, and shoot 120 by 120 starting 40 in and 90 down, so shoot ends exactly at the
		// panel's 210 height.
		pass_rect = new global::UnityEngine.Rect(qrect.x, qrect.y, qrect.width * 0.45f, qrect.width * 0.45f);
		dribble_rect = new global::UnityEngine.Rect(qrect.x + qrect.width * 0.55f, qrect.y, qrect.width * 0.45f, qrect.width * 0.45f);
		shoot_rect = new global::UnityEngine.Rect(qrect.x + qrect.width * 0.2f, qrect.y + qrect.width * 0.45f, qrect.width * 0.6f, qrect.width * 0.6f);
		// Pause and reset are 96-unit squares 100 from the right edge, pause at the top and reset
		// below it.
		pause_rect = new global::UnityEngine.Rect(global::UnityEngine.Screen.width - 100f * screenRatio, 10f * screenRatio, 96f * screenRatio, 96f * screenRatio);
		reset_rect = new global::UnityEngine.Rect(global::UnityEngine.Screen.width - 100f * screenRatio, 110f * screenRatio, 96f * screenRatio, 96f * screenRatio);
		crowd_normal.SetActive(true);
		crowd_rotated.SetActive(false);
	}

	public virtual void Update()
	{
		// The parent may be a bone deep inside the player's hierarchy, so the root is taken to get
		// the player object.
		if (theBall.transform.parent)
		{
			player_with_ball = theBall.transform.parent.root.gameObject;
		}
		else
		{
			player_with_ball = null;
		}
		global::UnityEngine.Vector2 touchPoint0 = default(global::UnityEngine.Vector2);
		global::UnityEngine.Vector2 touchPoint1 = default(global::UnityEngine.Vector2);
		// Orange (1, 0.3, 0) when the controlled player has the ball, blue otherwise. Each channel
		// is written separately so the alpha set by SwitchPlayer is kept.
		if (cashed_ring_object)
		{
			global::UnityEngine.Color col;
			if (player_with_ball == cur_player)
			{
				col = cashed_ring_object.renderer.material.color;
				col.r = 1f;
				cashed_ring_object.renderer.material.color = col;
				col = cashed_ring_object.renderer.material.color;
				col.g = 0.3019608f;
				cashed_ring_object.renderer.material.color = col;
				col = cashed_ring_object.renderer.material.color;
				col.b = 0f;
				cashed_ring_object.renderer.material.color = col;
			}
			else
			{
				col = cashed_ring_object.renderer.material.color;
				col.r = 0f;
				cashed_ring_object.renderer.material.color = col;
				col = cashed_ring_object.renderer.material.color;
				col.g = 0f;
				cashed_ring_object.renderer.material.color = col;
				col = cashed_ring_object.renderer.material.color;
				col.b = 1f;
				cashed_ring_object.renderer.material.color = col;
			}
		}
		// Every touch branch below needs at least two touches and only checks touches 0 and 1;
		// single touches are left to the joystick.
		if (!gamePause && !freez)
		{
			if (isPlayOn)
			{
				if (global::UnityEngine.Input.touchCount > 1)
				{
					if (messanger.easyControll && (global::UnityEngine.Input.GetTouch(0).phase == global::UnityEngine.TouchPhase.Stationary || global::UnityEngine.Input.GetTouch(1).phase == global::UnityEngine.TouchPhase.Stationary))
					{
						// Touch positions have their origin at the bottom left, so y is flipped to
						// match the top-left GUI rectangles.
						global::UnityEngine.Vector2 holdPoint0 = new global::UnityEngine.Vector2(global::UnityEngine.Input.GetTouch(0).position.x, global::UnityEngine.Screen.height - global::UnityEngine.Input.GetTouch(0).position.y);
						global::UnityEngine.Vector2 holdPoint1 = new global::UnityEngine.Vector2(global::UnityEngine.Input.GetTouch(1).position.x, global::UnityEngine.Screen.height - global::UnityEngine.Input.GetTouch(1).position.y);
						// In easy control, holding the shoot area with the ball keeps dribbling
						// on; after more than a second the release will not shoot or pass.
						if (player_with_ball == cur_player && messanger.easyControll && (shoot_rect.Contains(holdPoint0) || shoot_rect.Contains(holdPoint1)))
						{
							((global::PlayerController)cur_player.GetComponent(typeof(global::PlayerController))).DribblingOn();
							stay_time += global::UnityEngine.Time.deltaTime;
							if (stay_time > 1f)
							{
								easy_ctrl_canshoot = false;
							}
						}
					}
					// A new touch: with the ball it starts dribbling or passes, and the
					// easy-control shoot area is left to the release handler below.
					if (global::UnityEngine.Input.GetTouch(0).phase == global::UnityEngine.TouchPhase.Began || global::UnityEngine.Input.GetTouch(1).phase == global::UnityEngine.TouchPhase.Began)
					{
						touchPoint0 = new global::UnityEngine.Vector2(global::UnityEngine.Input.GetTouch(0).position.x, global::UnityEngine.Screen.height - global::UnityEngine.Input.GetTouch(0).position.y);
						touchPoint1 = new global::UnityEngine.Vector2(global::UnityEngine.Input.GetTouch(1).position.x, global::UnityEngine.Screen.height - global::UnityEngine.Input.GetTouch(1).position.y);
						if (player_with_ball == cur_player)
						{
							if (!(messanger.easyControll && (shoot_rect.Contains(touchPoint0) || shoot_rect.Contains(touchPoint1))))
							{
								if (dribble_rect.Contains(touchPoint0) || dribble_rect.Contains(touchPoint1))
								{
									((global::PlayerController)cur_player.GetComponent(typeof(global::PlayerController))).DribblingOn();
								}
								if (pass_rect.Contains(touchPoint0) || pass_rect.Contains(touchPoint1))
								{
									StartCoroutine_Auto(((global::BallPhysics)theBall.GetComponent(typeof(global::BallPhysics))).Shoot(global::ShootType.Pass, 0f));
								}
							}
						}
						else if (messanger.easyControll)
						{
							// Without the ball in easy control the single shoot area means soft
							// tackle.
							if (shoot_rect.Contains(touchPoint0) || shoot_rect.Contains(touchPoint1))
							{
								((global::PlayerAI)cur_player.GetComponent(typeof(global::PlayerAI))).EngageSoftTackle(cur_player);
							}
						}
						else
						{
							// Classic control without the ball: dribble area soft-tackles, shoot
							// area hard-tackles and pass area switches player.
							if (dribble_rect.Contains(touchPoint0) || dribble_rect.Contains(touchPoint1))
							{
								((global::PlayerAI)cur_player.GetComponent(typeof(global::PlayerAI))).EngageSoftTackle(cur_player);
							}
							if (shoot_rect.Contains(touchPoint0) || shoot_rect.Contains(touchPoint1))
							{
								StartCoroutine_Auto(DoHardTackle(cur_player));
								StartCoroutine_Auto(((global::PlayerController)cur_player.GetComponent(typeof(global::PlayerController))).HardTackleAnimation());
							}
							if (pass_rect.Contains(touchPoint0) || pass_rect.Contains(touchPoint1))
							{
								ManualSwitch();
							}
						}
					}
				}
				if (global::UnityEngine.Input.touchCount > 1 && player_with_ball == cur_player)
				{
					if (global::UnityEngine.Input.GetTouch(0).phase == global::UnityEngine.TouchPhase.Ended || global::UnityEngine.Input.GetTouch(1).phase == global::UnityEngine.TouchPhase.Ended)
					{
						touchPoint0 = new global::UnityEngine.Vector2(global::UnityEngine.Input.GetTouch(0).position.x, global::UnityEngine.Screen.height - global::UnityEngine.Input.GetTouch(0).position.y);
						touchPoint1 = new global::UnityEngine.Vector2(global::UnityEngine.Input.GetTouch(1).position.x, global::UnityEngine.Screen.height - global::UnityEngine.Input.GetTouch(1).position.y);
						// Classic release: lifting off dribble stops it, and lifting off shoot
						// fires with the charged power, which then resets to zero.
						if (!messanger.easyControll)
						{
							if (dribble_rect.Contains(touchPoint0) || dribble_rect.Contains(touchPoint1))
							{
								((global::PlayerController)cur_player.GetComponent(typeof(global::PlayerController))).DribblingOff();
							}
							if (shoot_rect.Contains(touchPoint0) || shoot_rect.Contains(touchPoint1))
							{
								StartCoroutine_Auto(((global::BallPhysics)theBall.GetComponent(typeof(global::BallPhysics))).Shoot(global::ShootType.Shoot, sPower));
								sPower = 0f;
							}
						}
						// Easy release: within 7 units of oppGoalPost it shoots, otherwise it
						// passes, unless the hold lasted over a second.
						if (messanger.easyControll && (shoot_rect.Contains(touchPoint0) || shoot_rect.Contains(touchPoint1)))
						{
							stay_time = 0f;
							((global::PlayerController)cur_player.GetComponent(typeof(global::PlayerController))).DribblingOff();
							if (easy_ctrl_canshoot)
							{
								distance = global::UnityEngine.Mathf.Abs(global::UnityEngine.Vector3.Distance(player_with_ball.transform.position, oppGoalPost.position));
								if (distance < 7f)
								{
									StartCoroutine_Auto(((global::BallPhysics)theBall.GetComponent(typeof(global::BallPhysics))).Shoot(global::ShootType.Shoot, 0f));
								}
								else
								{
									StartCoroutine_Auto(((global::BallPhysics)theBall.GetComponent(typeof(global::BallPhysics))).Shoot(global::ShootType.Pass, 0f));
								}
							}
							easy_ctrl_canshoot = true;
						}
					}
					else if (dribble_rect.Contains(touchPoint0) || dribble_rect.Contains(touchPoint1))
					{
						StartCoroutine_Auto(((global::PlayerAI)cur_player.GetComponent(typeof(global::PlayerAI))).DisEngageSoftTackle(cur_player, false));
					}
				}
				// Charge runs at 4 per second and is clamped to 0–6: one second held gives 4 and
				// 1.5 seconds reaches the cap.
				if (global::UnityEngine.Input.touchCount > 1 && player_with_ball == cur_player && (global::UnityEngine.Input.GetTouch(0).phase == global::UnityEngine.TouchPhase.Stationary || global::UnityEngine.Input.GetTouch(1).phase == global::UnityEngine.TouchPhase.Stationary))
				{
					touchPoint0 = new global::UnityEngine.Vector2(global::UnityEngine.Input.GetTouch(0).position.x, global::UnityEngine.Screen.height - global::UnityEngine.Input.GetTouch(0).position.y);
					touchPoint1 = new global::UnityEngine.Vector2(global::UnityEngine.Input.GetTouch(1).position.x, global::UnityEngine.Screen.height - global::UnityEngine.Input.GetTouch(1).position.y);
					if (shoot_rect.Contains(touchPoint0) || shoot_rect.Contains(touchPoint1))
					{
						sPower += 4f * global::UnityEngine.Time.deltaTime;
						sPower = global::UnityEngine.Mathf.Clamp(sPower, 0f, 6f);
					}
				}
			}
			else if (penalty)
			{
				if (global::UnityEngine.Input.touchCount > 1 && (global::UnityEngine.Input.GetTouch(0).phase == global::UnityEngine.TouchPhase.Began || global::UnityEngine.Input.GetTouch(1).phase == global::UnityEngine.TouchPhase.Began))
				{
					touchPoint0 = new global::UnityEngine.Vector2(global::UnityEngine.Input.GetTouch(0).position.x, global::UnityEngine.Screen.height - global::UnityEngine.Input.GetTouch(0).position.y);
					touchPoint1 = new global::UnityEngine.Vector2(global::UnityEngine.Input.GetTouch(1).position.x, global::UnityEngine.Screen.height - global::UnityEngine.Input.GetTouch(1).position.y);
					// User striker: the shot ends penalty mode at once, play resumes, and
					// TurnOffPenalty settles the outcome after 1.5 seconds.
					if (striker_tag == "TeamPlayer")
					{
						if (shoot_rect.Contains(touchPoint0) || shoot_rect.Contains(touchPoint1))
						{
							StartCoroutine_Auto(((global::BallPhysics)theBall.GetComponent(typeof(global::BallPhysics))).Shoot(global::ShootType.Shoot, 0f));
							penalty = false;
							isPlayOn = true;
							StartCoroutine_Auto(TurnOffPenalty());
						}
					}
					else if (striker_tag == "OppPlayer")
					{
						if (pass_rect.Contains(touchPoint0) || pass_rect.Contains(touchPoint1))
						{
							if (((global::PlayTimeGUI)GetComponent(typeof(global::PlayTimeGUI))).halfTime)
							{
								StartCoroutine_Auto(tmGoalAI.DefendLeft());
							}
							else
							{
								StartCoroutine_Auto(tmGoalAI.DefendRight());
							}
						}
						if (dribble_rect.Contains(touchPoint0) || dribble_rect.Contains(touchPoint1))
						{
							if (((global::PlayTimeGUI)GetComponent(typeof(global::PlayTimeGUI))).halfTime)
							{
								StartCoroutine_Auto(tmGoalAI.DefendRight());
							}
							else
							{
								StartCoroutine_Auto(tmGoalAI.DefendLeft());
							}
						}
					}
				}
			}
			else if (global::UnityEngine.Input.touchCount > 1 && (global::UnityEngine.Input.GetTouch(0).phase == global::UnityEngine.TouchPhase.Began || global::UnityEngine.Input.GetTouch(1).phase == global::UnityEngine.TouchPhase.Began))
			{
				touchPoint0 = new global::UnityEngine.Vector2(global::UnityEngine.Input.GetTouch(0).position.x, global::UnityEngine.Screen.height - global::UnityEngine.Input.GetTouch(0).position.y);
				touchPoint1 = new global::UnityEngine.Vector2(global::UnityEngine.Input.GetTouch(1).position.x, global::UnityEngine.Screen.height - global::UnityEngine.Input.GetTouch(1).position.y);
				if (shoot_rect.Contains(touchPoint0) || shoot_rect.Contains(touchPoint1))
				{
					StartCoroutine_Auto(((global::BallPhysics)theBall.GetComponent(typeof(global::BallPhysics))).Shoot(global::ShootType.Pass, 0f));
					((global::PlayerController)players[4].GetComponent(typeof(global::PlayerController))).PausePlayer(false);
					((global::SoundManager)GetComponent(typeof(global::SoundManager))).PlayRefreeStart();
					SetPlayOn();
				}
			}
		}
	}

	public virtual void OnGUI()
	{
		// The reset button is drawn first in every state, even while paused, and reloads the
		// current scene.
		global::UnityEngine.GUI.skin = controllerSkin;
		if (global::UnityEngine.GUI.Button(reset_rect, resetTexture))
		{
			global::UnityEngine.Application.LoadLevel(global::UnityEngine.Application.loadedLevel);
		}
		if (gamePause)
		{
			global::UnityEngine.GUI.skin = menuSkin;
			if (!forfeitConfirm)
			{
				// Both windows use id 1 and the same rectangle, which PauseMenu and ForfeitMenu
				// rebuild from screen size for their own layout.
				global::UnityEngine.GUI.Window(1, new global::UnityEngine.Rect(global::UnityEngine.Screen.width * 0.23f, global::UnityEngine.Screen.height * 0.31f, global::UnityEngine.Screen.width * 0.54f, global::UnityEngine.Screen.height * 0.38f), id => PauseMenu(), string.Empty);
			}
			else
			{
				global::UnityEngine.GUI.Window(1, new global::UnityEngine.Rect(global::UnityEngine.Screen.width * 0.23f, global::UnityEngine.Screen.height * 0.31f, global::UnityEngine.Screen.width * 0.54f, global::UnityEngine.Screen.height * 0.38f), id => ForfeitMenu(), string.Empty);
			}
			// While paused nothing else is drawn, so match buttons cannot fire under the window.
			return;
		}
		global::UnityEngine.GUI.skin = controllerSkin;
		if (isPlayOn && !freez)
		{
			if (messanger.easyControll)
			{
				if (player_with_ball == cur_player)
				{
					// Easy control shows one contextual button: shoot within 7 units of
					// oppGoalPost, pass further out, soft tackle without the ball.
					distance = global::UnityEngine.Mathf.Abs(global::UnityEngine.Vector3.Distance(player_with_ball.transform.position, oppGoalPost.position));
					if (distance < 7f)
					{
						if (global::UnityEngine.GUI.Button(shoot_rect, shootTexture) || global::UnityEngine.Input.GetKey("z"))
						{
							StartCoroutine_Auto(((global::BallPhysics)theBall.GetComponent(typeof(global::BallPhysics))).Shoot(global::ShootType.Shoot, 0f));
						}
					}
					else if (global::UnityEngine.GUI.Button(shoot_rect, passTexture) || global::UnityEngine.Input.GetKey("z"))
					{
						StartCoroutine_Auto(((global::BallPhysics)theBall.GetComponent(typeof(global::BallPhysics))).Shoot(global::ShootType.Pass, 0f));
					}
				}
				else if (global::UnityEngine.GUI.Button(shoot_rect, softTackleTexture) || global::UnityEngine.Input.GetKey("z"))
				{
					((global::PlayerAI)cur_player.GetComponent(typeof(global::PlayerAI))).EngageSoftTackle(cur_player);
				}
			}
			else if (player_with_ball == cur_player)
			{
				if (global::UnityEngine.GUI.Button(dribble_rect, dribleTexture) || global::UnityEngine.Input.GetKey("x"))
				{
					((global::PlayerController)cur_player.GetComponent(typeof(global::PlayerController))).DribblingOn();
				}
				if (global::UnityEngine.GUI.Button(shoot_rect, shootTexture) || global::UnityEngine.Input.GetKey("z"))
				{
					StartCoroutine_Auto(((global::BallPhysics)theBall.GetComponent(typeof(global::BallPhysics))).Shoot(global::ShootType.Shoot, 0f));
				}
				if (global::UnityEngine.GUI.Button(pass_rect, passTexture) || global::UnityEngine.Input.GetKey("c"))
				{
					StartCoroutine_Auto(((global::BallPhysics)theBall.GetComponent(typeof(global::BallPhysics))).Shoot(global::ShootType.Pass, 0f));
				}
			}
			else
			{
				if (global::UnityEngine.GUI.Button(dribble_rect, softTackleTexture) || global::UnityEngine.Input.GetKey("x"))
				{
					((global::PlayerAI)cur_player.GetComponent(typeof(global::PlayerAI))).EngageSoftTackle(cur_player);
				}
				// Hard tackle uses GetKeyDown so a held key starts one tackle; the other keys use
				// GetKey and fire every frame they are held.
				if (global::UnityEngine.GUI.Button(shoot_rect, hardTackleTexture) || global::UnityEngine.Input.GetKeyDown("z"))
				{
					StartCoroutine_Auto(DoHardTackle(cur_player));
					StartCoroutine_Auto(((global::PlayerController)cur_player.GetComponent(typeof(global::PlayerController))).HardTackleAnimation());
				}
				if (global::UnityEngine.GUI.Button(pass_rect, pswitchTexture) || global::UnityEngine.Input.GetKey("c"))
				{
					ManualSwitch();
				}
			}
			// The pause button is only offered in open play, not during penalties or kick-off.
			if (global::UnityEngine.GUI.Button(pause_rect, pauseBtn))
			{
				GamePause(true);
				gamePause = true;
			}
		}
		else if (penalty)
		{
			// Penalty controls mirror the touch handling in Update, with keys x and c for the
			// keeper's sides.
			if (striker_tag == "TeamPlayer")
			{
				if (global::UnityEngine.GUI.Button(shoot_rect, shootTexture))
				{
					StartCoroutine_Auto(((global::BallPhysics)theBall.GetComponent(typeof(global::BallPhysics))).Shoot(global::ShootType.Shoot, 0f));
					penalty = false;
					isPlayOn = true;
					StartCoroutine_Auto(TurnOffPenalty());
				}
			}
			else if (striker_tag == "OppPlayer")
			{
				if (global::UnityEngine.GUI.Button(pass_rect, leftBlockBtn) || global::UnityEngine.Input.GetKey("x"))
				{
					if (((global::PlayTimeGUI)GetComponent(typeof(global::PlayTimeGUI))).halfTime)
					{
						StartCoroutine_Auto(tmGoalAI.DefendLeft());
					}
					else
					{
						StartCoroutine_Auto(tmGoalAI.DefendRight());
					}
				}
				if (global::UnityEngine.GUI.Button(dribble_rect, rightBlockBtn) || global::UnityEngine.Input.GetKey("c"))
				{
					if (((global::PlayTimeGUI)GetComponent(typeof(global::PlayTimeGUI))).halfTime)
					{
						StartCoroutine_Auto(tmGoalAI.DefendRight());
					}
					else
					{
						StartCoroutine_Auto(tmGoalAI.DefendLeft());
					}
				}
			}
			else
			{
				global::UnityEngine.Debug.Log("This is happening for an UNEXPECTED error");
			}
		}
		else if (!freez && global::UnityEngine.GUI.Button(shoot_rect, passTexture))
		{
			StartCoroutine_Auto(((global::BallPhysics)theBall.GetComponent(typeof(global::BallPhysics))).Shoot(global::ShootType.Pass, 0f));
			((global::SoundManager)GetComponent(typeof(global::SoundManager))).PlayRefreeStart();
			((global::PlayerController)players[4].GetComponent(typeof(global::PlayerController))).PausePlayer(false);
			SetPlayOn();
		}
	}

	/// <summary>
	/// Prefers the object with the "_L" suffix and falls back to the plain name; any side other
	/// than UserSide or ComputerSide gives null.
	/// </summary>
	public virtual global::UnityEngine.GameObject FindDefender(global::Side side)
	{
		global::UnityEngine.GameObject defender = null;
		global::UnityEngine.GameObject result;
		if (side == global::Side.UserSide)
		{
			defender = global::UnityEngine.GameObject.Find("UserDefense_L");
			result = ((!(defender == null)) ? defender : global::UnityEngine.GameObject.Find("UserDefense"));
		}
		else if (side == global::Side.ComputerSide)
		{
			defender = global::UnityEngine.GameObject.Find("ComputerDefense_L");
			result = ((!(defender == null)) ? defender : global::UnityEngine.GameObject.Find("ComputerDefense"));
		}
		else
		{
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Waits 1.5 seconds so the kick can play out. In a shoot-out, an available ball with the user
	/// kick still pending counts as a miss and hands over to GameOver. Otherwise the timer resumes
	/// and, if a keeper is still in penalty mode, the ball and players come back after a further
	/// second.
	/// </summary>
	public virtual global::System.Collections.IEnumerator TurnOffPenalty()
	{
		yield return new global::UnityEngine.WaitForSeconds(1.5f);
		global::UnityEngine.Debug.LogWarning(penalty_nextTurn);
		if (penaltyShootOut && ((global::BallPhysics)theBall.GetComponent(typeof(global::BallPhysics))).isAvailable() && penalty_nextTurn)
		{
			penalty_nextTurn = false;
			StartCoroutine_Auto(((global::BallPhysics)theBall.GetComponent(typeof(global::BallPhysics))).SetBall(false));
			((global::GoalKeeperAI)global::UnityEngine.GameObject.Find("goal_keeper_opp").GetComponent(typeof(global::GoalKeeperAI))).isPenalty = false;
			((global::GoalKeeperAI)global::UnityEngine.GameObject.Find("goal_keeper_tm").GetComponent(typeof(global::GoalKeeperAI))).isPenalty = false;
			((global::PlayTimeGUI)GetComponent(typeof(global::PlayTimeGUI))).ReoprtMissedPenalty(global::Side.UserSide);
			StartCoroutine_Auto(GameOver());
			yield break;
		}
		((global::PlayTimeGUI)GetComponent(typeof(global::PlayTimeGUI))).ResumeTimer_S2();
		if (((global::GoalKeeperAI)global::UnityEngine.GameObject.Find("goal_keeper_tm").GetComponent(typeof(global::GoalKeeperAI))).isPenalty || ((global::GoalKeeperAI)global::UnityEngine.GameObject.Find("goal_keeper_opp").GetComponent(typeof(global::GoalKeeperAI))).isPenalty)
		{
			yield return new global::UnityEngine.WaitForSeconds(1f);
			StartCoroutine_Auto(((global::BallPhysics)theBall.GetComponent(typeof(global::BallPhysics))).SetBall(true));
			GamePause(false);
		}
		((global::GoalKeeperAI)global::UnityEngine.GameObject.Find("goal_keeper_opp").GetComponent(typeof(global::GoalKeeperAI))).isPenalty = false;
	}

	/// <summary>
	/// Freezes the match, copies PlayTimeGUI scores into messanger and waits two seconds. A level
	/// semifinal or a running shoot-out schedules the next kick through SetPenaltyPosition;
	/// anything else loads "GameToGUI".
	/// </summary>
	public virtual global::System.Collections.IEnumerator GameOver()
	{
		global::UnityEngine.Debug.Log("Game Over call");
		GamePause(true);
		global::PlayTimeGUI playTimeGUI = (global::PlayTimeGUI)GetComponent(typeof(global::PlayTimeGUI));
		messanger.teamA_Score = playTimeGUI.teamAScore;
		messanger.teamB_Score = playTimeGUI.teamBScore;
		((global::SoundManager)GetComponent(typeof(global::SoundManager))).PlayRefreeStart();
		if (!penaltyShootOut)
		{
			StartCoroutine_Auto(ShowFlashWindow(global::FlashWindowType.FullTime));
		}
		yield return new global::UnityEngine.WaitForSeconds(2f);
		if ((messanger.semifinalMode && messanger.teamA_Score == messanger.teamB_Score) || penaltyShootOut)
		{
			penaltyShootOut = true;
			// The first shoot-out entry clears the displayed score, so shoot-out goals count from
			// zero.
			if (userPenaltyNo == 0)
			{
				playTimeGUI.ResetScore();
			}
			if (!onebyoneMode)
			{
				// Five-kick round: the user kicks when counts are equal and the AI when behind.
				// Trace: (0,0) user → (1,0) AI → (1,1) user … to (5,5), then level scores start
				// sudden death and others end the match.
				if (userPenaltyNo == aiPenaltyNo && userPenaltyNo < 5)
				{
					StartCoroutine_Auto(SetPenaltyPosition("TeamPlayer"));
					userPenaltyNo++;
				}
				else if (aiPenaltyNo < userPenaltyNo && aiPenaltyNo < 5)
				{
					StartCoroutine_Auto(SetPenaltyPosition("OppPlayer"));
					aiPenaltyNo++;
				}
				else if (playTimeGUI.teamAScore == playTimeGUI.teamBScore)
				{
					onebyoneMode = true;
					userPenaltyNo = 0;
					aiPenaltyNo = 0;
					playTimeGUI.ResetScore();
					StartCoroutine_Auto(SetPenaltyPosition("TeamPlayer"));
					userPenaltyNo++;
				}
				else
				{
					global::UnityEngine.Debug.Log("LOAD CALL 1");
					global::UnityEngine.Application.LoadLevel("GameToGUI");
				}
			}
			else if (userPenaltyNo < aiPenaltyNo)
			{
				StartCoroutine_Auto(SetPenaltyPosition("TeamPlayer"));
				userPenaltyNo++;
			}
			else if (userPenaltyNo > aiPenaltyNo)
			{
				StartCoroutine_Auto(SetPenaltyPosition("OppPlayer"));
				aiPenaltyNo++;
			}
			else if (playTimeGUI.teamAScore == playTimeGUI.teamBScore)
			{
				if (userPenaltyNo == 5 && aiPenaltyNo == 5)
				{
					userPenaltyNo = 0;
					aiPenaltyNo = 0;
					playTimeGUI.ResetScore();
				}
				StartCoroutine_Auto(SetPenaltyPosition("TeamPlayer"));
				userPenaltyNo++;
			}
			else
			{
				global::UnityEngine.Debug.Log("LOAD CALL 2");
				global::UnityEngine.Application.LoadLevel("GameToGUI");
			}
		}
		else
		{
			global::UnityEngine.Debug.Log("LOAD CALL 3");
			global::UnityEngine.Application.LoadLevel("GameToGUI");
		}
	}

	/// <summary>
	/// Coordinates are relative to the window, whose size matches the rectangle built in OnGUI
	/// (0.54 by 0.38 of the screen). The title is a button whose click is ignored, and the score
	/// reads "A:B".
	/// </summary>
	public virtual void PauseMenu()
	{
		float windowWidth = global::UnityEngine.Screen.width * 0.54f;
		float windowHeight = global::UnityEngine.Screen.height * 0.38f;
		global::UnityEngine.GUI.Button(new global::UnityEngine.Rect(windowWidth * 0.235f, 0f, windowWidth * 0.53f, windowHeight * 0.18f), "Pause Menu");
		global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(windowWidth * 0.39f, windowHeight * 0.16f, windowWidth * 0.22f, windowHeight * 0.14f), ((global::PlayTimeGUI)GetComponent(typeof(global::PlayTimeGUI))).timeString);
		global::UnityEngine.GUI.DrawTexture(new global::UnityEngine.Rect(windowWidth * 0.21f, windowHeight * 0.3f, windowWidth * 0.094f, windowHeight * 0.176f), countryFlags[teamA.GetJurseyID()]);
		global::UnityEngine.GUI.DrawTexture(new global::UnityEngine.Rect(windowWidth * 0.71f, windowHeight * 0.3f, windowWidth * 0.094f, windowHeight * 0.176f), countryFlags[teamB.GetJurseyID()]);
		if (global::UnityEngine.GUI.Button(new global::UnityEngine.Rect(windowWidth * 0.06f, windowHeight * 0.86f, windowWidth * 0.38f, windowHeight * 0.14f), "Resume"))
		{
			GamePause(false);
			gamePause = false;
		}
		if (global::UnityEngine.GUI.Button(new global::UnityEngine.Rect(windowWidth * 0.56f, windowHeight * 0.86f, windowWidth * 0.38f, windowHeight * 0.14f), "Forfeit Game"))
		{
			forfeitConfirm = true;
		}
		// The skin stays menuSkin2 for the rest of this GUI pass; OnGUI resets it on its next
		// call.
		global::UnityEngine.GUI.skin = menuSkin2;
		global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(windowWidth * 0.17f, windowHeight * 0.48f, windowWidth * 0.17f, windowHeight * 0.187f), teamA.GetCode());
		global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(windowWidth * 0.67f, windowHeight * 0.48f, windowWidth * 0.17f, windowHeight * 0.187f), teamB.GetCode());
		global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(windowWidth * 0.411f, windowHeight * 0.385f, windowWidth * 0.177f, windowHeight * 0.19f), global::Boo.Lang.Runtime.RuntimeServices.op_Addition(global::Boo.Lang.Runtime.RuntimeServices.op_Addition(((global::PlayTimeGUI)GetComponent(typeof(global::PlayTimeGUI))).teamAScore, ":"), ((global::PlayTimeGUI)GetComponent(typeof(global::PlayTimeGUI))).teamBScore));
	}

	/// <summary>
	/// Confirming writes a 0–5 loss into messanger before loading the result scene; declining
	/// resumes play and returns to the pause menu next time.
	/// </summary>
	public virtual void ForfeitMenu()
	{
		float windowWidth = global::UnityEngine.Screen.width * 0.54f;
		float windowHeight = global::UnityEngine.Screen.height * 0.38f;
		global::UnityEngine.GUI.Button(new global::UnityEngine.Rect(windowWidth * 0.235f, 0f, windowWidth * 0.53f, windowHeight * 0.18f), "Forfeit Game");
		global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(windowWidth * 0.1f, windowHeight * 0.16f, windowWidth * 0.79f, windowHeight * 0.14f), "If you forfeit the game now, you will loose by");
		global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(windowWidth * 0.1f, windowHeight * 0.32f, windowWidth * 0.79f, windowHeight * 0.14f), "5-0");
		global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(windowWidth * 0.1f, windowHeight * 0.62f, windowWidth * 0.79f, windowHeight * 0.14f), "Sure Want to Exit?");
		if (global::UnityEngine.GUI.Button(new global::UnityEngine.Rect(windowWidth * 0.06f, windowHeight * 0.86f, windowWidth * 0.38f, windowHeight * 0.14f), "Yes"))
		{
			messanger.teamA_Score = 0;
			messanger.teamB_Score = 5;
			global::UnityEngine.Application.LoadLevel("GameToGUI");
		}
		if (global::UnityEngine.GUI.Button(new global::UnityEngine.Rect(windowWidth * 0.56f, windowHeight * 0.86f, windowWidth * 0.38f, windowHeight * 0.14f), "No"))
		{
			GamePause(false);
			gamePause = false;
			forfeitConfirm = false;
		}
	}

	/// <summary>
	/// Pausing stops the timer, sets freez, disables all ten controllers with an idle animation and
	/// turns the ball off. Resuming always turns the ball on, but outside a shoot-out also restarts
	/// the timer and re-enables either everyone or, during a penalty, only the striker.
	/// </summary>
	public virtual void GamePause(bool s)
	{
		if (s)
		{
			((global::PlayTimeGUI)GetComponent(typeof(global::PlayTimeGUI))).PauseTimer();
			freez = true;
			for (int i = 0; i < 10; i++)
			{
				((global::PlayerController)players[i].GetComponent(typeof(global::PlayerController))).enabled = false;
				players[i].animation.Play("Player_Idle");
			}
			StartCoroutine_Auto(((global::BallPhysics)theBall.GetComponent(typeof(global::BallPhysics))).SetBall(false));
		}
		else
		{
			if (!penaltyShootOut)
			{
				((global::PlayTimeGUI)GetComponent(typeof(global::PlayTimeGUI))).ResumeTimer();
				freez = false;
				if (!penalty)
				{
					for (int i = 0; i < 10; i++)
					{
						((global::PlayerController)players[i].GetComponent(typeof(global::PlayerController))).enabled = true;
					}
				}
				else
				{
					((global::PlayerController)striker.GetComponent(typeof(global::PlayerController))).enabled = true;
				}
			}
			StartCoroutine_Auto(((global::BallPhysics)theBall.GetComponent(typeof(global::BallPhysics))).SetBall(true));
		}
	}

	/// <summary>
	/// The old player goes back to AI and its ring is hidden with alpha 0; its blue channel is set
	/// by whether the ball's root is that player. The new player loses AI, becomes the camera
	/// target and shows its ring, then all user-side PlayerAIs run ResetCharac.
	/// </summary>
	public virtual void SwitchPlayer(global::UnityEngine.GameObject who)
	{
		((global::PlayerController)cur_player.GetComponent(typeof(global::PlayerController))).isAIon = true;
		global::UnityEngine.GameObject oldRing = null;
		oldRing = cur_player.transform.FindChild("Character2/CTRL_GRP/global_CTRL/shadow_character2").gameObject;
		global::UnityEngine.Color col = oldRing.renderer.material.color;
		col.a = 0f;
		oldRing.renderer.material.color = col;
		if (theBall.transform.root.gameObject == oldRing.transform.root.gameObject)
		{
			col = oldRing.renderer.material.color;
			col.b = 0f;
			oldRing.renderer.material.color = col;
		}
		else
		{
			col = oldRing.renderer.material.color;
			col.b = 1f;
			oldRing.renderer.material.color = col;
		}
		((global::PlayerController)who.GetComponent(typeof(global::PlayerController))).isAIon = false;
		((global::CameraScript)Gcamera.GetComponent(typeof(global::CameraScript))).target = who.transform;
		cur_player = who;
		cashed_ring_object = cur_player.transform.FindChild("Character2/CTRL_GRP/global_CTRL/shadow_character2").gameObject;
		col = cashed_ring_object.renderer.material.color;
		col.a = 1f;
		cashed_ring_object.renderer.material.color = col;
		for (int i = 0; i < 5; i++)
		{
			((global::PlayerAI)players[i].GetComponent(typeof(global::PlayerAI))).ResetCharac();
		}
	}

	/// <summary>
	/// Every controller and AI starts disabled so nothing moves before kick-off. Random.Range(1, 4)
	/// returns 1, 2 or 3, so the opponents kick off one time in three: player 9 takes the ball and
	/// play starts after two seconds. Otherwise player 4 stands on the ball, paused, waiting for
	/// the kick-off button.
	/// </summary>
	public virtual global::System.Collections.IEnumerator LoadPlayers()
	{
		players = new global::UnityEngine.GameObject[10];
		global::UnityEngine.Transform spawn = null;
		for (int i = 0; i < 5; i++)
		{
			spawn = positions[i];
			players[i] = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate(playerPrefab, spawn.position, spawn.rotation);
			FindTransform(players[i].transform, "Mesh_polySurface30").renderer.material.SetTexture("_MainTex", messanger.tmPlayerTexture);
			global::PlayerAI playerAI = (global::PlayerAI)players[i].GetComponent(typeof(global::PlayerAI));
			playerAI.ball = theBall;
			playerAI.CC = (global::CenterControll)gameObject.GetComponent(typeof(global::CenterControll));
			playerAI.centralTeamAI = (global::CentralTeamAI)gameObject.GetComponent(typeof(global::CentralTeamAI));
			global::PlayerController controller = (global::PlayerController)players[i].GetComponent(typeof(global::PlayerController));
			controller.touchPad = touchPad;
			controller.enabled = false;
			playerAI.enabled = false;
		}
		for (int i = 5; i < 10; i++)
		{
			spawn = positions[i];
			players[i] = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate(opponentPrefab, spawn.position, spawn.rotation);
			FindTransform(players[i].transform, "Mesh_polySurface30").renderer.material.SetTexture("_MainTex", messanger.oppPlayerTexture);
			global::OpponentAI opponentAI = (global::OpponentAI)players[i].GetComponent(typeof(global::OpponentAI));
			opponentAI.ball = theBall;
			opponentAI.CC = (global::CenterControll)gameObject.GetComponent(typeof(global::CenterControll));
			opponentAI.centralOppAI = (global::CentralOppAI)gameObject.GetComponent(typeof(global::CentralOppAI));
			global::PlayerController controller = (global::PlayerController)players[i].GetComponent(typeof(global::PlayerController));
			controller.touchPad = touchPad;
			controller.enabled = false;
			opponentAI.enabled = false;
		}
		tmGoalKeeperSkin.renderer.material.SetTexture("_MainTex", messanger.tmGkTexture);
		oppGoalKeeperSkin.renderer.material.SetTexture("_MainTex", messanger.oppGkTexture);
		((global::GoalKeeperAI)global::UnityEngine.GameObject.Find("goal_keeper_opp").GetComponent(typeof(global::GoalKeeperAI))).SetSkill(teamB.GetGoalKeeperSkill());
		((global::GoalKeeperAI)global::UnityEngine.GameObject.Find("goal_keeper_tm").GetComponent(typeof(global::GoalKeeperAI))).SetSkill(teamA.GetGoalKeeperSkill());
		StartCoroutine_Auto(((global::BallPhysics)theBall.GetComponent(typeof(global::BallPhysics))).SetBall(true));
		if (global::UnityEngine.Random.Range(1, 4) == 1)
		{
			user2nd = true;
			players[9].transform.position = theBall.transform.position;
			// Set before the yield because Update and OnGUI compare against cur_player during the
			// wait, and SwitchPlayer below needs it non-null.
			cur_player = players[4];
			yield return new global::UnityEngine.WaitForSeconds(2f);
			SetPlayOn();
			((global::SoundManager)GetComponent(typeof(global::SoundManager))).PlayRefreeStart();
		}
		else
		{
			user2nd = false;
			players[4].transform.position = theBall.transform.position;
			global::PlayerController kickOffController = (global::PlayerController)players[4].GetComponent(typeof(global::PlayerController));
			kickOffController.isAIon = false;
			kickOffController.enabled = true;
			kickOffController.PausePlayer(true);
			cur_player = players[4];
		}
		SwitchPlayer(players[4]);
		((global::CameraScript)Gcamera.GetComponent(typeof(global::CameraScript))).target = players[4].transform;
	}

	/// <summary>
	/// Finds the current index by exact position match among players 0–4, falling back to 0 if none
	/// matches, then walks the next five indices with wrap-around. From index 3 it tries 4, 0, 1, 2
	/// and finally 3; the first whose CanSwitch is true is selected.
	/// </summary>
	public virtual void ManualSwitch()
	{
		int currentIndex = default(int);
		int candidate = default(int);
		int i = 0;
		while (i < 5)
		{
			if (cur_player.transform.position == players[i].transform.position)
			{
				currentIndex = i;
				break;
			}
			i++;
		}
		for (i = currentIndex + 1; i < currentIndex + 6; i++)
		{
			candidate = i;
			if (candidate > 4)
			{
				candidate -= 5;
			}
			if (((global::PlayerAI)players[candidate].GetComponent(typeof(global::PlayerAI))).CanSwitch())
			{
				SwitchPlayer(players[candidate]);
				break;
			}
		}
	}

	/// <summary>
	/// Gives up when the ball is being shot or is free, or when the tackler already holds it. A
	/// winning tackle moves the ball at once, and a losing one goes to the Referee as a foul.
	/// </summary>
	public virtual global::System.Collections.IEnumerator DoHardTackle(global::UnityEngine.GameObject p)
	{
		hardTackling = true;
		if (((global::BallPhysics)theBall.GetComponent(typeof(global::BallPhysics))).GetShootingState() || theBall.transform.parent == null)
		{
			hardTackling = false;
			yield break;
		}
		if (p != player_with_ball)
		{
			global::UnityEngine.GameObject ballHolder = null;
			if (player_with_ball == null)
			{
				hardTackling = false;
				yield break;
			}
			ballHolder = player_with_ball;
			// A tackle needs the tackler within 1.5 units of an opposing ball holder. It wins only when
			// the holder is not dribbling and the holder's attack skill is strictly below the
			// tackler's defence skill. On a failed tackle, a foul is called after 1 s.
			if (global::UnityEngine.Mathf.Abs(global::UnityEngine.Vector3.Distance(p.transform.position, ballHolder.transform.position)) < 1.5f && ballHolder.tag != p.tag)
			{
				global::BallPhysics ballPhysics = (global::BallPhysics)theBall.GetComponent(typeof(global::BallPhysics));
				if (p.tag == "TeamPlayer")
				{
					if (!ballPhysics.GetDribbleState() && !ballPhysics.GetShootingState() && ((global::OpponentAI)ballHolder.GetComponent(typeof(global::OpponentAI))).player.GetAttackSkill() < ((global::PlayerAI)p.GetComponent(typeof(global::PlayerAI))).player.GetDeffenseSkill())
					{
						ballPhysics.SetParent(p.transform);
						player_with_ball = p;
					}
					else
					{
						yield return new global::UnityEngine.WaitForSeconds(1f);
						StartCoroutine_Auto(((global::Referee)gameObject.GetComponent(typeof(global::Referee))).SetFault(ballHolder, p));
					}
				}
				else
				{
					// Any exception from the component lookups counts as a lost tackle and is
					// logged, so the foul path still runs.
					bool tackleWon = false;
					try
					{
						if (!ballPhysics.GetDribbleState() && !ballPhysics.GetShootingState() && ((global::PlayerAI)ballHolder.GetComponent(typeof(global::PlayerAI))).player.GetAttackSkill() < ((global::OpponentAI)p.GetComponent(typeof(global::OpponentAI))).player.GetDeffenseSkill())
						{
							tackleWon = true;
						}
						else
						{
							tackleWon = false;
						}
					}
					catch (Exception ex)
					{
						tackleWon = false;
						global::UnityEngine.Debug.Log("Exception catched: " + ex);
					}
					if (tackleWon)
					{
						ballPhysics.SetParent(p.transform);
						player_with_ball = p;
					}
					else
					{
						yield return new global::UnityEngine.WaitForSeconds(1f);
						StartCoroutine_Auto(((global::Referee)gameObject.GetComponent(typeof(global::Referee))).SetFault(ballHolder, p));
					}
				}
			}
		}
		hardTackling = false;
	}

	public virtual bool IsHardTackling()
	{
		return hardTackling;
	}

	/// <summary>
	/// Starts both team AIs and the match timer; used by both kick-off paths.
	/// </summary>
	public virtual void SetPlayOn()
	{
		isPlayOn = true;
		((global::CentralTeamAI)GetComponent(typeof(global::CentralTeamAI))).SetTeamAIStart(true);
		((global::CentralOppAI)GetComponent(typeof(global::CentralOppAI))).SetTeamAIStart(true);
		((global::PlayTimeGUI)GetComponent(typeof(global::PlayTimeGUI))).StartTimer(teamA.GetCode(), teamB.GetCode());
	}

	/// <summary>
	/// A type not matched below keeps the previous texture. The window stays visible for two
	/// seconds.
	/// </summary>
	public virtual global::System.Collections.IEnumerator ShowFlashWindow(global::FlashWindowType f)
	{
		if (f == global::FlashWindowType.Goal)
		{
			flashWindow.texture = goalTexture;
		}
		else if (f == global::FlashWindowType.Foul)
		{
			flashWindow.texture = foulTexture;
		}
		else if (f == global::FlashWindowType.Penalty)
		{
			flashWindow.texture = penaltyTexture;
		}
		else if (f == global::FlashWindowType.HalfTime)
		{
			flashWindow.texture = halfTimeTexture;
		}
		else if (f == global::FlashWindowType.FullTime)
		{
			flashWindow.texture = fullTimeTexture;
		}
		flashWindow.enabled = true;
		yield return new global::UnityEngine.WaitForSeconds(2f);
		flashWindow.enabled = false;
	}

	/// <summary>
	/// Only positions move; rotation, controllers and ball stay as they are.
	/// </summary>
	public virtual void ResetPlayerPosition()
	{
		for (int i = 0; i < 10; i++)
		{
			players[i].transform.position = positions[i].position;
		}
	}

	/// <summary>
	/// The immediate form of ending a penalty: unlike TurnOffPenalty it neither waits nor checks
	/// the shoot-out or ball state before a pending user kick is reported missed.
	/// </summary>
	public virtual void TurnOffPenalty_Basic()
	{
		penalty = false;
		StartCoroutine_Auto(((global::BallPhysics)theBall.GetComponent(typeof(global::BallPhysics))).SetBall(false));
		((global::GoalKeeperAI)global::UnityEngine.GameObject.Find("goal_keeper_opp").GetComponent(typeof(global::GoalKeeperAI))).isPenalty = false;
		((global::GoalKeeperAI)global::UnityEngine.GameObject.Find("goal_keeper_tm").GetComponent(typeof(global::GoalKeeperAI))).isPenalty = false;
		if (penalty_nextTurn)
		{
			penalty_nextTurn = false;
			((global::PlayTimeGUI)GetComponent(typeof(global::PlayTimeGUI))).ReoprtMissedPenalty(global::Side.UserSide);
			StartCoroutine_Auto(GameOver());
		}
	}

	/// <summary>
	/// Clears freez and isPlayOn so only the penalty controls respond, and starts AutoPenaltyOff
	/// outside a shoot-out. The player named UserAttack or ComputerAttack (or the "_L" form) goes
	/// to the penalty point and everyone else to penaltyPos, all facing the point.
	/// </summary>
	public virtual global::System.Collections.IEnumerator SetPenaltyPosition(string strikerTag)
	{
		striker_tag = strikerTag;
		isPlayOn = false;
		penalty = true;
		freez = false;
		StartCoroutine_Auto(((global::BallPhysics)theBall.GetComponent(typeof(global::BallPhysics))).SetBall(false));
		if (!penaltyShootOut)
		{
			((global::AutoPenaltyOff)GetComponent(typeof(global::AutoPenaltyOff))).StartTimer();
		}
		if (strikerTag == "TeamPlayer")
		{
			penalty_nextTurn = true;
			((global::GoalKeeperAI)global::UnityEngine.GameObject.Find("goal_keeper_opp").GetComponent(typeof(global::GoalKeeperAI))).isPenalty = true;
			for (int i = 0; i < 10; i++)
			{
				if (players[i].name == "UserAttack" || players[i].name == "UserAttack_L")
				{
					players[i].transform.position = oppPenaltyPoint.position;
					((global::PlayerController)players[i].GetComponent(typeof(global::PlayerController))).enabled = true;
					striker = players[i];
					theBall.transform.position = oppPenaltyPoint.position;
					((global::BallPhysics)theBall.GetComponent(typeof(global::BallPhysics))).SetParent(striker.transform);
					StartCoroutine_Auto(((global::BallPhysics)theBall.GetComponent(typeof(global::BallPhysics))).SetBall(true));
				}
				else
				{
					players[i].transform.position = penaltyPos[i].position;
					((global::PlayerController)players[i].GetComponent(typeof(global::PlayerController))).enabled = false;
					players[i].animation.Play("Player_Idle");
				}
				players[i].transform.LookAt(oppPenaltyPoint);
			}
			StartCoroutine_Auto(((global::BallPhysics)theBall.GetComponent(typeof(global::BallPhysics))).SetBall(true));
			SwitchPlayer(striker.gameObject);
		}
		else
		{
			((global::GoalKeeperAI)global::UnityEngine.GameObject.Find("goal_keeper_tm").GetComponent(typeof(global::GoalKeeperAI))).isPenalty = true;
			for (int i = 0; i < 10; i++)
			{
				if (players[i].name == "ComputerAttack" || players[i].name == "ComputerAttack_L")
				{
					players[i].transform.position = tmPenaltyPoint.position;
					theBall.transform.position = tmPenaltyPoint.position;
					// The wait is inside the loop, so players after the striker's index move only
					// after this second has passed.
					yield return new global::UnityEngine.WaitForSeconds(1f);
					((global::PlayerController)players[i].GetComponent(typeof(global::PlayerController))).enabled = true;
					striker = players[i];
					StartCoroutine_Auto(((global::BallPhysics)theBall.GetComponent(typeof(global::BallPhysics))).SetBall(true));
				}
				else
				{
					players[i].transform.position = penaltyPos[i].position;
					((global::PlayerController)players[i].GetComponent(typeof(global::PlayerController))).enabled = false;
					players[i].animation.Play("Player_Idle");
				}
				players[i].transform.LookAt(tmPenaltyPoint);
			}
			// One second later the timer resumes and the striker is disabled; a second after that,
			// open play returns.
			yield return new global::UnityEngine.WaitForSeconds(1f);
			((global::PlayTimeGUI)GetComponent(typeof(global::PlayTimeGUI))).ResumeTimer_S2();
			((global::PlayerController)striker.GetComponent(typeof(global::PlayerController))).enabled = false;
			yield return new global::UnityEngine.WaitForSeconds(1f);
			isPlayOn = true;
			penalty = false;
		}
	}

	public virtual global::Team GetUserTeam()
	{
		return teamA;
	}

	public virtual global::Team GetPCTeam()
	{
		return teamB;
	}

	public virtual global::UnityEngine.GameObject GetPlayerInControl()
	{
		return cur_player;
	}

	/// <summary>
	/// Returns parent itself on a name match, otherwise the first descendant with that name in
	/// GetComponentsInChildren order, or null. That overload skips inactive children.
	/// </summary>
	public virtual global::UnityEngine.Transform FindTransform(global::UnityEngine.Transform parent, string name)
	{
		if (parent.name == name)
		{
			return parent;
		}
		global::System.Array array = parent.GetComponentsInChildren(typeof(global::UnityEngine.Transform));
		int i = 0;
		int length = array.Length;
		while (i < length)
		{
			if (((global::UnityEngine.Transform)array.GetValue(i)).name == name)
			{
				return (global::UnityEngine.Transform)array.GetValue(i);
			}
			i++;
		}
		return null;
	}

	/// <summary>
	/// Clears the shot charge so the next shot starts from zero.
	/// </summary>
	public virtual void ResetPowerUp()
	{
		sPower = 0f;
	}

	public virtual void Main()
	{
	}
}
