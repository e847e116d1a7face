/*
 * Each LateUpdate damps this transform toward target over roughly time seconds, and drops target
 * once it is within 0.0001 units; SmoothMoveTo sets both.
 */
using UnityEngine;
/*
 * 使光标平滑移动
 */ 
public class SmoothMove : MonoBehaviour
{
	public Transform target;
	Transform t;
	public float time = 0.5F;
	Vector3 velocity = Vector3.zero;

	void Start()
	{
		t = transform;
	}

	public void SmoothMoveTo(Transform tar,float duraction){
		target=tar;
		time=duraction;
	}

	void LateUpdate()
	{	
		if(target!=null){
			t.position = Vector3.SmoothDamp(t.position, target.position, ref velocity, time);
			var dis = Vector3.Distance(t.position , target.position);
			if(dis<0.0001f){
				target=null;
			}
		}
	}
}
