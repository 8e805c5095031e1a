/*
 * Drives one lab scene frame by frame. Start sets the camera and scene names, links the lab
 * objects matching gmeZhuiXinPing and gmeDiPing, seeds their containers and caches child objects,
 * and Update relies on all of these. Each Update lowers the SuanXingJiaoZhuo amount in
 * gmeZhuiXinPing's container, runs the shaking through ZhengDang, and swaps gmeLvZhi's meshes
 * while it is dragged. It also tilts gmeLvZhi through LvZhiRotate when its Rotate child is in a
 * window above gmeZhuiXinPing, and drives the _Time indicator through ShowZhengDang.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class chm_chu_033_S : MonoBehaviour {
    /// <summary>
    /// Pose of the shaken object, saved when its shake starts and put back when the shake ends.
    /// </summary>
    Vector3 backupPosition, backupeulerAngles;
    public GameObject gmeZhuiXinPing;
    public GameObject gmeDiPing;
    public GameObject gmeLvZhi;
    public GameObject gmeMuTan;
    public GameObject _Time;

    private GameObject gmelvz;
    private GameObject gmeWanqu;
    private GameObject Rotate;
    private GameObject GmeBiaoQian;
    private LabObjectChem LabZhuiXinPing;
    private LabObjectChem LabDiPing;
    private LabObjectChem LabLvZhi;
    /// <summary>
    /// _new is this frame's SuanXingJiaoZhuo amount and _old is last frame's. _cha holds their
    /// difference and keeps its earlier value while _old is zero.
    /// </summary>
    private float _old;
    private float _new;
    private float _cha;
    private float _mol;
    /// <summary>
    /// Set while shaking with a nonzero amount, and picks the faster decrease rate.
    /// </summary>
    private bool _XifuXin;
    private int _istime;
    private float startTimeZD;
    private GameObject gmeShake;
    private bool isShaking;
    /// <summary>
    /// 0 before any display, 1 while _Time is shown, 2 after its 3 seconds ran out. _currentTime
    /// marks when the display started.
    /// </summary>
    private int _timeState;
    private float _currentTime;

    void Start() {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1f);  // 背景：灰色
        Lab3D.labScene.initCamrea(GameObject.Find("MainCamera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "wuli_sy";   // 物理实验室
        Lab3D.currentSceneTitleName = "chu_033_S";   // 本场景所在节点
        Lab3D.currentSceneNotesName = "chu_033_S5";
        Lab3D.titleNamePY = "chu_033_S2";

        // Matches by GameObject reference, and each match gets its starting contents once.
        foreach (LabObject obj in Lab3D.labObjs) {
            if (obj.gmeObj == gmeZhuiXinPing) {
                LabZhuiXinPing = obj as LabObjectChem;
                LabZhuiXinPing.chemContainer.AddYP("H2O", 3f);
            }
            if (obj.gmeObj == gmeDiPing) {
                LabDiPing = obj as LabObjectChem;
                LabDiPing.chemContainer.AddYP("H2O", 2f);
                LabDiPing.chemContainer.AddYP("ZhiShiJuJiao", 0.8f);
            }
        }

        gmeWanqu = Lab3D.GetChildGameObjectStartsWith(gmeLvZhi, "Wanqu");
        gmelvz = Lab3D.GetChildGameObjectStartsWith(gmeLvZhi, "QipaoD");
        Rotate = Lab3D.GetChildGameObjectStartsWith(gmeLvZhi, "Rotate");
        GmeBiaoQian = Lab3D.GetChildGameObjectStartsWith(gmeDiPing, "BiaoQian");
    }

    void Update() {
        // Reapplied every frame, so another change to this limit lasts at most one frame.
        LabZhuiXinPing.labRongQi.maxHeightQD = 0.1342002f;
        if (LabDiPing.labRongQi.isQingDao) {
            GmeBiaoQian.transform.localEulerAngles = new Vector3(0, 270, 0);
        }
        else {
            GmeBiaoQian.transform.localEulerAngles = new Vector3(0, 0, 0);
        }

        // If several entries share the name the last one wins, and if none match, _new keeps its
        // previous value.
        for (int i = 0; i < LabZhuiXinPing.chemContainer.yp.Count; i++) {
            if (LabZhuiXinPing.chemContainer.yp[i].name == "SuanXingJiaoZhuo") {
                _new = LabZhuiXinPing.chemContainer.yp_mol[i];
            }
        }
        if (_old != 0) {
            _cha = _new - _old;
        }
        _old = _new;

        // The amount drops only when it did not change since last frame. A drop makes the next
        // frame's difference nonzero, so with nothing else changing it, drops land on alternate
        // frames. For example, at 60 fps while _XifuXin is set, each dropping frame removes 0.08 ×
        // 0.0167 ≈ 0.0013.
        if (_cha == 0) {
            if (_XifuXin == true) {
                _mol = Time.deltaTime * 0.08f;
            }
            else {
                _mol = Time.deltaTime * 0.0005f;
            }
            if (Lab3D.GetChildGameObjectStartsWith(gmeZhuiXinPing, "FLASK_CHILD_NAME") != null) {
                for (int i = 0; i < LabZhuiXinPing.chemContainer.yp.Count; i++) {
                    // Once the amount is under 0.001 it is left alone, so one last step can leave
                    // it just below that floor.
                    if (LabZhuiXinPing.chemContainer.yp[i].name == "SuanXingJiaoZhuo" && LabZhuiXinPing.chemContainer.yp_mol[i] >= 0.001f) {
                        LabZhuiXinPing.chemContainer.yp_mol[i] -= _mol;
                    }
                }
            }
        }
        LabRongQi.UpdateChemContainer(LabZhuiXinPing.chemContainer, 0);

        // _XifuXin is set only while shaking with a nonzero amount, and it clears on any frame
        // without shaking.
        if (LabZhuiXinPing.labRongQi.isZhenDang) {
            if (_new != 0) {
                _XifuXin = true;
            }
            ZhengDang(LabZhuiXinPing, gmeZhuiXinPing);
        }
        else {
            _XifuXin = false;
        }

        // While gmeLvZhi is dragged on the Default layer, gmeWanqu's mesh replaces gmelvz's.
        // gmeMuTan also becomes its child so that it moves along.
        if (gmeLvZhi.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1) {   // 鼠标拖动，吸附
            gmelvz.GetComponent<MeshRenderer>().enabled = false;
            gmeWanqu.GetComponent<MeshRenderer>().enabled = true;
            if (gmeMuTan.transform.parent == null) {
                gmeMuTan.transform.parent = gmeLvZhi.transform;
            }
        }
        else {  // 鼠标松开
            Vector3 _pos1 = gmeLvZhi.transform.position;
            // The meshes swap back only when gmeLvZhi rests at exactly world height 0, so a
            // release elsewhere keeps the dragged look.
            if (_pos1.y == 0) {
                gmelvz.GetComponent<MeshRenderer>().enabled = true;
                gmeWanqu.GetComponent<MeshRenderer>().enabled = false;
            }
        }

        Vector3 _posRotate = Rotate.transform.position;
        Vector3 _posPing = gmeZhuiXinPing.transform.position;
        // Rotation needs gmeLvZhi's z angle to be at most 20 degrees and Rotate to lie 0.1152 to
        // 0.138 above gmeZhuiXinPing, within 0.0142 either side of it. Because localEulerAngles
        // reports 0 to 360, the 0.25 degree steps stop once the angle passes 20.
        if (gmeLvZhi.transform.localEulerAngles.z <= 20
            && _posRotate.y >= 0.1152f + _posPing.y
            && _posRotate.y <= 0.138f + _posPing.y
            && _posRotate.x > _posPing.x - 0.0142f
            && _posRotate.x < _posPing.x + 0.0142f) {
            LvZhiRotate();
        }
        // Without gmeMuTan attached, any tilt is cleared every frame.
        if (gmeMuTan.transform.parent != gmeLvZhi.transform) {
            gmeLvZhi.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        ShowZhengDang();
    }

    public void CXSY() {
        SceneManager.LoadScene("wuli_sy");
        Lab3D.Init1();
    }

    /// <summary>
    /// Called every frame while isZhenDang is set. The first call decides whether to shake, and
    /// later calls swing gmeShake until lifeTimeZD seconds have passed.
    /// </summary>
    void ZhengDang(LabObjectChem labObj, GameObject gameObject) {
        if (labObj.labRongQi.isZhenDang && !isShaking) {
            bool needShake = false;
            // A shake starts only when nothing links to the object and it links to nothing or to a
            // single yaoPing link. Otherwise the request is cancelled.
            if (labObj.linkedBys.Count == 0) {
                if (labObj.linkedTos.Count == 0) {
                    needShake = true;
                }
                else if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "yaoPing") {
                    needShake = true;
                }
            }

            if (needShake) {
                backupPosition = gameObject.transform.position;
                backupeulerAngles = gameObject.transform.eulerAngles;
                // The rig is raised by the height of the flask's pour point.
                Vector3 shakePosition = gameObject.transform.position + new Vector3(0, labObj.labRongQi.qingDaoPoint.y, 0);
                gmeShake = Instantiate(Resources.Load("Models/chm/TMLTMBSJ_S"), shakePosition, Quaternion.identity) as GameObject;
                gameObject.transform.parent = gmeShake.transform;
                isShaking = true;
                startTimeZD = Time.time;
            }
            else {
                labObj.labRongQi.isZhenDang = false;
                isShaking = false;
            }
        }

        if (isShaking) {
            if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD) {
                isShaking = false;
                // Puts back the saved pose so the swing leaves no drift.
                gameObject.transform.position = backupPosition;
                gameObject.transform.eulerAngles = backupeulerAngles;
                Destroy(gmeShake);
                labObj.labRongQi.isZhenDang = false;
            }
            else {
                gameObject.transform.parent = gmeShake.transform;
                if (labObj.labRongQi.boolZD) {
                    // currentRadZD moves between minRadZD and maxRadZD at speedZD degrees per
                    // second, rising while boolZD is true. With speedZD 90 and 0.02 s frames, it
                    // moves 1.8 degrees per frame. Values above 180 are negated first.
                    if (labObj.labRongQi.currentRadZD > 180) {
                        labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
                    }
                    if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD) {
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                    else {
                        labObj.labRongQi.boolZD = false;
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                }
                else if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD) {
                    labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                }
                else {
                    labObj.labRongQi.boolZD = true;
                    labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                }

                // Tilting the rig, zeroing the local angles and then detaching leaves the object
                // with the rig's tilt in world space. Since it ends each swinging frame
                // unparented, it is not a child when the rig is destroyed.
                gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                gameObject.transform.parent = null;
            }
        }
    }

    void LvZhiRotate() {
        if (gmeMuTan.transform.parent == gmeLvZhi.transform) {
            // Turns 0.25 degrees per frame around the world z axis through Rotate's position, so
            // the speed depends on frame rate. It runs only while gmeMuTan is attached.
            gmeLvZhi.transform.RotateAround(Rotate.transform.position, Vector3.forward, 0.25f);
        }
    }

    private void ShowZhengDang() {
        // Any shaking frame with a FLASK_CHILD_NAME child and a SuanXingJiaoZhuo entry sets state
        // 1.
        if (LabZhuiXinPing.labRongQi.isZhenDang) {
            if (Lab3D.GetChildGameObjectStartsWith(gmeZhuiXinPing, "FLASK_CHILD_NAME") != null) {
                for (int i = 0; i < LabZhuiXinPing.chemContainer.yp.Count; i++) {
                    if (LabZhuiXinPing.chemContainer.yp[i].name == "SuanXingJiaoZhuo") {
                        if (LabZhuiXinPing.chemContainer.yp_mol[i] >= 0.0f) {
                            _timeState = 1;
                        }
                    }
                }
            }
        }
        // _Time shows for 3 seconds, counted from the last frame spent outside state 1. If shaking
        // continues after it hides, state returns to 1, but the stale start time sends it straight
        // back to 2. It stays hidden until a frame without shaking resets the clock.
        if (_timeState == 1) {
            _Time.SetActive(true);
            if (Time.time - _currentTime > 3) {
                _timeState = 2;
                _Time.SetActive(false);
            }
        }
        else {
            _Time.SetActive(false);
            _currentTime = Time.time;
        }
    }
}
