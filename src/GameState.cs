/// <summary>
/// Twenty-one game states numbered from zero in declared order; GAMEFIRST, being zero, is the
/// default value.
/// </summary>
public enum GameState
{
	GAMEFIRST,
	GAMEPLAY,
	GAMEMENU,
	GAMESWITCHWEAPONS,
	GAMESETTING,
	GAMESHOP,
	GAMEEQUIP,
	GAMEPROFILE,
	GAMEOVER,
	GAMESTORE,
	GAMEMAP,
	GAMERECOMMAND,
	GAMEMODE,
	GAMEZOMBIELEVEL,
	GAMEMSG,
	GAMECOMPOSE,
	GAMELUCKYSPINNER,
	GAMEPAUSE,
	GAMETUIJIAN,
	GAMENOCOINS,
	GAMEEXIT
}
