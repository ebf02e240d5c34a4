/*
 * Declares enums for weapon kinds and for enemy behaviour. GangsterStateCS, SangShiState,
 * ZombieState and ZState list top-level states. The other upper-case enums list sub-states, one
 * enum per state, and each gives its first member, None, the value 0, so a default value selects
 * no sub-state.
 */
using UnityEngine;

public enum READYFIGHTCS
{
	None,
	idle,
	crouch_idle,
}
public enum WPType
{
	ALLWP,                  //所有武器 用于pool查询
	SNIPERWP, 				//狙击枪
	RIFLEWP, 				//步枪
	SHOTGUN,				//单管
	HeavyMachineGun,        //重机枪
	HandGun,                //手枪
	MAINGUN,                //主武器
	SUBGUN,                 //副武器
}

public enum GangsterStateCS
{
	Idle,
	Hide,
	RandomWalk,
	ReadyFight,
	Fighting,
	FindingPlayer,
	Reload,
	Die
}
/// <summary>
/// Same members and values as READYFIGHTCS.
/// </summary>
public enum IDLECS
{
	None = 0,
	idle,
	crouch_idle,
};
public enum RANDOMWALKCS
{
	None = 0,
	walk,
	run,
};
public enum READYFIGHTSS
{
	None = 0,
	idle,
};
public enum FIGHTINGCS
{
	None = 0,
	walk_shoot,
	run_shoot,
	shoot,
	crouch_shoot,
};
public enum FINDINGPLAYERCS
{
	None = 0,
	walk,
	run,
};
public enum RELOADCS
{
	None = 0,
	run_reload,
	stand_reload,
	crouch_reload,
};
public enum DIECS
{
	None = 0,
	death_crouch,
	death1,
	death2,
	death3,
};
public enum HIDECS
{
	None = 0,
	walk,
	run,
};

/// <summary>
/// Shares its members with ZState but not their order: here FightingEggObj is 6, FindingPlayer 7
/// and FindingDestroyObj 8, while ZState gives them 8, 6 and 7, so casting between the two changes
/// the state.
/// </summary>
public enum SangShiState
{
	Idle,
	Hide,
	RandomWalk,
	ReadyFight,
	Fighting,
	FightingDestroyObj,
	FightingEggObj,
	FindingPlayer,
	FindingDestroyObj,
	FindingEggObj,
	Die
}

public enum ZombieState
{
	Idle,
	Hide,
	RandomWalk,
	ReadyFight,
	Fighting,
	FindingPlayer,
	Die
}
public enum SKILLZ
{
	None = 0,
	skill,
	shootnear
}
public enum ZState
{
	Idle,
	Hide,
	RandomWalk,
	ReadyFight,
	Fighting,
	FightingDestroyObj,
	FindingPlayer,
	FindingDestroyObj,
	FightingEggObj,
	FindingEggObj,
	Die
}
public enum IDLEZB
{
	None = 0,
	idle,
};
public enum RANDOMWALKZB
{
	None = 0,
	walk,
	run,
};

public enum READYFIGHTZB
{
	None = 0,
	idle,
};
public enum FIGHTINGZB
{
	None = 0,
	shoot,
};
public enum FINDINGPLAYERZB
{
	None = 0,
	walk,
	run,
};
public enum DIEZB
{
	None = 0,
	death1,
	death2,
	death3,
};
public enum HIDEZB
{
	None = 0,
	walk,
	run,
};
public enum READYFIGHTZ
{
	None = 0,
	idle1,
	idle2,
}
public enum READYFIGHTB
{
	None = 0,
	idle1,
	idle2,
}
public enum SKILLB
{
	None = 0,
	skill,
	shootnear
}
