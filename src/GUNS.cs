/// <summary>
/// Weapon identifiers numbered from zero; the last member, NULL, is an ordinary value, not a C#
/// null.
/// </summary>
public enum GUNS
{
	ak47_gold,
	m4a1_yin,
	M249_gold,
	Mg3_gold,
	blt_normal,
	Qbarrel,
	ak47_red,
	ak47_normal,
	m4a1,
	m4a1_gold,
	An94,
	Hk23,
	Hk23_gold,
	M60g,
	M249,
	blt,
	Trg42_gold,
	As50g,
	Sfgun,
	Spas12ex2_2,
	Balrog1,
	Anaconda,
	BOMB,
	NULL
}
