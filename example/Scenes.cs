// The host's part of Unity's editor: builds the objects of each scene the scripts load by name,
// with the names, tags, components and references the scripts look up. Textures, clips and
// skins are blank placeholders named after what they show.
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// The index in this array is the level number that Application.loadedLevel reports and
	/// LoadLevel(int) takes, so GameGUI is level 0.
	/// </summary>
	public static readonly string[] Names = { "GameGUI", "GUIToGame", "Field", "GameToGUI" };
	/// <summary>
	/// Thirteen team codes; Textures makes one texture per code in this order, so index 0 of the
	/// kit array is kit_GER.
	/// </summary>
	static readonly string[] Codes = { "GER", "AUS", "NED", "ENG", "BEL", "NZE", "SPA", "KOR", "PAK", "ARG", "IND", "SAF", "MAL" };

	public static void Install()
	{
		Host.SceneNames = Names;
		// Host.Load calls Build while it is loading, so no Awake runs until the whole scene and
		// its references are set.
		Host.BuildScene = Build;
		// The project's script execution order: the ball and the team's AI run before
		// CenterControll, so a team-mate who gets the ball takes the user's control (PlayerAI)
		// before CenterControll records the new holder.
		Host.ExecutionOrder[typeof(BallPhysics)] = -2;
		Host.ExecutionOrder[typeof(PlayerAI)] = -1;
	}

	static void Build(string name)
	{
		// Any name other than the three GUI scenes builds the pitch, so Field is also the
		// fallback.
		if (name == "GameGUI") GameGUI();
		else if (name == "GUIToGame") new GameObject("GUIToGame").AddComponent<GUIToGame>();
		else if (name == "GameToGUI") new GameObject("GameToGUI").AddComponent<GameToGUI>();
		else Field();
	}

	/// <summary>
	/// Position and rotation are set after the parent, as world values; yaw turns about y only,
	/// with 0 facing +z.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z, float yaw = 0, Transform parent = null)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.position = new Vector3(x, y, z);
		g.transform.rotation = Quaternion.Euler(0, yaw, 0);
		return g;
	}

	static Texture[] Textures(string prefix)
	{
		Texture[] t = new Texture[Codes.Length];
		for (int i = 0; i < t.Length; i++) t[i] = new Texture(prefix + Codes[i]);
		return t;
	}

	static void GameGUI()
	{
		GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
		manager.tk2dManager = new GameObject("tk2dManager");
		// Not named FHGMessanger: the messenger renames itself, and a later copy gives way to it.
		new GameObject("Messanger").AddComponent<SharedVariables>();
		MainMenu menu = new GameObject("Menu").AddComponent<MainMenu>();
		menu.gameManager = manager;
		menu.menuSkin = new GUISkin();
		menu.kitTextures = Textures("kit_");
		menu.keeperTextures = Textures("keeper_kit_");
		QuitButton quit = new GameObject("QuitButton").AddComponent<QuitButton>();
		quit.quitText = new Texture("quit");
		quit.skin = new GUISkin();
		new GameObject("Model").AddComponent<ModelRotation>();
	}

	static void Field()
	{
		// The pitch: x -46..-26, z -31..7; the user attacks +z.
		Transform downLeft = Make("downLeftFlag", -46, 0, -31).transform;
		Transform topLeft = Make("topLeftFlag", -46, 0, 7).transform;
		Transform topRight = Make("topRightFlag", -26, 0, 7).transform;
		// Both goal centres sit midway across the pitch at x -36 on their goal lines, and the
		// ball's base spot is the centre spot, z -12, halfway from -31 to 7.
		Transform oppGoalCenter = Make("OppGoalCenter", -36, 0.9f, 7).transform;
		Transform tmGoalCenter = Make("TmGoalCenter", -36, 0.9f, -31).transform;
		Transform ballBasePos = Make("BallBasePos", -36, 0.5f, -12).transform;

		// All match-wide scripts share one object; the Host sorts behaviours only by execution
		// order with LINQ's stable OrderBy, so these scripts, all at order 0, run in the order
		// they are added.
		GameObject control = new GameObject("Control Center");
		CenterControll cc = control.AddComponent<CenterControll>();
		PlayTimeGUI timeGui = control.AddComponent<PlayTimeGUI>();
		Referee referee = control.AddComponent<Referee>();
		SoundManager sound = control.AddComponent<SoundManager>();
		control.AddComponent<AutoPenaltyOff>();
		CentralTeamAI teamAI = control.AddComponent<CentralTeamAI>();
		CentralOppAI oppAI = control.AddComponent<CentralOppAI>();

		// Its y of 0.5 equals the sphere's radius, the height at which Rigidbody.Step rests a body
		// on the pitch.
		GameObject ball = Make("Ball", -36, 0.5f, -12);
		ball.tag = "Ball";
		BallPhysics physics = ball.AddComponent<BallPhysics>();
		// Drag 1 divides the velocity by 1 + 1 x 0.02 = 1.02 each frame, so a rolling ball loses
		// about 2% of its speed per frame.
		ball.AddComponent<Rigidbody>().drag = 1;
		ball.AddComponent<SphereCollider>().radius = 0.5f;
		physics.centercontroller = cc;
		// The goal points lie half a unit beyond the goal lines: 7.5 against 7 and -31.5 against
		// -31.
		physics.oppGoalPoint = Make("oppGoalPoint", -36, 0.5f, 7.5f).transform;
		physics.tmGoalPoint = Make("tmGoalPoint", -36, 0.5f, -31.5f).transform;
		physics.demoPlayer = Make("demoPlayer", -36, 0, -12);

		// Twelve units behind the centre spot and 10 up, pitched down 30 degrees toward the pitch.
		GameObject cameraObject = Make("Main Camera", -36, 10, -24);
		cameraObject.transform.rotation = Quaternion.Euler(30, 0, 0);
		CameraScript cameraScript = cameraObject.AddComponent<CameraScript>();
		cameraScript.ball = ball.transform;

		Joystick touchPad = new GameObject("Joystick").AddComponent<Joystick>();
		GUITexture flash = new GameObject("flash_window").AddComponent<GUITexture>();
		// Disabled, so ShownTexts leaves the flash out until something enables it.
		flash.enabled = false;
		new GameObject("log_gui_text").AddComponent<GUIText>();

		// Each keeper stands half a unit in from its goal line, 6.5 against 7 and -30.5 against
		// -31; Keeper also gives it the keeper_skin child that CenterControll receives below.
		GoalKeeperAI oppKeeper = Keeper("goal_keeper_opp", Side.ComputerSide, 6.5f, 0, oppGoalCenter);
		GoalKeeperAI tmKeeper = Keeper("goal_keeper_tm", Side.UserSide, -30.5f, 180, tmGoalCenter);
		foreach (GoalKeeperAI keeper in new[] { oppKeeper, tmKeeper })
		{
			keeper.theBall = ball;
			keeper.CC = cc;
			keeper.igui = timeGui;
			keeper.baseBallPos = ballBasePos;
			keeper.touchPad = touchPad;
			keeper.Gcamera = cameraScript;
		}

		cc.Gcamera = cameraObject;
		cc.theBall = ball;
		// PlayerPrefab takes both prefabs out of the scene, so only the copies CenterControll
		// makes ever run.
		cc.playerPrefab = PlayerPrefab("Player", "TeamPlayer");
		cc.opponentPrefab = PlayerPrefab("Opponent", "OppPlayer");
		cc.touchPad = touchPad;
		// FindChild relies on the child named keeper_skin that Keeper creates.
		cc.tmGoalKeeperSkin = tmKeeper.transform.FindChild("keeper_skin").gameObject;
		cc.oppGoalKeeperSkin = oppKeeper.transform.FindChild("keeper_skin").gameObject;
		cc.tmGoalAI = tmKeeper;
		cc.oppGoalPost = oppGoalCenter;
		cc.countryFlags = Textures("flag_");
		cc.easyControlTexture = new Texture("easy_control");
		cc.shootTexture = new Texture("shoot");
		cc.passTexture = new Texture("pass");
		cc.dribleTexture = new Texture("dribble");
		cc.softTackleTexture = new Texture("soft_tackle");
		cc.hardTackleTexture = new Texture("hard_tackle");
		cc.pswitchTexture = new Texture("switch");
		cc.pauseBtn = new Texture("pause");
		cc.leftBlockBtn = new Texture("block_left");
		cc.rightBlockBtn = new Texture("block_right");
		cc.resetTexture = new Texture("reset");
		cc.goalTexture = new Texture("goal");
		cc.foulTexture = new Texture("foul");
		cc.penaltyTexture = new Texture("penalty");
		cc.halfTimeTexture = new Texture("half_time");
		cc.fullTimeTexture = new Texture("full_time");
		cc.controllerSkin = new GUISkin();
		cc.menuSkin = new GUISkin();
		cc.menuSkin2 = new GUISkin();
		cc.flashWindow = flash;
		cc.crowd_normal = new GameObject("crowd_normal");
		cc.crowd_rotated = new GameObject("crowd_rotated");
		cc.oppPenaltyPoint = Make("oppPenaltyPoint", -36, 0.9f, 1).transform;
		cc.tmPenaltyPoint = Make("tmPenaltyPoint", -36, 0.9f, -25).transform;
		// Slots 0-4 the user's side (4 by the centre spot), 5-9 the opponents (9 by it).
		float[,] spots = { { -40, -26 }, { -32, -26 }, { -40, -19 }, { -32, -19 }, { -36, -13 },
			{ -40, 2 }, { -32, 2 }, { -40, -5 }, { -32, -5 }, { -36, -11 } };
		cc.positions = new Transform[10];
		cc.penaltyPos = new Transform[10];
		for (int i = 0; i < 10; i++)
		{
			// Slots 0-4 face +z (yaw 0), the user's attacking direction, and slots 5-9 face -z.
			cc.positions[i] = Make("position" + i, spots[i, 0], 0.9f, spots[i, 1], i < 5 ? 0 : 180).transform;
			// Penalty spots form a row across z -12, 1.8 apart: slot 0 at x -44, slot 9 at -44 + 9
			// x 1.8 = -27.8.
			cc.penaltyPos[i] = Make("penaltyPos" + i, -44 + i * 1.8f, 0.9f, -12).transform;
		}

		timeGui.display = new GameObject("score_text").AddComponent<GUIText>();
		timeGui.displayBar = new Texture("score_bar");
		timeGui.skin = new GUISkin();
		timeGui.penaltyScoreBar = new Texture("penalty_bar");
		timeGui.penaltyNull = new Texture("penalty_none");
		timeGui.penaltyGoal = new Texture("penalty_goal");
		timeGui.penaltyMiss = new Texture("penalty_miss");

		// Chained assignment: the referee and both team AIs share the same three flag transforms.
		referee.topLeftFlag = teamAI.topLeftFlag = oppAI.topLeftFlag = topLeft;
		referee.topRightFlag = teamAI.topRightFlag = oppAI.topRightFlag = topRight;
		referee.downLeftFlag = teamAI.downLeftFlag = oppAI.downLeftFlag = downLeft;
		referee.oppGoalCenter = oppGoalCenter;
		referee.tmGoalCenter = tmGoalCenter;
		referee.ball = ball;
		referee.ballBasePos = ballBasePos;

		sound.crowdSpecialSoundObjL = new GameObject("crowd_sound");
		sound.crowdSpecialSoundObjL.AddComponent<AudioSource>();
		sound.refreeSoundObj = new GameObject("referee_sound");
		sound.refreeSoundObj.AddComponent<AudioSource>();
		sound.crowdBooClip = new AudioClip("crowd_boo");
		sound.crowdGoalClip = new AudioClip("crowd_goal");
		sound.ballShootClip = new AudioClip("ball_shoot");
		sound.ballPassClip = new AudioClip("ball_pass");
		sound.faultClip = new AudioClip("foul_whistle");
		sound.startStopClip = new AudioClip("whistle");

		// Triggers just behind the goal lines and along the side lines.
		GoalPost oppPost = Trigger("OppGoalPost", -36, 7.75f, 4, 1.5f).AddComponent<GoalPost>();
		oppPost.goalKeeper = oppKeeper;
		oppPost.ball = physics;
		GoalPost tmPost = Trigger("TmGoalPost", -36, -31.75f, 4, 1.5f).AddComponent<GoalPost>();
		tmPost.goalKeeper = tmKeeper;
		tmPost.ball = physics;
		// Each goal-line box is 8 wide: x -42 spans -46..-38 and x -30 spans -34..-26, meeting the
		// goal trigger's -38..-34 without overlap; each corner point sits one unit in from its
		// corner flag both ways.
		GoalLine(Side.UserSideLeft, -42, -31.75f, -45, -30);
		GoalLine(Side.UserSideRight, -30, -31.75f, -27, -30);
		GoalLine(Side.ComputerSideLeft, -42, 7.75f, -45, 6);
		GoalLine(Side.ComputerSideRight, -30, 7.75f, -27, 6);
		// Each box is two units wide, spanning -48..-46 or -26..-24 across its touchline, and 42
		// long, from z -33 to 9, past both goal lines.
		Trigger("LeftSideLine", -47, -12, 2, 42).AddComponent<FiledSideBallOut>();
		Trigger("RightSideLine", -25, -12, 2, 42).AddComponent<FiledSideBallOut>();
	}

	static GoalKeeperAI Keeper(string name, Side side, float z, float yaw, Transform post)
	{
		GameObject g = Make(name, -36, 0.9f, z, yaw);
		GoalKeeperAI keeper = g.AddComponent<GoalKeeperAI>();
		keeper.mySide = side;
		keeper.myPost = post;
		g.AddComponent<Animator>();
		// The skin is a child at the keeper's own spot and carries the Renderer.
		Make("keeper_skin", -36, 0.9f, z, yaw, g.transform).AddComponent<Renderer>();
		return keeper;
	}

	static GameObject Trigger(string name, float x, float z, float sizeX, float sizeZ)
	{
		GameObject g = Make(name, x, 1, z);
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(sizeX, 2, sizeZ);
		return g;
	}

	static void GoalLine(Side side, float x, float z, float cornerX, float cornerZ)
	{
		// The trigger is named after the side, e.g. UserSideLeft, and its corner point
		// UserSideLeftCorner.
		GoalSideBallOut line = Trigger(side.ToString(), x, z, 8, 1.5f).AddComponent<GoalSideBallOut>();
		line.side = side;
		line.cornerPoint = Make(side + "Corner", cornerX, 0.9f, cornerZ).transform;
	}

	// A player prefab: not in the scene; CenterControll instantiates five of each.
	static GameObject PlayerPrefab(string name, string tag)
	{
		GameObject p = Make(name, 0, 0.9f, 0);
		p.tag = tag;
		// The tag picks the AI: TeamPlayer gets PlayerAI, and any other tag gets OpponentAI.
		if (tag == "TeamPlayer") p.AddComponent<PlayerAI>();
		else p.AddComponent<OpponentAI>();
		p.AddComponent<PlayerController>().walkSpeed = 5;
		p.AddComponent<CharacterController>();
		p.AddComponent<Animation>();
		p.AddComponent<AudioSource>();
		Transform character = Make("Character2", 0, 0.9f, 0, 0, p.transform).transform;
		// Builds Character2/CTRL_GRP/global_CTRL with shadow_character2 under global_CTRL, and the
		// mesh directly under Character2.
		Transform global = Make("global_CTRL", 0, 0.9f, 0, 0, Make("CTRL_GRP", 0, 0.9f, 0, 0, character).transform).transform;
		Make("shadow_character2", 0, 0, 0, 0, global).AddComponent<Renderer>();
		Make("Mesh_polySurface30", 0, 0.9f, 0, 0, character).AddComponent<Renderer>();
		// Taken out of the scene along with all its children, so the prefab itself never gets
		// Awake, Start or Update.
		Host.Prefab(p);
		return p;
	}
}
