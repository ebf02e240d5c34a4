/// <summary>
/// Eight equipment kinds, GLOVES through RADAR, numbered from zero in order.
/// </summary>
public enum EQUIPEDType
{
	GLOVES,
	ARMOR,
	MEDICAL,
	GRENADE,
	DECOY,
	MAINGUN,
	SUBGUN,
	RADAR
}
