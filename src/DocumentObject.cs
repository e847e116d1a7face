using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the save document across scene loads. It loads it on Awake and saves it when the app
/// pauses or quits.
/// </summary>
public class DocumentObject : MonoBehaviour
{
    // Experience each level needs; what is left over counts towards the next.
    public const int ExpsPerLevel = 100;

    public static DocumentObject instance;

    public Document document;
    public List<LevelCollections> levelCollections = new List<LevelCollections>();
    public bool firstCollectTax = true;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
        document = Document.Load();
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            document.Save();
        }
    }

    void OnApplicationQuit()
    {
        document.Save();
    }

    /// <summary>
    /// The level never passes the number of collection levels; at the top, experience keeps adding up.
    /// </summary>
    public void AwardExps(int exp)
    {
        int level = document.userLevel;
        document.experience += exp;
        while (document.experience >= ExpsPerLevel && document.userLevel < levelCollections.Count)
        {
            document.experience -= ExpsPerLevel;
            document.userLevel++;
        }
        if (document.userLevel > level)
        {
            document.Save();
            Messenger.Broadcast("LevelUp");
        }
    }
}
