using UnityEngine;

public class GlobalAttackResult : MonoBehaviour {
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void OnClick()
    {
        // Returns to the map through the scene controller.
        SensesController.instance.ClickButton(ButtonsDefinition.MapButton);
    }
}
