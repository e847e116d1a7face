/*
 * Component whose enable and disable callbacks have empty bodies.
 */
using UnityEngine;

public class MSAACamera : MonoBehaviour {

	void OnEnable () {
	}

	void OnDisable()
	{
	}
}
