/*
 * Start sets the checkbox from the saved sound mute flag; SoundControll passes a mute state to
 * AudioController.
 */
using UnityEngine;

public class SoundCheckBox : MonoBehaviour {


    void Start() {
        gameObject.GetComponent<UICheckbox>().isChecked = DocumentObject.instance.document.isMuteSound;
    }
	// Update is called once per frame
	void Update () {
	
	}
    void SoundControll(bool isMute) {
        AudioController.instance.MuteSound(isMute);
    }
    
}
