/*
 * Turns each finished touch on this collider into a new coin dropped above the hit point, while
 * isPasule is false, time runs and usable coins remain. ActiveCoinClick shows or hides the object,
 * and with it this handling.
 */
using UnityEngine;

public class TouchWithObject : MonoBehaviour {

	private GameObject parentobject;
	private GameObject[] coins;
	private Quaternion defaultObjQ;
	
	void Start () {
        Messenger.AddListener<bool>("ActiveCoinClick", ActiveCoinClick);
        defaultObjQ = new Quaternion(0, 0, 0, 0);
        parentobject = GameController.Instance().parentCoinObject;
		
	}

    void OnDestroy()
    {
        try
        {
            Messenger.RemoveListener<bool>("ActiveCoinClick", ActiveCoinClick);
        }
        catch { }
    }
	
	void Update () {
			if(!GameController.Instance().isPasule&&GameController.Instance().getCurrtentUseAbleCoin()>0&&Time.timeScale>0)
		{
			foreach(Touch touch in Input.touches)
			{
				if(touch.phase == TouchPhase.Ended)
				{
					Ray ray = Camera.main.ScreenPointToRay(touch.position);
					RaycastHit hit;
					if (collider.Raycast(ray, out hit, 50))
					{
							// With no user coins left, the not-enough-coins popup shows and the
							// rest of this frame's touches are skipped.
							if(DocumentObject.instance.document.userCoins<=0){
								PopupPanelsController.instance.ShowNotEnoughCoins(null);
								return;
						}
							
						// The coin spawns at height 15 over the touched point, so a hit at (2, 0,
						// 5) gives (2, 15, 5).
						Vector3 clickPoint=new Vector3(hit.point.x,15,hit.point.z);
						GameObject coin=GameController.Instance().createANomalCoinAt(clickPoint,defaultObjQ);
						coin.transform.parent=parentobject.transform;
						GameController.Instance().useOneCoin();
					}
				
				}	
			}
		}
		if(Time.timeScale>0&&GameController.Instance().isPasule){
			GameController.Instance().isPasule=false;
		}

		return;
		}
		
		
    public void ActiveCoinClick(bool active)
    {
        gameObject.SetActive(active);
    }
    
}
