using UnityEngine;

public class PasuleGame : MonoBehaviour {

	bool isPasule;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Each click toggles the game between frozen (timeScale 0) and normal speed.
	/// </summary>
	void OnClick()
	{

		if(!isPasule)
		{

			Time.timeScale = 0;
			
		}
		else
		{

			Time.timeScale = 1;
		}

		isPasule = !isPasule;
	}
}
