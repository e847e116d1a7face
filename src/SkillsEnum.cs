/// <summary>
/// Nine skill identifiers, implicitly numbered zero to eight in declaration order.
/// </summary>
public enum SkillsEnum
{
	ArmyAttack,
	Conscription,
	Barrack,
	EliteDivision,
	Tireless,
	BattlefieldSupply,
	Strangelove,
	Blockbuster,
	RushedToSupport
}
