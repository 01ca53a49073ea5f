/*
 * Runs a loading screen: Start shows a random tip, plays an interstitial ad (the gift version when
 * one is available) for scenes S01 to S05, then starts a coroutine that frees cached resources and
 * loads Constant.SceneName2Load asynchronously. Update turns the load's progress into a percentage
 * label every frame. If the scene name is empty, nothing loads and the label stays at 0%.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;

public class Init4Loading : MonoBehaviour {
    public UILabel txtTip;
    public UILabel txtProgress;
    private AsyncOperation async;
    private int progress;


    void Start () {
        if (null != txtTip)
        {
            txtTip.text = "point：" + RaceConfig.GetRandomTip();
        }
        switch (Constant.SceneName2Load)
        {
        case "S01":
        case "S02":
        case "S03":
        case "S04":
        case "S05":
            if (Mad.Instance.HasInterstitialGift())
            {
                Mad.Instance.ShowInterstitialGift(null);
            }
            else
            {
                Mad.Instance.ShowInterstitial(null);
            }
            break;
        default:
            break;
        }

        if (!string.IsNullOrEmpty(Constant.SceneName2Load))
            StartCoroutine(loadScene(Constant.SceneName2Load));
	}
	
    IEnumerator loadScene(string secenName) {
        ReleaseAllResources();

        async = Application.LoadLevelAsync(secenName);
        yield return async;
    }

    void Update () {
        if (async != null) {
            // Unity reports progress from 0 to 1, and the cast truncates it, so 0.905 shows as 90.
            progress = (int)(async.progress * 100.0f);

        }

        if (null != txtProgress)
        {
            txtProgress.text = progress + "%";
        }
    }

    //Release all car models and others resources
    public static void ReleaseAllResources()
    {
        CarFacotry.RelleaseAll();
        MaterialFactory.ReleaseAll();
        // Collecting garbage first lets assets referenced only by freed objects count as unused
        // when they are unloaded next.
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
    }
}
