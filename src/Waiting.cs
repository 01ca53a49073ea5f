using UnityEngine;

public class Waiting : MonoBehaviour {

    private Transform myTrans;
    // Use this for initialization
    void Start()
    {
        myTrans = transform;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // Turns 1 degree clockwise per physics step, so speed follows the fixed timestep: 50
        // degrees per second at the default 0.02 s.
        myTrans.Rotate(0, 0, -1);
    }
}
