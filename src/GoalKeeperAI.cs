using System.Collections;
using UnityEngine;

/// <summary>
/// Goalkeeper behaviour. In a user-side penalty the touch pad moves the keeper and the sign of
/// h_input decides the save. Otherwise the keeper always dives and a dice roll against the skill
/// gap decides the goal.
/// </summary>
[System.Serializable]
public class GoalKeeperAI : MonoBehaviour
{
    public Side mySide; //on which side the goal keeper is
    public Transform myPost; //my post

    public GameObject theBall;
    public CenterControll CC;
    public PlayTimeGUI igui;

    public Transform baseBallPos;//the kickoff position of the ball 
    public AnimationClip IdleAnimation;//The idle animation of the goal keeper
    public AnimationClip Def_LeftAnimation;//the leftward jump animation of the goal keeper
    public AnimationClip Def_RightAnimation;//the rightward jump animation of the goal keeper
    public bool isPenalty = false;//whether it is going to be penalty situation

    //#########################################ANDROID#################################################
    public Joystick touchPad;

    //########################################CAMERA ANGLE###############################################
    public CameraScript Gcamera;


    private Animator animator; //the animator object (Animation controller) of the goal keeper

    private SoundManager soundMg;//the sound controller script

    private int mySkill;// the goal keeper kicking skill
    private float distance;//the distance for the the jump of the goal keeper 
    /// <summary>
    /// Half-width of the strip the keeper may walk in during penalties, measured from basePos on x.
    /// </summary>
    private float allowabledistance= 1;//the allowed distance from basepos
    private int attackerSkill;//the skill score of the attaking player that is granted last time
    private State myState;//the current state of goalkeeper
    /// <summary>
    /// Captured from the x position at Start. Every reset puts the keeper back here.
    /// </summary>
    private float basePos;//base position of goalkeeper
    private float pos;//the position to which the goal keeper will jump
    private float h_input = 0.0f;

    //#####################################SETTERS OR GETTERS#############################
    public void ChangeState(State s){myState = s;}
    public void SetSkill(int a){mySkill = a;}


    // The function will be called when the scene loaded for the first time
    public virtual void Start()
    {

        //the animator of the goal keeper is loaded 
        animator = GetComponent<Animator>();
        //the goal keeper starts idle
        myState = State.Idle;
        //the soundManager is loaded
        soundMg = (SoundManager)GameObject.Find("Control Center").GetComponent(typeof(SoundManager));

        //the initial position of goalkeeper is set
        basePos = transform.position.x;
        //the position is set to current position
        pos = basePos;
    }

    //#####################################this is used for the penalty shooting mode and to perform animation when it is called######################
    private bool defended = false;
    private bool flag1 = true;
    private float target;
    private float h;
    // Update is called once per frame
    public virtual void Update()
    {
        //wheter it is in penalty mode and my team is user team
        if ((isPenalty == true) && (mySide == Side.UserSide))
        {
            //will update the horizontal input
            h = (touchPad.position.x);

            // Dead zone of ±0.1. Input inside it is not reversed, but it is still applied below.
            if(h <= 0.1f && h >= -0.1f )
            {
                //nothing is a happen
            }
            else if (igui.halfTime != true)
            {
                //reverses the input when it is the second half.
                h *= -1;
            }
            //move the animation according to input
            animator.SetFloat("Walk", h);

            // Keeps the keeper within basePos ± allowabledistance. Example: basePos 5 gives a
            // range of 4 to 6, and h = 1 at deltaTime 0.02 moves the keeper 0.02 per frame.
            float targetPoint = Mathf.Clamp(this.transform.position.x + h * Time.deltaTime, basePos - allowabledistance, basePos + allowabledistance);
            Vector3 tempPos = this.transform.position;
            tempPos.x = targetPoint;
            this.transform.position = tempPos;
            
        }
    }




    //#####################this is an Animation Coroutine for left jump######################
    public virtual IEnumerator DefendLeft()
    {
        Debug.Log("LEFT");
        // Only the sign of h_input matters. The penalty branch of GoalProcess tests it and then
        // resets it to 0.
        h_input = 0.1f;
        animator.SetBool("Left_Defend", true);
        yield return new WaitForSeconds(0.5f);
        animator.SetBool("Left_Defend", false);
    }

