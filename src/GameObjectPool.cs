using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps inactive copies of a prefab and hands them out; a new copy is made when none is left.
/// </summary>
public class GameObjectPool
{
    private GameObject prefab;
    private List<GameObject> copies = new List<GameObject>();

    public GameObjectPool(GameObject prefab, int count)
    {
        this.prefab = prefab;
        for (int i = 0; i < count; i++)
        {
            NewCopy();
        }
    }

    GameObject NewCopy()
    {
        GameObject go = (GameObject)Object.Instantiate(prefab);
        go.SetActive(false);
        copies.Add(go);
        return go;
    }

    public GameObject Spawn(Vector3 position, Quaternion rotation)
    {
        // Destroyed copies are dropped.
        copies.RemoveAll(o => !o);
        GameObject go = copies.Find(o => !o.activeSelf);
        if (go == null)
        {
            go = NewCopy();
        }
        go.transform.position = position;
        go.transform.rotation = rotation;
        go.SetActive(true);
        return go;
    }
}
