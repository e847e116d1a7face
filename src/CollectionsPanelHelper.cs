/*
 * Creates a prefab row for each level collection, passes it its data and names it by level, then
 * repositions the grid.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectionsPanelHelper : MonoBehaviour {
	public GameObject levelCollectionsPrefab;
	// Use this for initialization
	void Start () {
		List<LevelCollections> levels=DocumentObject.instance.levelCollections;
		foreach(LevelCollections lvc in levels){
			GameObject obj=(GameObject)Instantiate(levelCollectionsPrefab);
			obj.transform.parent=gameObject.transform;
			obj.transform.localScale=Vector3.one;
			obj.transform.localPosition=Vector3.zero;
			obj.GetComponent<LevelCollectionsHelper>().SetData(lvc);
			// D2 pads the level, so level 3 becomes "Level 03", the form that
			// CollectionButtonClick splits on the space.
			obj.name=("Level " + lvc.level.ToString("D2"));
		}
		gameObject.GetComponent<UIGrid> ().Reposition ();
	}

	// Update is called once per frame
	void Update () {
	
	}
}
