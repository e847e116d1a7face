/*
 * Answers the ShowCollectionDetailPanel message by showing this panel, setting its effect text,
 * and replacing the preview child with a copy of the named collection's model for the given level.
 */
using UnityEngine;

public class CollectionDetailPanel : MonoBehaviour {

	GameObject collectionDetailPanle;
	public GameObject collectionDetailObject;

	// Use this for initialization
	void Start () {
		collectionDetailPanle=gameObject;
		// The listener is added before the panel hides itself, so the delegate is still called
		// while the panel is inactive; OnDestroy removes it.
		Messenger.AddListener<string, int> ("ShowCollectionDetailPanel", ShowCollectionDetailPanel);
		collectionDetailPanle.SetActive (false);
	}

	void OnDestroy(){
		try{
			Messenger.RemoveListener<string, int> ("ShowCollectionDetailPanel", ShowCollectionDetailPanel);
		}
		catch{}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ShowCollectionDetailPanel(string collectionName,int level){
		collectionDetailPanle.SetActive (true);
		collectionDetailPanle.GetComponent<UITweener> ().Play (true);
		collectionDetailPanle.GetComponentInChildren<CollectionLabel> ().ShowCollectionText (collectionName);
		GameObject detailCollection = null;
		LevelCollections levelCollections=DocumentObject.instance.levelCollections.Find((LevelCollections cs) => {
			if(cs.level==level){
				return true;
			}
			return false;
		});
		foreach (Collection co in levelCollections.collections) {
			if (co.name.Equals (collectionName)) {
				detailCollection = co.collection;
				break;
			}
		}
		// Destroy takes effect at the end of the frame, so the child count stays the same and the
		// index loop reaches every old preview child.
		for (int i=0; i<collectionDetailObject.transform.GetChildCount (); i++) {
			Destroy (collectionDetailObject.transform.GetChild (i).gameObject);
		}
		if (detailCollection != null) {
			GameObject go = (GameObject)Instantiate (detailCollection);
	
			// Physics components are removed from the copy at once, so the preview model is for
			// display only.
			DestroyImmediate (go.GetComponent<Rigidbody> ());
			DestroyImmediate (go.GetComponent<MeshCollider> ());
			go.layer = collectionDetailObject.layer;
			go.transform.parent = collectionDetailObject.transform;

			go.transform.localScale = detailCollection.transform.localScale;
			go.transform.localPosition=Vector3.zero;
		}
	}
}