    //#####################this is an Animation Coroutine for right jump######################
    public virtual IEnumerator DefendRight()
    {
        Debug.Log("RIGHT");
        // A right dive stores a negative sign, a left dive a positive one.
        h_input = -0.1f;
        animator.SetBool("R8_Defend", true);
        yield return new WaitForSeconds(0.5f);
        animator.SetBool("R8_Defend", false);
    }



    // this function decide the saving of the goal from the ball striker, animate the goal keeper if the goal keeper is jumping to the ball direction
    public virtual IEnumerator GoalProcess()
    {
        //initial boolen set to false;
        if (CC.event_switch == true)
        {
            Debug.Log("Goal process is not executing");
            this.flag1 = true;
            yield break;
        }

        // Set before the first yield so a second GoalProcess started during this one exits at the
        // guard above. It is cleared again at the end, or in the shootout branch.
        CC.event_switch = true;
        //'check whether there is a attacker player, if there then get his skill score and perform the animation of collide and change the parent of ball from player to null

        Transform shooter = null;
        // A ball that still has a parent was shot while held, so the shooter's skill is read from
        // its root, by tag. Otherwise it comes from the last holder recorded by BallPhysics.
        if (theBall.transform.parent)
        {
            shooter = theBall.transform.parent.root;
            if (shooter.tag == "TeamPlayer")
                attackerSkill = ((PlayerAI)theBall.transform.parent.root.GetComponent(typeof(PlayerAI))).player.GetAttackSkill();
            else
                attackerSkill = ((OpponentAI)theBall.transform.parent.root.GetComponent(typeof(OpponentAI))).player.GetAttackSkill();

            StartCoroutine(((BallPhysics)theBall.GetComponent(typeof(BallPhysics))).SetBall(false));
            ((BallPhysics)theBall.GetComponent(typeof(BallPhysics))).SetParent(null);
        }
        //Therwise get the skill value from ballphysics script and the last attacking players
        else
        {
            StartCoroutine(((BallPhysics)theBall.GetComponent(typeof(BallPhysics))).SetBall(false));
            attackerSkill = ((BallPhysics)theBall.GetComponent(typeof(BallPhysics))).GetLastParentAttackSkill();

            shooter = ((BallPhysics)theBall.GetComponent(typeof(BallPhysics))).GetLastParent();
        }

        // Angle between the shooter's and the keeper's forward directions, from 0 to 180 degrees.
        // Together with the side of the post, it tells which way the shot goes.
        float facingAngle = Vector3.Angle(shooter.transform.TransformDirection(new Vector3(0, 0, 1)), transform.TransformDirection(new Vector3(0, 0, 1)));
        distance = shooter.transform.position.x - myPost.position.x;
        //wheter it is in penalty shoot mode and the my team is user team
        if (isPenalty == true && mySide == Side.UserSide)
        {
            // The save only counts when the keeper moved in the direction that matches the
            // shooter's side and facing. Any other combination, including h_input of 0, is a goal.
            if ((distance >= 0) && (facingAngle <= 30) && (h_input < 0))
            {
                defended = true;
            }
            else if ((distance >= 0) && (facingAngle > 30) && (h_input > 0))
            {
                defended = true;
            }
            else if ((distance < 0) && (facingAngle > 30) && (h_input < 0))
            {
                defended = true;
            }
            else if ((distance < 0) && (facingAngle <= 30) && (h_input > 0))
            {
                defended = true;
            }
            else
                defended = false;

            Debug.Log("h_input value " + h_input);
            h_input = 0;
            Debug.Log("defended value " + defended);
        }
        //if normal situation then jump the goal keeper towrds the direction of ball and set the defended to true
        else
        {
            // Outside user penalties the keeper always dives and defended is always true, so only
            // the dice can let the goal in.
            if ((distance >= 0) && (facingAngle >= 30)) StartCoroutine(DefendLeft());
            else if ((distance >= 0) && (facingAngle < 30)) StartCoroutine(DefendRight());
            else if ((distance < 0) && (facingAngle < 30)) StartCoroutine(DefendLeft());
            else StartCoroutine(DefendRight());
            defended = true;
            Debug.Log("saving from here");
        }
        // roll the dice for defending
        int defenderDice = UnityEngine.Random.Range(0, 21);

        bool isGoal = false;
        // the skill gap between the offender and the goal keeper
        int skillDefGap = attackerSkill - mySkill;
        // if the global  varibale defended is true then the score will be compared
        if (defended == true)
        {
            //when it is penality shootout mode and the goal keeper has user's side then isGoal will be set to false
            if ((isPenalty == true) && (mySide == Side.UserSide))
            {
                isGoal = false;
            }

            //if the offender has a skill advantage of 2 or more and the dice is below 15 then the goal will be scored
            else if (skillDefGap >= 2)
            {
                // A gap of 2 or more scores with 15 of 21 rolls.
                if (defenderDice < 15)
                    isGoal = true;
                else
                    isGoal = false;
            }
            //if the offender has a skill advantage of 1 and the dice score is below 10 then the goal will be scored
            else if (skillDefGap == 1)
            {
                // A gap of 1 scores with 10 of 21 rolls.
                if (defenderDice < 10)
                    isGoal = true;
                else
                    isGoal = false;
            }
            //if the offender and defender has about the same skill level and if the dice is less than 6 then the goal will be scored
            else if ((skillDefGap == 0) || (skillDefGap == -1))
            {
                // A gap of 0 or -1 scores with 6 of 21 rolls.
                if (defenderDice < 6)
                {
                    isGoal = true;
                }
                else
                    isGoal = false;
            }

            //if the offender has disadvantage of skilling and the score of goal keeper is less than 2 then the goal will be score
            else if (skillDefGap == -2)
            {
                // A gap of -2 scores with 2 of 21 rolls.
                if (defenderDice < 2)
                    isGoal = true;
                else
                    isGoal = false;
            }
        }
        //otherwise the goal keeper did not defend and it is a goal
        else isGoal = true;

        //if the ball is not inside the goal gk circle then the goal will be missed
        if (((BallPhysics)theBall.GetComponent(typeof(BallPhysics))).IsShootedInsideCircle() == false)
            isGoal = false;

        //stop the movement of player before showing the images

        CC.GamePause(true);
        //if there is a goal will will proceed with it
        if (isGoal)
        {
            //the sound of goalkick will be played with video 
            soundMg.PlayGoalClip();
            CC.GamePause(true);

            //report the goal to the gui
            if (this.mySide == Side.ComputerSide)
                igui.ReportGoal(Side.UserSide);
            else
                igui.ReportGoal(Side.ComputerSide);

            StartCoroutine(((BallPhysics)theBall.GetComponent(typeof(BallPhysics))).SetBall(false));
            //will show the goal image which off that duration (2 second)
            StartCoroutine(CC.ShowFlashWindow(FlashWindowType.Goal));
            // Matches the length of the goal flash before anything is moved.
            yield return new WaitForSeconds(2);

            //if the goal keeper bands penalty condition then it will resume the game
            if (CC.penaltyShootOut == true)
            {
                //for camera angle at goal shot
                if (this.mySide == Side.UserSide)
                    StartCoroutine(Gcamera.TempFreezCamera(4.1f));
                else
                    StartCoroutine(Gcamera.TempFreezCamera(2.1f));

                // Shootout goals put the ball at this fixed spot rather than at baseBallPos.
                SetPositionX(theBall.transform, -36);
                SetPositionZ(theBall.transform, -12);
                SetPositionX(transform, basePos);

                myState = State.Idle;
                StartCoroutine(CC.GameOver());
                yield return new WaitForSeconds(1);

                // This branch exits early and skips the shared cleanup at the end, so it clears
                // event_switch and isPenalty itself. The keeper x was already restored above.
                CC.event_switch = false;
                isPenalty = false;
                yield break;
            }
            SetPositionX(theBall.transform, baseBallPos.position.x);
            SetPositionZ(theBall.transform, baseBallPos.position.z);
            CC.ResetPlayerPosition();
            //the ball will be given to the oppisition players wheather onr from the user team or computer team
            if (this.mySide == Side.UserSide)
            {
                // After a goal conceded on the user side, players[4] gets the ball and becomes the
                // switched player. On the other side players[9] gets it without a switch.
                SetPositionX(CC.players[4].transform, baseBallPos.position.x);
                SetPositionZ(CC.players[4].transform, baseBallPos.position.z);
                ((BallPhysics)theBall.GetComponent(typeof(BallPhysics))).SetParent(CC.players[4].transform);
                CC.SwitchPlayer(CC.players[4]);
            }
            else
            {
                SetPositionX(CC.players[9].transform, baseBallPos.position.x);
                SetPositionZ(CC.players[9].transform, baseBallPos.position.z);
                ((BallPhysics)theBall.GetComponent(typeof(BallPhysics))).SetParent(CC.players[9].transform);
            }

            //let the ball aquired by the oppiste player and resume the game

            yield return new WaitForSeconds(1);
            // The ball is enabled again only after players are placed and one second has passed.
            StartCoroutine(((BallPhysics)theBall.GetComponent(typeof(BallPhysics))).SetBall(true));
            CC.GamePause(false);

            isPenalty = false;
        }
        //if there is no goal the ball will to goal post and give it throw direction
        else
        {
            CC.GamePause(true);
            ((BallPhysics)theBall.GetComponent(typeof(BallPhysics))).SetParent(null);
            // The ball is put just in front of the post. The z offset points toward the field for
            // each side.
            SetPositionX(theBall.transform, myPost.position.x);
            if (this.mySide == Side.ComputerSide)
                SetPositionZ(theBall.transform, myPost.position.z - 1);
            else
                SetPositionZ(theBall.transform, myPost.position.z + 1);


            // The velocity is given in the keeper's local frame, so the throw direction follows
            // the keeper's facing.
            theBall.rigidbody.velocity = transform.TransformDirection(new Vector3(3, 0, -11));
            //if it is in normal mode

            if (isPenalty == false)
            {
                CC.GamePause(false);
                //the state will be switch as well as resueme the game
              
            }
            else
            {
                //if it is in penality mode then the goal is missed and the gui is notified and set the game to starting postions
                if (CC.penaltyShootOut == true)
                {
                    // A missed penalty is reported for the side opposite this keeper, the side
                    // that took the shot.
                    if (this.mySide == Side.ComputerSide)
                        igui.ReoprtMissedPenalty(Side.UserSide);
                    else
                        igui.ReoprtMissedPenalty(Side.ComputerSide);

                    //the goal is miss and set the whole player and ball to starting postions
                    StartCoroutine(CC.GameOver());
                    isPenalty = false;
          
                }
                else
                {
                  //if it is in normal mode then the ball will kicked towards the defender and let the player aquier the ball then game resume
                  Debug.Log("1. ispenalty ="+isPenalty);
                  yield return new WaitForSeconds(2);
                  CC.ResetPlayerPosition(); //this function place the players to the default position
                  // The ball goes to this team's defender after the reset, and control switches
                  // only if that defender is a user-team player.
                  GameObject defteam = FindDefender(this.mySide); //this function help to find the gameobject of the player of current team
                  SetPositionX(theBall.transform, defteam.transform.position.x);
                  SetPositionZ(theBall.transform, defteam.transform.position.z);
                  ((BallPhysics)theBall.GetComponent(typeof(BallPhysics))).SetParent(defteam.transform);
                  if (defteam.tag == "TeamPlayer") CC.SwitchPlayer(defteam);
                  yield return new WaitForSeconds(1);
                  StartCoroutine(((BallPhysics)theBall.GetComponent(typeof(BallPhysics))).SetBall(true));
                  CC.GamePause(false) ;
                  isPenalty = false;
                  Debug.Log("ispenalty =" + isPenalty);
                }
              
            }
        }
        // Reached by every path except the shootout-goal return, so the next shot can be
        // processed.
        CC.event_switch = false; // set the booelen for routine  so that another routine can work 
        flag1 = true; // this is for penalty 
        // The keeper stays where it is for one more second before snapping back to basePos.
        yield return new WaitForSeconds(1f);   // will set  a bit of a delay before return to normal position
        myState = State.Idle;  
        isPenalty = false;// for penalty
        SetPositionX(transform, basePos);
    }
    //Find the defender according to the team side
    public virtual GameObject FindDefender(Side side)
    {
        // Prefers the object named with "_L" and falls back to the plain name. Any side other than
        // the two teams gets null.
        GameObject pl;
        if (side == Side.UserSide)
        {
            pl = GameObject.Find("UserDefense_L");
            return pl != null ? pl : (GameObject.Find("UserDefense"));

        }
        else if (side == Side.ComputerSide)
        {
            pl = GameObject.Find("ComputerDefense_L");
            return pl != null ? pl : GameObject.Find("ComputerDefense");

        }
        else
        {
            return null;
        }
    }

    //sets the x coordinate of the position of a transform
    private static void SetPositionX(Transform t, float x)
    {
        // Transform.position returns a Vector3 copy, so the changed copy must be assigned back.
        Vector3 p = t.position;
        p.x = x;
        t.position = p;
    }

    //sets the z coordinate of the position of a transform
    private static void SetPositionZ(Transform t, float z)
    {
        Vector3 p = t.position;
        p.z = z;
        t.position = p;
    }
}
