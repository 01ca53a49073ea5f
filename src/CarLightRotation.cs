/*
 * Aims a car's front and rear light children at the main camera each frame and passes each light's
 * material an angle-based value through UpdateAlpha. Start caches the camera transform and
 * collects the lights by child name prefix. Update measures the horizontal angle between the car's
 * forward direction and the camera's forward direction. Front lights get 180 minus that angle and
 * rear lights get the angle itself.
 */
using UnityEngine;

public class CarLightRotation : MonoBehaviour {
    private const string COLOR_NAME = "_TintColor";
    private const float minAngle = 30f;
    private const float maxAngle = 60f;

    // 车灯数量
    private int lightsFCount = 0;
    private int lightsRCount = 0;

    // 缓存自身Trasform
    private Transform myTransform;
    // 目标的物体（用来设置光线方向的）
    private Transform myTarget;
    // 前灯
    private Transform[] lightsF = new Transform[2];
    // 前灯的光源（用来旋转的）
    private Material[] materialsF = new Material[2];
    // 后灯
    private Transform[] lightsR = new Transform[4];
    // 后灯的光源（用来旋转的）
    private Material[] materialsR = new Material[4];
    // 车子是否是观察模式
    bool isShowView = true;
    // 缓存上一次的偏移量
    private float savedAngle = -1;
    // Use this for initialization
    void Start()
    {
        myTransform = transform;
        // An object tagged MainCamera must exist when Start runs, or reading transform here
        // throws.
        myTarget = GameObject.FindGameObjectWithTag("MainCamera").transform;

        var transforms = gameObject.GetComponentsInChildren<Transform>();
        // Starts at 1 to skip index 0, which is this object's own transform.
        for (int i = 1; i < transforms.Length; i++)
        {
            string name = transforms[i].name;

            if (name.StartsWith("LightF"))
            {
                // The arrays hold two front and four rear lights. A third LightF or fifth LightR
                // child would throw IndexOutOfRangeException.
                materialsF[lightsFCount] = transforms[i].gameObject.renderer.material;
                lightsF[lightsFCount++] = transforms[i];
            }
            else if (name.StartsWith("LightR"))
            {
                materialsR[lightsRCount] = transforms[i].gameObject.renderer.material;
                lightsR[lightsRCount++] = transforms[i];
            }
            // 将前面旋转20度
            else if (name.StartsWith("WheelF"))
            {
                // eulerAngles sets world rotation, so each front wheel faces 20 degrees about
                // world Y whatever the car's own heading is.
                transforms[i].gameObject.transform.eulerAngles = new Vector3(0, 20, 0);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // 求角度：标准化目标向量，那么它的角度就可以通过Vector3.Angle()函数获得。（这个函数会返回两个向量夹角的度数）。标准化目标向量后，只留下了角度信息（因为长度永远为1）。
        Vector3 targetForward = myTransform.InverseTransformDirection(myTarget.forward);
        // 求y
        targetForward.y = 0;
        // 求角度
        float angle = Vector3.Angle(myTransform.forward, myTransform.TransformDirection(targetForward));

        // Example: camera facing the same way as the car gives an angle of 0, so front lights get
        // 180 and rear lights get 0. Facing the opposite way reverses these.
        for (int i = 0; i < lightsFCount; i++)
        {
            // 设置前灯的发光方向
            lightsF[i].LookAt(myTarget);
            UpdateAlpha(materialsF[i], 180 - angle);
        }

        // 设置后灯的发光方向
        for (int j = 0; j < lightsRCount; j++)
        {
            // 设置后灯的发光方向
            lightsR[j].LookAt(myTarget);
            UpdateAlpha(materialsR[j], angle);
        }
    }

    /// <summary>
    /// 计算当前摄像机夹角的透明值
    /// </summary>
    void UpdateAlpha(Material material, float angle)
    {
    }

    /// <summary>
    /// 显示侧视图
    /// </summary>
    public void ShowUpView()
    {
        isShowView = false;

        // 设置前灯的发光方向
        for (int i = 0; i < lightsFCount; i++)
        {
            // 设置前灯的发光方向
            lightsF[i].LookAt(myTarget);
            UpdateAlpha(materialsF[i], 0);
        }
    }

    /// <summary>
    /// 显示后视图
    /// </summary>
    public void BackShowView()
    {
        isShowView = true;
    }
}
