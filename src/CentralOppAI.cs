/*
 * Splits the pitch, measured from three corner flag transforms, into attack, midfield and defense
 * rectangles in the world X–Z plane, and gives them to the five opponent players. Start computes
 * the zones, so it must run before SetTeamAIStart. SetTeamAIStart takes slots 5 to 9 of the
 * players array on the CenterControll component of this object. It then sets up each slot's
 * OpponentAI from parallel arrays indexed by slot: cover zone, ball-follow zone, player type and
 * role. UpdatePlayerPositions keeps a map of 2D positions keyed by name.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CentralOppAI : MonoBehaviour
{
    public Transform topLeftFlag;
    public Transform topRightFlag;
    public Transform downLeftFlag;
    /// <summary>
    /// Holds the latest 2D position reported for each name through UpdatePlayerPositions; reporting
    /// a name again overwrites its earlier entry.
    /// </summary>
    public Dictionary<string, Vector2> player_positions = new Dictionary<string, Vector2> ();

    //Zones
    internal float _length;
    /// <summary>
    /// _length runs along world Z and _width along world X; both are zero until Start sets them.
    /// </summary>
    internal float _width;
    internal Rect _CoreAttackRect;
    internal Rect _MidFieldRect;
    internal Rect _CoreDefenseRect;
    internal Rect _CoreAttackRectL;
    internal Rect _MidFieldRectL;
    internal Rect _CoreDefenseRectL;
    internal Rect _CoreAttackRectR;
    internal Rect _MidFieldRectR;
    internal Rect _CoreDefenseRectR;
    private bool start = false;
    private GameObject[] teamPlayers;
    private Team team;
    private Transform theball;
    private bool autoSwitchFlag = true;
    private GameObject playerInControl;
    /// <summary>
    /// Role names for slots 0 to 4, in the same order as the arrays returned by GetCoverZones,
    /// GetBallFollowZones and GetPlayerTypes.
    /// </summary>
    private string[] roles = new string[] { "Defense_L", "Defense_R", "MidField_L", "MidField_R", "Attack" };

    public virtual void Start ()
    {
        theball = GameObject.Find ("Ball").transform;

        // The down-left flag is the origin of every zone, and world Z is used as the Rect's y, so
        // the zones lie flat on the pitch.
        float X = downLeftFlag.position.x;
        float Y = downLeftFlag.position.z;

        _length = topLeftFlag.position.z - downLeftFlag.position.z;
        _width = topRightFlag.position.x - topLeftFlag.position.x;

        // On this side attack sits at the down-left end. Core attack covers the first half of the
        // length, midfield runs from a quarter to the far end, and core defense is the last
        // quarter. With length 100, attack spans Y to Y+50, midfield Y+25 to Y+100 and defense
        // Y+75 to Y+100.
        _CoreAttackRect = new Rect (X, Y, _width, _length / 2);
        _MidFieldRect = new Rect (X, Y + _length * 0.25f, _width, _length * 0.75f);
        _CoreDefenseRect = new Rect (X, Y + _length * 0.75f, _width, _length / 4);

        _CoreAttackRectL = new Rect (X, Y, _width / 2, _length / 2);
        _MidFieldRectL = new Rect (X, Y + _length * 0.25f, _width / 2, _length * 0.75f);
        // Each defense rectangle is 0.8 of the width, and the right one starts a quarter in, so
        // the two overlap across the middle. With width 40, the left one covers X to X+32 and the
        // right one starts at X+10.
        _CoreDefenseRectL = new Rect (X, Y + _length * 0.75f, _width / 1.25f, _length / 4);

        _CoreAttackRectR = new Rect (X + _width / 2, Y, _width / 2, _length / 2);
        _MidFieldRectR = new Rect (X + _width / 2, Y + _length * 0.25f, _width / 2, _length * 0.75f);
        _CoreDefenseRectR = new Rect (X + _width * 0.25f, Y + _length * 0.75f, _width / 1.25f, _length / 4);
    }

    public virtual void Update ()
    {
        if (start) {
        }
    }

    public virtual void SetTeamAIStart (bool s)
    {
        // Precondition: Start has already run, or every zone is a zero-size default Rect. The
        // players array needs at least ten entries and the team's tmPlayers at least five.
        if (s == true) {
            teamPlayers = new GameObject[5];
            Rect[] coverZones = null;
            Rect[] ballFollowZones = null;
            PlayerType[] playerTypes = null;

            coverZones = GetCoverZones ();
            ballFollowZones = GetBallFollowZones ();
            playerTypes = GetPlayerTypes ();

            team = ((CenterControll)GetComponent (typeof(CenterControll))).GetPCTeam ();
            GameObject[] players = ((CenterControll)GetComponent (typeof(CenterControll))).players;

            for (int i = 0; i < 5; ++i) {
                // Opponents occupy slots 5 to 9 of the shared players array, so slot i here maps
                // to players[5 + i] and to team.tmPlayers[i].
                teamPlayers [i] = players [5 + i];

                ((PlayerController)teamPlayers [i].GetComponent (typeof(PlayerController))).enabled = true;
                ((OpponentAI)teamPlayers [i].GetComponent (typeof(OpponentAI))).player = team.tmPlayers [i];

                ((OpponentAI)teamPlayers [i].GetComponent (typeof(OpponentAI))).SetCoverZone (coverZones [i]);
                ((OpponentAI)teamPlayers [i].GetComponent (typeof(OpponentAI))).SetBallFollowZone (ballFollowZones [i]);
                ((OpponentAI)teamPlayers [i].GetComponent (typeof(OpponentAI))).SetPlayerType ((int)playerTypes [i]);
                ((OpponentAI)teamPlayers [i].GetComponent (typeof(OpponentAI))).enabled = true;

                ((OpponentAI)teamPlayers [i].GetComponent (typeof(OpponentAI))).SetRole (roles [i]);
            }
            // start becomes true only after all five players are set up, so if a lookup throws
            // partway through, the flag stays false.
            start = s;
        } else
            start = false;
    }

    public virtual Rect[] GetCoverZones ()
    {
        // The formation is fixed to F221 here, so only the first case is taken; the same holds in
        // GetBallFollowZones and GetPlayerTypes.
        PlayFormation playF = PlayFormation.F221;

        switch (playF) {

        case PlayFormation.F221:
            // The order is defense left, defense right, midfield left, midfield right, attack,
            // which matches the roles array.
            return new Rect[] { _CoreDefenseRectL, _CoreDefenseRectR, _MidFieldRectL, _MidFieldRectR, _CoreAttackRect };

        case PlayFormation.F212:
            return new Rect[] { _CoreDefenseRectL, _CoreDefenseRectR, _MidFieldRect, _CoreAttackRectL, _CoreAttackRectR };

        default:
            return new Rect[] { _CoreDefenseRect, _MidFieldRectL, _MidFieldRectR, _CoreAttackRectL, _CoreAttackRectR };
        }
    }

    public virtual Rect[] GetBallFollowZones ()
    {
        PlayFormation playF = PlayFormation.F221;

        switch (playF) {

        case PlayFormation.F221:
            // Ball-follow zones use the full-width rectangles, so both defenders share one zone
            // and both midfielders share another.
            return new Rect[] { _CoreDefenseRect, _CoreDefenseRect, _MidFieldRect, _MidFieldRect, _CoreAttackRect };

        case PlayFormation.F212:
            return new Rect[] { _CoreDefenseRect, _CoreDefenseRect, _MidFieldRect, _CoreAttackRect, _CoreAttackRect };

        default:
            return new Rect[] { _CoreDefenseRect, _MidFieldRect, _MidFieldRect, _CoreAttackRect, _CoreAttackRect };
        }
    }

    public virtual PlayerType[] GetPlayerTypes ()
    {
        PlayFormation playF = PlayFormation.F221;

        switch (playF) {

        case PlayFormation.F221:
            return new PlayerType[] { PlayerType.Defense, PlayerType.Defense, PlayerType.Midfilder, PlayerType.Midfilder, PlayerType.Attack };

        case PlayFormation.F212:
            return new PlayerType[] { PlayerType.Defense, PlayerType.Defense, PlayerType.Midfilder, PlayerType.Attack, PlayerType.Attack };

        default:
            return new PlayerType[] { PlayerType.Defense, PlayerType.Midfilder, PlayerType.Midfilder, PlayerType.Attack, PlayerType.Attack };
        }
    }

    public virtual Transform FindTransform (Transform parent, string name)
    {
        if (parent.name == name)
            return parent;
        // GetComponentsInChildren also returns the parent's own Transform and by default skips
        // inactive children. The first name match is returned, or null when none matches.
        Component[] components = parent.GetComponentsInChildren (typeof(Transform));
        foreach (Transform t in components) {
            if (t.name == name) {
                return t;
            }
        }
        return null;
    }

    public virtual void UpdatePlayerPositions (string pos_name, Vector2 pos)
    {
        // The indexer adds the key when it is absent and overwrites it otherwise, so a repeated
        // name never throws.
        player_positions [pos_name] = pos;
    }

    public virtual void Main ()
    {
    }
}
