/*
 * Runs a Unity copper-ion test scene. Start writes the scene texts into Lab3D's static fields and
 * positions the main camera. It then matches entries of Lab3D.labObjs to the four inspector
 * GameObjects and seeds their contents and menus. Update depends on every one of those matches and
 * runs each frame: it turns the bottle label, caps pour heights, toggles tube B's menu entry 9,
 * holds tube B inverted when required, and strips "OH" from tube B while it stands upright. CXSY
 * reloads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_chu_046 : MonoBehaviour
{
    public GameObject gameTieJiaTai;
    public GameObject gameShiGuanA;
    public GameObject gameShiGuanB;
    public GameObject gameShiJiPing;


    LabObject LabTieJiaTai;
    LabObjectChem LabShiGuanA, LabShiGuanB, LanShuiCao, LabShiJiPing;

    GameObject BiaoQian;
    void Start()
    {
        Lab3D.currentSceneNotesName = "实验名称:铜离子的检验\n实验仪器:铁架台，试管，试剂瓶\n实验药品:硫酸铜溶液，蓝水冰";
        Lab3D.currentSceneName = "chm_chu_046";
       
        Lab3D.currentSceneTitleName = "本实验必须采用规范实验仪器!\n请点击相应化学实验物体,在实验操作区组装实验.\n实验完成后点击\"试验完成\"按钮.";
        Lab3D.titleNamePY = "Cu2+ jiǎn yàn";
        Camera mainCamera = GameObject.Find("mainCamera").GetComponent<Camera>();
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.0f, 0.13f, -0.65f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.1f, 0f);
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1f);
        Lab3D.labScene.initCamrea(mainCamera, 1);

        // Matching compares gmeObj references, so each inspector field must point at an object in
        // Lab3D.labObjs; otherwise its Lab* field stays null and Update dereferences null.
        for (int i = 0; i < Lab3D.labObjs.Count; i++)
        {
            if (Lab3D.labObjs[i].gmeObj == gameTieJiaTai) 
            {
                LabTieJiaTai = Lab3D.labObjs[i];
                LabTieJiaTai.intDates[0] = 1;
                LabTieJiaTai.intDates[1] = 0;
                LabTieJiaTai.intDates[2] = 0;
                LabTieJiaTai.labMenu.iMenuState[1] = 0;
            }
            if (Lab3D.labObjs[i].gmeObj == gameShiGuanA) 
            {
                // The `as` cast gives null if the matched object is not a LabObjectChem.
                LabShiGuanA = Lab3D.labObjs[i] as LabObjectChem;
                LabShiGuanA.chemContainer.AddYP("NaOH", 0.25f);
            }
            if (Lab3D.labObjs[i].gmeObj == gameShiGuanB) 
            {
                LabShiGuanB = Lab3D.labObjs[i] as LabObjectChem;
                LabShiGuanB.labMenu.strMenu[9] = "滴加少緟氪氧化鈉(NaOH)溶液";
                LabShiGuanB.labMenu.iMenuState[9] = 1;
            }
            
            if (Lab3D.labObjs[i].gmeObj == gameShiJiPing)
            {
                LabShiJiPing = Lab3D.labObjs[i] as LabObjectChem;
                // Seeded by mass: 24 g CuSO4 in 56 g H2O makes 24 / (56 + 24) = 30% solute by
                // mass.
                LabShiJiPing.chemContainer.AddYP_By_g("H2O", 56f);
                LabShiJiPing.chemContainer.AddYP_By_g("CuSO4", 24f);
            }

        }
        // The label child is looked up once here and reused by Update every frame.
        BiaoQian = Lab3D.GetChildGameObjectStartsWith(gameShiJiPing, "BiaoQian");
    }

    void Update()
    {
        // While the bottle is pouring (isQingDao), the label turns 270° about Y; otherwise it is
        // reset.
        if(LabShiJiPing.labRongQi.isQingDao == false)
        {
            BiaoQian.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        else
        {
            BiaoQian.transform.localEulerAngles = new Vector3(0, 270, 0);
        }

        // Reapplied every frame: 17.88133 × 0.01 = 0.1788133.
        LabShiGuanA.labRongQi.maxHeightQD = 17.88133f * 0.01f;
        LabShiGuanB.labRongQi.maxHeightQD = 17.88133f * 0.01f;

        // Entry 9 stays enabled only while tube B has at most one link.
        if (LabShiGuanB.linkedTos.Count > 1)
        {
            LabShiGuanB.labMenu.iMenuState[9] = 0;
        }
        else
        {
            LabShiGuanB.labMenu.iMenuState[9] = 1;
        }

        // Inverted but not pouring: isForceDeg locks the tube and it is set to 180° about Z.
        if (LabShiGuanB.labRongQi.isDaoZhi && !LabShiGuanB.labRongQi.isQingDao)
        {
            LabShiGuanB.labRongQi.isForceDeg = true;
            gameShiGuanB.transform.localEulerAngles = new Vector3(0, 0, 180);
        }

        // localEulerAngles.z reads in 0–360. Within 1° of 180, the tube is never allowed below
        // qingDaoPoint.y.
        if (Mathf.Abs(gameShiGuanB.transform.localEulerAngles.z - 180) <= 1)
        {
            if (gameShiGuanB.transform.position.y < LabShiGuanB.labRongQi.qingDaoPoint.y)
            {
                gameShiGuanB.transform.position = new Vector3(gameShiGuanB.transform.position.x, LabShiGuanB.labRongQi.qingDaoPoint.y, gameShiGuanB.transform.position.z);
            }
        }

        // Any Z tilt other than exactly 0 skips the OH clearing below.
        if (gameShiGuanB.transform.localEulerAngles.z != 0) return;

        // Each frame the tube is upright, every "OH" entry's moles are zeroed, isMiFeng is cleared
        // and the container is refreshed, so OH cannot build up.
        for (int i = 0; i < LabShiGuanB.chemContainer.yp.Count; i++)
        {
            if (LabShiGuanB.chemContainer.yp[i].symbol == "OH")
            {
                LabShiGuanB.chemContainer.yp_mol[i] = 0;
                LabShiGuanB.chemContainer.isMiFeng = false;
                LabRongQi.UpdateChemContainer(LabShiGuanB.chemContainer, 0);
            }
        }
    }
    /// <summary>
    /// LoadScene completes on a later frame, so Init1 runs before the reloaded scene's Start.
    /// </summary>
    public void CXSY()
    {
        SceneManager.LoadScene("chm_chu_046");
        Lab3D.Init1();
    }
}
