/*
 * Sets up the lab camera and scene labels on start, then runs one timed flame effect on the lamp
 * child "Jiu". MoveMZ starts the effect only if the _ShiGuanJC on gmeShiGuan reports InFire: it
 * picks a volume, tints the lamp emission, makes the collider solid and starts a timer. Update
 * ends the effect 0.2 s later by restoring white emission and the trigger collider. Update also
 * holds gmeShiGuan tilted and above a minimum height while it is on the "ForBlock" layer and
 * mouseState is 1. CXSY reloads "Level" but only once 2 s have passed since Start.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class chm_chu_027_S : MonoBehaviour {
    
    public GameObject Jiujinden;
    public GameObject gmeShiGuan;
    LabObjectChem LabShiGuan;
    public Texture[] tex;
    GameObject FireJiuJingDeng;
    /// <summary>
    /// Times collected for the running flame effect; MoveMZ stores the start time first, then
    /// Update adds one entry per frame until the effect ends.
    /// </summary>
    List<float> _time = new List<float>();
    bool _CanBeJC;
    bool _state;
    float[] _volume = new float[2];
    public AudioSource music;
    bool _canBeClick;
    /// <summary>
    /// Time.time at Start; CXSY stays disabled until 2 s have passed.
    /// </summary>
    float _cxsyButtton;

    // Use this for initialization
    void Start() {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.0f, 0.1f, 0.0f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1.0f);
        Lab3D.labScene.initCamrea(GameObject.Find("MainCamera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "Level";
        Lab3D.currentSceneTitleName = "Exp4";
        Lab3D.currentSceneNotesName = "实验名称:认知酒精灯";
        Lab3D.titleNamePY = "九盏灯盖的酒精灯";
        FireJiuJingDeng = Lab3D.GetChildGameObjectStartsWith(Jiujinden, "Jiu");
        // If several lab objects match, the last one wins; if none match, LabShiGuan stays null.
        foreach (LabObject lo in Lab3D.labObjs)
        {
            if (lo.gmeObj== gmeShiGuan)
            {
                LabShiGuan = lo as LabObjectChem;
                LabShiGuan.isMenuEnable = false;
            }
        }
        _volume[0] = 0.3f;
        _volume[1] = 1.0f;
        _cxsyButtton = Time.time;
    }

    // Update is called once per frame
    void Update() {
        if (Time.time - _cxsyButtton > 2.0f)
        {
            _canBeClick = true;
        }
        if (_CanBeJC)
        {
            _time.Add(Time.time);
            // Example: MoveMZ at t=5.00 stores 5.00, frames add 5.02, 5.04 and so on, and the
            // effect ends on the first frame at or after 5.20.
            if (_time[_time.Count - 1] - _time[0] >= 0.2f)
            {
                FireJiuJingDeng.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color(1, 1, 1, 0.53f));
                // Turning the collider back into a trigger lets _ShiGuanJC update InFire again.
                gmeShiGuan.GetComponent<BoxCollider>().isTrigger = true;
                _CanBeJC = false;
            }
        }
        if (gmeShiGuan.layer == LayerMask.NameToLayer("ForBlock"))
        {
            if (Lab3D.mouseState == 1)
            {
                gmeShiGuan.transform.localEulerAngles = new Vector3(0, 0, 130);
                Vector3 _pot = gmeShiGuan.transform.position;
                // Keeps y at 0.1524 or higher while the object is held.
                if (_pot.y < 0.1524f)
                {
                    gmeShiGuan.transform.position = new Vector3(gmeShiGuan.transform.position.x, 0.1524f, gmeShiGuan.transform.position.z);
                }
                // Find returns null if no child has this name, so the call would then throw.
                gmeShiGuan.transform.Find("圆锥瓶_跟随").gameObject.SetActive(true);
            }
        }        
    }


    public void CXSY()
    {
        if (_canBeClick)
        {
            Lab3D.Init1();
            SceneManager.LoadScene("Level");
        }
        
    }
    public void NoMove()
    {
        // The flag is only set here and is never reset in this class.
        Lab3D.isMouseCtrlButton = true;
    }
    public void MoveMZ()
    {
        Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "B").transform.localEulerAngles = new Vector3(302.2945f, 112.8128f, 291.9605f);
        // The flame effect runs only on the first call made while the object touches "Jiu", since
        // _state never returns to false.
        if (gmeShiGuan.GetComponent<_ShiGuanJC>().InFire == true)
        {
            if (_state == false)
            {
                // Random.Range with int arguments excludes the upper bound and returns 0 or 1, so
                // the volume becomes 0.3 or 1.0.
                music.volume = _volume[Random.Range(0, 2)];
                _CanBeJC = true;
                _time.Clear();
                _time.Add(Time.time);
                FireJiuJingDeng.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color(0.45f, 0.98f, 1, 0.53f));
                gmeShiGuan.GetComponent<BoxCollider>().isTrigger = false;
                _state = true;
            }
        }
    }
}
