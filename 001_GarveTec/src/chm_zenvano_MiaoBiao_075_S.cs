/*
 * Drives a stopwatch model: while startRun is set, Update adds frame time to timer and turns two
 * child pointers, found by name in Start, in proportion to it.
 */
using UnityEngine;

public class chm_zenvano_MiaoBiao_075_S : MonoBehaviour
{
    [HideInInspector]
    public bool startRun = false;

    [HideInInspector]
    public float timer = 0;

    GameObject zhiZhengS;
    GameObject zhiZhengMin;

    bool isReSet = false;

    void Start()
    {
        gameObject.name = "实验道具/量程秒表";

        zhiZhengS = Lab3D.GetChildGameObjectByName(gameObject, "zhizhen");
        zhiZhengMin = Lab3D.GetChildGameObjectByName(gameObject, "赏赉n");
    }

    void Update()
    {
        if (startRun)
        {
            timer += Time.deltaTime;
            zhiZhengMin.transform.localEulerAngles = new Vector3(-90f + timer*0.4f, -90f, 90);
            // The second pointer turns 12 degrees per second of timer, one full turn per 30 s; the
            // minute pointer turns 0.4 degrees per second, one full turn per 900 s.
            zhiZhengS.transform.localEulerAngles = new Vector3(-90f + timer * 12f, -90f, -90);
        }

        if (isReSet)
        {
            timer = 0;
            zhiZhengS.transform.localEulerAngles = new Vector3(-90f, 0f, 0f);
            zhiZhengMin.transform.localEulerAngles = new Vector3(-90f, 0f, 0f);
        }
    }
}
