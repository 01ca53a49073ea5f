/*
 * Runs the in-race pause dialog. Creating it reports a pause through UMengConstant, and each
 * button reports a resume before acting, so the two calls stay paired. Releasing Escape acts like
 * Continue. Restart and Quit look up the current level's id to report a level start or failure.
 * The race UI or a scene load then takes over.
 */
using UnityEngine;

public class EventListen2DialogPause : MonoBehaviour
{

    public GameObject btnContinue;
    public GameObject btnRestart;
    public GameObject btnSetting;
    public GameObject btnQuit;

    void Awake()
    {
        if (btnContinue)
        {
            UIEventListener uiEventListener = UIEventListener.Get(btnContinue);
            uiEventListener.onClick = new UIEventListener.VoidDelegate(this.Continue);
        }
        if (btnRestart)
        {
            UIEventListener uiEventListener = UIEventListener.Get(btnRestart);
            uiEventListener.onClick = new UIEventListener.VoidDelegate(this.Restart);
        }
        if (btnSetting)
        {
            UIEventListener uiEventListener = UIEventListener.Get(btnSetting);
            uiEventListener.onClick = new UIEventListener.VoidDelegate(this.ShowSetting);
        }
        if (btnQuit)
        {
            UIEventListener uiEventListener = UIEventListener.Get(btnQuit);
            uiEventListener.onClick = new UIEventListener.VoidDelegate(this.Quit);
        }
        UMengConstant.Pause();
    }

    void Update()
    {
        // GetKeyUp fires once per release, so holding Escape does not repeat Continue.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Continue(null);
        }
    }

    private void Continue(GameObject button)
    {
        UMengConstant.Resume();
        RaceManager.instance.raceUI.ContinueRace();
    }

    private void Restart(GameObject button)
    {
        UMengConstant.Resume();
        // The index depends on the race mode, and the same mode selects the level info, so the
        // reported id matches the level being replayed.
        int index = PayLogic.GetCurrentLevelIndex(RaceConfig.raceMode); ;
        LevelInfo levelInfo = RaceConfig.GetLevelInfo(index, RaceConfig.raceMode);
        UMengConstant.StartLevel(levelInfo.Id);
        RaceManager.instance.raceUI.RestartRace();
    }

    private void ShowSetting(GameObject button)
    {
        UMengConstant.Resume();
        RaceManager.instance.raceUI.ShowSettingWindow();
    }

    private void Quit(GameObject button)
    {
        UMengConstant.Resume();
        int index = PayLogic.GetCurrentLevelIndex(RaceConfig.raceMode); ;
        LevelInfo levelInfo = RaceConfig.GetLevelInfo(index, RaceConfig.raceMode);
        // Leaving mid-race is reported as a level failure before returning to the main scene
        // through the loading scene.
        UMengConstant.FailLevel(levelInfo.Id);
        Constant.LoadLevelByLoading("RaceScene", "MainScene");
    }
}
