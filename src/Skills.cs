/// <summary>
/// The level, 0 to 10, of each skill, one field per SkillsEnum member with the same name.
/// </summary>
[System.Serializable]
public class Skills
{
    public int ArmyAttack;
    public int Conscription;
    public int Barrack;
    public int EliteDivision;
    public int Tireless;
    public int BattlefieldSupply;
    public int Strangelove;
    public int Blockbuster;
    public int RushedToSupport;
}
