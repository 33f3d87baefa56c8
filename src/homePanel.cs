/*
 * Drives the home screen. Start configures and initializes VivoSdkManager from the inspector ad
 * fields, schedules ad requests, finds most buttons under root by path and registers each button
 * with EventInterface on this object. Click routes a press by comparing the sender's transform
 * with each button field. Start also launches the remote config check for non-China builds, shows
 * the store buttons when the store is ready, plays the main music after a delay and shows the gold
 * count. The static instance and isOpen let other code reach this panel and read the config
 * result.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Shape of the remote config reply. JsonUtility fills state and comment by field name, and fields
/// absent from the JSON stay 0.
/// </summary>
public class cofigInfo
{
	
	public int state;
	public int comment;
	public static cofigInfo CreateFromJSON(string jsonString)
	{
		return UnityEngine.JsonUtility.FromJson<cofigInfo>(jsonString);
	}
}
public class homePanel :MonoBehaviour
{
	public static homePanel instance;
	

	//------------------------start_按钮---------------------------			
	public Transform start_btn;

	//-------------------------removeAd_按钮-------------------------------
	public Transform removeAd_btn;

	//--------------------------reBuy_按钮-----------------------------
	public Transform reBuy_btn;

	//-------------------------更多游戏按钮---------------------------------
	public Transform MoreGame_btn;
	
	//--------------------------点赞按钮------------------------
	public Transform dianZan_btn;
	
	//--------------------容器-------------------------
	public Transform root;
	
	//------------------------音效-----------------------
	public Transform voice_btn;
	
	//------------------------关于----------------------
	public Transform about_btn;


	public Transform shop_Btn;

	public Transform jieshao_btn;

	public Transform addGold_btn;

	public Transform DS_btn;

	public Transform reData_btn;

	public Transform feaceBook_btn;
	public Transform wb_btn;
	public Transform shareBtn;

	public Text text1;

	public Text text2;

	public Text goldText;

	/// <summary>
	/// Set true only when the remote config reply has state 1 and comment 1, and set false on a
	/// request error. Otherwise it keeps its earlier value.
	/// </summary>
	public static bool isOpen;
	public Transform quitGameBtn;

	[Header ("Banner对齐方式,对齐下部为81")]
	public int Gravity = 81;

	[Header ("----------------广告参数----------------")]
	public string AppId;
	public string AdsAppId;
	public string BannerId;
	public string InterstialId;
	public string VideoId;
	public string SplashId;

	[Header ("Banner宽度")]
	public int BannerWidth;
	[Header ("Banner高度")]
	public int BannerHeight;
	void Start () 
	{
		instance = this;
		VivoSdkManager.Instance = new VivoSdkManager(new VivoSdkManager.Settings()
		{
			AppId = AppId,
			AdsAppId = AdsAppId,
			BannerId = BannerId,
			InterstialId = InterstialId,
			VideoId = VideoId,
			SplashId = SplashId,
			
			BannerWidth = BannerWidth,
			BannerHeight = BannerHeight,
			Gravity = Gravity    // Banner对齐方式,对齐下部为81
		});
		// Initialize runs right after the settings are built. The interstitial and video requests
		// below wait 2 seconds in a DOTween sequence before they fire.
		VivoSdkManager.Instance.Initialize();
		
		
		
		Sequence mySequence = DOTween.Sequence ();
		mySequence.AppendInterval (2.0f);
		mySequence.AppendCallback (() => {
			VivoSdkManager.Instance.RequestInterstial ();
			VivoSdkManager.Instance.RequestVideo();
		});

		ad_SQL.GetInstance ();
		PanelManager.GetInstance ();
		// These Find calls overwrite any inspector values for these fields. start_btn,
		// removeAd_btn, reBuy_btn, MoreGame_btn, dianZan_btn and quitGameBtn are not found here,
		// so they must be set in the inspector or the AddOnEvent calls below throw.
		voice_btn = transform.Find ("root/voice_btn");
		shop_Btn = transform.Find ("root/Store_btn");
		jieshao_btn = transform.Find ("root/about_btn");
		addGold_btn = transform.Find ("root/Gold/add");
		goldText = transform.Find ("root/Gold/Text").GetComponent<Text> ();
		about_btn = transform.Find ("root/about_btn");
		DS_btn = transform.Find ("root/sport_btn");
		reData_btn = transform.Find ("root/reData_btn");
		feaceBook_btn = transform.Find ("root/feaceBook_btn");
		shareBtn = transform.Find ("root/share_btn");
		wb_btn = transform.Find ("root/wb_btn");
		DS_btn.Find ("Text").GetComponent<Text> ().text = otherInfo.getInfo (24);
		EventInterface.AddOnEvent (reData_btn.gameObject, gameObject,"Click", "onClick");
		EventInterface.AddOnEvent (start_btn.gameObject, gameObject,"Click", "onClick");
		
		EventInterface.AddOnEvent (removeAd_btn.gameObject,gameObject,"Click", "onClick");
		
		EventInterface.AddOnEvent (reBuy_btn.gameObject,gameObject,"Click", "onClick");
		
		EventInterface.AddOnEvent (MoreGame_btn.gameObject,gameObject,"Click", "onClick");
		
		EventInterface.AddOnEvent (dianZan_btn.gameObject,gameObject,"Click", "onClick");
		
		EventInterface.AddOnEvent (voice_btn.gameObject,gameObject,"Click", "onClick");
		EventInterface.AddOnEvent (shop_Btn.gameObject,gameObject,"Click", "onClick");
		EventInterface.AddOnEvent (jieshao_btn.gameObject,gameObject,"Click", "onClick");
		EventInterface.AddOnEvent (addGold_btn.gameObject,gameObject,"Click", "onClick");
		EventInterface.AddOnEvent (about_btn.gameObject,gameObject,"Click", "onClick");
		EventInterface.AddOnEvent (DS_btn.gameObject,gameObject,"Click", "onClick");
		EventInterface.AddOnEvent (feaceBook_btn.gameObject,gameObject,"Click", "onClick");
		EventInterface.AddOnEvent (wb_btn.gameObject,gameObject,"Click", "onClick");
		EventInterface.AddOnEvent (shareBtn.gameObject,gameObject,"Click", "onClick");
		EventInterface.AddOnEvent (quitGameBtn.gameObject,gameObject,"Click", "onClick");
		if (!GameManager.isChinaAPP) {
			StartCoroutine(UploadConfig ());
		}
	// If the store is already initialized when this panel starts, its buttons are shown
	// immediately.
	if (GameManager.storeInitOk) {
		storeIsInitOk ();
		}
		string language = Application.systemLanguage.ToString ();

		// Any language other than the three Chinese variants switches text1 to English. Chinese
		// keeps the text set in the scene.
		if (language != "ChineseSimplified" && language != "Chinese" && language != "ChineseTraditional") {
			text1.text = "Restore purchase";
		}


		StartCoroutine(playMainMusic ());
		upDataGold ();
	}


	public void upDataGold(){
		// Reads the current count from GameManager on each call, so it must be called again after
		// any change for the new value to show.
		goldText.text = GameManager.GetInstance ().getGoldCount () + "";
	}

	/// <summary>
	/// 加载背包里的内容
	/// </summary>
	void initInventory(){
		
		string items = GameInfoDataManager.GetInstance().GetAllDontDestoryInventory();
		print (items);
		
		// Entries are comma separated and empty ones are skipped, so "a,b," splits into three
		// parts and adds only a and b.
		string[] itemsArray = items.Split(',');
		
		for(int i=0;i<itemsArray.Length;i++){
			if(itemsArray[i] != ""){
				uiManager.instance.initAddItem(itemsArray[i]);
			}
		}


	}

	IEnumerator playMainMusic(){
		yield return new WaitForSeconds (1);
		// The track path comes from the MainMuisc preference and falls back to music/mainMusic
		// when none is saved. The 1 second wait delays playback after Start.
		string mainMusicPath = PlayerPrefs.GetString ("MainMuisc", "music/mainMusic");
		audioManager.GetInstance ().PlayMainMuisc (mainMusicPath);




	}

	public void show(){
		root.gameObject.SetActive (true);
	}
	public void hied(){
		root.gameObject.SetActive (false);
	}
	public void storeIsInitOk(){
		// The store buttons stay hidden when this flag is set. Otherwise remove-ads is shown on
		// every platform, and restore is shown on all platforms except iPhone.
		if (GameManager.是否是审核包) {
			return;
		}
		

		removeAd_btn.gameObject.SetActive (true);
		if (Application.platform != RuntimePlatform.IPhonePlayer) {
			reBuy_btn.gameObject.SetActive (true);
		}
	}


	IEnumerator UploadConfig()  
	{  
		//过0.1秒再用WWW上传  
		yield return new WaitForSeconds(0.1f);  
		WWW www = new WWW("http://config.example/getgameinfo.php?gameid="+GameManager.GameID);  
		yield return www;  

		// On error the flag is forced false. On success it becomes true only when both fields are
		// 1, so a reply with other values leaves the earlier setting unchanged.
		if (!string.IsNullOrEmpty (www.error)) {
			print (www.error);
			isOpen = false;
		}
		else{
			print (www.text);  
			cofigInfo config = cofigInfo.CreateFromJSON(www.text);  
			print (config.state);
			print (config.comment);
			if (config.state == 1 && config.comment == 1) {
				isOpen = true;
			}
		}
		
	} 

	void callbc(bool isOk){
		if(isOk){
			// Opens the more-games panel only when the callback reports success.
			PanelManager.GetInstance().LoadOther("Prefabs/public/moreGamePanel",transform);
		}
	}
	void OnDestroy(){
	}
	
	public void Click (GameObject go)
	{

		audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
		Transform tr = go.transform;

		// Start goes to level select when that is enabled. Otherwise it opens a restart panel when
		// GameManager reports the game passed (1), and if neither applies it loads the current
		// level directly.
		if (tr == start_btn) {
			if(GameManager.是否开启选关){
				PanelManager.GetInstance().LoadOther("home/LevelPanel",transform);
				return;
			}
			if(GameManager.GetInstance().GetIsPassOver()==1){
				PanelManager.GetInstance().LoadOther("Prefabs/public/reStartGame",transform);
				return;
			}
			GameManager.GetInstance().loadLevel(GameManager.GetInstance().GetCurLevel());
		} else if (tr == removeAd_btn) {
			GameManager.GetInstance().showStore();
		} 
		else if (tr == MoreGame_btn) {
			GameManager.GetInstance().moGame();
		} 
		else if (tr == dianZan_btn) {
			GameManager.GetInstance().goToPJ();
		}
		
		else if (tr == reBuy_btn) {
		} 
		
		else if (tr == voice_btn) {
			PanelManager.GetInstance().LoadOther("Prefabs/public/voicePanel",transform);
		} 
		
		else if (tr == about_btn) {
			PanelManager.GetInstance().LoadOther("Prefabs/public/aboutPanel",transform);
		} 
		else if ( tr == shop_Btn || tr == addGold_btn) {
			PanelManager.GetInstance().LoadOther("Prefabs/public/shopPanel",transform);
		} 
		else if (tr == jieshao_btn) {
			PlayerPrefs.DeleteAll ();
		} 
		else if (tr == DS_btn) {
			PanelManager.GetInstance().LoadOther("Prefabs/public/DSPanel",transform);
		} 
		else if (tr == reData_btn) {
			// Turns the button to -50 degrees on Y and back, 0.2 seconds each way, then holds for
			// 0.33 seconds before opening the reData panel. The panel therefore appears about 0.73
			// seconds after the click.
			Sequence mySequence = DOTween.Sequence ();
			mySequence.Append (reData_btn.DORotate (new Vector3 (0, -50, 0), 0.2f).SetEase (Ease.Linear));
			mySequence.Append (reData_btn.DORotate (new Vector3 (0, 0, 0), 0.2f).SetEase (Ease.Linear));
			mySequence.Append (reData_btn.DORotate (new Vector3 (0, 0, 0), 0.33f).SetEase (Ease.Linear));
			mySequence.AppendCallback (() => {
				PanelManager.GetInstance().LoadOther("Prefabs/public/reData",transform);
			});
		} 
		else if (tr == feaceBook_btn) {
			Application.OpenURL ("https://www.facebook.com/examplestudio/");
		} 
		else if (tr == wb_btn) {
			GameManager.GetInstance ().goToWB ();
		}
		else if (tr == shareBtn) {
			PanelManager.GetInstance().LoadOther("Prefabs/public/sharePanel",transform);
		} 
		else if (tr == quitGameBtn) {
			VivoSdkManager.Instance.QuitApplication();
		} 
		
	}
	
}
