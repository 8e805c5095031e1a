/*
 * Runs a chemistry lab scene as a per-frame state machine driven by XiLvPingState. Start finds the
 * Lab3D.labObjs entries for the assigned GameObjects, loads starting amounts into two containers
 * and stops the stream particles. Update then moves through three states. State 0 lets gmeShiGuan
 * drop into gmeXiLvPing. State 1, entered through DZFY, tweens gmeXiLvPing upside down while
 * shifting "NI" and "H2ZN" between the two. State 2 plays a particle stream from the free tube end
 * and sends reagent to whatever the stream hits. Every frame also checks where gmeFeiZhi sits.
 * CXSY reloads the scene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chm_chu_042_S : MonoBehaviour
{
    private GameObject daoGuanDuan1;
    private GameObject daoGuanDuan2;
    public GameObject gmeDaoGuanXiangPi;
    public GameObject gmeFeiZhi;
    private GameObject gmeLiuShuiDG;
    public GameObject gmeShiGuan;
    public GameObject gmeXiLvPing;
    public GameObject gmeZhengFaMin;
    private LabObjectChem labFeiZhi;
    private LabObject labDaoGuanXiangPi;
    private LabObjectChem labShiGuan;
    private LabObjectChem labXiLvPing;
    private LabObjectChem labZhengFaMin;
    /// <summary>
    /// Goes 0 to 1 only through DZFY and 1 to 2 only in Update, and never goes back; only a scene
    /// reload through CXSY starts it at 0 again.
    /// </summary>
    private int XiLvPingState;
    /// <summary>
    /// Cleared on every frame of state 2 and set again only when the stream reaches an "XHG_Word"
    /// target that frame; while true, it blocks the clearing step at the end of Update.
    /// </summary>
    private bool isZFMChange;
    private float hcl_ZhiLiang;
    private GameObject tarObj;
    private ParticleTestLiquid scriptPsTest;
    /// <summary>
    /// Holds the tube end that is not linked to gmeXiLvPing, and gmeLinkKou holds the linked one.
    /// Both stay null until a linkedBys entry names one of the two ends.
    /// </summary>
    private GameObject gmePenShuiKou;
    private GameObject gmeLinkKou;
    public GameObject gmePenShui;
    private ParticleSystem psPenShui;
    private GameObject gmeXLPPenShui;
    public GameObject gmeCanvas;
    private GameObject gmeBtnDZFY;
    /// <summary>
    /// Keeps the MoveTo and RotateTo calls of state 1 from being issued again on later frames.
    /// </summary>
    private bool isXLPTweenStarted;

    void Start()
    {
        //顶部的一些参数，一个场景的程序里只需要顶部写一次即可
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);//实验大场景应使用1号位置，实验小场景应使用2号位置【设置初始摄像机位置】
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);//设置初始摄像机看往的位置
        Lab3D.labScene.initfieldOfView1 = 60;//设置摄像机镜头
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255, 80f / 255, 80f / 255, 255f / 255);//设置背景颜色
        Lab3D.labScene.initCamrea(GameObject.Find("LabTransformPackage3.06/Main Camera").GetComponent<Camera>(), 1);//初始化摄像机
        Lab3D.currentSceneName = "chm_chu_042_S";
        Lab3D.currentSceneTitleName = "";
        Lab3D.currentSceneNotesName = "";
        Lab3D.titleNamePY = "";
        // Each entry is matched by reference on gmeObj, and entries matching no field are ignored.
        // Update assumes every lookup here succeeded, because it uses labShiGuan, labXiLvPing,
        // labFeiZhi and labZhengFaMin without null checks.
        foreach (LabObject labobj in Lab3D.labObjs)
        {
            if (labobj.gmeObj == gmeXiLvPing)
            {
                labXiLvPing = labobj as LabObjectChem;
                // Amounts are given in grams. AddYP_By_g turns them into the container's own
                // amounts, which later code reads back as yp_mol.
                labXiLvPing.chemContainer.AddYP_By_g("QI", 64.5f);
                labXiLvPing.chemContainer.AddYP_By_g("H2ZN", 300f);
                labXiLvPing.chemContainer.fanYingSpeed = 10;
                gmeXLPPenShui = Lab3D.GetChildGameObjectByName(gmeXiLvPing, "Huxi");
                labobj.labMenu.iMenuState[0] = -1;
                labobj.labMenu.iMenuState[1] = -1;
            }
            else if (labobj.gmeObj == gmeShiGuan)
            {
                labShiGuan = labobj as LabObjectChem;
                labShiGuan.chemContainer.AddYP_By_g("NI", 25.956f);
                labShiGuan.chemContainer.AddYP_By_g("H2ZN", 36f);
                labobj.labMenu.iMenuState[0] = -1;
                labobj.labMenu.iMenuState[1] = -1;
                labobj.labMenu.iMenuState[2] = -1;
                labobj.labMenu.iMenuState[5] = -1;
                labobj.labMenu.iMenuState[6] = -1;
                labobj.labMenu.iMenuState[7] = -1;
            }
            else if (labobj.gmeObj == gmeFeiZhi)
            {
                labFeiZhi = labobj as LabObjectChem;
            }
            else if (labobj.gmeObj == gmeZhengFaMin)
            {
                labZhengFaMin = labobj as LabObjectChem;
                scriptPsTest = gmeZhengFaMin.GetComponent<ParticleTestLiquid>();
                labobj.labMenu.iMenuState[0] = -1;
                labobj.labMenu.iMenuState[1] = -1;
            }
            else if (labobj.gmeObj == gmeDaoGuanXiangPi)
            {
                labDaoGuanXiangPi = labobj;
                daoGuanDuan1 = Lab3D.GetChildGameObjectByName(gmeDaoGuanXiangPi, "LinkKou");
                daoGuanDuan2 = Lab3D.GetChildGameObjectByName(gmeDaoGuanXiangPi, "XPJL_Tuoyuan3");
                gmeLiuShuiDG = Instantiate(Resources.Load("prefabs/chm_044_guanlu"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                gmeLiuShuiDG.SetActive(false);
            }
        }
        gmeBtnDZFY = Lab3D.GetChildGameObjectByName(gmeCanvas, "BtnDZFY");
        XiLvPingState = 0;
        isZFMChange = false;
        psPenShui = gmePenShui.GetComponent<ParticleSystem>();
        // The stream starts stopped, so it plays only once state 2 finds a free tube end and
        // liquid in the flask.
        psPenShui.Stop();
    }

    void Update()
    {
        // Any running iTween on the flask or on either tube end puts the flask on layer 0 for that
        // frame.
        if (gmeXiLvPing.transform.GetComponent<iTween>() != null)
        {
            gmeXiLvPing.layer = 0;
        }
        if (gmePenShuiKou != null && gmeLinkKou != null)
        {
            if (gmeLinkKou.GetComponent<iTween>() != null || gmePenShuiKou.GetComponent<iTween>() != null)
            {
                gmeXiLvPing.layer = 0;
            }
        }

        // The tube is tested each frame. Once the lookup returns a container, the tube becomes a
        // kinematic child of gmeXiLvPing at a fixed local offset, so it follows the flask during
        // the later turn.
        if (XiLvPingState == 0)
        {
            float depth;
            LabObjectChem rongQi = LabRongQi.WorldPositionInWitchRongQiByHRStep(labShiGuan, gmeShiGuan.transform.position, out depth);
            if (rongQi != null && rongQi.name.StartsWith(""))
            {
                gmeShiGuan.transform.SetParent(gmeXiLvPing.transform);
                labShiGuan.isKinematic = true;
                gmeShiGuan.transform.localPosition = new Vector3(0.0093f, 0.0098f, 0);
            }
        }
        else if (XiLvPingState == 1)
        {
            if (gmePenShuiKou == null)
            {
                // The last entry in linkedBys decides the result, because every pass overwrites
                // both fields. An entry with another name resets both fields to null. The scan
                // repeats each frame until an end is found.
                for (int i = 0; i < labXiLvPing.linkedBys.Count; i++)
                {
                    if (labXiLvPing.linkedBys[i].linkByNameSW == "LinkKou")
                    {
                        gmePenShuiKou = Lab3D.GetChildGameObjectByName(gmeDaoGuanXiangPi, "XPJL_Tuoyuan3");
                        gmeLinkKou = Lab3D.GetChildGameObjectByName(gmeDaoGuanXiangPi, "LinkKou");
                    }
                    else if (labXiLvPing.linkedBys[i].linkByNameSW == "XPJL_Tuoyuan3")
                    {
                        gmePenShuiKou = Lab3D.GetChildGameObjectByName(gmeDaoGuanXiangPi, "LinkKou");
                        gmeLinkKou = Lab3D.GetChildGameObjectByName(gmeDaoGuanXiangPi, "XPJL_Tuoyuan3");
                    }
                    else
                    {
                        gmePenShuiKou = null;
                        gmeLinkKou = null;
                    }
                }
            }
            labXiLvPing.isKinematic = true;
            // The flask tweens are issued once on entering this state and then run to their end.
            if (!isXLPTweenStarted)
            {
                isXLPTweenStarted = true;
                iTween.MoveTo(gmeXiLvPing, new Vector3(gmeXiLvPing.transform.position.x, 0.22f, gmeXiLvPing.transform.position.z), 2);
                iTween.RotateTo(gmeXiLvPing, new Vector3(0, 0, 180), 2);//倒置动画(2秒完成)
            }
            // Once the flask has turned past 179 degrees, the free end moves to 0.2 right of the
            // flask and the linked end moves to the flask's "Huxi" child. This is reissued every
            // frame while the condition holds.
            if (gmePenShuiKou != null && gmeXiLvPing.transform.eulerAngles.z > 179)
            {
                iTween.MoveTo(gmePenShuiKou, new Vector3(gmeXiLvPing.transform.position.x + 0.2f, gmePenShuiKou.transform.position.y, gmePenShuiKou.transform.position.z), 2);
                iTween.MoveTo(gmeLinkKou, Lab3D.GetChildGameObjectByName(gmeXiLvPing, "Huxi").transform.position, 2);
            }
            // eulerAngles.z lies in [0, 360). Below 90 the liquid is only redrawn at the forced
            // tilt. From 90 to 180 the flask is drawn upside down and material moves from tube to
            // flask.
            float accturnAngle = gmeXiLvPing.transform.rotation.eulerAngles.z;
            if (accturnAngle < 90)
            {
                labXiLvPing.labRongQi.isReDrawAll = true;
                labXiLvPing.labRongQi.isForceDeg = true;
                labXiLvPing.labRongQi.forceDeg = accturnAngle;
            }
            else if (accturnAngle < 180)
            {
                labXiLvPing.labRongQi.isReDrawAll = true;
                labXiLvPing.labRongQi.isDaoZhi = true;
                labXiLvPing.labRongQi.forceDeg = accturnAngle;
                // At 135 degrees with deltaTime 0.02, dz = 0.1 * 135 / 180 * 0.02 = 0.0015 g of
                // "NI". "H2ZN" gets 0.0015 / 72.1 * 100 ≈ 0.00208 g. The same amounts are taken
                // from the tube, so the two containers together keep their totals.
                float dz = 0.1f * accturnAngle / (180) * Time.deltaTime;
                labXiLvPing.chemContainer.AddYP_By_g("NI", dz);
                labXiLvPing.chemContainer.AddYP_By_g("H2ZN", dz / 72.1f * 100f);
                labShiGuan.chemContainer.AddYP_By_g("NI", -dz);
                labShiGuan.chemContainer.AddYP_By_g("H2ZN", -dz / 72.1f * 100f);
            }
            // The state leaves 1 when the flask reaches the MoveTo target height or its tweens
            // have finished.
            if (gmeXiLvPing.transform.position.y >= 0.22f || gmeXiLvPing.GetComponent<iTween>() == null)
            {
                XiLvPingState = 2;
            }
        }
        else if (XiLvPingState == 2)
        {
            // Called on every frame of state 2, so no tween left on the flask keeps running once
            // this state is reached.
            iTween.Stop(gmeXiLvPing);
            labShiGuan.labRongQi.isReDrawAll = true;
            labShiGuan.labRongQi.isForceDeg = true;
            labShiGuan.labRongQi.isDaoZhiAndInWater = true;
            // Raises the flask's lowest allowed position to 0.1772 above the desktop minimum in y,
            // with x and z unchanged.
            labXiLvPing.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.1772f, Lab3D.labScene.desktopMin.z);
            isZFMChange = false;
            // While the tube still holds any "NI", "<ALCL3-F>" goes from the tube into the flask
            // with 0.9 passed as the amount argument on each frame.
            if (labShiGuan.chemContainer.yp_mol[labShiGuan.chemContainer.GetYPIndex("NI")] > 0)
            {
                LabRongQi.SendYaoPin("<ALCL3-F>", labShiGuan.chemContainer, labXiLvPing.chemContainer, 0.9f);
            }
            if (gmePenShuiKou == null)
            {
                // This scan fills only gmePenShuiKou, and it stops the stream whenever the
                // deciding entry names neither tube end.
                for (int i = 0; i < labXiLvPing.linkedBys.Count; i++)
                {
                    if (labXiLvPing.linkedBys[i].linkByNameSW == "LinkKou")
                    {
                        gmePenShuiKou = Lab3D.GetChildGameObjectByName(gmeDaoGuanXiangPi, "XPJL_Tuoyuan3");
                    }
                    else if (labXiLvPing.linkedBys[i].linkByNameSW == "XPJL_Tuoyuan3")
                    {
                        gmePenShuiKou = Lab3D.GetChildGameObjectByName(gmeDaoGuanXiangPi, "LinkKou");
                    }
                    else
                    {
                        gmePenShuiKou = null;
                        psPenShui.Stop();
                    }
                }
            }
            else
            {
                if (!gmePenShui.activeInHierarchy)
                {
                    gmePenShui.SetActive(true);
                }
                // The stream needs liquid in the flask above 1e-7 in all_yeti_tiji. Otherwise it
                // stops, but the distance check below still runs.
                if (labXiLvPing.chemContainer.all_yeti_tiji > 1e-7f)
                {
                    // The stream plays only while the free end is to the right of the flask's
                    // "Huxi" child in world x. It is then reparented under the end's child
                    // starting with "KUKouPenShui", with zero local offset and a -90 degree yaw.
                    if (gmePenShuiKou.transform.position.x > gmeXLPPenShui.transform.position.x)
                    {
                        psPenShui.Play();
                        gmePenShui.transform.parent = Lab3D.GetChildGameObjectStartsWith(gmePenShuiKou, "KUKouPenShui").transform;
                        if (gmePenShuiKou.name == "LinkKou")
                        {
                            gmePenShui.transform.localPosition = Vector3.zero;
                        }
                        else if (gmePenShuiKou.name == "XPJL_Tuoyuan3")
                        {
                            gmePenShui.transform.localPosition = Vector3.zero;
                        }
                        gmePenShui.transform.localEulerAngles = new Vector3(0, -90, 0);
                    }
                    else
                    {
                        psPenShui.Stop();
                        scriptPsTest.gmeTarObj = null;
                    }
                    if (psPenShui.isPlaying)
                    {
                        // ParticleTestLiquid reports what the stream hits. With no hit, 0.03 of
                        // "<ALCL3-F>" leaves the flask with a null destination. An "XHG_Word" hit
                        // sends it into gmeZhengFaMin's container instead and sets isZFMChange.
                        // Any other hit sends nothing.
                        tarObj = scriptPsTest.gmeTarObj;
                        if (tarObj == null)
                        {
                            LabRongQi.SendYaoPin("<ALCL3-F>", labXiLvPing.chemContainer, null, 0.03f);
                        }
                        else if (tarObj.name.StartsWith("XHG_Word"))
                        {
                            LabRongQi.SendYaoPin("<ALCL3-F>", labXiLvPing.chemContainer, labZhengFaMin.chemContainer, 0.03f);
                            isZFMChange = true;
                        }
                    }
                }
                else
                {
                    psPenShui.Stop();
                }
                // Apart from the stream, a free end within 0.1 of gmeZhengFaMin and above 0.04 in
                // world y passes 0.0003 of "NI" from the flask to gmeZhengFaMin on each frame.
                float dis = Vector3.Distance(gmePenShuiKou.transform.position, gmeZhengFaMin.transform.position);
                if (dis < 0.1f && gmePenShuiKou.transform.position.y > 0.04f)
                {
                    LabRongQi.SendYPBySymbol("NI", labXiLvPing.chemContainer, labZhengFaMin.chemContainer, 0.0003f, true);
                }
            }
        }

        // Runs on every frame whatever the state. The clearing needs gmeFeiZhi to be inside an
        // "XHG_Word" container at positive depth, with no stream delivery this frame.
        float feiZhiDepth = 0f;
        LabObjectChem feiZhiRongQi = LabRongQi.WorldPositionInWitchRongQiByHRStep(labFeiZhi, gmeFeiZhi.transform.position, out feiZhiDepth);
        if (feiZhiRongQi != null && feiZhiRongQi.name.StartsWith("XHG_Word") && !isZFMChange && feiZhiDepth > 0)
        {
            gmeFeiZhi.transform.Find("").GetComponent<Collider>().isTrigger = true;
            if (Lab3D.GetChildGameObjectStartsWith(gmeFeiZhi, "WuDing").GetComponent<ParticleSystem>().isPlaying)
            {
                gmeFeiZhi.transform.Find("").GetComponent<Collider>().enabled = false;
            }
            // When gmeFeiZhi's container reports iHeatingType 3, gmeZhengFaMin's container is
            // emptied and its gas data is set up again through initGasDX.
            if (labFeiZhi.chemContainer.iHeatingType == 3)
            {
                labZhengFaMin.chemContainer.ClearYP();
                LabRongQi.initGasDX(labZhengFaMin.chemContainer);
            }
        }
    }

    /// <summary>
    /// Calls Lab3D.Init1 and then loads this same scene, so Start runs again with XiLvPingState 0
    /// and both flags false.
    /// </summary>
    public void CXSY()
    {
        Lab3D.Init1();
        SceneManager.LoadScene("chm_chu_042_S");
    }

    /// <summary>
    /// Enters state 1 only when gmeXiLvPing has a child whose name starts with "PenShui". The
    /// button is then hidden, so state 1 is started once per scene load.
    /// </summary>
    public void DZFY()
    {
        GameObject gmeDZFY = Lab3D.GetChildGameObjectStartsWith(gmeXiLvPing, "PenShui");
        if (gmeDZFY != null)
        {
            XiLvPingState = 1;
            gmeBtnDZFY.SetActive(false);
        }
    }
    /// <summary>
    /// Returns the yp_mol of the last "NI" entry divided by all_qiti_mol, or 0 over that total when
    /// there is none. For example, 0.02 mol with a total of 0.08 gives 0.25.
    /// </summary>
    private float fpersent(LabObjectChem Labobject)
    {
        float fMol = 0;
        for (int i = 0; i < Labobject.chemContainer.yp.Count; i++)
        {
            if (Labobject.chemContainer.yp[i].symbol == "NI")
            {
                fMol = Labobject.chemContainer.yp_mol[i];
            }
        }
        return fMol / Labobject.chemContainer.all_qiti_mol;
    }
}
