/*
 * Persistent singleton that turns ButtonClick messages into scene changes, keeps a back stack of
 * scene names, and fetches network time. LoadSense may save game state, records the target scene
 * and loads scene index 1; Update then loads the recorded scene. RequestInternetTime starts
 * background HEAD requests, and the first OK Date header sets internetTime together with the local
 * UTC clock.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Resources;
using System.Threading;
using System.Net;
using System;

public class SensesController : MonoBehaviour {
	private string shoudLoadSenseName;
	List<string> backSenses = new List<string>();
	public DateTime? internetTime;
	public DateTime? machineTime;
	//单例类
	private static SensesController s_Instance=null;
	public static SensesController instance
	{
		get
		{
			if(s_Instance==null)
			{
				s_Instance=FindObjectOfType(typeof(SensesController)) as SensesController;
			}
			if(s_Instance==null)
			{
				GameObject obj=new GameObject("SensesController");
				s_Instance=obj.AddComponent(typeof(SensesController)) as SensesController;
				Debug.Log("Could not locate an SceneManager object. SceneManager was Generated Automaticly.");
			}
			return s_Instance;
		}
	}
	void OnApplicationQuit()
	{
		s_Instance=null;
	}
	// Use this for initialization
	void Awake(){
        Messenger.AddListener<ButtonsDefinition>("ButtonClick",ClickButton);
        // The object survives scene loads, so the ButtonClick listener stays registered across
        // scenes.
        DontDestroyOnLoad(gameObject);
    }

	// Use this for initialization
	void Start () {
		RequestInternetTime();

		// Any scene started directly, other than MainMenu, is replaced by MainMenu.
		if(!Application.loadedLevelName.Equals("MainMenu")){
			LoadSense("MainMenu");
		}
	}

	// Update is called once per frame
	void Update () {
		// Loads the requested scene once no level load is in progress, after the index-1 load
		// started by LoadSense.
		if(shoudLoadSenseName!=null && !Application.isLoadingLevel) {
			Application.LoadLevel(shoudLoadSenseName);
			shoudLoadSenseName = null;
		}
		if(Time.frameCount%1000==0){
			System.GC.Collect();
		}

	}

	void OnLevelWasLoaded(int level){
		Resources.UnloadUnusedAssets();
	}
	public void ClickButton(ButtonsDefinition button){
		switch (button) {
			case ButtonsDefinition.GlobalAttackBackButton:
			case ButtonsDefinition.PlayButton://玩家点击单机游戏按钮
				// Starting play clears the back stack, and the mode flag chooses which game scene
				// loads.
				backSenses.Clear ();
				if (DocumentObject.instance.document.isInGlobalAttackMode) {
					LoadSense ("GlobalAttackGameSense");
				} else {
					LoadSense ("NomalGameSense");
				}
				break;
			case ButtonsDefinition.MenuButton://玩家点击返回主菜单界面
				GameController.instance.Save ();
				LoadSense ("MainMenu");
				break;
			case ButtonsDefinition.FallbackButton:
				// Aborting asks for confirmation first; only confirming shows the defeat panel,
				// and cancelling does nothing.
				PopupPanelsController.instance.ShowConformPanel ("You are attacking [FFFF33]" + DocumentObject.instance.document.country.countryName + "[-]. Are you sure you want to abort the attack?", () => {
					PopupPanelsController.instance.ShowGlobalAttackDefeatedPanel ();
				}, null);
				break;
			case ButtonsDefinition.GetMoreButton:
			case ButtonsDefinition.BankButton://玩家通过商城按钮进入商城界面
			// Screens opened from elsewhere push the current scene name, so BackButton can return
			// to it.
			backSenses.Add(Application.loadedLevelName);
				LoadSense ("Bank");
				break;
			case ButtonsDefinition.BackButton:
				// Going back to a game scene takes the PlayButton path, which clears the whole
				// stack; any other scene is loaded and then popped.
				string backSence=backSenses[backSenses.Count-1];
				if(backSence.Equals("GlobalAttackGameSense")||backSence.Equals("NomalGameSense")){
					ClickButton(ButtonsDefinition.PlayButton);
					return;
				}
				LoadSense(backSence);
				backSenses.RemoveAt(backSenses.Count-1);
				break;
			case ButtonsDefinition.CollectionButton:
			backSenses.Add(Application.loadedLevelName);
				LoadSense("Collections");
				break;
			case ButtonsDefinition.StoreButton:
				backSenses.Add(Application.loadedLevelName);
				LoadSense("Store");
				break;
			case ButtonsDefinition.MapButton:
				backSenses.Add(Application.loadedLevelName);
				LoadSense("GlobalAttack");
				break;
			case ButtonsDefinition.MoreGamesButton:
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio&hl=en");
				break;
			case ButtonsDefinition.GameCenterButton:
				GameCenterController.instance.ShowAllLeaderBoard ();
				break;
			case ButtonsDefinition.FacebookButton:
				Application.OpenURL("https://www.facebook.com/ExampleGamePage");
				break;
			default :
				print ("nothing to do");
				break;		
		}
	}

	/// <summary>
	/// Saves game state when the top of the back stack is a game scene, as when leaving a screen
	/// that was opened from a game.
	/// </summary>
	void LoadSense(string senseName){
		if(backSenses.Count>0){
			if(backSenses[backSenses.Count-1].Equals("NomalGameSense")||backSenses[backSenses.Count-1].Equals("GlobalAttackGameSense")){
				GameController.instance.Save();
			}
		}
		try {
			// The name is stored before scene index 1 starts loading, and Update loads the stored
			// scene afterwards.
			shoudLoadSenseName = senseName;
			Application.LoadLevel(1);
		} catch (System.Exception e) {
			print(e);
		}

	}


	/// <summary>
	/// Sets the mode flag and country before the click, so the PlayButton path picks
	/// GlobalAttackGameSense.
	/// </summary>
	public void EnterGlobalAttackMode(GlobalAttackModel country){
		DocumentObject.instance.document.isInGlobalAttackMode=true;
		DocumentObject.instance.document.country = country;
		ClickButton (ButtonsDefinition.GlobalAttackBackButton);
	} 

	//======================================
	//获得网络时间
	//======================================
	public void RequestInternetTime(){
		// Both times are reset, so they stay null when there is no network or every request fails.
		machineTime=null;
		internetTime=null;
		if(Application.internetReachability==NetworkReachability.NotReachable){
			return;
		}
		Thread timeThread = new Thread(() => {
			GetDateTimeFromHttp("http://www.google.com");
		});
		timeThread.Start ();
		Thread timeThread1 = new Thread(() => {
			GetDateTimeFromHttp("http://www.timeanddate.com");
		});
		timeThread1.Start ();
		Thread timeThread2 = new Thread(() => {
			GetDateTimeFromHttp("http://www.baidu.com");
		});
		timeThread2.Start ();
	}

	public void GetDateTimeFromHttp(string url){
		try{
			var myHttpWebRequest=WebRequest.CreateDefault(new Uri(url)) as HttpWebRequest;
			// A HEAD request fetches only headers, which is enough for the Date header; it times
			// out after 10 seconds.
			myHttpWebRequest.Method="HEAD";    
			myHttpWebRequest.Timeout = 10000;
			using(var response=(HttpWebResponse)myHttpWebRequest.GetResponse()){
				if (response.StatusCode == HttpStatusCode.OK) {//相应正常返回200
					// Only the first OK response is kept; later threads wait for the lock and then see
					// internetTime already set.
					lock(this){
						if(this.internetTime==null){
							// The RFC 822 Date header is converted to UTC, and the local UTC clock
							// is read in the same step, so the two can be compared.
							this.internetTime = Rfc822DateTime.Parse (response.Headers.Get ("Date")).ToUniversalTime ();
							this.machineTime = DateTime.UtcNow;
							print(this.internetTime+" from "+url);
							print(this.machineTime+" Locally");
						}
					}
				}
			}
		}catch{}
	
	}

	private void OnApplicationPause(bool pause)
	{
		if(!pause){
			RequestInternetTime();
		}
	}
}
