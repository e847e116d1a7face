/*
 * Each round waits 0.5 s, shows the renderer for 0.8 s and hides it; after count rounds the object
 * is destroyed, so count 3 lasts 3.9 s.
 */
using UnityEngine;
using System.Collections;

public class TapHere : MonoBehaviour {

	public int count=3;

	void Start () {
		StartCoroutine ("TapHereAnimation");
	}

	IEnumerator TapHereAnimation(){
		for (int i=0; i<count; i++) {
			yield return new WaitForSeconds(0.5f);
			gameObject.renderer.enabled=true;
			yield return new WaitForSeconds(0.8f);
			gameObject.renderer.enabled=false;
		}
		Destroy (gameObject);
	}
}
