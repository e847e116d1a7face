/*
 * Start sets the checkbox from the saved music mute flag; MusicControll passes a mute state to
 * AudioController.
 */
using UnityEngine;

public class MusicCheckBox : MonoBehaviour {

    void Start() {
        gameObject.GetComponent<UICheckbox>().isChecked = DocumentObject.instance.document.isMuteMusic;
    }
	// Update is called once per frame
	void Update () {
	
	}

    void MusicControll(bool isMute) {
        AudioController.instance.MuteMusic(isMute);
    }
}
