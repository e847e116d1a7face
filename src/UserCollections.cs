/// <summary>
/// One flag per collection piece, named as in CollectionLabel and grouped by its bonus; true once
/// gathered.
/// </summary>
[System.Serializable]
public class UserCollections
{
    /// <summary>
    /// Scenes.Boot reads these fields by reflection and hands the 75 whose names don't start with
    /// "level" out five per level, in the order GetFields returns them. Removing one would leave
    /// level 15's last piece without a name.
    /// </summary>
    public bool grenade02, goldNugget, emerald, whiteHouse, supremeLordoftheRings;
    /// <summary>
    /// level1 to level15 are split between this group and the one that holds level5; Boot names
    /// each level's first piece "levelN".
    /// </summary>
    public bool level1, level2, level3, level4, level6, level7, level8, level9, level11, level12, level13, level14,
        bullet, medal01, pistolBullet, shield04, shield05, shield06, can, submachineGun, oilBarrels, medal07, medal08,
        goldBullion, nuclearWarhead, diamond, token, dragonJade, oilPainting, holyGrail;
    public bool dogTag, cigarette, antique, lotsOfDollors, palace;
    public bool level5, level10, level15, chocolate, shield02, shield03, bear, medal05, medal06, skull, redWine,
        LincolnSedan, chest, treasures, earth, grenade01, cross, tank, cigar, goldenAK;
    public bool lighter, compass, bomb, whiskey, missile01;
    public bool headHelmet, medal04, sapphire, oil, gamepad;
    public bool pistol, medal02, cannon, villa, crown;
    public bool shield01, medal03, ruby, medal09, ring;
    public bool helmet, shield07, missile02, sabre, ufo;
    public bool buckler, kettle, dagger, jewelry, aircraft;
}
