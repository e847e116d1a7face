/*
 * Controls the map button during the tutorial. Once no coins remain to push, it shows the button
 * with a copy of the arrow as a child and removes this component. While coins remain, it hides an
 * active button and waits for a "TutorialsJudgeMent" message to check again. Outside the tutorial
 * it just removes itself.
 */
using UnityEngine;

public class NomalGameMapButton : MonoBehaviour {

	public GameObject arrow;

	private GameObject map;

	// Use this for initialization
	void Start () {
		map=this.gameObject;
		TutorialsJudgeMent ();
	}

	void TutorialsJudgeMent()
	{
		if (DocumentObject.instance.document.tutorials) {
			if(DocumentObject.instance.document.tutorialsPushedCoins<=0){
				map.SetActive (true);
				if(arrow!=null){
					GameObject targetArrow= (GameObject)Instantiate(arrow);
					targetArrow.transform.parent=map.transform;
					targetArrow.transform.localScale=arrow.transform.localScale;
					targetArrow.transform.localPosition=arrow.transform.localPosition;
					targetArrow.transform.localRotation=arrow.transform.localRotation;
				}
				// Destroy(this) removes only this component; its OnDestroy then unregisters the
				// listener, ignoring errors if none was added.
				Destroy(this);
			}else if(map.activeInHierarchy){
				map.SetActive(false);
				Messenger.AddListener("TutorialsJudgeMent",new Callback(TutorialsJudgeMent));
			}
		} else {
			Destroy(this);
		}
	}
	void OnDestroy() {
		try{
			Messenger.RemoveListener("TutorialsJudgeMent",new Callback(TutorialsJudgeMent));
		}catch{
		}
	}
}
