using UnityEngine;

/// <summary>
/// Unity stores serialized enum fields as integers, so inserting or reordering members changes what
/// existing scenes and prefabs load.
/// </summary>
[System.Serializable]
public enum PlayerType
{
	Defense,
	Midfilder,
	Attack,
	//to handle cam anchor position for the extreme available Players
	Defense_L,
	Defense_R,
	MidField_R,
	MidField_L,
	Attack_R,
	Attack_L,
	Attack_ext
}

[System.Serializable]
public enum CharacterState
{ 
    Idle,
    Walking,
    Trotting,
    Running,
    Jumping,
	Shooting,
	H_Tackling,
	S_Tackling,
}
[System.Serializable]
public enum Side
{
	UserSideLeft,
	UserSideRight,
	ComputerSideLeft,
    ComputerSideRight,
    UserSide,
	ComputerSide

}

[System.Serializable]
public enum State
{
	Idle,
	DefendingLeft,
	DefendingRight
}

// these tags are prefix tags for the GameObject with these tags has apropriate position so that subsequently we won't need to fix their position separately
//We just need to assign their tags.
[System.Serializable]
public enum PlayFormation
{
	F221,
	F212,
	F122

}

[System.Serializable]
public enum WorldCupResult
{
	Playing,
	SemifinalPlaying,
	FinalPlaying,
	Won,
	Lost
}

[System.Serializable]
public enum ResultType
{
	Playing,
	SecondTry,			// if opp is away team
	StandBy,	// playing to determine wheather the user will be relagated to second minor league
	Promotion,
	Demotion,
	Champion,
	LuckyToBeInMinorLeague
}

// rotated tags for images for different Flashwindow conditions/types
[System.Serializable]
public enum FlashWindowType
{
	Goal,
	Foul,
	Penalty,
	HalfTime,
	FullTime
}
[System.Serializable]
public enum ShootType
{
	
	Pass,
	Shoot
}
[System.Serializable]
public enum PoolTag
{
	PoolA,
	PoolB // Standby can only be inYoupool or in opp pool
}
