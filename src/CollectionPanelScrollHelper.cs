using UnityEngine;

public class CollectionPanelScrollHelper : MonoBehaviour {
	// Use this for initialization
	void Start () {
		int count=DocumentObject.instance.levelCollections.Count;
		UISprite sprite = gameObject.GetComponent<UIScrollBar> ().background;
		sprite.type = UISprite.Type.Tiled;
		// The tiled background is widened by the level count, so 5 levels give 5× width.
		sprite.transform.localScale = Vector3.Scale(sprite.transform.localScale,new Vector3(count,1,1));
	}

	// Update is called once per frame
	void Update () {

	}
}
