/*
 * Shows the user's coins and, on each userCoinChanged message, counts the label from its shown
 * value toward the new total over about half a second, stepping every third frame.
 */
using UnityEngine;

public class ShowUserCoins : MonoBehaviour
{
	UILabel l;
	int userCoinShoudBe;
	int preCoins;
	bool shoudStartAnimate;
	float time;

	void Awake(){
		l = gameObject.GetComponent<UILabel> ();
	}

	void OnEnable(){
		Messenger.AddListener("userCoinChanged",userCoinChanged);
		l.text = DocumentObject.instance.document.userCoins.ToString();
		time = Time.realtimeSinceStartup;
		shoudStartAnimate = false;
	}

	void OnDisable(){
		try{
			Messenger.RemoveListener ("userCoinChanged", userCoinChanged);
		}catch{}
	}

	public void userCoinChanged(){
		userCoinShoudBe = DocumentObject.instance.document.userCoins;
		preCoins = int.Parse(l.text);
		if (Mathf.Abs (userCoinShoudBe - preCoins) < 2) {
			l.text = userCoinShoudBe + "";
		}
		shoudStartAnimate = true;
	}

	void Update(){
		if (Time.frameCount % 3 == 0) {				
			if (shoudStartAnimate) {
				//有动画
				int preText = int.Parse (l.text);
				// The step is the full change scaled by the time since the last step over 0.5 s; a
				// change of 100 after 0.05 s gives 10.
				int step = (int)((userCoinShoudBe - preCoins) * (Time.realtimeSinceStartup - time) / (0.5f));
				// A step that rounds to 0 would stall, so it is forced to 1 toward the target.
				if (userCoinShoudBe > preText) {
					step = step != 0 ? step : 1;
				
				} else if (userCoinShoudBe < preText) {
					step = step != 0 ? step : -1;
				
				}
				//结束条件
				if ((preCoins < userCoinShoudBe && preText + step >= userCoinShoudBe) || (preCoins > userCoinShoudBe && preText + step <= userCoinShoudBe)) {		
					preText = userCoinShoudBe;
					shoudStartAnimate = false;			
				} else {			
					preText += step;		
				}
				l.text = preText + "";
			}
			this.time = Time.realtimeSinceStartup;
		}
	}
}
