/*
 * Enables each collection button only if the user's collections model holds true under the
 * button's object name; a click broadcasts that name and its level.
 */
using UnityEngine;

public class CollectionButtonClick : MonoBehaviour {

	// Use this for initialization
	string name;
	void Start () {
		name = this.gameObject.name;
		OnEnable ();
	}

	void OnEnable(){
		if (name == null) {
			return;		
		}
		bool active = System.Convert.ToBoolean(Utils.GetModelValue(name,DocumentObject.instance.document.userCollections));
	
		gameObject.GetComponent<UIButton> ().isEnabled = active;
	}

	void OnClick(){
		string levelName = this.transform.parent.parent.name;
		// A grandparent named "Level 03" splits on the space and gives 3.
		int level = int.Parse (levelName.Split (' ') [1]);
		Messenger.Broadcast<string, int> ("ShowCollectionDetailPanel", this.gameObject.name, level);
	}
}
