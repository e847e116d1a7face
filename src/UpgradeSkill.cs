using UnityEngine;

public class UpgradeSkill : MonoBehaviour
{
		public UISkill skill;

		// Use this for initialization
		void Start ()
		{
		
		}
	
		// Update is called once per frame
		void Update ()
		{
		
		}

		void OnClick ()
		{
		}
}
