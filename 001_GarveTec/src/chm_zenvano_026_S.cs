/*
 * Runs a 3D chemistry scene: Start binds five scene objects to their lab containers, fills them
 * with starting contents and restricts the menu of the gmeShiGuan container. Each frame, Update
 * watches that container for Na2SiO3 and, once it is found, runs Run_FCS_kn. While Na2SiO3
 * remains, Run_FCS_kn derives a pH from the H+ and OH- amounts and holds or records the mesh
 * color. Once it is used up, the alpha of the mesh color ramps up over time instead. LateUpdate
 * repeats the color hold using the last pH, and CXSY reloads the scene to start over.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class chm_zenvano_026_S : MonoBehaviour
{
    public GameObject gmeShiGuan;
    public GameObject gmeFenTai;
    public GameObject gmeHCl;
    public GameObject gmeSi;
    public GameObject gmeH2O;

    LabObjectChem labShiGuan;
    LabObjectChem labFenTai;
    LabObjectChem labHCl;
    LabObjectChem labSi;
    LabObjectChem labH2O;
    public MeshRenderer shiGuanMesh;
    public GameObject buttonCXSY;

    int state = 0;

    /// <summary>
    /// Index lookups start at -1 and are retried each frame until the container holds that
    /// substance; -1 is then the "not present yet" test.
    /// </summary>
    int index_Na2SiO3 = -1;
    int index_H2O;
    float time_JiShi = 0f;
    /// <summary>
    /// The color recorded while the pH is above 7.5, restored while it is at or below 7.5.
    /// </summary>
    Color lastColor;
    int index_H2SiO3 = -1;
    float nD_H2SiO3;
    /// <summary>
    /// Set only inside Run_FCS_kn, so the message in Update and the alpha ramp both wait until
    /// Run_FCS_kn has run at least once.
    /// </summary>
    int index_FenTai = -1;
    /// <summary>
    /// Shared by Run_FCS_kn and LateUpdate; it keeps its previous value on frames where neither ion
    /// is above the 1e-27 floor.
    /// </summary>
    float d_pH;


    void Start()
    {
        Lab3D.Init1();
        Lab3D.currentSceneName = "chm_zenvano_026_S";
        Lab3D.currentSceneNotesName = "chm_zenvano_026_S仪器体系介绍";
        Lab3D.titleNamePY = "二氧化硅";
        Lab3D.currentSceneTitleName = "二氧化硅溶于氢氧化钠溶液";
        Lab3D.mouseState = 0;
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.16f, 0f);
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.19f, -0.41f);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255f, 80 / 255f, 80 / 255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
        if (Lab3D.TestOrRealExeType == 14)
        {
            buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6F, 0);
        }
        foreach (var item in Lab3D.labObjs)
        {
            if (item.gmeObj == gmeShiGuan)
            {
                labShiGuan = item as LabObjectChem;
                labShiGuan.chemContainer.isDissolving = true;
                labShiGuan.chemContainer.isHydrogenion = true;
                // Every menu entry except indices 2, 4 and 10 is set to state -1.
                for (int iMenu = 0; iMenu < item.labMenu.iCount; iMenu++)
                {
                    if (iMenu == 2 || iMenu == 10 || iMenu == 4)
                    {
                        continue;
                    }
                    item.labMenu.iMenuState[iMenu] = -1;
                }
                labShiGuan.chemContainer.isAutoFanYing = false;
                // Each entry is looked up by name in ChemCommon.all_fcs and attached to this
                // container, which has automatic reaction turned off on the line above.
                labShiGuan.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("fcs_name_a")]);
                labShiGuan.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("fcs_name_b")]);
                labShiGuan.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("wd_q_19")]);
            }
            else if (item.gmeObj == gmeFenTai)
            {
                labFenTai = item as LabObjectChem;
                labFenTai.chemContainer.AddYP("H2O", 2);
                labFenTai.chemContainer.AddYP("NaOH_ml", 0.1f);
            }
            else if (item.gmeObj == gmeHCl)
            {
                labHCl = item as LabObjectChem;
                labHCl.chemContainer.AddYP("baizhang_ml_ts", 0.4f);
                labHCl.chemContainer.AddYP("H2O", 2);

            }
            else if (item.gmeObj == gmeSi)
            {
                labSi = item as LabObjectChem;
                labSi.chemContainer.AddYP("H2O", 1.5f);
                labSi.chemContainer.AddYP("yp_name_si", 0.0798f);
                labSi.chemContainer.isHydrogenion = true;
                // Scales this container's speedXiShuQD to 5% of its configured value.
                labSi.labRongQi.speedXiShuQD *= 0.05f;

            }
            else if (item.gmeObj == gmeH2O)
            {
                labH2O = item as LabObjectChem;
                labH2O.chemContainer.AddYP("H2O", 2);
                labH2O.labRongQi.speedXiShuQD *= 0.05f;

            }
        }
        _MessageTiShi_S._instance.ShowMessage("1、Na2SiO3主要存储在分解瓶中，mol/L作为批注显示在Na2SiO3分解瓶中。\r\n2、加入NaOH溶液，调节pH时，绿色为批注，pH随时间变化显示在绿色批注之后。\r\n3、加入Na2SiO3溶液，Na2SiO3难溶于H2O，因此加入时，Na2SiO3存储在颜色为灰色的实管中，变色杯颜色变淡为灰色批注。", "Neǐρóng shuōmíng");
    }

    void Update()
    {
        if (labShiGuan.labRongQi.liquidV > 0)
        {
            if (index_Na2SiO3 == -1)
            {
                // Both indices are read together here, so index_H2O is fixed from the frame
                // Na2SiO3 first appears.
                index_Na2SiO3 = labShiGuan.chemContainer.GetYPIndex("Na2SiO3");
                index_H2O = labShiGuan.chemContainer.GetYPIndex("H2O");
            }
            if (index_Na2SiO3 != -1)
            {
                // A mole ratio of Na2SiO3 to water, not a concentration; the message chosen
                // depends on whether it is below 0.027.
                float nD_Na2SiO3 = labShiGuan.chemContainer.yp_mol[index_Na2SiO3] / labShiGuan.chemContainer.yp_mol[index_H2O];
                if (index_FenTai != -1)
                {
                    if (nD_Na2SiO3 < 0.027f)
                    {
                        _MessageTiShi_S._instance.ShowMessage("MESSAGE_TEXT", "MESSAGE_TITLE");
                    }
                    else
                    {
                        WaringMessage._instance.ShowWarningMesssage("水玻璃仅溶于15ml水", 0, 4f);
                    }
                }
            }
        }

        if (index_Na2SiO3 != -1)
        {
            Run_FCS_kn();
        }
    }

    /// <summary>
    /// Runs after every Update in the frame, so it re-applies the held color after any change made
    /// during Update.
    /// </summary>
    private void LateUpdate()
    {
        if (index_Na2SiO3 == -1)
        {
            return;
        }
        // With no Na2SiO3 left the alpha ramp in Run_FCS_kn owns the color, so the hold is
        // skipped.
        if (!(labShiGuan.chemContainer.yp_mol[index_Na2SiO3] > 1e-10f))
        {
            return;
        }
        if (d_pH <= 7.5f)
        {
            shiGuanMesh.material.color = lastColor;
        }
        else
        {
            lastColor = shiGuanMesh.material.color;
        }
    }

    void Run_FCS_kn()

    {
        if (labShiGuan.chemContainer.yp_mol[index_Na2SiO3] > 1e-10f)
        {
            if (index_FenTai == -1)
            {
                index_FenTai = labShiGuan.chemContainer.GetYPIndex("NaOH_ml");
            }

            float c_H = 0f;
            float c_OH = 0f;
            for (int i = 0; i < labShiGuan.chemContainer.yp.Count; i++)
            {
                if (labShiGuan.chemContainer.yp[i].symbol == "H+")
                {
                    // Moles divided by all_yeti_tiji and multiplied by 1000; if a symbol appears
                    // twice, the later entry wins.
                    c_H = labShiGuan.chemContainer.yp_mol[i] / labShiGuan.chemContainer.all_yeti_tiji * 1000f;
                }
                else if (labShiGuan.chemContainer.yp[i].symbol == "OH-")
                {
                    c_OH = labShiGuan.chemContainer.yp_mol[i] / labShiGuan.chemContainer.all_yeti_tiji * 1000f;
                }
            }

            // Example: c_H = 0.001 gives pH 3. In the OH- branch, c_OH = 0.01 gives 14 - 2 = 12.
            if (c_H >= c_OH && c_H > 1e-27f)
            {
                d_pH = -Mathf.Log10(c_H);
            }
            else if (c_H < c_OH && c_OH > 1e-27f)
            {
                d_pH = 14f + Mathf.Log10(c_OH);
                // Reached only when c_OH is below about 3.2e-8; such a result is replaced by 8.
                if (d_pH < 6.5f)
                {
                    d_pH = 8f;
                }
            }

            if (d_pH <= 7.5f)
            {
                shiGuanMesh.material.color = lastColor;
            }
            else
            {
                lastColor = shiGuanMesh.material.color;
            }
        }
        else
        {
            if (index_H2SiO3 == -1)
            {
                index_H2SiO3 = labShiGuan.chemContainer.GetYPIndex("H2SiO3");
            }

            // Checked every frame once Na2SiO3 is gone; below 0.0055 only the first warning is
            // shown.
            nD_H2SiO3 = labShiGuan.chemContainer.yp_mol[index_H2SiO3] / labShiGuan.chemContainer.yp_mol[index_H2O];
            if (nD_H2SiO3 < 0.0055f)
            {
                WaringMessage._instance.ShowWarningMesssage("WARNING_TEXT_1", 0, 4f);
            }
            else if (index_FenTai != -1)
            {
                // time_JiShi is never reset here; only a scene reload clears it.
                time_JiShi += Time.deltaTime;
                if (time_JiShi > 2f)
                {
                    // Alpha starts at 0.078 and rises 0.096 per second after the first 2 s. At 4 s
                    // it is 2 × 0.096 + 0.078 = 0.27, and it reaches the 0.361 cap about 4.95 s
                    // in.
                    float rgba_A = (time_JiShi - 2f) * 0.096f + 0.078f;
                    if (rgba_A > 0.361f)
                    {
                        rgba_A = 0.361f;
                    }
                    shiGuanMesh.material.color = new Color(0.757f, 0.698f, 0.718f, rgba_A);
                }
                else
                {
                    shiGuanMesh.material.color = new Color(0.757f, 0.698f, 0.718f, 0.078f);
                }
                WaringMessage._instance.ShowWarningMesssage("WARNING_TEXT_2", 0, 4f);
            }
        }
    }

    public void CXSY()
    {
        // currentSceneName was set to this scene in Start, so the reload runs Start again and
        // resets every field to its initial value.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
