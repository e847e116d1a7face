/*
 * Each time the object is enabled, fills the report labels with the current global-attack
 * country's spent time, spent coins, base experience award and remaining HP.
 */
using UnityEngine;

public class BattleFieldReport : MonoBehaviour {

	public UILabel timeLabel;
	public UILabel battleLabel;
	public UILabel hpLabel;
	public UILabel expLabel;
	// Use this for initialization
	void OnEnable () {
		// Nulls the tweener's finish callback and event receiver, so no previously set handler
		// runs when the tween ends.
		gameObject.GetComponent<UITweener> ().callWhenFinished = null;
		gameObject.GetComponent<UITweener> ().eventReceiver = null;
		GlobalAttackModel country = DocumentObject.instance.document.country;
		timeLabel.text = GlobalAttackTimerLabel.FormatTime (country.spentTime);
		battleLabel.text = country.spentCoins + "";
		expLabel.text = country.baseAwardExp + " EXP";
		hpLabel.text = country.hpLeft + "";
	}
}
