/*
 * Sets up one chemistry scene and watches it for a result. Start records the scene names and
 * camera settings in Lab3D, then walks Lab3D.labObjs and matches each entry to one of the assigned
 * GameObjects, keeping its LabObjectChem and filling its container. Update reads the containers of
 * the three gmeShiGuan objects every frame, so those three fields must have been matched in Start.
 * CXSY resets Lab3D and reloads this same scene, which makes Start run again on fresh objects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class chm_zenvano_038_S : MonoBehaviour
{
    /// <summary>
    /// Assigned in the Inspector; Start compares them by reference with each lab object's gmeObj.
    /// </summary>
    public GameObject gmeShiGuan1, gmeShiGuan2, gmeShiGuan3;
    public GameObject gmeShiJiPing1, gmeShiJiPingDiGuan1, gmeShiJiPing2, gmeShiJiPingDiGuan2, gmeShiJiPing3, gmeShiJiPingDiGuan3;

    /// <summary>
    /// Filled only in Start, for the lab object whose gmeObj matches the GameObject field with the
    /// same suffix; a field stays null when no entry matches.
    /// </summary>
    LabObjectChem labShiGuan1, labShiGuan2, labShiGuan3, labShiJiPing1, labShiJiPingDiGuan1, labShiJiPing2, labShiJiPingDiGuan2, labShiJiPing3, labShiJiPingDiGuan3;
    public GameObject buttonCXSY;
    void Start()
    {
        #region 场景配置信息
        Lab3D.currentSceneName = "chm_zenvano_038";
        Lab3D.currentSceneNotesName = "chm_zenvano_038_Notes";
        Lab3D.currentSceneTitleName = "chm_zenvano_038_Title";
        Lab3D.labScene.initCameraPosition1 = new Vector3(0,0.17f,-0.47f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.16f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        // Each colour channel is 80/255, about 0.31, giving a mid grey at full alpha.
        Lab3D.labScene.backGroundColor1 = new Color(80f /255f, 80f / 255f, 80f / 255f, 255f / 255f); ;
        Lab3D.labScene.initCamrea(GameObject.Find("Camera (eye)").GetComponent<Camera>(), 1);
        Lab3D.mouseState = 0;
        foreach(LabObject labObj in Lab3D.labObjs)
        {
            // The cases are tested top to bottom and the first true guard wins, so if two public
            // fields point at the same GameObject only the earlier case runs. A null gmeObj fails
            // the type pattern and goes to default.
            switch (labObj.gmeObj)
            {
                case GameObject g1 when g1 == gmeShiGuan1:
                    // The as cast yields null when the entry is not a LabObjectChem, and the next
                    // line would then throw, so each matched object must be of that type.
                    labShiGuan1 = labObj as LabObjectChem;
                    labShiGuan1.chemContainer.AddYP(ChemMgr._Cu, 0.1f);
                    labShiGuan1.chemContainer.AddYP(ChemMgr._H2SO4, 0.5f);

                    // Automatic reaction is switched off and the reaction is attached by hand
                    // instead: NameToIndexALLFCS turns the name into an index into
                    // ChemCommon.all_fcs, and that entry is added to fcs.
                    labShiGuan1.chemContainer.isAutoFanYing = false;
                    labShiGuan1.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("电池放电")]);
                    break;
                case GameObject g1 when g1 == gmeShiGuan2:
                    labShiGuan2 = labObj as LabObjectChem;
                    labShiGuan2.chemContainer.AddYP(ChemMgr._Zn, 0.1f);
                    labShiGuan2.chemContainer.AddYP(ChemMgr._H2SO4, 0.5f);

                    labShiGuan2.chemContainer.isAutoFanYing = false;
                    labShiGuan2.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("电池放电")]);
                    labShiGuan2.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("电池放电")]);
                    break;
                case GameObject g1 when g1 == gmeShiGuan3:
                    labShiGuan3 = labObj as LabObjectChem;
                    labShiGuan3.chemContainer.AddYP(ChemMgr._Zn, 0.1f);
                    labShiGuan3.chemContainer.AddYP(ChemMgr._H2SO4, 0.5f);

                    labShiGuan3.chemContainer.isAutoFanYing = false;
                    labShiGuan3.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("电池放电")]);
                    labShiGuan3.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("电池放电")]);
                    break;
                case GameObject g1 when g1 == gmeShiJiPing1:
                    // The loop starts at 2, so the first two menu states are left as they are and
                    // every later one below iCount is set to -1; with an iCount of 2 or less
                    // nothing changes.
                    for (int i = 2; i < labObj.labMenu.iCount; i++)
                    {
                        labObj.labMenu.iMenuState[i] = -1;
                    }
                    labShiJiPing1 = labObj as LabObjectChem;
                    labShiJiPing1.labRongQi.speedXiShuQD = 5;
                    labShiJiPing1.chemContainer.AddYP("cu(s)", 0.1f);

                    labShiJiPing1.chemContainer.AddYP(ChemMgr._H2SO4, 2);
                    break;
                case GameObject g1 when g1 == gmeShiJiPingDiGuan1:
                    labShiJiPingDiGuan1 = labObj as LabObjectChem;
                    labShiJiPingDiGuan1.chemContainer.AddYP("cu(s)", 0.01f);
                    labShiJiPingDiGuan1.chemContainer.AddYP_By_ml(ChemMgr._H2SO4, 2);
                    break;
                case GameObject g1 when g1 == gmeShiJiPing2:
                    for (int i = 2; i < labObj.labMenu.iCount; i++)
                    {
                        labObj.labMenu.iMenuState[i] = -1;
                    }
                    labShiJiPing2 = labObj as LabObjectChem;
                    labShiJiPing2.labRongQi.speedXiShuQD = 5;
                    labShiJiPing2.chemContainer.AddYP("zn(s)", 0.1f);

                    labShiJiPing2.chemContainer.AddYP(ChemMgr._H2SO4, 2);
                    break;
                case GameObject g1 when g1 == gmeShiJiPingDiGuan2:
                    labShiJiPingDiGuan2 = labObj as LabObjectChem;
                    labShiJiPingDiGuan2.chemContainer.AddYP("zn(s)", 0.01f);
                    labShiJiPingDiGuan2.chemContainer.AddYP_By_ml(ChemMgr._H2SO4, 2);
                    break;
                case GameObject g1 when g1 == gmeShiJiPing3:
                    for (int i = 2; i < labObj.labMenu.iCount; i++)
                    {
                        labObj.labMenu.iMenuState[i] = -1;
                    }
                    labShiJiPing3 = labObj as LabObjectChem;
                    labShiJiPing3.labRongQi.speedXiShuQD = 5;

                    labShiJiPing3.chemContainer.AddYP(ChemMgr._H2, 0.5f);
                    break;
                case GameObject g1 when g1 == gmeShiJiPingDiGuan3:
                    labShiJiPingDiGuan3 = labObj as LabObjectChem;
                    labShiJiPingDiGuan3.chemContainer.AddYP_By_ml(ChemMgr._H2, 2);
                    break;
                default:
                    break;
            }

        }
        #endregion


        _MessageTiShi_S._instance.ShowMessage("双击锌铜原电池，查看电子移动方向。", "右键菜单");

        Lab3D.titleNamePY = "《电池》";

        // Places buttonCXSY 46.6 units left of its anchor, with no vertical offset.
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);

    }


    void Update()
    {
        #region 判断实验结果
        // GetYPIndex returns -1 when the substance is absent. The hint needs gmeShiGuan1 to hold
        // both cu(s) and ChemMgr._H2, plus the same pair in gmeShiGuan2 or, only if that fails, in
        // gmeShiGuan3. Because Update runs each frame, ShowMessage is called again on every frame
        // while the condition holds.
        if (labShiGuan1.chemContainer.GetYPIndex("cu(s)") != -1 && labShiGuan1.chemContainer.GetYPIndex(ChemMgr._H2) != -1)
        {
            if (labShiGuan2.chemContainer.GetYPIndex("cu(s)") != -1 && labShiGuan2.chemContainer.GetYPIndex(ChemMgr._H2) != -1)
            {
                _MessageTiShi_S._instance.ShowMessage("生成了氢气呢。", "提示");
            }
            else if (labShiGuan3.chemContainer.GetYPIndex("cu(s)") != -1 && labShiGuan3.chemContainer.GetYPIndex(ChemMgr._H2) != -1)
            {
                _MessageTiShi_S._instance.ShowMessage("生成了氢气呢。", "提示");
            }
        }
        #endregion
    }

    public void CXSY()
    {
        // Links and Lab3D state are reset first, then the same scene name is loaded, and its Start
        // sets the scene configuration again.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene("chm_zenvano_038");
    }
}
