/// <summary>
/// Seven mineral kinds numbered from zero; IronOre is the default value.
/// </summary>
public enum MineralClassify
{
	IronOre,
	AluminumOre,
	Manganeseore,
	GoldOre,
	TitaniumOre,
	BloodDiamond,
	SoulStone
}
