/*
 * Shows one skill that can be upgraded. The title, description and icon come from a
 * SkillsUpgradeModel, and the current level is read from the shared skills object by property
 * name. Buy spends coins to raise the level by one step. The slider holds the level as tenths, so
 * level 3 is 0.3.
 */
using UnityEngine;

public class UISkill : MonoBehaviour
{
		public UILabel title;
		public UILabel price;
		public UILabel description;
		public UISlider skill;
		public UISprite icon;

		public SkillsUpgradeModel m;
		public Skills skills;

		public GameObject priceGroup;
		public GameObject buyButton;
		public GameObject toogle;
		
		public int priceValue;

		// Use this for initialization
		void Start ()
		{
				// SetSkills reads both m and skills, so m must already be assigned when Start
				// runs.
				skills = DocumentObject.instance.document.skills;
				SetSkills ();	
		}

		private void OnEnable ()
		{
				toogle.SetActive (false);
		}
	
		// Update is called once per frame
		void Update ()
		{
		
		}

		private void OnDisable ()
		{
		}

		public void setSkillUpgradeModel (SkillsUpgradeModel model)
		{
				m = model;

				title.text = model.title;
				description.text = model.description;
				
				icon.spriteName = model.iconName;

				SetSkills ();
		}

		public void Buy ()
		{
				// A full slider means level 10, and nothing more can be bought.
				if (skill.sliderValue < 1) {
						if (DocumentObject.instance.document.userCoins >= priceValue) {
				
								print (priceValue);
								DocumentObject.instance.document.userCoins -= priceValue;
								// UserCoinsLabel listens for this message and starts counting
								// toward the new total.
								Messenger.Broadcast ("resetUserCoinsLabel");
								skill.sliderValue += 0.1f;
								// The level is written back as slider tenths: 0.4 becomes 4, and
								// SetSkills then reads it again.
								Utils.SetModelValue (m.skillPropertiesName, skill.sliderValue * 10, skills);
								DocumentObject.instance.document.Reset ();
								SetSkills ();
						} else {
								PopupPanelsController.instance.ShowNotEnoughCoins (null);
						}
				}
		}

		private void SetSkills ()
		{
				var level = System.Convert.ToInt32 (Utils.GetModelValue (m.skillPropertiesName, skills));
				skill.sliderValue = level * 0.1f;
				if (level < 10) {
						// Levels 0 to 9 index the price list, so m.price needs at least ten
						// entries. At level 4 the price shown is m.price[4].
						priceValue = m.price [level];
						price.text = priceValue.ToString ();
				} else {
						// At level 10 there is no next price, so the price and the buy button are
						// hidden.
						priceGroup.SetActive (false);
						buyButton.SetActive (false);
				}
		}
}
