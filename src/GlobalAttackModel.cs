/// <summary>
/// A country on the map and the state of an attack on it. Times are minutes, except spentTime,
/// which counts seconds.
/// </summary>
[System.Serializable]
public class GlobalAttackModel
{
    public string countryName;
    public int serialNumber;
    public int enterCoins;
    public float timeTotal;
    public float timeLeft;
    public int hpTotal;
    public int hpLeft;
    public int baseAwardExp;
    public int baseAwardCoins;
    public int spentCoins;
    public int spentTime;
    public int attackingExpCount;
}
