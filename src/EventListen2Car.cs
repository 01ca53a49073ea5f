/*
 * Runs the garage screen, where the player browses cars, buys or unlocks them, changes their paint
 * and opens the upgrade view; outside show-only mode it also pays the level wager and starts the
 * race. Awake wires the buttons and picks the mode from the last scene, Start launches the Init
 * coroutine, and Init ends in SelCar(0). SelCar rebuilds the displayed car and sets the lock,
 * price, stat bars and Start button for the current showIndex. ShowUpgrade, Back and
 * ChangeShowView only record start values and deltas and set a 0.5 s duration; Update then eases
 * the camera, car and panels each frame until that time has passed. The Start button's handler and
 * label are reassigned as the state changes, so one button can buy, continue, upgrade or start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventListen2Car : MonoBehaviour, MadEventHandler
{
    /// <summary>
    /// Set in Awake to the most recently awakened instance, so other scripts can reach the active
    /// garage screen.
    /// </summary>
    public static EventListen2Car Instance;

    private string sceneNameCurrent;

    /**
	 * 关卡索引.
	 */
    private int levelIndex;

    /**
	 * 音乐总开关.
	 */
    private GameObject soundBackground;

    /// <summary>
    /// Index into RaceConfig.CarShowList of the car on display; stays -1 until Init reads the
    /// stored index, and SelCar keeps it inside the list's range.
    /// </summary>
    private int showIndex = -1;
    /**
	 * 是否选择车、皮肤界面.
	 */
    private bool onlyShow = false;

    /**
	 * 是否直接显示车辆升级界面.
	 */
    private bool showUpgradeImmediately;

    /**
     * 是否是限定车.
     */
    private bool isCarLimit = false;

    /**
     * 限定车是否已经升级满.
     */
    private bool isMax = false;

    /**
     * 关卡信息.
     */
    private LevelInfo levelInfo;

    /// <summary>
    /// Becomes true once EnterGame has started a level, so a second call does nothing.
    /// </summary>
    private bool isEntrying = false;

    /**
	 * 当有准入条件，显示注册界面.
	 */
    private bool needShowRegister;

    #region view1 <-> view2

    /// <summary>
    /// Start values for the upgrade-view tween, captured from the live transforms in ShowUpgrade
    /// and Back before each 0.5 s ease.
    /// </summary>
    private Vector3 mainCameraPos;
    private Vector3 mainCameraEuler;
    private float mainCameraView;

    /// <summary>
    /// carView holds the position and parent rotation, while carShow's own rotation is kept
    /// separately in carViewEuler.
    /// </summary>
    private Vector3 carViewPos;
    private Vector3 carViewParentEuler;
    private Vector3 carViewEuler;

    /**
     * 0.5秒.
     */
    private float duration2CarUpgrade = 0.0f;

    /// <summary>
    /// Seconds elapsed in the camera/car tween; Update resets it and the duration to 0 when the
    /// tween ends, and a zero duration means no tween is running.
    /// </summary>
    private float elapsed2CarUpgrade = 0.0f;

    /// <summary>
    /// Target minus start for each eased value, so start plus delta is where the tween lands.
    /// </summary>
    private Vector3 deltaMainCameraPos;
    private float deltaMainCameraView;
    private Vector3 deltaCarViewPos;
    private Vector3 deltaCarViewParentEuler;
    private Vector3 deltaCarViewEuler;

    /// <summary>
    /// Start positions and deltas of the top bar and foot panel for the tween that ChangeShowView
    /// sets up.
    /// </summary>
    private Vector3 sourcePanBar;
    private Vector3 sourcePanFoot;
    private Vector3 deltaPanBar;
    private Vector3 deltaPanFoot;

    /**
     * 0.5秒.
     */
    private float duration2CarShow = 0.0f;

    /// <summary>
    /// Seconds elapsed in the panel slide; as with the upgrade tween, a zero duration means idle.
    /// </summary>
    private float elapsed2CarShow = 0.0f;

    #endregion view1 <-> view2

    #region view3

    /// <summary>
    /// True while the top bar and foot panel are on screen; ChangeShowView flips it each time it
    /// starts a slide.
    /// </summary>
    private bool isShowView = true;

    /// <summary>
    /// True while the paint picker is open; Back, ShowPaintByClick and SelCar each branch on it.
    /// </summary>
    private bool isPaintView;

    public GameObject panBar;
    public GameObject panFoot;
    public GameObject panLevel;
    public GameObject panLock;
    public GameObject iconCoin;
    public UILabel txtMoneyNeed;
    public GameObject panSelCar;
    public GameObject panUpgrade;

    public GameObject btnUpgrade;
    public GameObject btnChangePaint;
    public GameObject btnBuyPaint;
    public GameObject panPaints;
    public GameObject btnLocked;
    public GameObject btnUnlock;
    public GameObject btnPersonal;
    public GameObject btnCharge;
    public GameObject btnBack;
    public GameObject btnStart;
    public GameObject btnFreeCoin;
    public GameObject btnCarSelPre;
    public GameObject btnCarSelNext;
    public GameObject btnCollider;
    /**
     * 解锁全部皮肤界面.
     */
    public GameObject panPaintAll;
    /**
     * 解锁全部皮肤支付按钮.
     */
    public GameObject btnPaintAll1;

    public GameObject carView;
    public GameObject carShow;
    public GameObject mainCamera;
    public GameObject lightCamera;
    public GameObject hudCamera;

    public UILabel texSelLevel;
    public UISprite iconCar;
    public UILabel txtCar;
    public UISprite picIconName;
    public UILabel txtHeroName;
    public UILabel txtInstanceCount;

    public GameObject imgCoinCopy;
    public UILabel txtCoinCount;

    public GameObject showCar;

    public UILabel carNameCN;
    public UILabel carNameEN;

    public UISlider maxVelocityProgress;
    public UISlider accelerationProgress;
    public UISlider controllabilityProgress;
    public UISprite[] progressNew;

    public UILabel maxVelocitVal;
    public UILabel accelerationVal;
    public UILabel controllabilityVal;

    public GameObject panPayStart;
    public UILabel txtPay;

    /// <summary>
    /// Sprite under btnBack; Awake looks it up without a null check, so btnBack must be assigned.
    /// </summary>
    private UISprite spriteBack;
    public GameObject dialogStorePrefab;
    public GameObject viewPersonalPrefab;
    public GameObject viewUpgradePrefab;

    public GameObject[] carPrefabList;

    public GameObject itemCarPaintPrefab;

    /// <summary>
    /// Paint last chosen in the picker; static, so the value outlives this instance. BuyPaint and
    /// the Back prompt act on it, and BuyPaintCancel clears it.
    /// </summary>
    public static CarPaintInfo selectCarPaint = null;

    #endregion view3

    /// <summary>
    /// Real time of the last car-view scale gesture, set by JustScaleCarView and read by
    /// ShowPaintByClick.
    /// </summary>
    private float timeScaleCarView;

    private void Awake()
    {
        // Mode comes from the previous scene: arriving from MainScene makes this a show-only
        // garage with no level to start.
        Instance = this;

        if ("MainScene".Equals(Constant.SceneNameLast))
        {
            onlyShow = true;
        }
        // Returning from a race opens the upgrade view right away, unless the needShowCommendCar
        // flag is set; that flag is cleared here, so it affects only one arrival.
        if ("RaceScene".Equals(Constant.SceneNameLast))
        {
            if (Constant.needShowCommendCar)
            {
                Constant.needShowCommendCar = false;
            }
            else
            {
                showUpgradeImmediately = true;
            }
        }

        if (null != btnPaintAll1)
        {
            UIEventListener.Get(btnPaintAll1).onClick = UnlockAllPaint;
        }

        if (null != btnUpgrade)
        {
            UIEventListener.Get(btnUpgrade).onClick = ShowUpgrade;
        }
        if (null != btnChangePaint)
        {
            UIEventListener.Get(btnChangePaint).onClick = ShowPaint;
        }
        if (null != btnLocked)
        {
            UIEventListener.Get(btnLocked).onClick = ShowDialog;
        }
        if (null != btnUnlock)
        {
            UIEventListener.Get(btnUnlock).onClick = ShowDialog;
        }
        if (null != btnPersonal)
        {
            UIEventListener.Get(btnPersonal).onClick = ShowPersonal;
        }
        if (null != btnCharge)
        {
            UIEventListener.Get(btnCharge).onClick = ShowStore;
        }
        if (null != btnBack)
        {
            UIEventListener.Get(btnBack).onClick = Back;
        }
        // In show-only mode Start is a Buy button for the displayed car; otherwise it goes to the
        // upgrade view. SelCar and the purchase callbacks reassign this handler later.
        if (null != btnStart)
        {
            if (!onlyShow)
            {
                UIEventListener.Get(btnStart).onClick = ShowUpgrade;
            }
            else
            {
                UIEventListener.Get(btnStart).onClick = ShowDialog;
                btnStart.GetComponentInChildren<UILabel>().text = "Buy";
            }
        }
        if (null != btnCarSelPre)
        {
            UIEventListener.Get(btnCarSelPre).onClick = SelCarPre;
        }
        if (null != btnCarSelNext)
        {
            UIEventListener.Get(btnCarSelNext).onClick = SelCarNext;
        }
        if (null != btnCollider)
        {
            UIEventListener.Get(btnCollider).onClick = ShowPaintByClick;
        }
        if (null != btnBuyPaint)
        {
            UIEventListener.Get(btnBuyPaint).onClick = BuyPaint;
        }

        spriteBack = btnBack.GetComponentInChildren<UISprite>();

        if (null != btnFreeCoin)
        {
            UIEventListener.Get(btnFreeCoin).onClick = FreeCoins;
        }
    }

    /// <summary>
    /// Creates the DialogAD prefab from Resources and parents it, with identity scale, rotation and
    /// position, to the first Camera found under this object.
    /// </summary>
    private void ShowAds(GameObject go)
    {
        GameObject dialogCoinGet = Instantiate(Resources.Load("Prefabs/UI/DialogAD", typeof(GameObject))) as GameObject;
        dialogCoinGet.transform.parent = GetComponentInChildren<Camera>().transform;
        dialogCoinGet.transform.localScale = Vector3.one;
        dialogCoinGet.transform.localRotation = Quaternion.identity;
        dialogCoinGet.transform.localPosition = Vector3.zero;
    }

    private void Start()
    {
        // Kept so that Back can name the scene being left when it loads the previous one.
        sceneNameCurrent = Application.loadedLevelName;

        // Resets the time scale to normal speed on entry, whatever the previous scene left it at.
        Time.timeScale = 1.0f;

        if (!onlyShow)
        {
            Constant.CheckFirstIntoCar();
        }
        else
        {
            Constant.CheckFirstGarageView();
        }

        StartCoroutine(Init());
    }

    /// <summary>
    /// A nonzero argument adds a fixed 200 coins to the bank, whatever its value; zero only
    /// refreshes the coin label from the bank.
    /// </summary>
    public void UpDateCoins(int _coins)
    {
        if (_coins != 0)
        {
            PayConstant.CoinBank += 200;
        }
        txtCoinCount.text = PayConstant.CoinBank.ToString();
    }

    /// <summary>
    /// Fills the labels first, then waits a frame before choosing and building the car, and another
    /// frame before the optional jump to the upgrade view.
    /// </summary>
    private IEnumerator Init()
    {
        levelIndex = PayLogic.GetCurrentLevelIndex(RaceConfig.raceMode);
        // 添加或修改限定一辆车的逻辑.
        levelInfo = RaceConfig.GetLevelInfo(levelIndex, RaceConfig.raceMode);
        texSelLevel.text = "Map：" + levelInfo.MapNameFull;
        isCarLimit = levelInfo.IsCarLimit;
        // This lookup runs whether or not the level limits the car, so levelInfo.CarId must be a
        // key of CarDictionary; otherwise the dictionary lookup throws.
        CarInfo limitCarInfo = RaceConfig.CarDictionary[levelInfo.CarId];
        iconCar.spriteName = isCarLimit ? "ico_carRestrict" : "ico_carRecommend";
        txtCar.text = (isCarLimit ? "limit：" : "recommend：") + limitCarInfo.NameCN + " " + limitCarInfo.NameEN;

        soundBackground = GameObject.FindGameObjectWithTag("SoundBackground");

        txtHeroName.text = PlayerPrefs.GetString("hero_name", "Hero");
        picIconName.spriteName = PlayerPrefs.GetString("hero_icon", "head_u_02");

        // Label reads passed levels over the career list size, for example 3 / 20 with three
        // stored passes and twenty career levels.
        int countPass = PlayerPrefs.GetInt("pass_level_count", 0);
        txtInstanceCount.text = countPass + " / " + RaceConfig.LevelShowList2Career.Count;

        int coinCount = PayConstant.CoinBank;

        txtCoinCount.text = coinCount.ToString();

        if (onlyShow)
        {
            panLevel.SetActive(false);
        }

        yield return 0;

        // Starts from the stored current car; a car-limited level replaces it just below.
        showIndex = PayLogic.GetCurrentCarIndex();

        if (!onlyShow)
        {
            // 判断是否是限定车，设置界面显示的车辆.
            if (levelInfo.IsCarLimit)
            {
                isCarLimit = true;
                string idCar = levelInfo.CarId;
                // IndexOf gives -1 for an id that is not in CarShowList, and SelCar(0) would then
                // wrap that to the last car.
                showIndex = RaceConfig.CarShowList.IndexOf(idCar);
                panSelCar.SetActive(false);
            }
            else
            {
                if ("RaceScene".Equals(Constant.SceneNameLast))
                {
                    // After a race on a level with free car choice, the previous scene is
                    // rewritten to the map selection, so Back leaves the garage to that scene.
                    Constant.SceneNameLast = "MapSelScene";
                }
            }
        }

        // A step of 0 rebuilds the car at the current index and runs SelCar's range checks on it.
        SelCar(0);

        yield return 0;

        // Only an unlocked car skips straight to the upgrade view; a locked car stays on the
        // purchase screen.
        if (showUpgradeImmediately && !GetCarInfo(showIndex).Locked)
        {
            ShowUpgrade(null);
            yield return 0;
        }
    }

    private void Update()
    {
        // Escape closes the topmost layer first: an alert dialog, then the store, then the
        // personal view. Only when none of them is open does it run this screen's own Back.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            GameObject dialogAlert = GameObject.FindGameObjectWithTag("DialogAlert");
            if (null != dialogAlert)
            {
                dialogAlert.GetComponent<EventListen2DialogAlert>().OnDialogCanceled(null);
                return;
            }
            else
            {
                GameObject dialogStore = GameObject.FindGameObjectWithTag("DialogStore");
                if (null != dialogStore)
                {
                    DestroyImmediate(dialogStore);
                    return;
                }
                else
                {
                    GameObject viewPersonal = GameObject.FindGameObjectWithTag("ViewPersonal");
                    if (null != viewPersonal)
                    {
                        viewPersonal.GetComponent<EventListen2ViewPersonal>().Back(null);
                        return;
                    }
                    else
                    {
                        Back(null);
                    }
                }
            }
        }
        // Camera and car tween: runs while duration2CarUpgrade is above zero, with values
        // recomputed from the saved start and delta on every frame.
        if (duration2CarUpgrade > 0.0f)
        {
            elapsed2CarUpgrade += Time.deltaTime;
            if (elapsed2CarUpgrade < duration2CarUpgrade)
            {
                // Mouse rotation is turned off and its X rotation zeroed during the move, so
                // dragging cannot fight the eased car rotation.
                carShow.GetComponent<RotateWithMouse>().isEnabled = false;
                carShow.GetComponent<RotateWithMouse>().RotationX = 0f;

                Vector3 euler = new Vector3();

                // Each component is eased from its recorded start by its delta over the duration;
                // the local is named euler but holds a position at this step.
                float time = elapsed2CarUpgrade;
                euler.x = Easing.OutCubic(time, mainCameraPos.x, deltaMainCameraPos.x, duration2CarUpgrade);
                euler.y = Easing.OutCubic(time, mainCameraPos.y, deltaMainCameraPos.y, duration2CarUpgrade);
                euler.z = Easing.OutCubic(time, mainCameraPos.z, deltaMainCameraPos.z, duration2CarUpgrade);
                mainCamera.transform.localPosition = euler;

                mainCamera.GetComponent<Camera>().fieldOfView = Easing.OutCubic(time, mainCameraView, deltaMainCameraView, duration2CarUpgrade);
                // The light camera follows the main camera's field of view so the two stay matched
                // during the zoom.
                lightCamera.GetComponent<Camera>().fieldOfView = mainCamera.GetComponent<Camera>().fieldOfView;

                euler.x = Easing.OutCubic(time, carViewPos.x, deltaCarViewPos.x, duration2CarUpgrade);
                euler.y = Easing.OutCubic(time, carViewPos.y, deltaCarViewPos.y, duration2CarUpgrade);
                euler.z = Easing.OutCubic(time, carViewPos.z, deltaCarViewPos.z, duration2CarUpgrade);
                carView.transform.localPosition = euler;

                euler.x = Easing.OutCubic(time, carViewParentEuler.x, deltaCarViewParentEuler.x, duration2CarUpgrade);
                euler.y = Easing.OutCubic(time, carViewParentEuler.y, deltaCarViewParentEuler.y, duration2CarUpgrade);
                euler.z = Easing.OutCubic(time, carViewParentEuler.z, deltaCarViewParentEuler.z, duration2CarUpgrade);
                carView.transform.localEulerAngles = euler;

                euler.x = Easing.OutCubic(time, carViewEuler.x, deltaCarViewEuler.x, duration2CarUpgrade);
                euler.y = Easing.OutCubic(time, carViewEuler.y, deltaCarViewEuler.y, duration2CarUpgrade);
                euler.z = Easing.OutCubic(time, carViewEuler.z, deltaCarViewEuler.z, duration2CarUpgrade);
                carShow.transform.localEulerAngles = euler;
            }
            else
            {
                // When time runs out, the tween stops and rotation is handed back to the mouse.
                // This frame does not write the final values, so the last pose is the one from the
                // previous frame.
                carShow.GetComponent<RotateWithMouse>().isEnabled = true;
                elapsed2CarUpgrade = 0;
                duration2CarUpgrade = 0;
            }
        }

        // Panel slide tween started by ChangeShowView; it runs the same way as the camera tween.
        if (duration2CarShow > 0)
        {
            elapsed2CarShow += Time.deltaTime;
            if (elapsed2CarShow < duration2CarShow)
            {
                Vector3 euler = new Vector3();

                float time = elapsed2CarShow;
                euler.x = Easing.OutCubic(time, sourcePanBar.x, deltaPanBar.x, duration2CarShow);
                euler.y = Easing.OutCubic(time, sourcePanBar.y, deltaPanBar.y, duration2CarShow);
                euler.z = Easing.OutCubic(time, sourcePanBar.z, deltaPanBar.z, duration2CarShow);
                // The back button sits in the bar and is moved back by the bar's move (old position
                // minus new), so it stays in place on screen while the bar slides away.
                btnBack.transform.localPosition += panBar.transform.localPosition - euler;
                panBar.transform.localPosition = euler;
                spriteBack.MarkAsChangedLite();

                euler.x = Easing.OutCubic(time, sourcePanFoot.x, deltaPanFoot.x, duration2CarShow);
                euler.y = Easing.OutCubic(time, sourcePanFoot.y, deltaPanFoot.y, duration2CarShow);
                euler.z = Easing.OutCubic(time, sourcePanFoot.z, deltaPanFoot.z, duration2CarShow);
                panFoot.transform.localPosition = euler;
            }
            else
            {
                elapsed2CarShow = 0;
                duration2CarShow = 0;
            }
        }
        // Checked every frame, so the free-coin button appears or hides as soon as a video ad
        // becomes ready or stops being ready.
        if (Mad.Instance.HasVideo())
        {
            btnFreeCoin.SetActive(true);
        }
        else
        {
            btnFreeCoin.SetActive(false);
        }
    }

    /// <summary>
    /// A null button means a call from code; a click only counts when the UIButton is enabled. The
    /// purchase itself and its confirmation are left to PayLogic.BuyCar.
    /// </summary>
    public void ShowDialog(GameObject button)
    {
        if (null == button || (button.GetComponent<UIButton>().isEnabled))
        {
            CarInfo carInfo = GetCarInfo(showIndex);

            PayLogic.BuyCar(carInfo, BuyCarCallback, showIndex);
        }
    }

    /// <summary>
    /// data carries an index from the purchase: a negative value, or one equal to showIndex,
    /// unlocks the car on display. Any other index only refreshes the coin label.
    /// </summary>
    public void BuyCarCallback(bool state, int code, int data)
    {
        Debug.Log("BuyCarSuccess:" + state + "," + code);
        if (!state)
        {
            return;
        }
        int indexNew = data;

        /** 更新手中币的数目 */
        int remainCoins = PayConstant.CoinBank;
        // The coin label is only rewritten when the bank is not negative.
        if (remainCoins >= 0)
        {
            txtCoinCount.text = remainCoins.ToString();
        }

        /**得到第一辆车 */
        if (indexNew < 0 || indexNew == showIndex)
        {
            panLock.SetActive(false);

            btnStart.GetComponent<UIButton>().enabled = true;
            btnStart.GetComponent<UIButtonScale>().enabled = true;

            PayLogic.UnlockCar(GetCarInfo(showIndex));

            // The car is now owned, so Start moves on to upgrading; only the label differs between
            // the two modes.
            UIEventListener.Get(btnStart).onClick = ShowUpgrade;
            if (onlyShow)
            {
                btnStart.GetComponentInChildren<UILabel>().text = "Upgrade";
            }
            else
            {
                btnStart.GetComponentInChildren<UILabel>().text = "Continue";
            }
        }
    }

    /// <summary>
    /// Shows or hides the upgrade and change-paint buttons together.
    /// </summary>
    private void ShowModifyButton(bool uppgrade, bool paint)
    {
        btnUpgrade.gameObject.SetActive(uppgrade);
        btnChangePaint.gameObject.SetActive(paint);
    }

    public void EnableTouchCollider(bool enable)
    {
        // Enables or disables the BoxCollider that catches taps on the car, which open or close
        // the paint picker.
        btnCollider.GetComponent<BoxCollider>().enabled = enable;
    }

    /// <summary>
    /// Opens the upgrade view only if none with the ViewUpgrade tag exists, so repeated clicks do
    /// not stack views.
    /// </summary>
    private void ShowUpgrade(GameObject button)
    {
        if (null == button || (button.GetComponent<UIButton>().isEnabled))
        {
            Constant.CheckFirstClickCarUp();

            GameObject old = GameObject.FindGameObjectWithTag("ViewUpgrade");
            if (null == old)
            {
                // Saves the current poses; Back uses them as the targets of the return tween.
                mainCameraPos = mainCamera.transform.localPosition;
                mainCameraEuler = mainCamera.transform.localEulerAngles;
                mainCameraView = mainCamera.GetComponent<Camera>().fieldOfView;

                carViewPos = carView.transform.localPosition;
                carViewParentEuler = carView.transform.localEulerAngles;
                carViewEuler = carShow.transform.localEulerAngles;

                // The camera rotation jumps to a fixed value at once; only position, field of view
                // and the car transforms are eased.
                mainCamera.transform.localEulerAngles = new Vector3(6.856901f, 121.9393f, 358.2538f);

                // Deltas lead to a fixed camera position, a 15° field of view and zeroed car
                // position and rotations. For example, a 40° starting view gives a delta of -25°.
                deltaMainCameraPos = new Vector3(-8.379142f, 2.300615f, 8.12749f) - mainCameraPos;
                deltaMainCameraView = 15.0f - mainCameraView;
                deltaCarViewPos = new Vector3(0f, 0f, 0f) - carViewPos;
                deltaCarViewParentEuler = new Vector3(0f, 0f, 0f) - carViewParentEuler;
                deltaCarViewEuler = new Vector3(0f, 0f, 0f) - carViewEuler;

                duration2CarUpgrade = 0.5f;
                elapsed2CarUpgrade = 0f;
                showCar.GetComponent<CarLightRotation>().ShowUpView();

                EnableTouchCollider(false);
                // If the bars were slid away for the paint picker, they are brought back before
                // the upgrade view opens.
                if (!isShowView)
                {
                    ChangeShowView(null);
                }

                panSelCar.SetActive(false);
                ShowModifyButton(false, false);

                old = (GameObject)Instantiate(viewUpgradePrefab);
                old.transform.parent = hudCamera.transform;
                old.transform.localPosition = new Vector3(0f, 0f, 0f);
                old.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                old.transform.localScale = new Vector3(1f, 1f, 1f);
                old.GetComponent<EventListen2ViewUpgrade>().ShowInfo(GetCarInfo(showIndex));

                // In level mode Start now pays the wager and starts the race, with the wager
                // amount shown beside it.
                if (!onlyShow)
                {
                    UIEventListener.Get(btnStart).onClick = StartGame;
                    btnStart.GetComponentInChildren<UILabel>().text = "start";
                    panPayStart.SetActive(true);
                    txtPay.text = levelInfo.WagerCoin.ToString();
                }
                else
                {
                    // Show-only mode: this hides the Start button's children while its own object
                    // stays active.
                    btnStart.SetActiveRecursively(false);
                    btnStart.active = true;
                }
            }
        }
    }

    public void JustScaleCarView()
    {
        // Records the real time of a scale gesture; ShowPaintByClick ignores taps for 0.5 s after
        // it.
        timeScaleCarView = Time.realtimeSinceStartup;
    }

    private void ShowPaintByClick(GameObject button)
    {
        // For example, a pinch at 10.2 s followed by a tap at 10.5 s is 0.3 s apart, so the tap is
        // ignored. realtimeSinceStartup ignores the time scale.
        if (Time.realtimeSinceStartup - timeScaleCarView < 0.5f)
        {
            return;
        }
        // A tap on the car toggles the paint picker: Back closes it when it is open, and ShowPaint
        // opens it otherwise.
        if (isPaintView)
        {
            Back(null);
        }
        else
        {
            ShowPaint(null);
        }
    }

    private void UnlockAllPaint(GameObject go)
    {
        // Fixed payment point 15 with no prompt text; the callback performs the unlock only on
        // success.
        PayConstant.PayWithRMB(null, 15, UnlockAllPaintCallback, 0);
    }

    private void UnlockAllPaintCallback(bool state, int code, int data)
    {
        Debug.Log("UnlockAllPaintCallback:" + state);
        if (!state)
        {
            return;
        }
        // Unlocks every paint in the dictionary, for all cars, and stores 1 under each paint's
        // locked key so the change persists.
        foreach (CarPaintInfo carPaintInfo in RaceConfig.CarPaintDictionary.Values)
        {
            carPaintInfo.Locked = false;
            PlayerPrefs.SetInt(Constant.GetKeyCarPaintLocked(carPaintInfo.Id), 1);
        }
        if (null != btnBuyPaint)
        {
            btnBuyPaint.SetActive(false);
        }
        panPaintAll.SetActive(false);
        // Global flag read by ShowPaint, which hides the unlock-all panel once it is set.
        Constant.IsUnlockPaintAll = true;
    }

    /**
     * 修改车辆颜色的界面.
     */
    private void ShowPaint(GameObject button)
    {
        // Slides the bars off screen when they are visible, leaving room for the picker.
        if (isShowView)
        {
            ChangeShowView(null);
        }

        ShowModifyButton(false, false);
        panPaintAll.SetActive(!Constant.IsUnlockPaintAll);

        CarInfo carInfo = GetCarInfo(showIndex);

        // Swatches from the previous opening are removed first, because SelCar reopens the picker
        // for each newly selected car.
        UIButton[] children1 = panPaints.GetComponentsInChildren<UIButton>();
        foreach (UIButton child in children1)
        {
            Destroy(child.gameObject);
        }

        List<string> listCarPaint = carInfo.CarPaintList;
        // Centres the swatches on 70-unit spacing. With 4 paints, step is 1.5 and the x positions
        // are -105, -35, 35 and 105; with 1 paint the only swatch sits at 0.
        float step = (listCarPaint.Count - 1.0f) / 2.0f;
        for (int i = 0; i < listCarPaint.Count; ++i)
        {
            string idCarPaint = listCarPaint[i];
            GameObject item = (GameObject)Instantiate(itemCarPaintPrefab);
            item.transform.parent = panPaints.transform;
            item.transform.localPosition = new Vector3((i - step) * 70.0f, 0f, 0f);
            item.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            item.transform.localScale = new Vector3(1f, 1f, 1f);
            item.GetComponent<EventListen2ItemCarPaint>().ShowInfo(RaceConfig.CarPaintDictionary[idCarPaint]);

            // Only the car's current paint starts checked; each other toggle is set to false
            // explicitly.
            if (idCarPaint.Equals(carInfo.CarPaint))
            {
                item.GetComponent<UIToggle>().value = true;
            }
            else
            {
                item.GetComponent<UIToggle>().value = false;
            }
        }

        isPaintView = true;

        Constant.CheckFirstColor();
    }

    /// <summary>
    /// Previews the paint on the car at once, before any purchase, and remembers it in
    /// selectCarPaint for BuyPaint and for the prompt in Back.
    /// </summary>
    public void ChangeCarPaint(CarPaintInfo carPaintInfo)
    {
        MaterialFactory.SetupForView(showCar, carPaintInfo);

        CarInfo carInfo = GetCarInfo(showIndex);

        selectCarPaint = carPaintInfo;

        if (!carInfo.Locked)
        {
            // For an owned car, a locked paint shows a price: coins when MoneyCoin is positive,
            // otherwise the RMB amount if that is positive. The coin texture's alpha is 1 in the
            // coin case and 0 in the RMB case.
            if (carPaintInfo.Locked)
            {
                btnBuyPaint.SetActive(true);
                int moneyCoin = carPaintInfo.MoneyCoin;
                if (moneyCoin > 0)
                {
                    btnBuyPaint.GetComponentInChildren<UITexture>().color = new Color(1f, 1f, 1f, 1f);
                    btnBuyPaint.GetComponentInChildren<UILabel>().text = moneyCoin + " unlock";
                }
                else
                {
                    int moneyRMB = carPaintInfo.MoneyRMB;
                    if (moneyRMB > 0)
                    {
                        btnBuyPaint.GetComponentInChildren<UITexture>().color = new Color(1f, 1f, 1f, 0f);
                        btnBuyPaint.GetComponentInChildren<UILabel>().text = "$" + moneyRMB + " unlock";
                    }
                }
            }
            else
            {
                // An unlocked paint becomes the car's paint right away and is stored in
                // PlayerPrefs under the car's NameObj.
                btnBuyPaint.SetActive(false);
                carInfo.CarPaint = carPaintInfo.Id;

                PlayerPrefs.SetString(Constant.GetKeyCarPaintIndex(carInfo.NameObj), carInfo.CarPaint);
            }
        }
        else
        {   // 如果车辆没有解锁，无论如何都不能购买皮肤.
            btnBuyPaint.SetActive(false);
        }
    }

    /// <summary>
    /// Cancel on the purchase prompt clears the choice and runs Back again, which now closes the
    /// picker without asking.
    /// </summary>
    private void BuyPaintCancel(GameObject obj)
    {
        selectCarPaint = null;
        Back(null);
    }

    public void BuyPaint(GameObject button)
    {
        PayLogic.BuyPaint(selectCarPaint, BuyPaintCallback);
    }

    /// <summary>
    /// On success the chosen paint is unlocked, applied to the displayed car and stored in both
    /// PlayerPrefs keys; on failure nothing changes.
    /// </summary>
    private void BuyPaintCallback(bool state, int code, int data)
    {
        Debug.Log("BuyPaintCallback:" + state + "," + code);
        if (!state)
        {
            return;
        }
        /** 更新手中币的数目 */
        int remainCoins = PayConstant.CoinBank;
        if (remainCoins >= 0)
        {
            txtCoinCount.text = remainCoins.ToString();
        }

        // 此处没有更新界面，需要返回的时候重新再刷新，因为这里已经被更改为全部显示了.
        if (null != selectCarPaint)
        {
            selectCarPaint.Locked = false;
            CarInfo carInfo = GetCarInfo(showIndex);
            carInfo.CarPaint = selectCarPaint.Id;

            PlayerPrefs.SetString(Constant.GetKeyCarPaintIndex(carInfo.NameObj), carInfo.CarPaint);

            btnBuyPaint.SetActive(false);
            PlayerPrefs.SetInt(Constant.GetKeyCarPaintLocked(selectCarPaint.Id), 1);
            UMengConstant.onEvent("Color", selectCarPaint.Id);
        }
    }

    /// <summary>
    /// Creates the personal view only when none with the ViewPersonal tag exists and places it at
    /// world x 1000; it is not parented to this screen.
    /// </summary>
    private void ShowPersonal(GameObject button)
    {
        GameObject oldDialog = GameObject.FindGameObjectWithTag("ViewPersonal");
        if (null == oldDialog)
        {
            oldDialog = (GameObject)Instantiate(viewPersonalPrefab);
            oldDialog.transform.position = new Vector3(1000, 0, 0);
        }
    }

    /**
     * 显示充值界面.
     */
    public void ShowStore(GameObject button)
    {
        // Creates the store only when none with the DialogStore tag exists, and parents it to the
        // first Camera found under this object at identity transform.
        GameObject dialogStore = GameObject.FindGameObjectWithTag("DialogStore");
        if (null == dialogStore)
        {
            dialogStore = (GameObject)Instantiate(dialogStorePrefab);
            dialogStore.transform.parent = GetComponentInChildren<Camera>().transform;
            dialogStore.transform.localPosition = new Vector3(0f, 0f, 0f);
            dialogStore.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            dialogStore.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    /// <summary>
    /// Back unwinds one layer at a time: the upgrade view first, then the paint picker, and only
    /// then loads the previous scene.
    /// </summary>
    private void Back(GameObject button)
    {
        GameObject group1 = GameObject.FindGameObjectWithTag("ViewUpgrade");
        if (null != group1)
        {
            mainCamera.transform.localEulerAngles = mainCameraEuler;
            // Reverses the tween: the deltas lead from the current pose back to the saved one, and
            // the current pose becomes the new start, so Update's ease runs backwards.
            deltaMainCameraPos = mainCameraPos - mainCamera.transform.localPosition;
            deltaMainCameraView = mainCameraView - mainCamera.GetComponent<Camera>().fieldOfView;
            deltaCarViewPos = carViewPos - carView.transform.localPosition;
            deltaCarViewParentEuler = carViewParentEuler - carView.transform.localEulerAngles;
            deltaCarViewEuler = carViewEuler - carShow.transform.localEulerAngles;

            mainCameraPos = mainCamera.transform.localPosition;
            mainCameraEuler = mainCamera.transform.localEulerAngles;
            mainCameraView = mainCamera.GetComponent<Camera>().fieldOfView;

            carViewPos = carView.transform.localPosition;
            carViewParentEuler = carView.transform.localEulerAngles;
            carViewEuler = carShow.transform.localEulerAngles;

            duration2CarUpgrade = 0.5f;
            elapsed2CarUpgrade = 0f;
            showCar.GetComponent<CarLightRotation>().BackShowView();

            EnableTouchCollider(true);
            panSelCar.SetActive(true);
            ShowModifyButton(true, true);

            if (!onlyShow)
            {
                // After an upgrade, Start goes back to continue unless every stat of the car is at
                // MAX. A car-limited level keeps the car selector hidden.
                if (!isMax)
                {
                    UIEventListener.Get(btnStart).onClick = ShowUpgrade;
                    btnStart.GetComponentInChildren<UILabel>().text = "continue";
                    panPayStart.SetActive(false);
                }
                if (isCarLimit)
                {
                    panSelCar.SetActive(false);
                }
            }
            else
            {
                btnStart.SetActiveRecursively(true);
            }

            // Collapses the upgrade preview bars to zero width so they do not remain on the stat
            // sliders.
            foreach (UISprite item in progressNew)
            {
                item.width = 0;
            }

            // Upgrade changes are handed back through UploadChange before the view is destroyed
            // immediately, so a later tag search no longer finds it.
            group1.GetComponent<EventListen2ViewUpgrade>().UploadChange();
            DestroyImmediate(group1);
        }
        else
        {
            if (isPaintView)
            {
                CarInfo carInfo = GetCarInfo(showIndex);
                // Leaving the picker while an unbought paint is previewed on an owned car asks to
                // buy it and stops here; closing waits for the answer.
                if (!carInfo.Locked && null != selectCarPaint)
                {
                    if (selectCarPaint.Locked)
                    {
                        EventListen2DialogAlert.ShowDialog("Do you want to buy?", BuyPaint, BuyPaintCancel);
                        return;
                    }
                }

                isPaintView = false;

                if (!isShowView)
                {
                    ChangeShowView(null);
                }

                btnBuyPaint.SetActive(false);

                panPaintAll.SetActive(false);

                UIButton[] children1 = panPaints.GetComponentsInChildren<UIButton>();
                foreach (UIButton child in children1)
                {
                    Destroy(child.gameObject);
                }

                // Restores the car's stored paint, dropping any preview of a paint that was not
                // bought.
                CarPaintInfo carPaintInfo = RaceConfig.
                    CarPaintDictionary[carInfo.CarPaint];
                MaterialFactory.SetupForView(showCar, carPaintInfo);
                bool locked = carInfo.Locked;
                if (locked)
                {
                    panLock.SetActive(true);
                    ShowModifyButton(false, true);
                }
                else
                {
                    panLock.SetActive(false);
                    ShowModifyButton(true, true);
                }
            }
            else
            {
                string lastScene = Constant.SceneNameLast;
                // A null or empty previous scene leaves the garage open.
                if (null != lastScene && !lastScene.Equals(""))
                    Constant.LoadLevelByLoading(sceneNameCurrent, lastScene);
            }
        }
    }

    /**
     * 开始游戏.
     */
    private void StartGame(GameObject button)
    {
        // Upgrade changes are saved before paying, even if the button turns out to be disabled.
        GameObject groupOptions = GameObject.FindGameObjectWithTag("ViewUpgrade");
        if (null != groupOptions)
        {
            groupOptions.GetComponent<EventListen2ViewUpgrade>().UploadChange();
        }

        if ((button.GetComponent<UIButton>().isEnabled))
        {
            // Pays the wager in coins without prompt text; EnterLevel continues only when the
            // payment succeeds.
            PayConstant.PayWithCoin(null, levelInfo.WagerCoin, EnterLevel, 0);
        }
    }

    private void EnterLevel(bool state, int code, int data)
    {
        if (!state)
        {
            return;
        }
        ContinueGame();
    }

    private void ContinueGame()
    {
        GameObject btnStart = this.btnStart;
        int wager = levelInfo.WagerCoin;
        // Silences the button's click sound and detaches the car selectors, so nothing can change
        // the car during the entry sequence.
        btnStart.GetComponent<UIPlaySound>().enabled = false;

        if (null != btnCarSelPre)
        {
            UIEventListener.Get(btnCarSelPre).onClick = null;
        }
        if (null != btnCarSelNext)
        {
            UIEventListener.Get(btnCarSelNext).onClick = null;
        }

        // With a positive wager the coin animation plays instead; only the zero-wager branch
        // schedules EnterGame, half a second later, by name through Invoke.
        if (wager > 0)
        {
            imgCoinCopy.SetActive(true);
            imgCoinCopy.GetComponent<Animation>().enabled = true;
        }
        else
        {
            Invoke("EnterGame", 0.5f);
        }
    }

    public void EnterGame()
    {
        if (!isEntrying)
        {
            Constant.CheckFirstClickStart();

            // In career mode the highest level started is stored one-based: levelIndex 2 stores 3
            // unless 3 or more is already stored.
            if (RaceConfig.raceMode.Equals("career"))
            {
                int countInstanceMax = PlayerPrefs.GetInt("max_level_start", 0);
                if (levelIndex + 1 > countInstanceMax)
                {
                    PlayerPrefs.SetInt("max_level_start", levelIndex + 1);
                }
            }

            int remainCoins = PayConstant.CoinBank;
            txtCoinCount.text = remainCoins.ToString();

            soundBackground.audio.Stop();

            // Falls back to control method 1 when the gravity sensor is disabled.
            if (!GameSettings.GravitySensorEnable)
            {
                GameSettings.ControlWay = 1;
            }

            CarInfo carInfo = GetCarInfo(showIndex);

            // The player's vehicle is built from the stored hero name and icon, with the same
            // defaults as Init, and the car on display.
            RaceConfig.VehicleInfo vehicleInfo = new RaceConfig.VehicleInfo(true,
                PlayerPrefs.GetString("hero_name", "Hero"), 
                PlayerPrefs.GetString("hero_icon", "head_u_02"), 
                carInfo);


            // Set before the race starts, so a second call cannot start the level twice.
            isEntrying = true;
            UMengConstant.StartLevel(levelInfo.Id);
            RaceManager.StartLevel(
                RaceConfig.GetLevelConfig(levelInfo),
                vehicleInfo,
                levelInfo.PositionHero);
        }
    }

    private void SelCarPre(GameObject button)
    {
        SelCar(-1);
    }

    private void SelCarNext(GameObject button)
    {
        SelCar(1);
    }

    /// <summary>
    /// Starts a 0.5 s slide that moves the bar to y 60 and the foot panel to y -100, or brings both
    /// back to the origin, based on the state before the flip.
    /// </summary>
    private void ChangeShowView(GameObject button)
    {
        sourcePanBar = panBar.transform.localPosition;
        sourcePanFoot = panFoot.transform.localPosition;

        if (isShowView)
        {
            deltaPanBar = new Vector3(0f, 60f, 0f) - sourcePanBar;
            deltaPanFoot = new Vector3(0f, -100f, 0f) - sourcePanFoot;
            duration2CarShow = 0.5f;
            elapsed2CarShow = 0f;
        }
        else
        {
            deltaPanBar = new Vector3(0f, 0f, 0f) - sourcePanBar;
            deltaPanFoot = new Vector3(0f, 0f, 0f) - sourcePanFoot;
            duration2CarShow = 0.5f;
            elapsed2CarShow = 0f;
        }

        isShowView = !isShowView;
    }

    private void SelCar(int step)
    {
        // Wraps around both ends. With 5 cars, stepping back from 0 gives -1 and becomes 4, and
        // stepping forward from 4 gives 5 and becomes 0.
        showIndex += step;

        if (showIndex < 0)
        {
            showIndex = RaceConfig.CarShowList.Count - 1;
        }
        else if (showIndex >= RaceConfig.CarShowList.Count)
        {
            showIndex = 0;
        }

        // The new index is stored straight away, so leaving the screen keeps this car as current.
        PayLogic.SetCurrentCarIndex(showIndex);

        CarInfo carInfo = GetCarInfo(showIndex);

        CarPaintInfo carPaintInfo = RaceConfig.CarPaintDictionary[carInfo.CarPaint];

        Transform trans = showCar.GetComponent<Transform>();
        // The new model takes the old one's world position and rotation and is re-parented to the
        // old parent once the old model is destroyed.
        GameObject car = CarFacotry.CreateCar(carInfo.NameObj, trans.position, trans.rotation);

        trans = trans.parent;
        DestroyImmediate(showCar);

        showCar = car;

        //增加卸载Car下所有资源.
        Init4Loading.ReleaseAllResources();

        // The replacement model gets CarLightRotation for the view-switch calls and a kinematic
        // rigidbody without gravity, so it stays still in the garage.
        car.AddComponent(typeof(CarLightRotation).Name);

        if (!car.GetComponent<Rigidbody>())
        {
            car.AddComponent(typeof(Rigidbody).Name);
        }
        car.GetComponent<Rigidbody>().useGravity = false;
        car.GetComponent<Rigidbody>().isKinematic = true;

        car.GetComponent<Transform>().parent = trans;

        MaterialFactory.SetupForView(car, carPaintInfo);

        if (carNameCN)
        {
            carNameCN.text = carInfo.NameCN;
        }
        if (carNameEN)
        {
            carNameEN.text = carInfo.NameEN;
        }
        // Each stat bar is the value over a cap of 500, 50 or 100, clamped to 1, and the label is
        // clamped to the cap as well. MaxSpeed 320 gives 0.64 and "320"; 620 gives 1 and "500".
        if (maxVelocityProgress)
        {   
            float maxVelocityMax = carInfo.MaxSpeed;
            float valueMaxVelocity = maxVelocityMax / 500f;
            if (valueMaxVelocity > 1)
            {
                valueMaxVelocity = 1;
                maxVelocityMax = 500f;
            }
            maxVelocityProgress.value = valueMaxVelocity;
            maxVelocitVal.text = Math.Round(maxVelocityMax, 0).ToString();
        }
        if (accelerationProgress)
        {
            float accMax = carInfo.Acceleration;
            float valueAcc = accMax / 50f;
            if (valueAcc > 1)
            {
                valueAcc = 1;
                accMax = 50f;
            }
            accelerationProgress.value = valueAcc;
            accelerationVal.text = Math.Round(accMax, 0).ToString();
        }
        if (controllabilityProgress)
        {
            float controlMax = carInfo.Controllability;
            float valueControl = controlMax / 100f;
            if (valueControl > 1)
            {
                valueControl = 1;
                controlMax = 100f;
            }
            controllabilityProgress.value = valueControl;
            controllabilityVal.text = Math.Round(controlMax, 0).ToString();
        }
        if (null != panLock)
        {
            bool locked = carInfo.Locked;
            if (locked)
            {
                panLock.SetActive(true);
                ShowModifyButton(false, true);

                // A locked car turns Start into Buy. On a car-limited level, the purchase prompt
                // for the required car opens immediately, priced in coins if MoneyCoin is
                // positive, otherwise in RMB.
                if (!onlyShow)
                {
                    UIEventListener.Get(btnStart).onClick = ShowDialog;
                    btnStart.GetComponentInChildren<UILabel>().text = "buy";

                    if (isCarLimit)
                    {
                        // This text is replaced in both priced branches; when neither price is
                        // positive, no payment is started at all.
                        string textInfo = " Level Limited to [ffee64]" + carInfo.NameCN + " " + carInfo.NameEN + "[-] Can game，Buy now？";
                        if (carInfo.MoneyCoin > 0)
                        {
                            textInfo = " Level Limited to\n [ffee64]" + carInfo.NameCN + " " + carInfo.NameEN + "[-]\n Only [ffee64]" + carInfo.MoneyCoin + "Coin[-]，Buy now？";
                            PayConstant.PayWithCoin(textInfo, carInfo.MoneyCoin, UpdateUnlockLimitedCarUI, 0);
                        }
                        else if (carInfo.MoneyRMB > 0)
                        {
                            // MoneyRMB is in hundredths: 600 shows as 6.00.
                            textInfo = " Level Limited to\n [ffee64]" + carInfo.NameCN + " " + carInfo.NameEN + "[-]\n Only [ffee64]" + string.Format("{0:F2}", (carInfo.MoneyRMB * 0.01f)) + "$[-]，Buy now？";
                            PayConstant.PayWithRMB(textInfo, carInfo.PayPointNum, UpdateUnlockLimitedCarUI, 0);
                        }
                    }
                }
                else
                {
                    btnStart.SetActiveRecursively(true);
                    UIEventListener.Get(btnStart).onClick = ShowDialog;
                    btnStart.GetComponentInChildren<UILabel>().text = "buy";
                }
            }
            else
            {
                // An unlocked car goes through the same path as a successful purchase, which sets
                // the MAX labels, isMax and the Start button.
                UpdateUnlockLimitedCarUI(true, 0, 0);
            }
            // The price label is filled for every car, locked or not. 12000 coins formats as
            // 12,000 with a comma group separator; with no coin price the RMB amount is shown, for
            // example 299 as $2.99.
            int moneyCoin = carInfo.MoneyCoin;
            if (moneyCoin > 0)
            {
                iconCoin.SetActive(true);
                txtMoneyNeed.text = string.Format("{0:N0}", moneyCoin) + " unlock";
            }
            else
            {
                int moneyRMB = carInfo.MoneyRMB;
                iconCoin.SetActive(false);
                txtMoneyNeed.text = "$" + string.Format("{0:F2}", (moneyRMB * 0.01f)) + " unlock";
            }
        }

        // With the picker open, it is rebuilt for the newly shown car's paints.
        if (isPaintView)
        {
            ShowPaint(null);
        }
    }

    /// <summary>
    /// Shared result handler for limited-car purchases and for cars that are already unlocked; any
    /// failed state leaves the screen unchanged.
    /// </summary>
    private void UpdateUnlockLimitedCarUI(bool state, int code, int data)
    {
        if (!state)
        {
            return;
        }

        CarInfo carInfo = GetCarInfo(showIndex);
        PayLogic.UnlockCar(carInfo);
        txtCoinCount.text = PayConstant.CoinBank.ToString();

        panLock.SetActive(false);
        ShowModifyButton(true, true);

        // 改变分数.
        int valueMaxSpeedLevel = PlayerPrefs.GetInt(Constant.GetKeyMaxSpeedLevel(carInfo.NameObj), 0);
        int valueAccLevel = PlayerPrefs.GetInt(Constant.GetKeyAccelerationLevel(carInfo.NameObj), 0);
        int valueControlLevel = PlayerPrefs.GetInt(Constant.GetKeyControllabilityLevel(carInfo.NameObj), 0);

        if (valueMaxSpeedLevel >= 4)
        {
            maxVelocitVal.text = maxVelocitVal.text + "  MAX";
        }

        if (valueAccLevel >= 4)
        {
            accelerationVal.text = accelerationVal.text + "  MAX";
        }

        if (valueControlLevel >= 4)
        {
            controllabilityVal.text = controllabilityVal.text + "  MAX";
        }

        // isMax needs all three stats at 4 or higher. It decides whether Start offers the race
        // directly or goes to upgrading, and Back reads it too.
        if (valueMaxSpeedLevel >= 4
            && valueAccLevel >= 4
            && valueControlLevel >= 4)
        {
            isMax = true;
        }
        else
        {
            isMax = false;
        }

        if (!onlyShow)
        {
            if (isMax)
            {
                UIEventListener.Get(btnStart).onClick = StartGame;
                btnStart.GetComponentInChildren<UILabel>().text = "start";
                panPayStart.SetActive(true);
                txtPay.text = levelInfo.WagerCoin.ToString();
            }
            else
            {
                UIEventListener.Get(btnStart).onClick = ShowUpgrade;
                btnStart.GetComponentInChildren<UILabel>().text = "continue";
                panPayStart.SetActive(false);
            }
        }
        else
        {
            // Show-only mode with every stat at MAX hides the button's children and keeps its root
            // active, as ShowUpgrade does.
            if (isMax)
            {
                btnStart.SetActiveRecursively(false);
                btnStart.active = true;
            }
            else
            {
                btnStart.SetActiveRecursively(true);
                UIEventListener.Get(btnStart).onClick = ShowUpgrade;
                btnStart.GetComponentInChildren<UILabel>().text = "upgrade";
            }
        }
    }

    private CarInfo GetCarInfo(int showIndex)
    {
        // Converts a display index to its CarInfo through CarShowList's id; the index must be
        // within the list's range.
        return RaceConfig.CarDictionary[RaceConfig.CarShowList[showIndex]];
    }

    private void FreeCoins(GameObject button)
    {
        if (Mad.Instance.HasVideo())
        {
            // This object is passed as the ad handler, so OnAdClosed and OnAdRewarded are called
            // back on it.
            Mad.Instance.ShowVideo(this);
        }
        else
        {
            MemoryCString.showAsToast("No Video Ads, Try later!", null);
        }
    }

    public void OnAdClosed()
    {
        Debug.Log("OnAdClosed ===== ");
    }

    public void OnAdRewarded()
    {
        Debug.Log("OnAdRewarded ===== ");
        // Credits the fixed reward and updates any label tagged TxtCoinCount. This screen's own
        // coin label field is not changed here.
        PayConstant.AddCoin2Bank(Mad.REWARDED_COINS_COUNT);
        UpdateDialogStore(PayConstant.CoinBank);
        MemoryCString.showAsToast(string.Format("{0} coins rewarded!", Mad.REWARDED_COINS_COUNT), null);
    }

    private void UpdateDialogStore(int coinRemain)
    {
        // This local shadows the field of the same name; when nothing has the tag, nothing is
        // updated.
        GameObject txtCoinCount = GameObject.FindGameObjectWithTag("TxtCoinCount");
        if (null != txtCoinCount)
        {
            txtCoinCount.GetComponent<UILabel>().text = coinRemain.ToString();
        }
    }
}
