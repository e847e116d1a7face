/*
 * Serializable pairs of a GameObject with a name, grouped per level number.
 */
using UnityEngine;

[System.Serializable]
public class Collection
{
    public GameObject collection;
    public string name;
}

[System.Serializable]
public class LevelCollections
{
    public int level;
    public Collection[] collections;
}
