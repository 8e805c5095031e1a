/*
 * Runs one lab scene as a small state machine. Start sets the scene's labels and camera, hides the
 * strip's child visuals, and caches wrappers by matching entries of Lab3D.labObjs to the inspector
 * objects. It also seeds the bottles and their droppers. Each frame, Update checks the liquid on
 * the strip against a fixed unit volume and a molar ratio, waits for the strip to be linked, and
 * then tests where two marker points sit relative to the second tube's liquid. A failed check sets
 * isNeedCXSY, which stops all of Update until CXSY reloads the scene. A separate per-frame block
 * animates the layer children, and a helper snaps the capillary's x position to the strip.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_zenvano_121_S : MonoBehaviour
{
    public GameObject gmeShiJiPing1;
    public GameObject gmeShiJiPingDiGuan1;
    public GameObject gmeShiJiPing2;
    public GameObject gmeShiJiPingDiGuan2;
    public GameObject gmeShiJiPing3;
    public GameObject gmeShiJiPingDiGuan3;
    public GameObject gmeShiJiPing4;
    public GameObject gmeShiJiPingDiGuan4;
    public GameObject gmeShiJiPing5;
    public GameObject gmeShiJiPingDiGuan5;
    public GameObject gmeShiGuan1;
    public GameObject gmeShiGuan2;
    public GameObject gmeLvZhiTiao;
    public GameObject gmeXiangPiSai;
    public GameObject gmeMaoXiGuan;

    /// <summary>
    /// Filled in Start by matching gmeObj; Update dereferences labLvZhiTiao and labShiGuan2 without
    /// null checks, so both must be found in Lab3D.labObjs.
    /// </summary>
    LabObjectChem labShiJiPing1, labShiJiPingDiGuan1, labShiJiPing2, labShiJiPingDiGuan2, labShiJiPing3;
    LabObjectChem labShiJiPingDiGuan3, labShiJiPing4, labShiJiPingDiGuan4, labShiJiPing5, labShiJiPingDiGuan5;
    LabObjectChem labShiGuan1, labShiGuan2, labLvZhiTiao;
    /// <summary>
    /// Kept as a plain LabObject because only its limitMinPosition is changed later.
    /// </summary>
    LabObject labXiangPiSai;
    /// <summary>
    /// 0 waits for correct liquid on the strip, 1 waits for the strip to be linked, 2 runs the
    /// position test, and 3 has no branch of its own.
    /// </summary>
    int state;
    GameObject gmeYeBan, gmeRongZhi;
    Material materialRongZhi;
    GameObject gmeShuiBan;
    GameObject gmeCengXi, gmeFeCl3, gmeCuCl2;
    /// <summary>
    /// Once true, Update returns at its first line on every later frame, so no state advances until
    /// the scene is reloaded.
    /// </summary>
    bool isNeedCXSY;
    /// <summary>
    /// -1 means the substance was not found yet; Update retries the lookup each frame until it gets
    /// another value, then keeps it. The names differ from what is looked up: index_CuCl2 holds the
    /// C3H8O index, index_FeCl3 holds Fe, and index_CH3COCH3 holds H2O.
    /// </summary>
    int index_FeCl3 = -1, index_CuCl2 = -1, index_CH3COCH3 = -1, index_HCl = -1;
    LabObjectChem parentLabObjectChem;
    float fWater;
    GameObject gmeDot;
    LabObjectChem parentLabObjectChem2;
    float fWater2;
    /// <summary>
    /// Seconds of layer animation so far; it only grows, and once past 5 it lets the limitEZType
    /// change at the end of Update happen.
    /// </summary>
    float timer = 0;


    void Awake()
    {
        // Assigned in Awake so the value is in place before any Start in the scene reads it.
        Lab3D.environmentQiTi = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62276);
    }

    // Start is called before the first frame update
    void Start()
    {
        Lab3D.currentSceneTitleName = "氯化铁与铜反应";
        // CXSY reloads the scene by this name, so it must match the scene that holds this
        // component.
        Lab3D.currentSceneName = "chm_zenvano_121_S";
        Lab3D.currentSceneNotesName = "本虚拟仿真实验教学项目来源于自主开发的虚拟仿真泛用性平台——平行泛用的空间创造器，属于原创虚拟仿真开发方式。\n使用环境测试硬件参数: i5前四代CPU, 2G RAM以上, 独显512M显存以上, Windows7、10客户端, Firefox 56.0以上PC端浏览器。";
        Lab3D.titleNamePY = "氯化铅的制备";

        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.28f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.22f, 0f);
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1);
        Lab3D.labScene.initfieldOfView1 = 60f;
        // The camera settings above all carry the suffix 1, matching the index passed here.
        Lab3D.labScene.initCamrea(GameObject.Find("Lab-Scene").GetComponent<Camera>(), 1);

        gmeYeBan = Lab3D.GetChildGameObjectByName(gmeLvZhiTiao, "玻璃片");
        // Child 1 of the glass piece is the water visual and child 0 is the colored solution, so
        // the hierarchy order must not change.
        gmeShuiBan = gmeYeBan.transform.GetChild(1).gameObject;
        // Renderer.material gives this renderer its own material instance, so the recoloring in
        // Update does not affect other objects.
        materialRongZhi = gmeYeBan.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().material;
        gmeRongZhi = gmeYeBan.transform.GetChild(0).gameObject;
        gmeShuiBan.SetActive(false);

        gmeCengXi = Lab3D.GetChildGameObjectByName(gmeLvZhiTiao, "营养层折射模拟");
        gmeFeCl3 = gmeCengXi.transform.GetChild(0).gameObject;
        gmeCuCl2 = gmeCengXi.transform.GetChild(1).gameObject;
        gmeCengXi.SetActive(false);
        // Both stay hidden until state 0 sees liquid on the strip; gmeCengXi waits for the
        // animation block.
        gmeYeBan.SetActive(false);

        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShiJiPing1)
            {
                labShiJiPing1 = labObj as LabObjectChem;
                labShiJiPing1.chemContainer.AddYP_By_ml("H2O", 50);
                // Each dropper below gets the same concentration as its bottle: 91.8 g in 50 ml
                // and 3.672 g in 2 ml are both 1.836 g per ml, and 36.5/50 and 1.46/2 are both
                // 0.73 g per ml.
                labShiJiPing1.chemContainer.AddYP_By_g("Fe", 91.8f);
                labShiJiPing1.labRongQi.speedXiShuQD = 5f;
            }
            else if (labObj.gmeObj == gmeShiJiPingDiGuan1)
            {
                labShiJiPingDiGuan1 = labObj as LabObjectChem;
                labShiJiPingDiGuan1.chemContainer.AddYP_By_ml("H2O", 2);
                labShiJiPingDiGuan1.chemContainer.AddYP_By_g("Fe", 3.672f);
            }
            else if (labObj.gmeObj == gmeShiJiPing2)
            {
                labShiJiPing2 = labObj as LabObjectChem;
                labShiJiPing2.chemContainer.AddYP_By_ml("H2O", 50);
                labShiJiPing2.chemContainer.AddYP_By_g("C3H8O", 36.5f);
                labShiJiPing2.labRongQi.speedXiShuQD = 2f;
            }
            else if (labObj.gmeObj == gmeShiJiPingDiGuan2)
            {
                labShiJiPingDiGuan2 = labObj as LabObjectChem;
                labShiJiPingDiGuan2.chemContainer.AddYP_By_g("C3H8O", 1.46f);
                labShiJiPingDiGuan2.chemContainer.AddYP_By_ml("H2O", 2);
            }
            else if (labObj.gmeObj == gmeShiJiPing3)
            {
                labShiJiPing3 = labObj as LabObjectChem;
                labShiJiPing3.chemContainer.AddYP_By_ml("H2O", 50);
                labShiJiPing3.labRongQi.speedXiShuQD = 2f;
            }
            else if (labObj.gmeObj == gmeShiJiPingDiGuan3)
            {
                labShiJiPingDiGuan3 = labObj as LabObjectChem;
                labShiJiPingDiGuan3.chemContainer.AddYP_By_ml("H2O", 2);
            }
            else if (labObj.gmeObj == gmeShiJiPing4)
            {
                labShiJiPing4 = labObj as LabObjectChem;
                labShiJiPing4.chemContainer.AddYP_By_ml("H2O", 50);
                // 0.3 in 50 ml matches the dropper's 0.006 in 1 ml.
                labShiJiPing4.chemContainer.AddYP("HCl", 0.3f);
                labShiJiPing4.labRongQi.speedXiShuQD = 2f;
            }
            else if (labObj.gmeObj == gmeShiJiPingDiGuan4)
            {
                labShiJiPingDiGuan4 = labObj as LabObjectChem;
                labShiJiPingDiGuan4.chemContainer.AddYP("HCl", 0.006f);
                labShiJiPingDiGuan4.chemContainer.AddYP_By_ml("H2O", 1);
            }
            else if (labObj.gmeObj == gmeShiJiPing5)
            {
                labShiJiPing5 = labObj as LabObjectChem;
                labShiJiPing5.chemContainer.AddYP_By_ml("H2O", 50);
                labShiJiPing5.labRongQi.speedXiShuQD = 2f;
            }
            else if (labObj.gmeObj == gmeShiJiPingDiGuan5)
            {
                labShiJiPingDiGuan5 = labObj as LabObjectChem;
                labShiJiPingDiGuan5.chemContainer.AddYP_By_ml("H2O", 2);
            }
            else if (labObj.gmeObj == gmeShiGuan1)
            {
                labShiGuan1 = labObj as LabObjectChem;
                // Menus are turned off on both tubes.
                labShiGuan1.isMenuEnable = false;
            }
            else if (labObj.gmeObj == gmeShiGuan2)
            {
                labShiGuan2 = labObj as LabObjectChem;
                labShiGuan2.isMenuEnable = false;
            }
            else if (labObj.gmeObj == gmeLvZhiTiao)
            {
                labLvZhiTiao = labObj as LabObjectChem;
            }
            else if (labObj.gmeObj == gmeXiangPiSai)
            {
                labXiangPiSai = labObj;
            }
        }

        gmeDot = Lab3D.GetChildGameObjectByName(gmeLvZhiTiao, "活塞气泡点1");
        _MessageTiShi_S._instance.ShowMessage("提示", "请连接试剂瓶至滴瓶下方，调整试剂瓶以及玉米片装置以观察反应。");
        Lab3D.mouseState = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (isNeedCXSY)
        {
            return;
        }

        if (index_CuCl2 == -1)
        {
            // The lookups run before the state checks so the branches below can test for -1.
            index_CuCl2 = labLvZhiTiao.chemContainer.GetYPIndex("C3H8O");
        }
        if (index_FeCl3 == -1)
        {
            index_FeCl3 = labLvZhiTiao.chemContainer.GetYPIndex("Fe");
        }
        if (index_CH3COCH3 == -1)
        {
            index_CH3COCH3 = labShiGuan2.chemContainer.GetYPIndex("H2O");
        }
        if (index_HCl == -1)
        {
            index_HCl = labShiGuan2.chemContainer.GetYPIndex("HCl");
        }

        if (state == 0)
        {
            // Nothing happens in state 0 until some liquid volume reaches the strip.
            if (labLvZhiTiao.chemContainer.all_yeti_tiji > 0f)
            {
                if (!gmeYeBan.activeSelf)
                {
                    gmeYeBan.SetActive(true);
                }
                if (!gmeRongZhi.activeSelf)
                {
                    gmeRongZhi.SetActive(true);
                }

                if (index_CuCl2 != -1 && index_FeCl3 != -1)
                {
                    // The volume must be a whole multiple of 0.0347. Both sides of the remainder
                    // are tested because float modulo of an exact multiple can come out just under
                    // 0.0347 instead of near 0. For example, 0.1041 gives a remainder near 0 or
                    // near 0.0347 and passes, while 0.05 leaves 0.0153 and fails.
                    if (labLvZhiTiao.chemContainer.all_yeti_tiji % 0.0347f < 1e-05 || 0.0347f - labLvZhiTiao.chemContainer.all_yeti_tiji % 0.0347f < 1e-05)
                    {
                        // The mol ratio of C3H8O to Fe must lie strictly between 0.47 and 0.5,
                        // checked at every unit multiple, including 1 and 2 units.
                        if (labLvZhiTiao.chemContainer.yp_mol[index_CuCl2] / labLvZhiTiao.chemContainer.yp_mol[index_FeCl3] > 0.47f
                            && labLvZhiTiao.chemContainer.yp_mol[index_CuCl2] / labLvZhiTiao.chemContainer.yp_mol[index_FeCl3] < 0.5f)
                        {
                            // The rounded unit count must be exactly 3. At 1 or 2 units nothing
                            // happens and state 0 keeps waiting, while 4 or more is an error.
                            if (Mathf.Round(labLvZhiTiao.chemContainer.all_yeti_tiji / 0.0347f) >= 3f && Mathf.Round(labLvZhiTiao.chemContainer.all_yeti_tiji / 0.0347f) < 4f)
                            {
                                state = 1;
                                _MessageTiShi_S._instance.ShowMessage("反应完成", "营养层已成功折射(通过点)。");
                                // Lets the strip stand, which the state 1 check then waits on
                                // through limitEXType.
                                labLvZhiTiao.gmeObj.GetComponent<CengXiZhiTiao>().canStand = true;
                            }
                            else if (Mathf.Round(labLvZhiTiao.chemContainer.all_yeti_tiji / 0.0347f) >= 4f)
                            {
                                isNeedCXSY = true;
                                WaringMessage._instance.ShowWarningMesssage("液体用量有误，请重新实验。", 0, 4f);
                            }
                        }
                        else
                        {
                            isNeedCXSY = true;
                            WaringMessage._instance.ShowWarningMesssage("试剂配比有误，请重新实验。", 0, 4f);
                        }
                    }
                    else
                    {
                        isNeedCXSY = true;
                        WaringMessage._instance.ShowWarningMesssage("液体用量有误，请重新实验。", 0, 4f);
                    }
                }
                else
                {
                    // This branch is reached when liquid is present but one or both substances are
                    // missing. With only C3H8O the solution turns teal, with only Fe it turns
                    // orange, and with neither the water visual replaces it; all three cases end
                    // in the error.
                    if (index_CuCl2 != -1)
                    {
                        materialRongZhi.color = new Color(26f / 255f, 181f / 255f, 159f / 255f);
                    }
                    else if (index_FeCl3 != -1)
                    {
                        materialRongZhi.color = new Color(201f / 255f, 130f / 255f, 21f / 255f);
                    }
                    else
                    {
                        gmeRongZhi.SetActive(false);
                        gmeShuiBan.SetActive(true);
                    }
                    isNeedCXSY = true;
                    WaringMessage._instance.ShowWarningMesssage("试剂选择有误，请重新实验。", 0, 4f);
                }
            }
        }
        else if (state == 1)
        {
            if (labLvZhiTiao.limitEXType == 1 && labLvZhiTiao.linkedTos.Count > 0)
            {
                state = 2;
                _MessageTiShi_S._instance.ShowMessage("步骤提示", "请继续下一步操作。");
                // Raises the floor for labXiangPiSai to 0.14 above the desktop minimum in y, with
                // 0.005 margins in x and z.
                labXiangPiSai.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y + 0.14f, Lab3D.labScene.desktopMin.z + 0.005f);
            }
        }
        else if (state == 2)
        {
            // Requires H2O and HCl in the second tube, a link from that tube and a link from the
            // strip.
            if (index_CH3COCH3 != -1 && index_HCl != -1 && labShiGuan2.linkedBys.Count > 0 && labLvZhiTiao.linkedTos.Count > 0)
            {
                // The marker dot must lie in labShiGuan2 with a negative fWater2 value before the
                // glass piece is tested at all.
                parentLabObjectChem2 = LabRongQi.WorldPositionInWitchRongQi(gmeDot.transform.position, out fWater2);
                if (parentLabObjectChem2 == labShiGuan2 && fWater2 < 0f)
                {
                    parentLabObjectChem = LabRongQi.WorldPositionInWitchRongQi(gmeYeBan.transform.position, out fWater);
                    if (parentLabObjectChem == labShiGuan2)
                    {
                        // The glass piece must report a non-negative value in the same tube; a
                        // negative value ends the run.
                        if (fWater < 0f)
                        {
                            isNeedCXSY = true;
                            WaringMessage._instance.ShowWarningMesssage("液面位置有误，请重新实验。", 0, 4f);
                        }
                        else
                        {
                            state = 3;
                            _MessageTiShi_S._instance.ShowMessage("实验提示", "请至少保存1个混合基液(通过点)。");
                        }
                    }
                }
            }
        }

        // This block sits outside the state chain. It runs in any state once limitEXType is 1 and
        // repeats the dot and glass tests from state 2.
        if (index_CH3COCH3 != -1 && index_HCl != -1 && labLvZhiTiao.limitEXType == 1)
        {
            parentLabObjectChem2 = LabRongQi.WorldPositionInWitchRongQi(gmeDot.transform.position, out fWater2);
            if (parentLabObjectChem2 == labShiGuan2 && fWater2 < 0f)
            {
                parentLabObjectChem = LabRongQi.WorldPositionInWitchRongQi(gmeYeBan.transform.position, out fWater);
                if (parentLabObjectChem == labShiGuan2)
                {
                    if (fWater < 0f)
                    {
                        isNeedCXSY = true;
                        WaringMessage._instance.ShowWarningMesssage("液面位置有误，请重新实验。", 0, 4f);
                    }
                    else
                    {
                        // The guard makes the activation and canPlayPS happen only on the first
                        // passing frame.
                        if (!gmeCengXi.activeSelf)
                        {
                            gmeCengXi.SetActive(true);
                            labLvZhiTiao.gmeObj.GetComponent<CengXiZhiTiao>().canPlayPS = true;
                        }
                        if (timer <= 5f)
                        {
                            timer += Time.deltaTime;
                            // Vector3.Lerp clamps t to [0, 1], so the x scale grows from 0.01 to
                            // 0.15 in the first second and then holds.
                            gmeCengXi.transform.localScale = Vector3.Lerp(new Vector3(0.01f, 0.05f, 0.07f), new Vector3(0.15f, 0.05f, 0.07f), timer / 1f);
                            if (gmeRongZhi.activeSelf)
                            {
                                gmeRongZhi.SetActive(false);
                            }
                            // Both children move to x 0.5 over 5 seconds. At timer 2.5, gmeFeCl3
                            // is at -0.03 + 0.53 × 0.5 = 0.235 and gmeCuCl2 at 0.04 + 0.46 × 0.5 =
                            // 0.27. The last frame can push timer just past 5, with t clamped to
                            // 1.
                            gmeFeCl3.transform.localPosition = Vector3.Lerp(new Vector3(-0.03f, 0f, 0.001811369f), new Vector3(0.5f, 0f, 0.001811369f), timer / 5f);
                            gmeCuCl2.transform.localPosition = Vector3.Lerp(new Vector3(0.04f, 0f, 0.001811369f), new Vector3(0.5f, 0f, 0.001811369f), timer / 5f);
                        }
                    }
                }
            }
        }

        // After the animation, the change applies once the tube has no link to it and the strip no
        // longer links to anything; it is set again each frame after that.
        if (timer > 5f && labShiGuan2.linkedBys.Count <= 0 && labLvZhiTiao.linkedTos.Count <= 0)
        {
            labLvZhiTiao.limitEZType = 1;
        }

        // Runs after the state logic, but is also skipped once isNeedCXSY stops Update.
        CheckMaoXiGuanPos();
    }

    /// <summary>
    /// Acts only while the strip's limitEXType is 0, no mouse action is in progress (mouseState 0),
    /// and the capillary is on the CanGrab layer. If its x position is within 0.015 of the strip's,
    /// it snaps onto the strip's x and keeps y and z. With the strip at 0.10, x 0.11 snaps to 0.10,
    /// while x 0.12 is 0.02 away and stays.
    /// </summary>
    void CheckMaoXiGuanPos()
    {
        if (labLvZhiTiao.limitEXType == 0)
        {
            if (Lab3D.mouseState == 0)
            {
                if (gmeMaoXiGuan.layer == LayerMask.NameToLayer("CanGrab"))
                {
                    Vector3 mxgPosition = gmeMaoXiGuan.transform.position;
                    if (Mathf.Abs(mxgPosition.x - gmeLvZhiTiao.transform.position.x) < 0.015f)
                    {
                        gmeMaoXiGuan.transform.position = new Vector3(gmeLvZhiTiao.transform.position.x, gmeMaoXiGuan.transform.position.y, gmeMaoXiGuan.transform.position.z);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reloading the scene creates a new instance of this component, so state, timer, isNeedCXSY
    /// and the cached indices start over, and Start seeds the containers again. Links are cleared
    /// and Init1 runs before the load because Lab3D keeps its static data across scene loads.
    /// </summary>
    public void CXSY()
    {
        Resources.UnloadUnusedAssets();
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
