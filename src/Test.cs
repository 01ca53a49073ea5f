/*
 * Debug screen for Android builds. Awake initializes RaceManager and fetches the current Android
 * activity. OnGUI draws buttons that either call a billing method on that activity or start one of
 * six levels with a fixed player vehicle, and Escape quits the app.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    AndroidJavaClass jc;
    AndroidJavaObject jo;

	void Awake()
	{
		RaceManager.InitializeSystem();

		// Fetched once here because OnGUI can run several times per frame, and the pay button
		// reuses this activity.
		jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
	}

	private TESTST[] TT = new TESTST[]{new TESTST(),new TESTST()};
	private struct TESTST{
		public string text;
		public int number;
		public float amount;
	}
	
	void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 200, 100), "Test Pay"))
        {
            // Logs the app's cache directory path through Java's File.getCanonicalPath before
            // calling callBilling with argument 3.
            Debug.Log(jo.Call<AndroidJavaObject>("getCacheDir").Call<string>("getCanonicalPath"));
            jo.Call("callBilling", 3);
        }

        // Buttons form two adjacent 200-wide columns, the left at (width-500)/2 and the right 200
        // px further, with rows 120 px apart; e.g. on a 1000-wide screen the columns start at 250
        // and 450.
        if (GUI.Button(new Rect((Screen.width - 500) / 2, (Screen.height - 100) / 2 - 120, 200, 100), "香港123"))
        {
            // Every level button passes the same vehicle info and 1, differing only in the LEVELS
            // index 0 to 5.
            RaceConfig.VehicleInfo player = new RaceConfig.VehicleInfo(RaceConfig.VehicleID.LAMBORGHINI, "LAMBO", 0, 300, 5f, 70);
            RaceManager.StartLevelInternal(RaceConfig.LEVELS[0], player, 1);
        }
        if (GUI.Button(new Rect((Screen.width - 100) / 2, (Screen.height - 100) / 2 - 120, 200, 100), "HongKong R"))
        {
            RaceConfig.VehicleInfo player = new RaceConfig.VehicleInfo(RaceConfig.VehicleID.LAMBORGHINI, "LAMBO", 0, 300, 5f, 70);
            RaceManager.StartLevelInternal(RaceConfig.LEVELS[1], player, 1);
        }

        if (GUI.Button(new Rect((Screen.width  - 500) / 2, (Screen.height - 100) / 2, 200, 100), "Le Shang"))
        {
            RaceConfig.VehicleInfo player = new RaceConfig.VehicleInfo(RaceConfig.VehicleID.LAMBORGHINI, "LAMBO", 0, 300, 5f, 70);
            RaceManager.StartLevelInternal(RaceConfig.LEVELS[2], player, 1);
        }
        if (GUI.Button(new Rect((Screen.width - 100) / 2, (Screen.height - 100) / 2, 200, 100), "Le Shang R"))
        {
            RaceConfig.VehicleInfo player = new RaceConfig.VehicleInfo(RaceConfig.VehicleID.LAMBORGHINI, "LAMBO", 0, 300, 5f, 70);
            RaceManager.StartLevelInternal(RaceConfig.LEVELS[3], player, 1);
        }

        if (GUI.Button(new Rect((Screen.width - 500) / 2, (Screen.height - 100) / 2 + 120, 200, 100), "ShangHai"))
        {
            RaceConfig.VehicleInfo player = new RaceConfig.VehicleInfo(RaceConfig.VehicleID.LAMBORGHINI, "LAMBO", 0, 300, 5f, 70);
            RaceManager.StartLevelInternal(RaceConfig.LEVELS[4], player, 1);
        }
        if (GUI.Button(new Rect((Screen.width - 100) / 2, (Screen.height - 100) / 2 + 120, 200, 100), "ShangHai R"))
        {
            RaceConfig.VehicleInfo player = new RaceConfig.VehicleInfo(RaceConfig.VehicleID.LAMBORGHINI, "LAMBO", 0, 300, 5f, 70);
            RaceManager.StartLevelInternal(RaceConfig.LEVELS[5], player, 1);
        }
		if(Input.GetKey(KeyCode.Escape)){
			Application.Quit();
		}
    }

    public void onConsumeFinished(string result)
    {
        Debug.Log("################### onConsumeFinished:" + result);
    }
}
