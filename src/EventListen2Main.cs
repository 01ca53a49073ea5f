/*
 * Runs the main menu scene. On load it binds button clicks, seeds first-run player prefs, shows
 * the daily sign-in view, fills static RaceConfig tables from CSV text assets under Resources, and
 * then shows the hero, progress and coin labels. Each loader builds its table only while the
 * RaceConfig field is null, so parsing happens once per process and later visits to the menu reuse
 * the tables. Init calls cars first, because paints and opponents look up CarDictionary, and
 * opponents before levels, because levels attach PlayerDictionary lists. When Constant.IsDeadTime
 * reports true, no button is bound, no data is loaded and an alert dialog is shown instead.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EventListen2Main : MonoBehaviour, MadEventHandler
{
	//场景名称
	private string sceneNameCurrent;
	public GameObject btnExit;
	public GameObject btnGarage;
	public GameObject btnSetting;
	public GameObject btnRate;
	public GameObject btnFreeCoin;
	public GameObject btnPersonal;
	public GameObject btnCharge;
	public GameObject btnHelp;
	public UISprite picIconName;
	public UILabel txtHeroName;
	public UILabel txtInstanceCount;
	public UILabel txtCoinCount;
	public GameObject btnStoryMode;
	public GameObject btnQuickRace;
	public GameObject prefabDialogQuit;
	public GameObject prefabViewSignIn;
	public GameObject helpPrefab;
	public GameObject aboutPrefab;
	public GameObject aboutPrefab4CT;
	public GameObject settingPrefab;
	public GameObject dialogStorePrefab;
	public GameObject viewPersonalPrefab;
	//背景音乐
	private GameObject soundBackground;
	/// <summary>
	/// Set in Awake and read again in Start, so both halves of startup agree on whether the menu is
	/// usable.
	/// </summary>
	private bool isDead;
	/// <summary>
	/// Static, so it survives reloading this scene: the opening interstitial is requested once per
	/// process, not each time the menu loads.
	/// </summary>
	private static bool hasShowedIntertitialAd=false;
	
	/// <summary>
	/// Handlers are bound here, before Start, and only when the dead-time check fails; each binding
	/// is skipped if its field was left unassigned in the scene.
	/// </summary>
	void Awake ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Constant.CheckDemoTime();
		isDead=Constant.IsDeadTime();
		if(!isDead)
		{
			if(btnExit)
			{
				UIEventListener.Get(btnExit).onClick=ExitGame;
			}
		   
			if(btnPersonal)
			{
				UIEventListener.Get (btnPersonal).onClick = ShowPersonal;
			}
			if(btnCharge)
			{
				UIEventListener.Get(btnCharge).onClick=ShowStore;
			}
			if(btnGarage)
			{
				UIEventListener.Get(btnGarage).onClick=ShowCarSelect;
			}
			if(btnSetting)
			{
				UIEventListener.Get(btnSetting).onClick=ShowSetting;
			}			
			if(btnStoryMode)
			{
				UIEventListener.Get(btnStoryMode).onClick=ShowStoryMode;
			}
			if(btnQuickRace)
			{
				UIEventListener.Get (btnQuickRace).onClick = ShowQuickRace;
			}
			if(btnRate)
			{
				UIEventListener.Get (btnRate).onClick=RateUs;
			}
			if(btnFreeCoin)
			{
				UIEventListener.Get (btnFreeCoin).onClick=FreeCoins;
			}
			if(btnHelp)
			{
				UIEventListener.Get(btnHelp).onClick=ShowHelp;
			}
		}
	}
	
	void Start ()
	{
		// Runs whether or not the game is dead; the rest of Start branches on the flag set in
		// Awake.
		Constant.CheckFirstMainView();
		if(!isDead)
		{
			// A missing key reads as 1, so a fresh install takes the seeding branch, and the -1
			// written below keeps it from running again.
			int isFirst=PlayerPrefs.GetInt("is_first",1);
			if(isFirst>0)
			{
				PlayerPrefs.SetInt("coin_count",2000);
				PlayerPrefs.SetString("hero_name",UMengConstant.GetModel());
				PlayerPrefs.SetString("phone_model",UMengConstant.GetPhoneModel());
				PlayerPrefs.SetInt("is_first",-1);
			}
			// The sign-in check runs before Init, so its view can appear before the menu labels
			// are filled.
			ShowSignIn();
			Init();
		}
		else
		{
			ShowAlert();
		}
		
		if(!hasShowedIntertitialAd){
			hasShowedIntertitialAd=true;
			Mad.Instance.ShowInterstitial(null);	
		}
	}
	
	private void Init()
	{
		// Stored for the scene-change calls, which pass it as the scene being left.
		sceneNameCurrent=Application.loadedLevelName;
		GetTipData();
		GetCarData();
		GetCarPaintData();
		GetPlayerData();
		GetLevelData();
		GameSettings.LoadData();
		GameSettings.LoadMusicData();
		soundBackground=GameObject.FindGameObjectWithTag("SoundBackground");
		if(null!=soundBackground)
		{
			// 1 starts the tagged background audio if it is silent, 0 stops it if it is playing,
			// and any other value leaves it as it is.
			int type=GameSettings.MusicSwitch;
			switch(type)
			{
			case 1:
				if(!soundBackground.audio.isPlaying)
				{
					soundBackground.audio.Play();
				}
				break;
			case 0:
				if(soundBackground.audio.isPlaying)
				{
					soundBackground.audio.Stop();
				}
				break;
			default:
				break;
			}
		}
		txtHeroName.text=PlayerPrefs.GetString("hero_name","Hero");
		picIconName.spriteName=PlayerPrefs.GetString("hero_icon","head_u_02");
		// Shows passed career levels over the total, e.g. "3 / 40". The passed count is the value
		// GetLevelData stored just before.
		txtInstanceCount.text=PlayerPrefs.GetInt("pass_level_count",0)+" / "+RaceConfig.LevelShowList2Career.Count;
		txtCoinCount.text=PayConstant.CoinBank+"";
	}
	
	private void GetTipData()
	{
		// Every loader handles lines the same way: text "a,b\nc,d\n" splits into three elements
		// and the last, empty one is skipped, so a final line with no trailing newline is dropped.
		if(null==RaceConfig.TipList)
		{
			List<string> tipList=new List<string>();	
			TextAsset txtAsset=(TextAsset)Resources.Load("TipData");
			string[] listLevel=(txtAsset.text.Split('\n'));
			for(int i=0;i<listLevel.Length-1;i++)
			{
				string[] dataLevelTemp=listLevel[i].Split(',');
				//item id
				string tipId=dataLevelTemp[0];
				tipId=tipId.Replace("\n",string.Empty);
				// Only the first comma-separated field of each line is kept as the tip.
				tipList.Add(tipId);	
			}
			RaceConfig.TipList=tipList;
		}
	}
	
	private void GetPlayerData()
	{
		// Each row names one opponent for a level; its stats are laid over a CarInfo built from a
		// catalogue car, so CarDictionary must already be loaded.
		if(null==RaceConfig.PlayerDictionary)
		{
			Dictionary<string,List<RaceConfig.VehicleInfo>> playerDictionaryTemp=new Dictionary<string, List<RaceConfig.VehicleInfo>>();	
			TextAsset txtAsset=(TextAsset)Resources.Load("MatchData");
			string[] listLevel=(txtAsset.text.Split('\n'));
			for(int i=0;i<listLevel.Length-1;i++)
			{
				string[] dataLevelTemp=listLevel[i].Split(',');
				//level id
				string levelId=dataLevelTemp[0];
				levelId=levelId.Replace("\n",string.Empty);
				//all data of item
				int startPosSeq=int.Parse(dataLevelTemp[1]);
				string nameOb=dataLevelTemp[2];
				string nameReal=dataLevelTemp[3];
				int engine=int.Parse(dataLevelTemp[4]);
				//car model
				string carModel=dataLevelTemp[5];
				float maxSpeed=(float)(double.Parse(dataLevelTemp[6]));
				float acceleration=(float)(double.Parse(dataLevelTemp[7]));
				float roadHolding=(float)(double.Parse(dataLevelTemp[8]));
				string colorCar=dataLevelTemp[9];
				// Rows whose car model is not in CarDictionary are skipped without error.
				if(RaceConfig.CarDictionary.ContainsKey(carModel))
				{
					CarInfo carInfo=new CarInfo(RaceConfig.CarDictionary[carModel]);
					carInfo.MaxSpeed=maxSpeed;
					carInfo.Acceleration=acceleration;
					carInfo.Controllability=roadHolding;
					carInfo.CarPaint=colorCar;
					RaceConfig.VehicleInfo VehicleInfoTemp=new RaceConfig.VehicleInfo(false,nameOb,nameReal,carInfo);
					VehicleInfoTemp.engineData.intelligent=engine;
				
					// Opponents are grouped per level id in file order, e.g. three rows with the
					// same level id give that id a list of three.
					if(playerDictionaryTemp.ContainsKey(levelId))
					{
						playerDictionaryTemp[levelId].Add(VehicleInfoTemp);	
					}
					else
					{
						List<RaceConfig.VehicleInfo> listVehicle=new List<RaceConfig.VehicleInfo>();
						listVehicle.Add(VehicleInfoTemp);
						playerDictionaryTemp.Add(levelId,listVehicle);
					}	
				}	
			}
			RaceConfig.PlayerDictionary=playerDictionaryTemp;
		}	
	}
	
	private void GetLevelData()
	{
		// Rebuilt when either dictionary is missing, and then all four career and quick tables are
		// replaced together.
		if(null==RaceConfig.LevelDictory2Career||null==RaceConfig.LevelDictory2Quick)
		{
			Dictionary<string,LevelInfo> levelDictory2CareerTemp=new Dictionary<string,LevelInfo>();
			Dictionary<string,LevelInfo> levelDictory2QuickTemp=new Dictionary<string,LevelInfo>();
			List<string> levelShowList2Career=new List<string>();
			List<string> levelShowList2Quick=new List<string>();
			TextAsset txtAsset=(TextAsset)Resources.Load("LevelData");
			string[] listLevel=(txtAsset.text.Split('\n'));
			for(int i=0;i<listLevel.Length-1;i++)
			{
				string[] dataLevelTemp=listLevel[i].Split(',');
				//item id
				string levelId=dataLevelTemp[0];
				levelId=levelId.Replace("\n",string.Empty);
				//all data of item
				string typeLevel=dataLevelTemp[1];
				string beginCard=dataLevelTemp[2];
				string endCard=dataLevelTemp[3];
				string beginMap=dataLevelTemp[4];
				string endMap=dataLevelTemp[5];
				int stars=int.Parse(dataLevelTemp[6]);
				int circle=int.Parse(dataLevelTemp[7]);
				int stepTime=int.Parse(dataLevelTemp[8]);
				int coin=int.Parse(dataLevelTemp[9]);
				int gold=int.Parse(dataLevelTemp[10]);
				bool isFullCircle=bool.Parse(dataLevelTemp[11]);
				int intelligent=int.Parse(dataLevelTemp[12]);
				bool isRightAngle=bool.Parse(dataLevelTemp[13]);
				string vehicleType=dataLevelTemp[14];
				int vehicleCount=int.Parse(dataLevelTemp[15]);
				int dataX1=int.Parse(dataLevelTemp[16]);
				int dataY1=int.Parse(dataLevelTemp[17]);
				int dataX2=int.Parse(dataLevelTemp[18]);
				int dataY2=int.Parse(dataLevelTemp[19]);
				int dataZ=int.Parse(dataLevelTemp[20]);
				int showStory=int.Parse(dataLevelTemp[21]);
				string resImage=dataLevelTemp[22];
				// The count check holds for every row up to and including the first career row, so
				// the first career level and every non-career row get their level key and
				// start-map key written as 1 on each rebuild.
				if(levelDictory2CareerTemp.Count==0||!typeLevel.Equals("career"))
				{
					PlayerPrefs.SetInt(Constant.GetKeyLevelLocked(levelId),1);
					PlayerPrefs.SetInt(Constant.GetKeyMapLocked(beginMap),1);
				}
				int levelLocked=-1;
				bool lockLevelByGold=true;
				int lockNum=0;
				float costDistance=0;
				// Career levels read their per-level key and get a gold lock of 200000; every
				// other type reads its start map's key and gets a non-gold lock of 200.
				// costDistance is 0 either way.
				if(typeLevel.Equals("career"))
				{
					levelLocked=PlayerPrefs.GetInt(Constant.GetKeyLevelLocked(levelId),-1);
					lockLevelByGold=true;
					lockNum=200000;
					costDistance=0;
				}
				else
				{
					levelLocked=PlayerPrefs.GetInt(Constant.GetKeyMapLocked(beginMap),-1);
					lockLevelByGold=false;
					lockNum=200;
					costDistance=0;
				}
				bool canSelected=true;
				// A stored value above zero gives canSelected false; a missing key (-1) or zero
				// leaves it true.
				if(levelLocked>0)
				{
					canSelected=false;
				}
				// A level with no opponent rows gets an empty list rather than null.
				List<RaceConfig.VehicleInfo> listVehicle=new List<RaceConfig.VehicleInfo>();
				if(RaceConfig.PlayerDictionary.ContainsKey(levelId))
				{
					listVehicle=RaceConfig.PlayerDictionary[levelId];
				}
				LevelInfo LevelInfoTemp = new LevelInfo(levelId, typeLevel
				, beginCard, endCard, beginMap,endMap, stars, circle, stepTime, coin,gold,isFullCircle,intelligent
				, isRightAngle, vehicleType, vehicleCount, dataX1,dataY1,dataX2,dataY2, dataZ,canSelected
				, lockLevelByGold,lockNum,costDistance,dataZ,listVehicle,showStory,resImage);
				if(typeLevel.Equals("career"))
				{
					// Seq is a two-digit position within its type: the first career level is "01"
					// and the tenth "10", while quick levels count from 81, so the first is "81".
					// Rows of any other type are built but stored nowhere.
					LevelInfoTemp.Seq=string.Format("{0:D2}",levelDictory2CareerTemp.Count+1);
					levelDictory2CareerTemp.Add(levelId,LevelInfoTemp);
					levelShowList2Career.Add(levelId);
				}
				else if(typeLevel.Equals("quick"))
				{
					LevelInfoTemp.Seq=string.Format("{0:D2}",levelDictory2QuickTemp.Count+81);
					levelDictory2QuickTemp.Add(levelId,LevelInfoTemp);
					levelShowList2Quick.Add(levelId);
				}
				
			}
			RaceConfig.LevelDictory2Career=levelDictory2CareerTemp;
			RaceConfig.LevelDictory2Quick=levelDictory2QuickTemp;
			RaceConfig.LevelShowList2Career=levelShowList2Career;
			RaceConfig.LevelShowList2Quick=levelShowList2Quick;
		}
		// The passed count is recomputed only while the stored value is zero or less, by counting
		// career level ids whose pass key is positive; once it is positive it is left as stored.
		int countTemp=PlayerPrefs.GetInt("pass_level_count",0);
		if(countTemp<=0)
		{
			foreach(string mapId in RaceConfig.LevelDictory2Career.Keys)
			{
				if(PlayerPrefs.GetInt(Constant.GetKeyLevelPass(mapId),-1)>0)
				{
					countTemp++;
				}
			}
			PlayerPrefs.SetInt("pass_level_count",countTemp);
		}
	}
	
	private void GetCarData()
	{
		if(null==RaceConfig.CarDictionary)
		{
			Dictionary<string,CarInfo> carDictionaryTemp=new Dictionary<string,CarInfo>();
			List<string> carShowList=new List<string>();
			TextAsset txtAsset=(TextAsset)Resources.Load("CarData");
			string[] listLevel=(txtAsset.text.Split('\n'));
			for(int i=0;i<listLevel.Length-1;i++)
			{
				// Fields are read by fixed position, and the weight column is multiplied by 1000,
				// so 1.2 becomes 1200.
				string[] dataCarTemp=listLevel[i].Split(',');
				//car id
				string carId=dataCarTemp[0];
				carId=carId.Replace("\n",string.Empty);
				//car des
				string carDes=CarInfo.GetNameObj2Show(carId);
				//car model
				string modelCar=dataCarTemp[1].ToString();
				//type Car
				string typeCar=dataCarTemp[2];
				//maxspeed
				float maxSpeed=(float)(double.Parse(dataCarTemp[3]));
				//acceleration
				float acceleration=(float)(double.Parse(dataCarTemp[4]));
				//controllability
				float controllability=(float)(double.Parse(dataCarTemp[5]));
				//brake
				float brake=(float)(double.Parse(dataCarTemp[6]));
				//weight
				float weight=(float)(double.Parse(dataCarTemp[7]))*1000f;
				//movemass
				float movemass=(float)(double.Parse(dataCarTemp[8]));
				//grip
				float grip=(float)(double.Parse(dataCarTemp[9]));
				//chassis
				float chassis=(float)(double.Parse(dataCarTemp[10]));
				//handling
				float handling=(float)(double.Parse(dataCarTemp[11]));
				float kerbEfect=(float)(double.Parse(dataCarTemp[12]));
				float lastMove=(float)(double.Parse(dataCarTemp[13]));
				float tiltFactor=(float)(double.Parse(dataCarTemp[14]));
				//level
				int level=int.Parse(dataCarTemp[15]);
				//gold
				int gold=int.Parse(dataCarTemp[16]);
				//carNum
				int carNum=int.Parse(dataCarTemp[17]);
				//turboScale
				int turboScale=int.Parse(dataCarTemp[18]);
				//unlock by gold
				int unLockState=PayLogic.LockStateOfCar(carId);
				// PayLogic's state decides first: positive means unlocked, zero falls back to the
				// bool in column 19, and negative means locked.
				bool isLocked=false;
				if(unLockState>0)
				{
					isLocked=false;
				}
				else if(unLockState==0)
				{
					isLocked=bool.Parse(dataCarTemp[19]);
				}
				else
				{
					isLocked=true;
				}
				//cost per 100 mile
				int cost=int.Parse(dataCarTemp[21]);
				int streams=int.Parse(dataCarTemp[22]);
				// The package id is the car id itself.
				string packageId=carId;
				CarInfo carInfoTemp=new CarInfo(carId,
				                                null,
				                                        modelCar,
				                                        typeCar,
				                                        maxSpeed,
				                                        acceleration,
				                                        controllability,
				                                        brake,
				                                        weight,
				                                        movemass,
				                                        grip,
				                                        kerbEfect,
				                                        chassis,
				                                        lastMove,
				                                        handling,
				                                        tiltFactor,
				                                        level,
				                                        gold,
				                                        carNum,
				                                        turboScale,
				                                        isLocked,
				                                        cost,
				                                        streams,
				                                        packageId);
				// Column 20 may be empty; PayPointNum is then left as the constructor set it.
				if(!string.IsNullOrEmpty(dataCarTemp[20]))
				{
					carInfoTemp.PayPointNum=int.Parse(dataCarTemp[20]);
				}						
				carShowList.Add(carId);
				// Dictionary.Add throws on a repeated key, so car ids in CarData must be unique.
				carDictionaryTemp.Add(carId,carInfoTemp);
			}
			// CarShowList keeps the file order of the cars.
			RaceConfig.CarShowList=carShowList;
			RaceConfig.CarDictionary=carDictionaryTemp;
		}
	}
	
	public void GetCarPaintData()
	{
		// Each paint row is added to its owning car's CarPaintList, so CarDictionary must exist;
		// its indexer throws for a car id it does not hold.
		if(null==RaceConfig.CarPaintDictionary)
		{
			Dictionary<string,CarPaintInfo> carPaintDictionaryTemp=new Dictionary<string,CarPaintInfo>();
			TextAsset txtAsset=(TextAsset)Resources.Load("ColorData");
			string[] listLevel=(txtAsset.text.Split('\n'));
			for(int i=0;i<listLevel.Length-1;i++)
			{
				string[] dataCarTemp=listLevel[i].Split(',');
				string carPaintId=dataCarTemp[0];
				carPaintId=carPaintId.Replace("\n",string.Empty);
				string carId=dataCarTemp[1];
				string textureNameNormal=dataCarTemp[2];
				string textureNameRight=dataCarTemp[3];
				string textureNameLeft=dataCarTemp[4];
				string menuIconName=dataCarTemp[5];
				string menuName=dataCarTemp[6];
				int coin=int.Parse(dataCarTemp[8]);
				int gold=int.Parse(dataCarTemp[9]);
				// The rule mirrors the car lock, with price as the fallback: a positive stored
				// value unlocks, zero locks only a paint with a coin or gold price, and a negative
				// value locks. With coin 0, gold 0 and no stored key, the paint is unlocked.
				int isLocked=PlayerPrefs.GetInt(Constant.GetKeyCarPaintLocked(carPaintId),0);
				bool locked=false;
				if(isLocked>0)
				{
					locked=false;
				}
				else if(isLocked==0)
				{
					if(coin>0||gold>0)
					{
						locked=true;
					}else
					{
						locked=false;
					}
				}
				else
				{
					locked=true;
				}
				//加入虚拟组件
				CarInfo carInfoOwner=RaceConfig.CarDictionary[carId];
				if(null!=carInfoOwner)
				{
					if(null==carInfoOwner.CarPaintList)
					{
						carInfoOwner.CarPaintList=new List<string>();		
					}
					carInfoOwner.CarPaintList.Add(carPaintId);
				}
				
				CarPaintInfo carPaintInfoTemp=new CarPaintInfo(carPaintId,
				                carId,
				                textureNameNormal,
				                textureNameRight,
				                textureNameLeft,
				                menuIconName,
				                menuName,
				                coin,
				                gold,
				                locked);
				if(!string.IsNullOrEmpty(dataCarTemp[7]))
				{
					carPaintInfoTemp.PayPointNUm=int.Parse(dataCarTemp[7]);
				}	
				// Paint ids must be unique, since Add throws on a repeat.
				carPaintDictionaryTemp.Add(carPaintId,carPaintInfoTemp);
			}
			RaceConfig.CarPaintDictionary=carPaintDictionaryTemp;
			//加入虚拟组件
			foreach(string key in RaceConfig.CarDictionary.Keys)
			{
				// SetCarPaint is called on every car only after all paint rows are in the
				// dictionary.
				RaceConfig.CarDictionary[key].SetCarPaint();
			}
		}
	}
	
	
	void Update ()
	{
		// Escape handles one overlay per press, checked in a fixed order: about, alert, setting,
		// quit, help, store. An open alert quits the application, and with nothing open the exit
		// flow starts.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			GameObject objAbout=GameObject.FindGameObjectWithTag("ViewAbout");
			if(null!=objAbout)
			{
				DestroyImmediate(objAbout);	
				return;
			}
			GameObject objAlert=GameObject.FindGameObjectWithTag("DialogAlert");
			if(null!=objAlert)
			{
				Application.Quit();				
				return;
			}
			GameObject objSetting=GameObject.FindGameObjectWithTag("DialogSetting");
			if(null!=objSetting)
			{
				DestroyImmediate(objSetting);	
				return;
			}
			GameObject objQuit=GameObject.FindGameObjectWithTag("DialogQuit");
			if(null!=objQuit)
			{
				DestroyImmediate(objQuit);	
				return;
			}
			GameObject objHelp=GameObject.FindGameObjectWithTag("ViewHelp");
			if(null!=objHelp)
			{
				DestroyImmediate(objHelp);	
				return;
			}
			GameObject objStore=GameObject.FindGameObjectWithTag("DialogStore");
			if(null!=objStore)
			{
				DestroyImmediate(objStore);	
				return;
			}
			ExitGame(null);
		}
		if(!GameSettings.GravitySensorEnable)
		{
			// As soon as any nonzero acceleration reading arrives, gravity control is turned on;
			// nothing here turns it off.
			if(!new Vector3(0,0,0).Equals(Input.acceleration))
			{
				GameSettings.GravitySensorEnable=true;
			}
		}
		// Polled every frame, so the free-coin button appears as soon as a video becomes
		// available.
		if(Mad.Instance.HasVideo()){
			btnFreeCoin.SetActive(true);	
		}else{
			btnFreeCoin.SetActive(false);	
		}
	}
	
	void ShowSetting(GameObject button)
	{
		// An existing view with this tag is reused, so repeated taps open only one.
		GameObject viewSetting=GameObject.FindGameObjectWithTag("DialogSetting");
		if(null==viewSetting)
		{
			viewSetting=(GameObject)Instantiate(settingPrefab);
			viewSetting.name="ViewSetting";
			viewSetting.transform.localScale=new Vector3(1,1,1);
			EventListen2Setting eventListen2Steting=viewSetting.GetComponent<EventListen2Setting>();
			// Marks the view as opened outside a race and turns on the AudioListener of its child
			// camera.
			eventListen2Steting.isNotRace=true;
			viewSetting.GetComponentInChildren<Camera>().GetComponent<AudioListener>().enabled=true;
		}
	}
	void RateUs(GameObject button){
		Mad.RateUS();	
	}
	public void OnAdClosed(){
		Debug.Log("OnAdClosed ===== ");
	}
	/// <summary>
	/// Reached through the handler passed to ShowVideo in FreeCoins. It adds
	/// Mad.REWARDED_COINS_COUNT to the bank, writes the new total into the label tagged
	/// TxtCoinCount, and shows a toast.
	/// </summary>
	public void OnAdRewarded(){
		Debug.Log("OnAdRewarded ===== ");
		PayConstant.AddCoin2Bank(Mad.REWARDED_COINS_COUNT);
		//更新道具界面
		UpdateDialogStore(PayConstant.CoinBank);
		MemoryCString.showAsToast(string.Format("{0} coins rewarded!",Mad.REWARDED_COINS_COUNT),null);	
	}
	private void UpdateDialogStore(int coinRemain) {
		// Only the first object with the tag is updated, and nothing happens if none exists.
		GameObject objTemp = GameObject.FindGameObjectWithTag ("TxtCoinCount");
		if (null != objTemp) {
			objTemp.GetComponent <UILabel> ().text = coinRemain + "";
		}	
	}
	void FreeCoins(GameObject button){
		// Availability is checked again at tap time; without a video only a toast is shown.
		if(Mad.Instance.HasVideo()){
			Mad.Instance.ShowVideo(this);		
		}else{
			MemoryCString.showAsToast("No Video Ads, Try later!",null);	
		}
	}
	void ShowHelp(GameObject button)
	{
		GameObject viewHelp=null;
		
		viewHelp=GameObject.FindGameObjectWithTag("ViewHelp");
		if(null==viewHelp)
		{
			viewHelp=(GameObject)Instantiate(helpPrefab);
		}
	}
	
	void ExitGame(GameObject button)
	{
		// An interstitial is shown first if one is ready. The quit dialog is built only when
		// PlatformUtil.ExitExtra returns false, and it is placed under this object's child camera
		// at unit scale.
		if(Mad.Instance.HasInterstitial()){
			Mad.Instance.ShowInterstitial(null);	
		}
		if(!PlatformUtil.ExitExtra())
		{
			GameObject viewQuitTemp=(GameObject)Instantiate(prefabDialogQuit);
			viewQuitTemp.transform.parent=GetComponentInChildren<Camera>().transform;
			viewQuitTemp.transform.localScale=new Vector3(1,1,1);
		}
	}
	
	void ShowCarSelect(GameObject button)
	{
		Constant.LoadLevelByLoading(sceneNameCurrent,"CarSelScene");
	}
	
	void ShowStoryMode(GameObject button)
	{
		// Only raceMode differs between the two mode buttons, and it is set before the shared
		// map-select path runs.
		RaceConfig.raceMode="career";
		ShowMapSelect();
	}
	
	void ShowQuickRace(GameObject button)
	{
		RaceConfig.raceMode="quick";
		ShowMapSelect();
	}
	
	void ShowMapSelect()
	{
		Constant.CheckFirstClickMap();
		Constant.LoadLevel(sceneNameCurrent,"MapSelScene");	
	}

	void ShowAlert()
	{
		EventListen2DialogAlert.ShowDeadDialog();	
	}
	
	/// <summary>
	/// Decides from calendar days since the stored sign-in time whether to show the sign-in view,
	/// and passes it the current time in seconds with the day and streak counters; nothing is saved
	/// here.
	/// </summary>
	void ShowSignIn()
	{
		bool isShowSignIn=false;
		int countDay=0;
		int countContinue=0;
		DateTime timeNow=DateTime.Now;
		// Seconds counted from DateTime's zero point. The stored string uses the same scale, so
		// the default "0" maps back to that point and counts as many days ago.
		double temp=new TimeSpan(timeNow.Ticks).TotalSeconds;
		string strTime=PlayerPrefs.GetString("signin_date_time","0");
		double dataTime=Convert.ToDouble(strTime);
		DateTime timeOld=new DateTime().AddSeconds(dataTime);
		int interDay=(timeNow.Date-timeOld.Date).Days;
		//非同一天系统时间被改变
		if(interDay<1)
		{
			// The same calendar day, or a date earlier than the stored one, shows nothing.
			isShowSignIn=false;
		}
		else if(interDay< 2)
		{
			// Exactly one day later, a time of day within five minutes of the stored one shows
			// nothing: stored 10:00 and now 10:03 gives 3, but stored 23:58 and now 00:01 gives
			// -57 + -23*60 = -1437, so the view is shown.
			int interMin=timeNow.Minute-timeOld.Minute;
			int interHour=timeNow.Hour-timeOld.Hour;
			if(Mathf.Abs(interMin+interHour*60)<5)
			{	
				isShowSignIn=false;
			}else
			{
				isShowSignIn=true;
				countDay=PlayerPrefs.GetInt("signin_count",0)+1;	
				countContinue=PlayerPrefs.GetInt("signin_count_continue",0)+1;
				// The day counter wraps after seven: a stored 6 becomes 7 and is reset to 0, while
				// the continuous count keeps rising.
				if(countDay>=7)
				{
					countDay=0;
				}
			}
			
		}
		else
		{
			// A gap of two days or more, including the first launch, restarts both counters.
			isShowSignIn=true;
			countDay=0;
			countContinue=1;
		}
		if(isShowSignIn)
		{
			// An existing view found by this tag is reused and given the new values rather than
			// creating a second one.
			GameObject viewSignInTemp=GameObject.FindGameObjectWithTag("ViewSingIn");
			if(null==viewSignInTemp)
			{
				viewSignInTemp=(GameObject)Instantiate(prefabViewSignIn);
			}	
			viewSignInTemp.GetComponent<EventListen2ViewSignIn>().ShowInfo(temp,countDay,countContinue);
		}
		
	}
	void ShowPersonal(GameObject button){
		GameObject viewPersonal = null;
		// A second tap finds the tagged view and creates nothing.
		viewPersonal = GameObject.FindGameObjectWithTag ("ViewPersonal");
		if (null == viewPersonal) {
			viewPersonal = (GameObject)Instantiate (viewPersonalPrefab);
		}
	}
	public void ShowStore(GameObject button){
		GameObject viewStore = null;
		
		viewStore = GameObject.FindGameObjectWithTag ("DialogStore");
		if (null == viewStore) {
			viewStore = (GameObject)Instantiate (dialogStorePrefab);
			// Placed under this object's child camera with zero local position, identity rotation
			// and unit scale, so it takes the camera's frame.
			viewStore.transform.parent = GetComponentInChildren<Camera>().transform;
			viewStore.transform.localPosition = new Vector3 (0, 0, 0);
			viewStore.transform.localRotation = new Quaternion (0, 0, 0, 1);
			viewStore.transform.localScale = new Vector3 (1, 1, 1);
		}
	}
}
