using UnityEngine;

/// <summary>
/// Keeps this object alive across scene loads.
/// </summary>
public class AlwayAudio : MonoBehaviour {
    // Use this for initialization
    void Start () {
        DontDestroyOnLoad(gameObject);
    }

}
