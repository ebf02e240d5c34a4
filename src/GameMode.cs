/// <summary>
/// Three game modes; CompetitiveMode is zero and so the default value.
/// </summary>
public enum GameMode
{
	CompetitiveMode,
	ZombieMode,
	MixedMode
}
