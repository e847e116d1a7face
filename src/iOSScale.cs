/*
 * Pinch-to-zoom for an NGUI camera. Each LateUpdate reads the pinch delta, scales it down and
 * shrinks the viewport's fullSize and the draggable camera's scale by the same amount.
 */
using UnityEngine;

public class iOSScale : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}



	void LateUpdate ()
	{

		float delta = 0;
		Quaternion rotate = transform.rotation;
		
		// Calculate runs before the deltas are read.
		DetectTouchMovement.Calculate ();
		
		if (Mathf.Abs (DetectTouchMovement.pinchDistanceDelta) > 0)
		{
			delta = DetectTouchMovement.pinchDistanceDelta;
		}
		
		if (Mathf.Abs (DetectTouchMovement.turnAngleDelta) > 0)
		{
			Vector3 rotationDeg = Vector3.zero;
			rotationDeg.z = -DetectTouchMovement.turnAngleDelta;
			rotate *= Quaternion.Euler (rotationDeg);
		}
		// A pinch delta of 30 becomes 0.1, so a fullSize of 1.0 goes to 0.9.
		delta /= 300;
		UIViewport v = gameObject.GetComponent<UIViewport>();
		// The change is applied only while the result stays between 0.3 and 1.5; otherwise this
		// frame's pinch is ignored.
		if ( (v.fullSize - delta) > 0.3f && (v.fullSize - delta) < 1.5) {
			v.fullSize -= delta;
			gameObject.GetComponent<UIDraggableCamera>().scale -= new Vector2(delta, delta);
		}
			
	}

}
