using UnityEngine;

/// <summary>
/// Confirmation dialog: SetData sets the message and callbacks, and either button runs its callback
/// and destroys the panel; a null cancel callback is skipped.
/// </summary>
public class ConformPanel : MonoBehaviour
{
	public UILabel label;
    public Callback onConform;
    public Callback onCancel;


	public void OnConform(){
        onConform();
		Destroy (gameObject);
	}

	public void OnCancel(){
        if (onCancel != null)
            onCancel();
		Destroy (gameObject);
	}

	public void SetData(string msg, Callback conform, Callback cancel){
		label.text = msg;
		onConform = conform;
		onCancel = cancel;
	}
}
