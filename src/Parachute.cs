/*
 * Lifts its parent's rigidbody upward each physics step, renames the parent, and destroys itself
 * after destoryTime seconds.
 */
using UnityEngine;

public class Parachute : MonoBehaviour {

	public float  force = 6.0f;
	public float  destoryTime = 1.5f;
	
	// Use this for initialization
	void Start () {
		GameObject.Destroy(gameObject, destoryTime);
		transform.parent.name = "jinbi";
	}
	
	void FixedUpdate () {
		 transform.parent.rigidbody.AddForce(Vector3.up * force);
	}
}
