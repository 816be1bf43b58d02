/*
 * Steers one computer-controlled footballer each frame. Update publishes its x/z position to
 * CentralOppAI, pulls the other side's positions from CentralTeamAI, and picks a 2D target from
 * its zones, its role and who holds the ball. Move then turns that target into a unit direction in
 * position. While holding the ball, role decides where to run and when OffensivePlay shoots; while
 * a "TeamPlayer" holds it, DefensivePlay may tackle. Flags reset by timed coroutines (targetLock,
 * can_execute, hasShooted, tackleSwitch) stop actions from repeating every frame, and SetForceMove
 * overrides all targeting.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class OpponentAI : MonoBehaviour
{
    public GameObject ball;
    internal CenterControll CC;
    internal CentralOppAI centralOppAI;
    /// <summary>
    /// Output of Move: a unit direction toward target, or zero once within 0.3 units; x holds world
    /// x and y holds world z.
    /// </summary>
    internal global::UnityEngine.Vector2 position = new global::UnityEngine.Vector2(0, 0);
    internal Player player;
    string role;
    /// <summary>
    /// Set by SetForceMove; while true, Update skips ball logic, tackles and shot tracking and only
    /// steers to the forced target.
    /// </summary>
    bool faultMove = false;
    PlayerType _playerType;
    Rect coverZone;
    Rect ballFollowZone;
    /// <summary>
    /// The base zones keep what SetCoverZone and SetBallFollowZone gave, so ResetZone can undo
    /// SetTempZone.
    /// </summary>
    Rect baseCoverZone;
    Rect baseFollowZone;
    Vector2 target;
    Vector2 ballpos;
    bool workingFlag = true;
    PlayerController playerController;
    Transform ballOwner;
    bool tackleSwitch = true;
    bool sTackleSwitch1 = false;
    bool sTackleSwitch2 = true;
    /// <summary>
    /// Cleared while this player holds the ball and set again one second after the ball reports a
    /// shot; while false, a player outside its zone keeps its last target.
    /// </summary>
    internal bool hasShooted = true;
    /// <summary>
    /// Refreshed every Update; timetopass reads its first five entries, so it needs at least five.
    /// </summary>
    Vector2[] user_pos;
    bool HTackleOn = true;
    bool targetLock = false;
    public bool can_execute = true;

    public virtual void Start()
    {
        playerController = (PlayerController)gameObject.GetComponent(typeof(PlayerController));
        // Pace 2 scales walkSpeed to 85% and pace 1 to 70%, e.g. 10 becomes 8.5 or 7; any other
        // value leaves it unchanged.
        if (player.GetPaceSkill() == 2)
        {
            playerController.walkSpeed *= 0.85f;
        }
        if (player.GetPaceSkill() == 1)
        {
            playerController.walkSpeed *= 0.7f;
        }

        // Renames this object within the first ten CC.players, so SetRole must run before Start or
        // the name is just "Computer".
        for (int i = 0; i < 10; i++)
            if (CC.players[i] == this.gameObject)
            {
                CC.players[i].name = "Computer" + role;
                break;
            }
    }
    public virtual void Update()
    {
        ((CentralOppAI)CC.GetComponent(typeof(CentralOppAI))).UpdatePlayerPositions(role, new Vector2(this.transform.position.x, this.transform.position.z));
        user_pos = ((CentralTeamAI)CC.GetComponent(typeof(CentralTeamAI))).GetPlayerPositions();
        // The forced move returns before ballpos is refreshed, so no ball-based decision runs that
        // frame.
        if (faultMove == true)
        {
            Move();
            return;
        }

        ballpos = new Vector2(ball.transform.position.x, ball.transform.position.z);

        // The owner is the root of the ball's parent chain, or null when the ball is loose.
        if (ball.transform.parent)
            ballOwner = ball.transform.root.transform;
        else
            ballOwner = null;

        //cover zone
        if (PlayerInTheZone() && ball.transform.root.transform != this.transform) //AI
        {
            // Branches are tried in order: a loose ball inside the cover zone is chased before any
            // other case.
            if (coverZone.Contains(ballpos) && ball.transform.parent == null)
            {
                target = ballpos;
            }
            else if (ballFollowZone.Contains(ballpos) && ball.transform.root.tag == "OppPlayer")
            {
                // With a teammate carrying the ball, x stays at the zone centre; midfielders and
                // attacker sit 5 below the ball's y, and others sit 1 above it, e.g. ball y 10
                // gives 5 or 11.
                if (role == "MidField_L" || role == "MidField_R" || role == "Attack")
                    target = new Vector2(coverZone.center.x, ballpos.y - 5);
                else
                    target = new Vector2(coverZone.center.x, ballpos.y + 1);
            }
            else if (coverZone.Contains(ballpos) && ball.transform.root.tag == "TeamPlayer")
            {
                // A "TeamPlayer" carrying the ball inside the cover zone is run at directly.
                target = new Vector2(ball.transform.position.x, ball.transform.position.z);
            }
            else
            {
                // Otherwise the player returns to the zone centre and drops any soft tackle.
                target = GetCenterPoint();
                ((PlayerController)GetComponent(typeof(PlayerController))).SoftTackleOff();
            }
        }
        //ball owner zone
        else if (ball.transform.root.transform == this.transform)
        {
            hasShooted = false;

            // Defenders aim at the opposite-side midfielder's reported position, so those role
            // keys must already exist in player_positions.
            if (role == "Defense_R")
                target = centralOppAI.player_positions["MidField_L"];
            if (role == "Defense_L")
                target = centralOppAI.player_positions["MidField_R"];
            if (role == "MidField_L" || role == "MidField_R")
            {
                target = centralOppAI.player_positions["Attack"];
                // Midfielders play the ball once any of the first five other-side positions is
                // within one unit.
                if (timetopass())
                    OffensivePlay();
            }
            if (role == "Attack")
            {
                if (!targetLock)
                {
                    // The attacker picks one of two fixed points and locks it for two seconds, so
                    // the choice does not flip every frame.
                    if (Random.Range(0, 2) == 1)
                        target = new Vector2(-36.9f, -30);
                    else
                        target = new Vector2(-35.9f, -30);
                    targetLock = true;
                    StartCoroutine(ResetTargetLock());
                }

                if (!((PlayerController)GetComponent(typeof(PlayerController))).SoftTackleStatus())
                    ((PlayerController)GetComponent(typeof(PlayerController))).DribblingOn();

                // The attacker shoots once past z = -25.
                if (transform.position.z < -25)
                    OffensivePlay();

            }
            // A holder outside its own cover zone also plays the ball at once.
            if (!PlayerInTheZone())
                OffensivePlay();
        }
        //ball out of zone
        else if (hasShooted)
        {
            target = GetCenterPoint();
            ((PlayerController)GetComponent(typeof(PlayerController))).SoftTackleOff();
        }

        // Both branches call Move.
        if (ball.transform.parent != this.transform)
            Move();
        else
            Move();

        // Update starts a new coroutine every frame, and tackleSwitch lets only one tackle attempt
        // run at a time.
        StartCoroutine(DefensivePlay());

        // Each frame the ball reports shooting, another hasshooted coroutine starts.
        if (((BallPhysics)ball.GetComponent(typeof(BallPhysics))).GetShootingState() == true)
            StartCoroutine(hasshooted());
    }
    virtual public IEnumerator ResetTargetLock()
    {
        yield return new WaitForSeconds(2);
        targetLock = false;
        yield break;
    }
    virtual public void OffensivePlay()
    {
        // OffensivePlay may be called every frame; can_execute lets Shoot start at most once per
        // 1.5 seconds.
        if (can_execute)
        {
            can_execute = false;
            StartCoroutine(CanExecute());
            StartCoroutine(((BallPhysics)ball.GetComponent(typeof(BallPhysics))).Shoot(ShootType.Shoot, 0));
            // Unlocking lets the attacker choose a fresh point the next time it holds the ball.
            targetLock = false;
        }
    }
    virtual public IEnumerator DefensivePlay()
    {

        // The owner is copied when the coroutine starts, so the checks after the waits use the
        // carrier seen at the start.
        Transform ballOwner = this.ballOwner;
        // tackleSwitch is cleared for the whole attempt, including the waits, and set back only at
        // the end, so later coroutines started during the waits do nothing.
        if (tackleSwitch == true)
        {
            tackleSwitch = false;
            if (ballOwner != null && ballOwner.tag == "TeamPlayer")
            {
                float distance = Mathf.Abs(Vector3.Distance(ball.transform.position, this.transform.position));
                // An int Range with max 2 yields 0 or 1, so each attempt tries at most one path: 0
                // for hard, 1 for soft.
                int tackle_decision = Random.Range(0, 2);
                if (distance < 1.5f && player.GetDeffenseSkill() > 1 && ((BallPhysics)ball.GetComponent(typeof(BallPhysics))).CanTackle() && tackle_decision == 0)
                {
                    StartCoroutine(((PlayerController)GetComponent(typeof(PlayerController))).HardTackleAnimation());
                    // The tackle takes effect 0.3 s into the animation, then a 2 s wait keeps
                    // tackleSwitch cleared.
                    yield return new WaitForSeconds(0.3f);
                    StartCoroutine(CC.DoHardTackle(this.gameObject));
                    yield return new WaitForSeconds(2);
                }
                //======================END HARD TACKLE OPTION

                Player user_player = ((PlayerAI)ballOwner.GetComponent(typeof(PlayerAI))).player;
                Player computer_player = player;
                // A soft tackle needs the carrier nearly still (sqrMagnitude under 0.1, speed
                // under about 0.32) or from_front true.
                if (distance < 1.5f && ((BallPhysics)ball.GetComponent(typeof(BallPhysics))).CanTackle()
                    && (ballOwner.GetComponent<CharacterController>().velocity.sqrMagnitude < 0.1f || from_front())
                    && tackle_decision == 1)
                {
                    ((PlayerController)GetComponent(typeof(PlayerController))).SoftTackleOn();
                    // A non-dribbling carrier loses the ball outright; against a dribbler, higher
                    // defense wins, equal skill wins one time in three (Range 1 to 3), and lower
                    // never wins.
                    if (!((BallPhysics)ball.GetComponent(typeof(BallPhysics))).GetDribbleState())
                    {
                        ((BallPhysics)ball.GetComponent(typeof(BallPhysics))).SetParent(this.transform);
                    }
                    else
                    //rating check !
                    {
                        if (computer_player.GetDeffenseSkill() > user_player.GetAttackSkill())
                        {
                            ((BallPhysics)ball.GetComponent(typeof(BallPhysics))).SetParent(this.transform);
                        }
                        else
                        {
                            if (computer_player.GetDeffenseSkill() == user_player.GetAttackSkill())
                            {
                                if (Random.Range(1, 4) == 1)
                                    ((BallPhysics)ball.GetComponent(typeof(BallPhysics))).SetParent(this.transform);
                            }
                        }
                    }
                }
                else
                {
                    ((PlayerController)GetComponent(typeof(PlayerController))).SoftTackleOff();
                }

                //turn off defensive mode
                if (ball.transform.root.tag != "TeamPlayer")
                {
                    // If the ball has left the "TeamPlayer", the soft tackle is held 0.5 s before
                    // being switched off.
                    yield return new WaitForSeconds(0.5f);
                    ((PlayerController)GetComponent(typeof(PlayerController))).SoftTackleOff();
                }
            }
            tackleSwitch = true;
        }
    }
    virtual public void Move()
    {
        if (workingFlag)
        {
            workingFlag = false;
            Vector2 vectorToTarget = new Vector2();
            float length = new float();
            Vector2 directionVector = new Vector2();

            vectorToTarget = target - new Vector2(this.transform.position.x, this.transform.position.z);
            length = vectorToTarget.magnitude;
            // When length is zero the division gives NaN, but the 0.3 check below sends that case
            // to zero.
            directionVector = vectorToTarget / length;

            // The 0.3 dead zone stops jitter at the target, e.g. a target 3 units along x gives
            // (1, 0) and one 0.2 away gives (0, 0).
            if (Mathf.Abs(length) > 0.3f)
            {
                position.x = directionVector.x;
                position.y = directionVector.y;
            }
            else
            {
                position.x = 0;
                position.y = 0;
            }
            workingFlag = true;
        }
    }
    virtual public bool PlayerInTheZone()
    {
        Vector2 currentPosition = new Vector2(this.transform.position.x, this.transform.position.z);
        //return true if this player is in the cover zone
        return coverZone.Contains(currentPosition);
    }
    virtual public Vector2 GetCenterPoint()
    {
        Vector2 coverZoneCenter = coverZone.center;

        return coverZoneCenter;
    }
    /// <summary>
    /// Passing false only clears the flag; target keeps the forced point until Update picks a new
    /// one.
    /// </summary>
    virtual public void SetForceMove(Vector3 iTarget, bool state)
    {
        if (state == true)
        {
            target = new Vector2(iTarget.x, iTarget.z);
            faultMove = true;
        }
        if (state == false)
        {
            faultMove = false;
        }
    }
    virtual public void SetCoverZone(Rect r)
    {
        this.coverZone = r;
        this.baseCoverZone = r;
    }
    virtual public void SetBallFollowZone(Rect r)
    {
        this.ballFollowZone = r;
        this.baseFollowZone = r;
    }
    /// <summary>
    /// Values other than 0, 1 or 2 leave the type unchanged.
    /// </summary>
    virtual public void SetPlayerType(int t)
    {
        if (t == 0) this._playerType = PlayerType.Defense;
        if (t == 1) this._playerType = PlayerType.Midfilder;
        if (t == 2) this._playerType = PlayerType.Attack;


    }
    /// <summary>
    /// Only the current zones change; ResetZone restores the base ones.
    /// </summary>
    virtual public void SetTempZone(Rect c, Rect f)
    {
        this.coverZone = c;
        this.ballFollowZone = f;
    }
    virtual public Rect GetCoverZone()
    {
        return coverZone;
    }
    virtual public Rect GetFollowZone()
    {
        return ballFollowZone;
    }
    virtual public void ResetZone()
    {
        this.coverZone = baseCoverZone;
        this.ballFollowZone = baseFollowZone;
    }
    /// <summary>
    /// Role strings are matched exactly in Update: "Defense_L", "Defense_R", "MidField_L",
    /// "MidField_R" and "Attack".
    /// </summary>
    virtual public void SetRole(string r)
    {
        this.role = r;
    }
    virtual public IEnumerator hasshooted()
    {
        yield return new WaitForSeconds(1);
        hasShooted = true;
        yield break;
    }
    virtual public IEnumerator CanExecute()
    {
        yield return new WaitForSeconds(1.5f);
        can_execute = true;
        yield break;
    }
    virtual public bool timetopass()
    {
        Vector2 currentPosition = new Vector2(transform.position.x, transform.position.z);
        Vector2 difference;
        float length = 0;
        // The loop breaks on the first position within one unit; without a break, length holds the
        // fifth distance, which is at least 1, so the result is false.
        for (int i = 0; i < 5; i++)
        {
            difference = currentPosition - user_pos[i];
            length = Mathf.Abs(difference.magnitude);
            if (length < 1)
            {
                break;
            }
        }
        if (length < 1) return true; else return false;
    }
    virtual public bool from_front()
    {
        float rot;
        // Compares the forward axes of the carrier and this player: angle 0 (same heading) gives
        // true, 180 gives false, and a loose ball uses 140, so it gives false.
        if (ball.transform.parent)
            rot = Vector3.Angle(ball.transform.parent.gameObject.transform.TransformDirection(new Vector3(0, 0, 1)), this.transform.TransformDirection(new Vector3(0, 0, 1)));
        else
            rot = 140;
        if (rot > 100)
        {
            return false; }
        else return true;
    }
}
