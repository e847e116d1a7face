using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The save file. The field initializers are a new player's values; a loaded file overwrites them.
/// The skill-driven values are computed from the skill levels on every read.
/// </summary>
public class Document
{
    public int userCoins = 100;
    public bool ad = true;
    public bool doubleCoins;
    public bool isMuteMusic;
    public bool isMuteSound;
    public bool tutorials = true;
    public int tutorialsPushedCoins = 50;
    public bool isInGlobalAttackMode;
    public GlobalAttackModel country;
    public bool isRaidCoinNeedToDrop;
    public int raidEventNeededCoins = 200;
    public int userLevel = 1;
    public int experience;
    public UserCollections userCollections = new UserCollections();
    public Skills skills = new Skills();
    public int countrySerialNumber = 1;
    // Names of the defeated countries, each ending with ';'.
    public string defeatedCountries = string.Empty;
    // A UTC FILETIME as decimal text.
    public string lastExitTime = DateTime.UtcNow.ToFileTimeUtc().ToString();

    static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "document.xml"); }
    }

    [XmlIgnore]
    public List<string> DefeatedCountries
    {
        get { return new List<string>(defeatedCountries.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries)); }
    }

    // Seconds per 5 coins of war tax.
    public int CoinTime { get { return 60 - 2 * skills.Conscription; } }
    public int CoinCapacity { get { return 100 + 25 * skills.Barrack; } }
    // Seconds.
    public int ArmyAttackTime { get { return 10 + 2 * skills.ArmyAttack; } }
    public int RaidTime { get { return 10 + skills.EliteDivision; } }
    public int AirborneCoinNum { get { return 10 + 2 * skills.BattlefieldSupply; } }

    // Special coins' percentages, named by GameController.SpecialCoins.percentage.
    public int Tireless() { return 5 + skills.Tireless; }
    public int Strangelove() { return 5 + skills.Strangelove; }
    public int Blockbuster() { return 5 + skills.Blockbuster; }
    public int RushedToSupport() { return 5 + skills.RushedToSupport; }

    /// <summary>
    /// The saved document, or a new player's one when there is no file.
    /// </summary>
    public static Document Load()
    {
        if (!File.Exists(FilePath))
        {
            return new Document();
        }
        using (StreamReader reader = new StreamReader(FilePath))
        {
            return (Document)new XmlSerializer(typeof(Document)).Deserialize(reader);
        }
    }

    public void Save()
    {
        using (StreamWriter writer = new StreamWriter(FilePath))
        {
            new XmlSerializer(typeof(Document)).Serialize(writer, this);
        }
    }

    /// <summary>
    /// Called after a skill level changes. The values above follow the levels, so saving is all
    /// that is left.
    /// </summary>
    public void Reset()
    {
        Save();
    }
}
