/*
 * Freezes game time while this object exists, forcing it back to zero if reset, and restores
 * normal time when disabled or destroyed.
 */
using UnityEngine;

public class PasuleWhenShow : MonoBehaviour {
	void Awake()
	{
		Time.timeScale = 0;
	}
	
	void OnDisable()
	{
		Time.timeScale = 1;
	}
    private void Update()
    {
        if(Time.timeScale ==1){
            Time.timeScale = 0;
        }
    }

    void DestroySelf()
    {
        GameObject.Destroy(this.gameObject);
    }

    void OnDestroy()
    {
        Time.timeScale = 1;
    }
}
