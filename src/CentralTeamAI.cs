/*
 * Computes pitch zones from three corner flags and gives each of the five user players (slots 0 to
 * 4 of CenterControll.players) a role, player type, cover zone and ball-follow zone chosen by the
 * current formation. After SetTeamAIStart(true), Update runs every frame. While the ball's root
 * object is tagged OppPlayer, it starts AutoSwitch, which hands user control to the teammate
 * nearest the ball. It also resets every player's characteristic whenever any player type is held
 * twice. PlayerCrossingBoundary swaps characteristics between a player and its nearest teammate.
 * Start must run before SetTeamAIStart so that the zones and CC exist.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CentralTeamAI : MonoBehaviour
{
    public Transform topLeftFlag;
    public Transform topRightFlag;
    public Transform downLeftFlag;

    //Zones
    internal float _length;
    internal float _width;
    /// <summary>
    /// The whole pitch, spanning X to X+width and Y to Y+length in world X–Z.
    /// </summary>
    internal Rect fieldRect;
    internal Rect _CoreAttackRect;
    internal Rect _MidFieldRect;
    internal Rect _CoreDefenseRect;
    internal Rect _CoreAttackRectL;
    internal Rect _MidFieldRectL;
    internal Rect _CoreDefenseRectL;
    internal Rect _CoreAttackRectR;
    internal Rect _MidFieldRectR;
    internal Rect _CoreDefenseRectR;
    /// <summary>
    /// Attack-side zones on this side lie toward the far end from the down-left flag; see Start for
    /// their extents.
    /// </summary>
    internal Rect _PureAttackRect;
    internal Rect _AttackingMidRect;
    private bool start = false;
    private bool autoSwitchFlag = true;

    private GameObject[] teamPlayers;
    private Team team;
    private Transform theball;
    private GameObject playerInControl;
    /// <summary>
    /// This value is compared against squared distances in AutoSwitch, so 18 means about 4.24 world
    /// units.
    /// </summary>
    private float switch_Radius = 5;
    /// <summary>
    /// Seconds AutoSwitch waits after keeping the current player in control before it may run
    /// again.
    /// </summary>
    private float switch_Delay = 1;
    private CenterControll CC;
    /// <summary>
    /// Role name for each slot, filled from GetRoles in SetTeamAIStart.
    /// </summary>
    private string[] Roles;
    /// <summary>
    /// Five zero vectors; GetPlayerPositions returns this same array by reference.
    /// </summary>
    public Vector2[] player_positions = new Vector2[] {
        new Vector2 (0, 0),
        new Vector2 (0, 0),
        new Vector2 (0, 0),
        new Vector2 (0, 0),
        new Vector2 (0, 0)
    };
    /// <summary>
    /// Per-frame tallies rebuilt in Update: a, al and ar count Attack, Attack_L and Attack_R; m, ml
    /// and mr count Midfilder, MidField_L and MidField_R; d, dl and dr count Defense, Defense_L and
    /// Defense_R.
    /// </summary>
    private int a, al, ar;
    private int m, ml, mr;
    private int d, dl, dr;

    public virtual void Start ()
    {
        theball = GameObject.Find ("Ball").transform;
        // CC must be on this same GameObject; Start reads its messanger, and Update and AutoSwitch
        // call it.
        CC = (CenterControll)gameObject.GetComponent (typeof(CenterControll));

        float X = downLeftFlag.position.x;
        float Y = downLeftFlag.position.z;

        _length = topLeftFlag.position.z - downLeftFlag.position.z;
        _width = topRightFlag.position.x - topLeftFlag.position.x;
        fieldRect = new Rect (X, Y, _width, _length);

        // Core attack is the upper half of the length, attacking midfield is the third quarter,
        // and pure attack starts at three quarters with a height of a third of the length. With
        // length 120, core attack spans Y+60 to Y+120 and attacking midfield Y+60 to Y+90.
        _CoreAttackRect = new Rect (X, Y + _length * 0.5f, _width, _length / 2);
        _PureAttackRect = new Rect (X, Y + _length * 0.75f, _width, _length / 3);
        _AttackingMidRect = new Rect (X, Y + _length / 2, _width, _length / 4);

        _MidFieldRect = new Rect (X, Y, _width, _length * 0.75f);
        _CoreDefenseRect = new Rect (X, Y, _width, _length * 0.25f);

        _CoreAttackRectL = new Rect (X, Y + _length * 0.5f, _width / 2, _length / 2);
        _MidFieldRectL = new Rect (X, Y, _width / 2, _length * 0.75f);
        // Each defense rectangle is two thirds of the width and 0.375 of the length. The left one
        // covers the first two thirds and the right one the last two thirds, so they overlap
        // across the middle third; with width 30, left spans X to X+20 and right X+10 to X+30.
        _CoreDefenseRectL = new Rect (X, Y, 2 * _width / 3, _length * 0.375f);

        _CoreAttackRectR = new Rect (X + _width / 2, Y + _length * 0.5f, _width / 2, _length / 2);
        _MidFieldRectR = new Rect (X + _width / 2, Y, _width / 2, _length * 0.75f);
        _CoreDefenseRectR = new Rect (X + _width / 3, Y, 2 * _width / 3, _length * 0.375f);

        // In easy control the current player keeps control only within squared distance 1, with a
        // 0.5 s wait; otherwise the limit is squared distance 18 with a 1 s wait.
        if (CC.messanger.easyControll == true) {
            switch_Radius = 1;
            switch_Delay = 0.5f;
        } else {
            switch_Radius = 18;
            switch_Delay = 1;
        }
    }

    public virtual void Update ()
    {
        if (start) {
            playerInControl = CC.GetPlayerInControl ();
            // This starts a coroutine every frame while the ball's root carries the OppPlayer tag;
            // autoSwitchFlag makes the extra coroutines end at once while one is still waiting.
            if (CC.theBall.transform.root.tag == "OppPlayer")
                StartCoroutine (AutoSwitch ());
            // The counters restart at zero each frame before the five current types are tallied.
            a = 0;
            al = 0;
            ar = 0;
            m = 0;
            ml = 0;
            mr = 0;
            d = 0;
            dl = 0;
            dr = 0;
            for (int i = 0; i < 5; i++) {
                PlayerType playerT = default(PlayerType);
                // The type comes from each player's current fieldCharac; any type outside the nine
                // listed is not counted.
                playerT = ((PlayerAI)teamPlayers [i].GetComponent (typeof(PlayerAI))).fieldCharac._playerType;
                if(playerT == PlayerType.Attack) {
                    a++;
                } else if (playerT == PlayerType.Attack_L) {
                    al++;
                } else if (playerT == PlayerType.Attack_R) {
                    ar++;
                } else if (playerT == PlayerType.Defense) {
                    d++;
                } else if (playerT == PlayerType.Defense_L) {
                    dl++;
                } else if (playerT == PlayerType.Defense_R) {
                    dr++;
                } else if (playerT == PlayerType.Midfilder) {
                    m++;
                } else if (playerT == PlayerType.MidField_R) {
                    mr++;
                } else if (playerT == PlayerType.MidField_L) {
                    ml++;
                }
            }
            // Any type held by two or more players triggers a reset of all five. For example, if
            // two players report MidField_L, ml reaches 2.
            if (a > 1 || al > 1 || ar > 1 || m > 1 || ml > 1 || mr > 1 || d > 1 || dl > 1 || dr > 1) {
                ResetPlayerCharc();
            }
        }
    }

    public virtual void SetTeamAIStart (bool s)
    {
        // Precondition: Start has run, so the zones and CC are set. The players array needs at
        // least five entries and the user team's tmPlayers at least five.
        if (s == true) {
            teamPlayers = new GameObject[5];
            Rect[] coverZones = null;
            Rect[] ballFollowZones = null;
            PlayerType[] playerTypes = null;

            coverZones = GetCoverZones ();
            ballFollowZones = GetBallFollowZones ();
            playerTypes = GetPlayerTypes ();

            team = ((CenterControll)GetComponent (typeof(CenterControll))).GetUserTeam ();
            Roles = GetRoles ();
            GameObject[] players = ((CenterControll)GetComponent (typeof(CenterControll))).players;

            for (int i = 0; i < 5; i++) {
                // The user team occupies slots 0 to 4, and index i lines up the role, type, cover
                // zone and ball-follow zone from the formation arrays.
                teamPlayers [i] = players [i];

                ((PlayerController)teamPlayers [i].GetComponent (typeof(PlayerController))).enabled = true;
                ((PlayerAI)teamPlayers [i].GetComponent (typeof(PlayerAI))).player = team.tmPlayers [i];

                ((PlayerAI)teamPlayers [i].GetComponent (typeof(PlayerAI))).SetRole (Roles [i]);
                ((PlayerAI)teamPlayers [i].GetComponent (typeof(PlayerAI))).SetCharacteristic (new InFieldCharacteristic (playerTypes [i], coverZones [i], ballFollowZones [i]));

                ((PlayerAI)teamPlayers [i].GetComponent (typeof(PlayerAI))).enabled = true;
            }
            // start is set last, so a throw partway through leaves Update inactive.
            start = s;
        } else
            start = false;
    }

    public virtual Rect[] GetCoverZones ()
    {
        // The formation is read from CenterControll on every call; any value other than F221 and
        // F212 takes the default case.
        PlayFormation playF = ((CenterControll)GetComponent (typeof(CenterControll))).formation;

        switch (playF) {

        case PlayFormation.F221:
            // The index order matches GetBallFollowZones, GetPlayerTypes and GetRoles for the same
            // formation.
            return new Rect[] { _CoreDefenseRectL, _CoreDefenseRectR, _MidFieldRectL, _MidFieldRectR, _CoreAttackRect };

        case PlayFormation.F212:
            return new Rect[] { _CoreDefenseRectL, _CoreDefenseRectR, _MidFieldRect, _CoreAttackRectL, _CoreAttackRectR };

        default:
            return new Rect[] { _CoreDefenseRect, _MidFieldRectL, _MidFieldRectR, _CoreAttackRectL, _CoreAttackRectR };
        }
    }

    public virtual Rect[] GetBallFollowZones ()
    {
        PlayFormation playF = ((CenterControll)GetComponent (typeof(CenterControll))).formation;

        switch (playF) {

        case PlayFormation.F221:
            // Ball-follow zones are full width, so players on the same line share one zone.
            return new Rect[] { _CoreDefenseRect, _CoreDefenseRect, _MidFieldRect, _MidFieldRect, _CoreAttackRect };

        case PlayFormation.F212:
            return new Rect[] { _CoreDefenseRect, _CoreDefenseRect, _MidFieldRect, _CoreAttackRect, _CoreAttackRect };

        default:
            return new Rect[] { _CoreDefenseRect, _MidFieldRect, _MidFieldRect, _CoreAttackRect, _CoreAttackRect };
        }
    }

    public virtual PlayerType[] GetPlayerTypes ()
    {
        PlayFormation playF = ((CenterControll)GetComponent (typeof(CenterControll))).formation;

        switch (playF) {

        case PlayFormation.F221:
            // In every case the five types are distinct, so right after setup Update's duplicate
            // check finds nothing to reset.
            return new PlayerType[] { PlayerType.Defense_L, PlayerType.Defense_R, PlayerType.MidField_L, PlayerType.MidField_R, PlayerType.Attack };

        case PlayFormation.F212:
            return new PlayerType[] { PlayerType.Defense_L, PlayerType.Defense_R, PlayerType.Midfilder, PlayerType.Attack_L, PlayerType.Attack_R };

        default:
            return new PlayerType[] { PlayerType.Defense, PlayerType.MidField_L, PlayerType.MidField_R, PlayerType.Attack_L, PlayerType.Attack_R };
        }
    }

    public virtual string[] GetRoles ()
    {
        PlayFormation playF = ((CenterControll)GetComponent (typeof(CenterControll))).formation;

        switch (playF) {

        case PlayFormation.F221:
            return new string[] { "Defense_L", "Defense_R", "MidField_L", "MidField_R", "Attack" };

        case PlayFormation.F212:
            return new string[] { "Defense_L", "Defense_R", "MidField", "Attack_L", "Attack_R" };

        default:
            return new string[] { "Defense", "MidField_L", "MidField_R", "Attack_L", "Attack_R" };
        }
    }

    private void ResetPlayerCharc ()
    {
        // ResetCharac is called on all five players, not only on those that share a type.
        for (int i = 0; i < 5; i++) {
            ((PlayerAI)teamPlayers [i].GetComponent (typeof(PlayerAI))).ResetCharac ();
        }
    }

    public virtual IEnumerator AutoSwitch ()
    {
        // The flag keeps at most one switch check active at a time; it is cleared here and set
        // back only after a wait.
        if (autoSwitchFlag) {
            autoSwitchFlag = false;
            float[] distance = null;
            distance = new float[5];
            int lowestIndex = 0;
            // A player is picked only if its squared distance is under 100000 (about 316 units);
            // if no player qualifies, index 0 is used.
            float lowestlength = 100000;

            for (int index = 0; index < 5; ++index) {
                // The distance is squared, so the comparisons with lowestlength and switch_Radius
                // are in squared units.
                distance [index] = Mathf.Abs ((theball.position - teamPlayers [index].transform.position).sqrMagnitude);

                if (distance [index] < lowestlength) {
                    lowestlength = distance [index];
                    lowestIndex = index;
                }
                

                // If the controlled player is already within the radius, control stays where it
                // is. The loop stops here, possibly before later players are checked, then waits
                // switch_Delay and frees the flag. With radius 18, a controlled player 4 units
                // away (16 squared) keeps control.
                if (distance [index] < switch_Radius && teamPlayers [index] == playerInControl) {
                    yield return new WaitForSeconds (switch_Delay);
                    autoSwitchFlag = true;
                    yield break;
                }
            }

            // Control switches only when the nearest player is a different one; the local
            // playerInControl is updated to match, and Update refreshes it from CC on the next
            // frame.
            if (teamPlayers [lowestIndex] != playerInControl) {
                CC.SwitchPlayer (teamPlayers [lowestIndex]);
                playerInControl = teamPlayers [lowestIndex];
            }
            // After a check that reaches this point, the cooldown is a fixed one second, whatever
            // switch_Delay is.
            yield return new WaitForSeconds (1);
            autoSwitchFlag = true;
        }
    }

    /// <summary>
    /// Searches the whole scene for objects tagged TeamPlayer and swaps characteristics between p
    /// and the nearest of them.
    /// </summary>
    public virtual void PlayerCrossingBoundary (GameObject p)
    {
        float tempLength = default(float);
        // Only objects within squared distance 10000 (100 units) qualify. If none does,
        // switchPlayer stays null and the GetComponent call below throws.
        float lowestLength = 10000;
        GameObject switchPlayer = null;

        GameObject[] players = null;
        players = GameObject.FindGameObjectsWithTag ("TeamPlayer");

        for (int i=0; i<players.Length; ++i) {
            if (players [i] != p) {
                tempLength = (p.transform.position - players [i].transform.position).sqrMagnitude;

                if (tempLength < lowestLength) {
                    lowestLength = tempLength;
                    switchPlayer = players [i];
                }
            }
        }

        // Both characteristics are read before either is set, so the swap uses the original
        // values.
        InFieldCharacteristic c = ((PlayerAI)switchPlayer.GetComponent (typeof(PlayerAI))).GetCharacteristic ();
        InFieldCharacteristic d = ((PlayerAI)p.GetComponent (typeof(PlayerAI))).GetCharacteristic ();

        ((PlayerAI)p.GetComponent (typeof(PlayerAI))).SetTempCharacteristic (c);
        ((PlayerAI)switchPlayer.GetComponent (typeof(PlayerAI))).SetTempCharacteristic (d);
    }

    public virtual Transform FindTransform (Transform parent, string name)
    {
        if (parent.name == name)
            return parent;
        // GetComponentsInChildren also returns the parent's own Transform and by default skips
        // inactive children. The first name match wins, otherwise null is returned.
        Component[] components = parent.GetComponentsInChildren (typeof(Transform));
        foreach (Transform t in components) {
            if (t.name == name) {
                return t;
            }
        }
        return null;
    }

    public virtual Vector2[] GetPlayerPositions ()
    {
        // The array itself is returned, so any writes by the caller change this component's data.
        return player_positions;
    }

    public virtual void Main ()
    {
    }
}
