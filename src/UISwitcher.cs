/*
 * Central panel navigator for the game's NGUI panels. Button clicks arrive through the ButtonClick
 * message, and other Messenger events call the Show methods; each one activates panels and plays
 * their tweens. Time.timeScale and GameController's isPasule flag pause or resume play. backQueue
 * is a stack of open menu panels, and Back pops its top. previousPanel records the panel being
 * faded out so that DeactivePreviousPanel can hide it later. currentGamingPanle is the in-game
 * HUD, which ResetGamingUI picks from the normal and the global attack panels.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISwitcher : MonoBehaviour
{
		public GameObject mainPanel;
		public GameObject bankPanel;
		public GameObject collectionPanel;
		public GameObject gameingUIPanel;
		public GameObject pasulePanel;
		public GameObject storePanle;
		public GameObject commonPanel;
		public GameObject processingPanel;
		public GameObject alertPanle;
		public GameObject collectionDetailPanle;
		public GameObject globalAttackGameUIPanel;
		public GameObject globalAttackPanel;

		/// <summary>
		/// The panel just left. DeactivePreviousPanel deactivates it and sets this back to null.
		/// </summary>
		public GameObject previousPanel;
		public GameObject globalAttackConformPanel;
		public GameObject conformPanel;
		public GameObject globalAttackResultPanel;
		/// <summary>
		/// Assigned only by ResetGamingUI, which Start calls first, so the click cases that use it
		/// already have a value.
		/// </summary>
		private GameObject currentGamingPanle;

		public GameObject battlefieldReportPanel;

		/// <summary>
		/// The last entry is the visible menu panel, and Back removes it. An empty stack means
		/// gameplay is showing with no menu on top.
		/// </summary>
		public List<GameObject> backQueue = new List<GameObject> ();

		/// <summary>
		/// Real time of the last accepted click, used to drop repeated clicks.
		/// </summary>
		private float lastClickTime = 0;


		public GameObject mainCamera;

		void Start ()
		{
				ResetGamingUI ();

				// Play starts paused behind the main menu.
				Time.timeScale = 0;
				GameController.Instance().isPasule = true;
				
				Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Small);
				
				// The main panel is the base of the stack, so Back from a menu opened here returns
				// to it.
				backQueue.Add (mainPanel);
				
				Messenger.AddListener<ButtonsDefinition> ("ButtonClick", clickButton);
				Messenger.AddListener<bool> ("ShowProgressingPanel", ShowProgressingPanel);
				Messenger.AddListener<string> ("ShowAlertPanle", ShowAlertPanle);
				Messenger.AddListener<string, Callback> ("ShowAlertPanleWithCallBack", ShowAlertPanleWithCallBack);
				Messenger.AddListener<string> ("ShowGlobalAttackAlertPanle", ShowGlobalAttackAlertPanle);

				Messenger.AddListener<string,int> ("ShowCollectionDetailPanel", ShowCollectionDetailPanel);

				Messenger.AddListener<GlobalAttackModel, Callback, Callback> ("ShowGlobalAttactConformPanel", ShowGlobalAttactConformPanel);

				Messenger.AddListener ("ResetGamingUI", ResetGamingUI);

				Messenger.AddListener<string, Callback, Callback> ("ShowConformPanel", ShowConformPanel);

				Messenger.AddListener ("ShowGlobalAttackResultPanel", ShowGlobalAttackResultPanel);

				Messenger.AddListener ("DefeatACountry", DefeatACountry);

				Messenger.AddListener ("ShowBattlefieldReportPanel", ShowBattlefieldReportPanel);

		}
		
		private void showGamingUI ()
		{
				
		}
		
		public void clickButton (ButtonsDefinition button)
		{

				// Real time is used because timeScale is often 0 here. Only accepted clicks move
				// lastClickTime: a click at 10.0 s is accepted, one at 10.2 s is dropped, and one
				// at 10.35 s is accepted.
				if (Time.realtimeSinceStartup - lastClickTime < 0.3f) {
						return;
				} else {
						lastClickTime = Time.realtimeSinceStartup;
				}
				
				
				// The camera is off by default, and only the cases that return to play or show the
				// pause panel turn it back on.
				mainCamera.SetActive (false);
				bool isForwardTween = true;
				switch (button) {
				// Play starts the game. Time resumes, the main panel becomes previousPanel so it
				// can be hidden later, and the HUD is activated. The stack is emptied, so a menu
				// opened during play puts the HUD at its base.
				case ButtonsDefinition.PlayButton:
						isForwardTween = false;
						mainCamera.SetActive (true);
				
						Time.timeScale = 1;
						GameController.Instance ().isPasule = false;
				
						previousPanel = mainPanel;
				
						currentGamingPanle.SetActive (true);
				
						TweenAlpha (mainPanel.GetComponent<TweenAlpha> (), true);
						TweenAlpha (currentGamingPanle.GetComponent<UITweener> (), true);
						backQueue.Clear ();
						break;
				// Both buttons open the bank panel.
				case ButtonsDefinition.GetMoreButton:
				case ButtonsDefinition.BankButton:
						ShowPanelsWithBackButton (bankPanel);
						break;
				// Back plays every tweener under the top panel in reverse, pops it, and
				// reactivates the new top. It needs at least one entry in backQueue. With [HUD,
				// bank], bank is popped and [HUD] is left; the common panel is reversed, the
				// camera is turned on and time runs again.
				case ButtonsDefinition.BackButton:
						previousPanel = backQueue [backQueue.Count - 1];
				
						foreach (UITweener ta in previousPanel.GetComponentsInChildren<UITweener>()) {
								TweenAlpha (ta, false);
						}
						backQueue.RemoveAt (backQueue.Count - 1);

						if (backQueue.Count >= 1) {
								backQueue [backQueue.Count - 1].SetActive (true);
						}

						if (backQueue.Count == 1) {
								TweenAlpha (commonPanel.GetComponent<TweenAlpha> (), false);
								// Returning to the pause panel only restores the camera; time
								// stays stopped.
								if (backQueue [backQueue.Count - 1] == pasulePanel) {
										mainCamera.SetActive (true);
								} else if (backQueue [backQueue.Count - 1] == currentGamingPanle) {
										mainCamera.SetActive (true);
										Time.timeScale = 1;
								}
						}
						break;
				case ButtonsDefinition.CollectionButton:
						ShowPanelsWithBackButton (collectionPanel);
						break;
				case ButtonsDefinition.StoreButton:
						ShowPanelsWithBackButton (storePanle);
						break;
				// Pause stops time and shows the pause panel. The stack is reset so that the pause
				// panel is its only entry.
				case ButtonsDefinition.PauseButton:
						isForwardTween = false;
				
						mainCamera.SetActive (true);
				
						Time.timeScale = 0;
						GameController.Instance ().isPasule = true;
						pasulePanel.SetActive (true);
						TweenAlpha (pasulePanel.GetComponent<UITweener> (), true);
						backQueue.Clear ();
						backQueue.Add (pasulePanel);
						break;
				// Map pauses play and pushes the global attack panel on top of the current stack
				// without clearing it. The HUD's tween is played in reverse.
				case ButtonsDefinition.MapButton:
						Time.timeScale = 0;
						GameController.Instance ().isPasule = true;
				
				
						globalAttackPanel.SetActive (true);
						TweenAlpha (globalAttackPanel.GetComponent<UITweener> (), true);
						TweenAlpha (currentGamingPanle.GetComponent<UITweener> (), false);
				
						backQueue.Add (globalAttackPanel);
						break;
				// Fallback pauses and asks for confirmation through ShowConformPanel, a handler
				// this class itself registers. The [FFFF33]…[-] markup colours the country name in
				// NGUI.
				case ButtonsDefinition.FallbackButton:
						Time.timeScale = 0;
						GameController.Instance ().isPasule = true;
						mainCamera.SetActive (true);

						Messenger.Broadcast<string,
    Callback,
    Callback>("ShowConformPanel", "You are attacking [FFFF33]" + DocumentObject.instance.document.country.countryName + "[-]. Are you sure you want to abort the attack?", () => {
								// On confirm the game leaves global attack mode and clears the
								// country, and ResetGamingUI then picks the normal HUD. Both
								// answers resume play.
								DocumentObject.instance.document.isInGlobalAttackMode = false;
                DocumentObject.instance.document.country = null;

								Messenger.Broadcast ("ResetGamingUI");
								Time.timeScale = 1;
								GameController.Instance().isPasule = false;
				}, () => {
								Time.timeScale = 1;
								GameController.Instance().isPasule = false;
				});

						break;
				// Back from the map resumes play and shows the HUD again. The map panel is not
				// popped here; DeactivePreviousPanel removes it when it is the only entry.
				case ButtonsDefinition.GlobalAttackBackButton:
						TweenAlpha (globalAttackPanel.GetComponent<UITweener> (), false);
						mainCamera.SetActive (true);
				
						Time.timeScale = 1;
						GameController.Instance ().isPasule = false;
						previousPanel = globalAttackPanel;
				
						currentGamingPanle.SetActive (true);
				
						TweenAlpha (currentGamingPanle.GetComponent<UITweener> (), true);
						break;
				// Resume plays the pause panel's tween in reverse, restarts time and empties the
				// stack.
				case ButtonsDefinition.ResumeButton:
						isForwardTween = false;
				
						mainCamera.SetActive (true);
				
						Time.timeScale = 1;
						GameController.Instance ().isPasule = false;
						
						TweenAlpha (pasulePanel.GetComponent<UITweener> (), false);
						previousPanel = pasulePanel;
				
						backQueue.Clear ();
						break;
				// Menu hides the pause panel at once and reverses the HUD, marking it for
				// deactivation. The main panel becomes the only entry in the stack again.
				case ButtonsDefinition.MenuButton:
						pasulePanel.SetActive (false);
				
						previousPanel = currentGamingPanle;
						TweenAlpha (currentGamingPanle.GetComponent<UITweener> (), false);
				
						mainPanel.SetActive (true);
						TweenAlpha (mainPanel.GetComponent<TweenAlpha> (), false);
				
						backQueue.Clear ();
						backQueue.Add (mainPanel);
						break;
				// These two cases only call static display methods and change no panel state.
				case ButtonsDefinition.RebmobButton:
                                TapForTap.ShowAppWall();
						break;
				case ButtonsDefinition.MoreGamesButton:
                                TapForTap.ShowInterstitial();
						break;
				default:
						print ("nothing to do");
						break;
				}
		}
		
		/// <summary>
		/// Hides the panel recorded in previousPanel. When one panel is left in the stack, the
		/// shared common panel is hidden too. If the panel being hidden is the map panel and it is
		/// that sole entry, it is dropped from the stack.
		/// </summary>
		public void DeactivePreviousPanel ()
		{
				if (previousPanel != null) {
						previousPanel.SetActive (false);
						if (backQueue.Count == 1) {
								commonPanel.SetActive (false);
						}

						if (backQueue.Count == 1 && previousPanel == globalAttackPanel && backQueue.Contains (previousPanel)) {
								backQueue.Remove (previousPanel);
						}
			
				}
				previousPanel = null;
		}
		
		/// <summary>
		/// Opens a menu panel on top of the stack. An empty stack means the call came from
		/// gameplay, so the HUD is pushed as the base and time stops. From gameplay, Store gives
		/// [HUD, store] with the HUD as previousPanel; from [main], Bank gives [main, bank].
		/// </summary>
		private void ShowPanelsWithBackButton (GameObject panel)
		{	
				commonPanel.SetActive (true);
				TweenAlpha (commonPanel.GetComponent<UITweener> (), true);
				
				if (backQueue.Count == 0) {
						backQueue.Add (currentGamingPanle);
						Time.timeScale = 0;
				}
				
				previousPanel = backQueue [backQueue.Count - 1];
				
				
				backQueue.Add (panel);
				panel.SetActive (true);
				
				
				foreach (TweenAlpha ta in panel.GetComponentsInChildren<TweenAlpha>()) {
						TweenAlpha (ta, true);
				}
		}
		
		/// <summary>
		/// Ignores a null tweener. It forces a 0.3 s duration on every tween played here, whatever
		/// the component was set to, then plays it forward or in reverse.
		/// </summary>
		private void TweenAlpha (UITweener ta, bool forward)
		{
				if (ta != null) {
						ta.duration = 0.3f;
						ta.Play (forward);
				}
		}
		
		
		/// <summary>
		/// Shows or hides the processing panel and starts or stops the handheld activity indicator.
		/// The indicator style is set in Start.
		/// </summary>
		public void ShowProgressingPanel (bool toShow)
		{
				processingPanel.SetActive (toShow);
		
				if (toShow) {
						Handheld.StartActivityIndicator ();
				} else {
			
						Handheld.StopActivityIndicator ();
				}
		}
		
		/// <summary>
		/// The message goes into the first UILabel found under the alert panel.
		/// </summary>
		public void ShowAlertPanle (string alertMsg)
		{
				alertPanle.SetActive (true);
				alertPanle.GetComponent<UITweener> ().Play (true);
		
				alertPanle.GetComponentInChildren<UILabel> ().text = alertMsg;
		}

		public void ShowBattlefieldReportPanel ()
		{
			battlefieldReportPanel.SetActive (true);
			battlefieldReportPanel.GetComponent<UITweener> ().Play (true);
		}

		public void ShowAlertPanleWithCallBack (string alertMsg, Callback onOKClicked)
		{
				ShowAlertPanle (alertMsg);
				// The callback is stored on the AlertPanel component after the alert is shown,
				// replacing any earlier one.
				alertPanle.GetComponent<AlertPanel> ().onOKClicked = onOKClicked;
				
				
		}

		/// <summary>
		/// Unlike ShowAlertPanle, this goes through TweenAlpha, so the tween is forced to 0.3 s.
		/// </summary>
		public void ShowGlobalAttackAlertPanle (string alertMsg)
		{
                    print ( alertMsg);
                    alertPanle.SetActive (true);
                    TweenAlpha ( alertPanle.GetComponent<UITweener>() , true);
                    alertPanle.GetComponentInChildren<UILabel> ().text = alertMsg;
		}

		/// <summary>
		/// Finds the collections entry for the given level, then the collection with the given
		/// name. It clears the old preview under the object tagged CollectionDetailObject and puts
		/// a copy of the matching object there. A level with no entry leaves lc null, and the loop
		/// below then fails.
		/// </summary>
		public void ShowCollectionDetailPanel (string collectionName, int level)
		{
				collectionDetailPanle.SetActive (true);
				collectionDetailPanle.GetComponent<UITweener> ().Play (true);
		
				collectionDetailPanle.GetComponentInChildren<CollectionLabel> ().ShowCollectionText (collectionName);
		
				GameObject father = GameObject.FindGameObjectWithTag ("CollectionDetailObject");
		
				GameObject collection = null;

				LevelCollections lc = DocumentObject.instance.levelCollections.Find(delegate (LevelCollections cs) {
						if(cs.level == level) {
							return true;
						}
					return false;
					});


				foreach (Collection co in lc.collections) {
						if (co.name.Equals (collectionName)) {
								collection = co.collection;
								break;
						}
				}

				// Destroy removes objects at the end of the frame, so the child count stays the
				// same while this loop indexes the children.
				for (int i = 0; i < father.transform.GetChildCount(); i++) {
						Destroy (father.transform.GetChild (i).gameObject);
			
				}

				if (collection != null) {
						GameObject go = (GameObject)Instantiate (collection);
			
						// DestroyImmediate removes the Rigidbody and MeshCollider from the copy at
						// once. The copy then takes the parent's layer and the prefab's scale, and
						// is centred under the parent.
						DestroyImmediate (go.GetComponent<Rigidbody> ());
						DestroyImmediate (go.GetComponent<MeshCollider> ());
						go.layer = father.layer;
						go.transform.parent = father.transform;
						go.transform.localScale = collection.transform.localScale;
						go.transform.localPosition = Vector3.zero;
			
				}
		
		}

		/// <summary>
		/// Data and callbacks are passed to the panel's own GlobalAttackConform component.
		/// </summary>
		public void ShowGlobalAttactConformPanel (GlobalAttackModel m, Callback onConform, Callback onCancel)
		{
				globalAttackConformPanel.SetActive (true);
				globalAttackConformPanel.GetComponent<UITweener> ().Play (true);
		
				globalAttackConformPanel.GetComponent<GlobalAttackConform> ().SetData (m, onConform, onCancel);
		}

		/// <summary>
		/// Used by the Fallback button as well as by outside broadcasts.
		/// </summary>
		public void ShowConformPanel (string msg, Callback onConform, Callback onCancel)
		{
				conformPanel.SetActive (true);
				conformPanel.GetComponent<UITweener> ().Play (true);
		
				conformPanel.GetComponent<ConformPanel> ().SetData (msg, onConform, onCancel);
		}


		/// <summary>
		/// Picks the HUD that matches the current mode. If the old HUD was visible, it is reversed
		/// and the new one is activated and played forward. The old HUD is not deactivated here;
		/// DeactiveGamingPanel handles the case where both are left active.
		/// </summary>
		public void ResetGamingUI ()
		{
				bool isActive = false;
				if(currentGamingPanle != null && currentGamingPanle.activeInHierarchy == true) {
						TweenAlpha (currentGamingPanle.GetComponent<UITweener> (), false);
						isActive = true;
					
				}

		
				if (DocumentObject.instance.document.isInGlobalAttackMode) {
						currentGamingPanle = globalAttackGameUIPanel;
				} else {
						currentGamingPanle = gameingUIPanel;
				}

				if(isActive) {
						currentGamingPanle.SetActive(true);
						TweenAlpha (currentGamingPanle.GetComponent<UITweener> (), true);
				}
		}


		/// <summary>
		/// Pauses play and shows the result panel. It reads document.country, so a country must be
		/// set.
		/// </summary>
		public void ShowGlobalAttackResultPanel ()
		{
				globalAttackResultPanel.SetActive (true);
				Time.timeScale = 0;
				
				GameController.Instance ().isPasule = true;
				
				TweenAlpha (globalAttackResultPanel.GetComponent<UITweener> (), true);
				
				string time = GlobalAttackTimerLabel.FormatTime (DocumentObject.instance.document.country.spentTime);
		
				string coins = DocumentObject.instance.document.country.spentCoins.ToString ();
				string baseCoins = DocumentObject.instance.document.country.baseAwardCoins.ToString ();
				string exp = DocumentObject.instance.document.country.baseAwardExp.ToString ();

		}

		/// <summary>
		/// Pauses, hides the HUD at once, shows the map panel and starts its defeat animation.
		/// </summary>
		public void DefeatACountry ()
		{
				Time.timeScale = 0;
				
				GameController.Instance ().isPasule = true;
		
				globalAttackPanel.SetActive (true);
				currentGamingPanle.SetActive (false);
				
				TweenAlpha (globalAttackPanel.GetComponent<UITweener> (), true);
		
				globalAttackPanel.GetComponent<GlobalAttackPanel>().PlayDefeatAnimation();

		}


		/// <summary>
		/// When both HUD panels are active, the one that is not current is deactivated.
		/// </summary>
		public void DeactiveGamingPanel ()
		{
				if (globalAttackGameUIPanel.activeInHierarchy && gameingUIPanel.activeInHierarchy) {
						if (currentGamingPanle == gameingUIPanel) {
								globalAttackGameUIPanel.SetActive (false);
						} else {
								gameingUIPanel.SetActive (false);
						}
				}
		}
}
