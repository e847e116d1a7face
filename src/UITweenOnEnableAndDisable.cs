/*
 * Plays this object's UITweener forward when the object is enabled and in reverse when it is
 * disabled.
 */
using UnityEngine;

public class UITweenOnEnableAndDisable : MonoBehaviour
{
		private void OnEnable ()
		{
				gameObject.GetComponent<UITweener> ().Play(true);
		}

		private void OnDisable ()
		{
				gameObject.GetComponent<UITweener> ().Play(false);
		}
}
