/*
 * Sets up a lab scene with three reagent bottles and three test tubes, then watches two of the
 * tubes while the scene runs. Start finds each object's lab record, fills its container with
 * starting chemicals and disables one menu entry, then sets up the camera, titles and environment.
 * Update waits for the FenTai in the third tube to be used up. Once it is, Update adds a reaction
 * to that tube, slows its reaction speed and sets canFanYin so this happens only once. LateUpdate
 * colours the first tube's liquid by its CuSO4 amount and the third tube's liquid by canFanYin.
 * CXSY resets and reloads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

using System.Runtime.CompilerServices;

public class chm_zenvano_010_S : MonoBehaviour
{
    public GameObject gmeHCl;
    public GameObject gmeNaOH;
    public GameObject gmeFenTai;
    private LabObjectChem labHCl;
    private LabObjectChem labNaOH;
    private LabObjectChem labFenTai;

    public GameObject gmeShiGuan_1;
    public GameObject gmeShiGuan_2;
    public GameObject gmeShiGuan_3;
    private LabObjectChem labShiGuan_1;
    private LabObjectChem labShiGuan_2;
    private LabObjectChem labShiGuan_3;

    private int index_CuSO4 = -1;
    private Material liqMaterial;
    private Material liqMaterial_3;

    /// <summary>
    /// Cached index of FenTai in the third tube's yp_mol, -1 until found; while it is -1,
    /// LateUpdate leaves that tube's colour unchanged.
    /// </summary>
    private int index_FenTai = -1;

    public GameObject buttonCXSY;

    void Start()
    {
        Lab3D.currentSceneName = "chm_zenvano_010_S";

        // Update and LateUpdate use labShiGuan_1 and labShiGuan_3 every frame, so both GameObjects
        // are expected to appear in Lab3D.labObjs.
        foreach (var item in Lab3D.labObjs)
        {
            if (item.gmeObj == gmeHCl)
            {
                labHCl = item as LabObjectChem;
                labHCl.chemContainer.AddYP(ChemData.HCl, 5e-3f);
            }
            else if (item.gmeObj == gmeNaOH)
            {
                labNaOH = item as LabObjectChem;
                labNaOH.chemContainer.AddYP(ChemData.H2O, 2f);
                // The loop only acts at i == 10, so it sets iMenuState[10] to -1 when iCount is 11
                // or more; with iCount 10 or less nothing changes.
                for (int i = 0; i < item.labMenu.iCount; i++)
                {
                    if (i == 10)
                    {
                        item.labMenu.iMenuState[i] = -1;
                    }
                }
            }
            else if (item.gmeObj == gmeFenTai)
            {
                labFenTai = item as LabObjectChem;
                labFenTai.chemContainer.AddYP(ChemData.H2O, 0.5f);
                // Same pattern at index 4: menu entry 4 is disabled only when iCount is at least
                // 5.
                for (int i = 0; i < item.labMenu.iCount; i++)
                {
                    if (i == 4)
                    {
                        item.labMenu.iMenuState[i] = -1;
                    }
                }
            }
            else if (item.gmeObj == gmeShiGuan_1)
            {
                labShiGuan_1 = item as LabObjectChem;
                // This tube gets the CuSO4 reaction and water but no CuSO4, so LateUpdate keeps
                // looking up the CuSO4 index until some CuSO4 is added.
                labShiGuan_1.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("CuSO4_fcs")]);
                labShiGuan_1.chemContainer.AddYP(ChemData.H2O, 0.2f);
                labShiGuan_1.chemContainer.isHydrogenion = true;
                labShiGuan_1.chemContainer.isAutoFanYing = false;
                for (int i = 0; i < item.labMenu.iCount; i++)
                {
                    if (i == 10)
                    {
                        item.labMenu.iMenuState[i] = -1;
                    }
                }
            }
            else if (item.gmeObj == gmeShiGuan_2)
            {
                labShiGuan_2 = item as LabObjectChem;
                labShiGuan_2.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("CuSO4_fcs")]);
                labShiGuan_2.chemContainer.AddYP(ChemData.CuSO4, 1e-4f);
                labShiGuan_2.chemContainer.AddYP(ChemData.H2O, 0.2f);
                for (int i = 0; i < item.labMenu.iCount; i++)
                {
                    if (i == 4)
                    {
                        item.labMenu.iMenuState[i] = -1;
                    }
                }
            }
            else if (item.gmeObj == gmeShiGuan_3)
            {
                labShiGuan_3 = item as LabObjectChem;
                labShiGuan_3.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("FenTai_fcs")]);
                labShiGuan_3.chemContainer.AddYP(ChemData.FenTai, 1e-6f);
                labShiGuan_3.chemContainer.AddYP(ChemData.H2O, 0.2f);
                labShiGuan_3.chemContainer.isHydrogenion = true;
                labShiGuan_3.chemContainer.isAutoFanYing = false;
                for (int i = 0; i < item.labMenu.iCount; i++)
                {
                    if (i == 4)
                    {
                        item.labMenu.iMenuState[i] = -1;
                    }
                }
            }
        }

        // Renderer.material returns an instance for this renderer, so the colour changes in
        // LateUpdate affect only these two tubes' liquids.
        liqMaterial = Lab3D.GetChildGameObjectByName(gmeShiGuan_1, "Liq_MB").GetComponent<MeshRenderer>().material;

        liqMaterial_3 = Lab3D.GetChildGameObjectByName(gmeShiGuan_3, "Liq_MB").GetComponent<MeshRenderer>().material;

        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);

        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.initCameraPosition1 = new Vector3(-0.04f, 0.19f, -0.38f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.04f, 0.17f, 0);
        // The initial camera values are assigned first so that initCamrea can use them for the 2D
        // UI camera.
        Lab3D.labScene.initCamrea(GameObject.Find("Shi2D_UI").GetComponent<Camera>(), 1);
        Lab3D.currentSceneNotesName = "氟钛酸钾反应铜";
        Lab3D.currentSceneTitleName = "凝华";
        Lab3D.titleNamePY = "ninghua";
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);

        Lab3D.environmentQiTi = "Air";
        Lab3D.mouseState = 0;
    }

    /// <summary>
    /// Stays 0 until the FenTai in the third tube falls to 1e-20 mol or below, then is 1 for the
    /// rest of the scene. LateUpdate also reads it to pick the third tube's colour.
    /// </summary>
    private int canFanYin;

    void Update()
    {
        if (canFanYin != 0)
            return;
        // Update returns early if FenTai was never present or after the switch, so the reaction is
        // appended and the speed scaled once; for example, a speed of 1 becomes 0.05.
        if (labShiGuan_3.chemContainer.GetYPIndex(ChemData.FenTai) == -1)
            return;
        if (labShiGuan_3.chemContainer.yp_mol[labShiGuan_3.chemContainer.GetYPIndex(ChemData.FenTai)] <= 1e-20f)
        {
            labShiGuan_3.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("FenTai_fcs")]);
            canFanYin = 1;
            labShiGuan_3.chemContainer.fanYingSpeed *= 0.05f;
        }
    }

    /// <summary>
    /// Color.Lerp clamps its factor to 0..1, so the CuSO4 amount divided by 0.01 gives the pale
    /// colour at 0 mol, the halfway colour at 0.005 mol and the full blue at 0.01 mol or more.
    /// </summary>
    private void LateUpdate()
    {
        // index_CuSO4 starts at -1 and is looked up until the CuSO4 is found; while it is -1, the
        // colour is not updated for that frame.
        if (index_CuSO4 == -1)
            index_CuSO4 = labShiGuan_1.chemContainer.GetYPIndex(ChemData.CuSO4);
        else
            liqMaterial.color = Color.Lerp(new Color(0.705882359f, 0.776470602f, 0.800000012f, 0.196078435f),
                new Color(0, 0.541176498f, 0.7568628f, 0.450980395f),
                labShiGuan_1.chemContainer.yp_mol[index_CuSO4] / 0.01f);
        // The third tube shows the first colour while canFanYin is 0 and switches to the same pale
        // colour the first tube starts from once Update sets it.
        if (index_FenTai == -1)
            index_FenTai = labShiGuan_3.chemContainer.GetYPIndex(ChemData.FenTai);
        else if (canFanYin == 0)
            liqMaterial_3.color = new Color(0.5882353f, 0, 0.4509804f, 0.5647059f);
        else
            liqMaterial_3.color = new Color(0.7058824f, 0.7764706f, 0.8f, 0.1960784f);
    }

    /// <summary>
    /// Lab3D.Init1 runs before the reload, and the reload uses the currentSceneName that Start set,
    /// so the scene starts again from its initial state.
    /// </summary>
    public void CXSY()
    {
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
