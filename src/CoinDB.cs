using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The coin table's saved pieces, one XML file under the data folder.
/// </summary>
public class CoinDB
{
    public static readonly CoinDB Instance = new CoinDB();

    static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "coins.xml"); }
    }

    public List<Model> LoadCoinsTransform()
    {
        if (!File.Exists(FilePath))
        {
            return new List<Model>();
        }
        using (StreamReader reader = new StreamReader(FilePath))
        {
            return (List<Model>)new XmlSerializer(typeof(List<Model>)).Deserialize(reader);
        }
    }

    public void SaveModels(List<Model> models)
    {
        using (StreamWriter writer = new StreamWriter(FilePath))
        {
            new XmlSerializer(typeof(List<Model>)).Serialize(writer, models);
        }
    }

    /// <summary>
    /// Forgets the saved table, so the next game starts with an empty one.
    /// </summary>
    public static void Reset()
    {
        File.Delete(FilePath);
    }
}
