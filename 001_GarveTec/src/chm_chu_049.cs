/*
 * Sets up a scene comparing magnesium, zinc, iron and copper in acid, using the same pattern as
 * the copper-ion scene. Start sets the scene texts and camera. It then makes one pass over
 * Lab3D.labObjs, binding lab objects to the inspector GameObjects and seeding four metal tubes and
 * two acid bottles. Each frame, Update turns six labels through BiaoQian_Rotate and reapplies the
 * height caps. Update needs every one of those bindings from Start. CXSY resets Lab3D and reloads
 * the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_chu_049 : MonoBehaviour
{
    public GameObject gmeShiGuanMg;
    public GameObject gmeShiGuanZn;
    public GameObject gmeShiGuanFe;
    public GameObject gmeShiGuanCu;
    public GameObject gmeShiJipingHcl;
    public GameObject gmeShiJiPingH2SO4;
    public GameObject gmeMuTiao;
    public GameObject gmeLiantong;

    LabObjectChem LabShiGuanMg, LabShiGuanZn, LabShiGuanFe, LabShiGuanCu, LabShiJiPingHCl, LabShiJiPingH2SO4, LabLiangTong;
    void Start()
    {
        Lab3D.currentSceneName = "chm_chu_049";
        Lab3D.currentSceneNotesName = "实验名称:5.3.3.2常见的酸\n镁，锌，铁，铜的性质比较";
        Lab3D.currentSceneTitleName = "本实验必须采用规范实验仪器!\n请点击相应化学实验物体,在实验操作区组装实验.\n实验完成后点击\"试验完成\"按钮.";
        Lab3D.titleNamePY = "chang jīan de suān";
        Camera mainCamera = GameObject.Find("mainCamera").GetComponent<Camera>();
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.0f, 0.13f, -0.65f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.1f, 0f);
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1f);
        Lab3D.labScene.initCamrea(mainCamera, 1);

        // Each object is tested against every field; an unmatched field stays null and Update then
        // dereferences it.
        foreach (LabObject obj in Lab3D.labObjs)
        {
            if (obj.gmeObj == gmeShiGuanMg) 
            {
                LabShiGuanMg = obj as LabObjectChem;
                LabShiGuanMg.chemContainer.AddYP("Mg", 0.2f);
                // Reaction speeds fall from Mg 1 to Zn 0.6 to Fe 0.1; Cu sets none and keeps its
                // container default.
                LabShiGuanMg.chemContainer.fanYingSpeed = 1;
            }
            if (obj.gmeObj == gmeShiGuanZn) { LabShiGuanZn = obj as LabObjectChem; LabShiGuanZn.chemContainer.AddYP("Zn", 0.2f); LabShiGuanZn.chemContainer.fanYingSpeed = 0.6f; }
            if (obj.gmeObj == gmeShiGuanFe) { LabShiGuanFe = obj as LabObjectChem; LabShiGuanFe.chemContainer.AddYP("Fe", 0.2f); LabShiGuanFe.chemContainer.fanYingSpeed = 0.1f; }
            if (obj.gmeObj == gmeShiGuanCu) { LabShiGuanCu = obj as LabObjectChem; LabShiGuanCu.chemContainer.AddYP("Cu", 0.2f); }
            if (obj.gmeObj == gmeShiJipingHcl)
            {
                LabShiJiPingHCl = obj as LabObjectChem;
                // The HCl bottle is seeded as separate ions by amount, 2 of H+ and 0.568 of Cl-,
                // rather than by grams.
                LabShiJiPingHCl.chemContainer.AddYP("H+", 2);
                LabShiJiPingHCl.chemContainer.AddYP("Cl-", 0.568f);
                // Both bottles get speedXiShuQD 2.
                LabShiJiPingHCl.labRongQi.speedXiShuQD = 2;
            }
            if (obj.gmeObj == gmeShiJiPingH2SO4)
            {
                LabShiJiPingH2SO4 = obj as LabObjectChem;
                // This bottle is seeded by grams: 56 of H2SO4 and 24 of SO4(2-).
                LabShiJiPingH2SO4.chemContainer.AddYP_By_g("H2SO4", 56);
                LabShiJiPingH2SO4.chemContainer.AddYP_By_g("SO4(2-)", 24);
                LabShiJiPingH2SO4.labRongQi.speedXiShuQD = 2;
            }
            if(obj.gmeObj == gmeLiantong) { LabLiangTong = obj as LabObjectChem; }

        }
    }

    void Update()
    {
        // Every object passed here needs a child whose name starts with "BiaoQian".
        BiaoQian_Rotate(LabShiJiPingHCl, gmeShiJipingHcl);
        BiaoQian_Rotate(LabShiJiPingH2SO4, gmeShiJiPingH2SO4);
        BiaoQian_Rotate(LabShiGuanCu, gmeShiGuanCu);
        BiaoQian_Rotate(LabShiGuanFe, gmeShiGuanFe);
        BiaoQian_Rotate(LabShiGuanMg, gmeShiGuanMg);
        BiaoQian_Rotate(LabShiGuanZn, gmeShiGuanZn);

        // 16.33338 × 0.01 = 0.1633338 for the tubes; 11.25071 × 0.01 = 0.1125071 for the cylinder.
        LabShiGuanMg.labRongQi.maxHeightQD = 16.33338f * 0.01f;
        LabShiGuanZn.labRongQi.maxHeightQD = 16.33338f * 0.01f;
        LabShiGuanFe.labRongQi.maxHeightQD = 16.33338f * 0.01f;
        LabShiGuanCu.labRongQi.maxHeightQD = 16.33338f * 0.01f;
        LabLiangTong.labRongQi.maxHeightQD = 11.25071f * 0.01f;
    }

    public void CXSY()
    {
        // LoadScene completes on a later frame, so both calls finish before the reloaded scene's
        // Start.
        Lab3D.Init1();
        SceneManager.LoadScene("chm_chu_049");
    }

    /// <summary>
    /// Finds the label child on every call, which makes six lookups per frame. The label turns 270°
    /// about Y while the object pours and goes back to zero when it does not.
    /// </summary>
    void BiaoQian_Rotate(LabObjectChem Labobj, GameObject gmeobject)
    {
        if (Labobj.labRongQi.isQingDao == false)
        {
            Lab3D.GetChildGameObjectStartsWith(gmeobject, "BiaoQian").transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        else
        {
            Lab3D.GetChildGameObjectStartsWith(gmeobject, "BiaoQian").transform.localEulerAngles = new Vector3(0, 270, 0);
        }
    }
  
}
