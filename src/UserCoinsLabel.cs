/*
 * Keeps a label in step with document.userCoins. When the total changes, the label counts toward
 * the new value over roughly half a second instead of jumping. A change is noticed either through
 * the resetUserCoinsLabel message or by the check in Update each frame.
 */
using System;
using UnityEngine;

public class UserCoinsLabel : MonoBehaviour {
	private UILabel l;
	/// <summary>
	/// The value the label is counting toward.
	/// </summary>
	private int userCoinShoudBe;
	/// <summary>
	/// Real time of the previous Update, used for the frame length.
	/// </summary>
	private float time;
	private bool shoudStartAnimate;
	/// <summary>
	/// The label value when the current count began.
	/// </summary>
	private int preCoins;

	private void OnEnable() {
		l = gameObject.GetComponent<UILabel>();
		l.text = DocumentObject.instance.document.userCoins.ToString();
		Messenger.AddListener("resetUserCoinsLabel", resetUserCoinsLabel);

		time = Time.realtimeSinceStartup;
		userCoinShoudBe = DocumentObject.instance.document.userCoins;
		shoudStartAnimate = false;
	}

	// Update is called once per frame
	void Update () {
		// This catches changes to the total that were made without the message.
		if(userCoinShoudBe != DocumentObject.instance.document.userCoins) {
			resetUserCoinsLabel();
		}

		if(shoudStartAnimate) {
			int preCounter = Int32.Parse(l.text);
			// Each step is the whole difference scaled by the frame time over 0.5 s. Going from
			// 100 to 200 with 0.02 s frames gives 4 per frame, about 25 frames in all. A step of 0
			// is forced to 1 or −1 so that small differences still move.
			int addNum = (int)( (userCoinShoudBe - preCoins) * (Time.realtimeSinceStartup - time) / 0.5f) ;
			if(userCoinShoudBe > preCounter ) {
				addNum = addNum != 0? addNum: 1;
			} else {
				addNum = addNum != 0? addNum: -1;
			}

			// The value is clamped to the target instead of stepping past it, and the count stops
			// there.
			if((preCoins < userCoinShoudBe && preCounter + addNum >= userCoinShoudBe )
				 || (preCoins > userCoinShoudBe && preCounter + addNum <= userCoinShoudBe) ) {
				preCounter = userCoinShoudBe;
				shoudStartAnimate = false;
			} else {
				preCounter += addNum;
			}

			l.text = preCounter.ToString();
		}
		// Updated every frame, so the next step uses only that frame's length.
		time = Time.realtimeSinceStartup;
	}

	private void resetUserCoinsLabel() {
		userCoinShoudBe = DocumentObject.instance.document.userCoins;
		// The label text must parse as an int.
		preCoins = Int32.Parse(l.text);
		// A label already at the total has nothing to count.
		shoudStartAnimate = preCoins != userCoinShoudBe;
	}

	private void OnDisable() {
		try {
			Messenger.RemoveListener("resetUserCoinsLabel", resetUserCoinsLabel);
		} catch {
		}
	}
}
