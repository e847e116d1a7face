/*
 * Fills one level's row of collection items: a "Level N" title, a lock shown when the user's level
 * is below N, and one sprite per collection.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelCollectionsHelper : MonoBehaviour {
    public UILabel title;
    public List<UISprite> collectionSprites;
    public GameObject locked;
	// Use this for initialization
    void Start()
    {
    }
	
    public void SetData(LevelCollections levelCollections)
    {
        this.title.text = "Level " + levelCollections.level;
        if(DocumentObject.instance.document.userLevel < levelCollections.level)
        {
            this.locked.SetActive(true);
        }
        // collectionSprites needs at least as many entries as collections. Each sprite and its
        // parent take the collection's name, and MakePixelPerfect resizes the sprite to its native
        // size.
        for(int i = 0; i < levelCollections.collections.Length; i++)
        {
            this.collectionSprites[i].transform.parent.name = levelCollections.collections[i].name;
            this.collectionSprites[i].spriteName = levelCollections.collections[i].name;
            this.collectionSprites[i].MakePixelPerfect();
        }
    }

    void Update()
    {
    }
}
