/*
 * Builds and runs one chemistry lab scene. Start sets the Lab3D scene globals and camera, then
 * matches each entry of Lab3D.labObjs against the GameObjects assigned in the Inspector, keeps the
 * matching LabObjectChem and preloads reagents into the containers. Update runs a state machine on
 * state. In state 0 it waits for "yangbandengguansuiqi" to appear in the test tube. In state 1 it
 * swaps the glass rod for the tube's stirring child and cools the tube until it drops below 25,
 * then waits in state 2 for H2O2 before reaching state 3. CXSY resets Lab3D and reloads the scene
 * by name.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;


public partial class chm_zenvano_115_S : MonoBehaviour
{
    /// <summary>
    /// Where the glass rod stood before Update parked it at y = 1000; it is put back there when
    /// state leaves 1.
    /// </summary>
    Vector3 tempPos;
    public GameObject gmeShiGuan1;
    public GameObject gmeShaoBei;
    public GameObject gmeLiangTong;
    public GameObject gmeGuangKouPing;
    public GameObject gmeShiJiPing1;
    public GameObject gmeShiJiPingDiGuan1;
    public GameObject gmeShiJiPing2;
    public GameObject gmeShiJiPingDiGuan2;
    public GameObject gmeShiJiPing3;
    public GameObject gmeShiJiPingDiGuan3;

    /// <summary>
    /// These are set in Start only when a matching labObj exists; Update dereferences labShiGuan1
    /// every frame.
    /// </summary>
    private LabObjectChem labShiGuan1;
    private LabObjectChem labShaoBei;
    private LabObjectChem labLiangTong;
    private LabObjectChem labGuangKouPing;
    private LabObjectChem labShiJiPing1;
    private LabObjectChem labShiJiPingDiGuan1;
    private LabObjectChem labShiJiPing2;
    private LabObjectChem labShiJiPingDiGuan2;
    private LabObjectChem labShiJiPing3;
    private LabObjectChem labShiJiPingDiGuan3;

    public GameObject gmeBoLiBang;
    /// <summary>
    /// The "BoLiBangJiaoBan" child of the test tube, found in Start and shown only while state is
    /// 1.
    /// </summary>
    private GameObject gmeBoLiBangJiaoBan;

    /// <summary>
    /// 0 waits for the reagent, 1 cools, 2 waits for H2O2, and 3 is final, since no branch leaves
    /// it.
    /// </summary>
    int state = 0;
    /// <summary>
    /// Receives the out value of WorldPositionInWitchRongQi; only the call's null result is used.
    /// </summary>
    float water;

    // Start is called before the first frame update
    void Start()
    {
        Lab3D.currentSceneName = "chm_zenvano_115_S";// 这个参数必须与多场景名称一致
        Lab3D.currentSceneTitleName = "chm_zenvano_115_S";// 主要用于评分规则判断
        Lab3D.currentSceneNotesName = "chm1_148";

        Lab3D.environmentQiTi = "Normal_QiTi";
        Lab3D.titleNamePY = "chm_zenvano_115_S";

        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.5f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.11f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        // initCamrea is called after the slot-1 colour, position, look-at and field-of-view values
        // so that it can use them.
        Lab3D.labScene.initCamrea(GameObject.Find("MyCameraMain").GetComponent<Camera>(), 1);

        Lab3D.mouseState = 0;

        // Objects are compared by reference, and the else-if chain gives each object at most one
        // setup.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShiGuan1)
            {
                // The tube, beaker and wide-mouth bottle get every menu entry set to -1; the other
                // objects keep their menu states.
                for (int i = 0; i < labObj.labMenu.iCount; i++)
                {
                    labObj.labMenu.iMenuState[i] = -1;
                }
                labShiGuan1 = labObj as LabObjectChem;
                labShiGuan1.labRongQi.speedXiShuQD = 2;
                labShiGuan1.chemContainer.isDissolving = true;
                // The reaction starts at one hundredth of its speed, and Update raises it to 1
                // once state reaches 1.
                labShiGuan1.chemContainer.fanYingSpeed *= 0.01f;
                gmeBoLiBangJiaoBan = Lab3D.GetChildGameObjectByName(gmeShiGuan1, "BoLiBangJiaoBan");
            }
            else if (labObj.gmeObj == gmeShaoBei)
            {
                for (int i = 0; i < labObj.labMenu.iCount; i++)
                {
                    labObj.labMenu.iMenuState[i] = -1;
                }
                labShaoBei = labObj as LabObjectChem;
                labShaoBei.chemContainer.AddYP_By_ml("nS", 70f);
            }
            else if (labObj.gmeObj == gmeLiangTong)
            {
                labLiangTong =  labObj as LabObjectChem;
                labLiangTong.chemContainer.isAutoFanYing = false;
            }
            else if (labObj.gmeObj == gmeGuangKouPing)
            {
                for (int i = 0; i < labObj.labMenu.iCount; i++)
                {
                    labObj.labMenu.iMenuState[i] = -1;
                }
                labGuangKouPing = labObj as LabObjectChem;
                labGuangKouPing.chemContainer.AddYP_By_ml("H2O", 20f);
            }
            else if (labObj.gmeObj == gmeShiJiPing1)
            {
                labShiJiPing1 = labObj as LabObjectChem;
                labShiJiPing1.chemContainer.AddYP_By_g("Na2SO4", 40f);
                labShiJiPing1.chemContainer.AddYP_By_ml("nS", 60f);
                labShiJiPing1.labRongQi.speedXiShuQD = 2;
            }
            else if (labObj.gmeObj == gmeShiJiPingDiGuan1)
            {
                labShiJiPingDiGuan1 = labObj as LabObjectChem;
                // The dropper keeps the bottle's ratio: 40 g / 60 ml ≈ 0.667 g/ml and 1.33 g / 2
                // ml ≈ 0.665 g/ml.
                labShiJiPingDiGuan1.chemContainer.AddYP_By_g("Na2SO4", 1.33f);
                labShiJiPingDiGuan1.chemContainer.AddYP_By_ml("nS", 2f);
            }
            else if (labObj.gmeObj == gmeShiJiPing2)
            {
                labShiJiPing2 = labObj as LabObjectChem;
                labShiJiPing2.chemContainer.AddYP("Glucose", 1f);
                labShiJiPing2.chemContainer.AddYP_By_ml("nS", 50f);
                labShiJiPing2.labRongQi.speedXiShuQD = 2;
            }
            else if (labObj.gmeObj == gmeShiJiPingDiGuan2)
            {
                labShiJiPingDiGuan2 = labObj as LabObjectChem;
                // This matches the bottle's ratio, since 1 / 50 ml = 0.04 / 2 ml = 0.02 per ml.
                labShiJiPingDiGuan2.chemContainer.AddYP("Glucose", 0.04f);
                labShiJiPingDiGuan2.chemContainer.AddYP_By_ml("nS", 2f);
            }
            else if (labObj.gmeObj == gmeShiJiPing3)
            {
                labShiJiPing3 = labObj as LabObjectChem;
                labShiJiPing3.chemContainer.AddYP_By_ml("H2O2", 50f);
                labShiJiPing3.labRongQi.speedXiShuQD = 2;
            }
            else if (labObj.gmeObj == gmeShiJiPingDiGuan3)
            {
                labShiJiPingDiGuan3 = labObj as LabObjectChem;
                labShiJiPingDiGuan3.chemContainer.AddYP_By_ml("H2O2", 2f);
            }
        }

        _MessageTiShi_S._instance.ShowMessage("底部有旋钮按钮，可调节转速。", "转速越大，速度越快。");
    }

    // Update is called once per frame
    void Update()
    {
        if (state == 1)
        {
            // The state-1 effects apply only while the tube's position lies inside no container.
            if (LabRongQi.WorldPositionInWitchRongQi(gmeShiGuan1.transform.position, out water) == null)
            {
                // The y < 100 test saves tempPos only once; without it the next frame would save
                // the parked position at 1000.
                if (gmeBoLiBang.transform.position.y < 100)
                {
                    tempPos = gmeBoLiBang.transform.position;
                    gmeBoLiBang.transform.position = new Vector3(0, 1000, 0);
                }
                gmeBoLiBangJiaoBan.SetActive(true);
                labShiGuan1.chemContainer.fanYingSpeed = 1;
                // Cooling is 5 degrees per second, so a tube at 40 takes about 3 seconds to fall
                // below 25.
                if (labShiGuan1.chemContainer.wendu > 25)
                {
                    labShiGuan1.chemContainer.wendu -= 5 * Time.deltaTime;
                }
            }
        }
        else
        {
            // Every state other than 1, including 2 and 3, puts the rod back and hides the
            // stirring child.
            if (gmeBoLiBang.transform.position.y > 100)
            {
                gmeBoLiBang.transform.position = tempPos;
            }
            gmeBoLiBangJiaoBan.SetActive(false);
        }

        if (state == 0)
        {
            // GetYPIndex returns -1 when the reagent is absent, so this is checked before yp_mol
            // is indexed.
            if (labShiGuan1.chemContainer.GetYPIndex("yangbandengguansuiqi") != -1)
            {
                if (labShiGuan1.chemContainer.yp_mol[labShiGuan1.chemContainer.GetYPIndex("yangbandengguansuiqi")] > 0)
                {
                    state = 1;
                    _MessageTiShi_S._instance.ShowMessage("请将玻璃棒从转磁子上取下。", "");
                }
            }
        }
        else if (state == 1)
        {
            // This check runs even while the tube sits inside a container. In that case no cooling
            // happens, so the temperature must already be below 25.
            if (labShiGuan1.chemContainer.wendu < 25)
            {
                state = 2;
                _MessageTiShi_S._instance.ShowMessage("温度已降至25℃以下。", "请继续下一步操作。");
                labShiGuan1.chemContainer.isDissolving = false;
            }
        }
        else if (state == 2)
        {
            // The presence of H2O2 in the tube is enough; its amount is not checked.
            if (labShiGuan1.chemContainer.GetYPIndex("H2O2") != -1)
            {
                state = 3;
                _MessageTiShi_S._instance.ShowMessage("试剂已加入。", "请观察实验现象。");
            }
        }
    }

    /// <summary>
    /// 重新开始
    /// </summary>
    public void CXSY()
    {
        // The scene is reloaded by currentSceneName, which runs Start again with fresh state.
        UnityEngine.Resources.UnloadUnusedAssets();
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
