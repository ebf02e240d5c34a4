/// <summary>
/// Five prop kinds whose names and numbers match the first five EQUIPEDType members, in different
/// case.
/// </summary>
public enum PropsClassify
{
	Gloves,
	Armor,
	Medical,
	Grenade,
	Decoy
}
