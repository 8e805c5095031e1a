/*
 * Sets up the camera and scene titles in the static Lab3D when the scene starts. It then walks
 * Lab3D.labObjs to bind each GameObject assigned in the inspector to its LabObjectChem and fill
 * that object's chemContainer. Each frame it turns the "BiaoQian" child of four containers
 * according to each container's isQingDao flag, and reassigns fixed maxHeightQD values. Update
 * reads the LabObjectChem fields that Start fills, so it relies on Start having matched every one
 * of them. CXSY restarts the experiment by reloading this scene, which runs Start again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chm_chu_078_S : MonoBehaviour
{
    public GameObject gmeShiGuanNa2CO3;
    public GameObject gmeShiGuanNaHCO3;
    public GameObject gmeShiGuanCaOH2;
    public GameObject gmeShiGuanCaOH2_2;
    public GameObject gmeShiJiPing;
    public GameObject gmeLianTong;
    private LabObjectChem LabShiGuanNa2CO3;
    private LabObjectChem LabShiGuanNaHCO3;
    private LabObjectChem LabShiGuanCaOH2;
    private LabObjectChem LabShiGuanCaOH2_2;
    private LabObjectChem LabShiJiPing;
    private LabObjectChem LabLiangTong;
    // Start is called before the first frame update
    void Start()
    {
        // These slot-1 values are assigned before initCamrea is called with slot 1. The background
        // gray below is 80/255, about 0.31 per channel, at full alpha.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.0f, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.0f, 0.1f, 0.0f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(80.0f / 255.0f, 80.0f / 255.0f, 80.0f / 255.0f, 1.0f);
        Lab3D.labScene.initCamrea(GameObject.Find("Camera").GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = "chm_chu_078";
        Lab3D.currentSceneTitleName = "Title_078";
        Lab3D.currentSceneNotesName = "Notes_078";

        Lab3D.titleNamePY = "TitlePY_078";

        // Each labObj is tested against all six references independently, so a scene object is
        // bound to whichever field holds that same GameObject.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShiGuanNa2CO3)
            {
                LabShiGuanNa2CO3 = labObj as LabObjectChem;
                // Only these two tubes are filled through AddYP_By_g, with 3 each, and given
                // fanYingSpeed 0.1. The other containers are filled through AddYP and keep their
                // own speed.
                LabShiGuanNa2CO3.chemContainer.AddYP_By_g("YP_Na2CO3", 3f);
                LabShiGuanNa2CO3.chemContainer.fanYingSpeed = 0.1f;
            }
            if (labObj.gmeObj == gmeShiGuanNaHCO3)
            {
                LabShiGuanNaHCO3 = labObj as LabObjectChem;
                LabShiGuanNaHCO3.chemContainer.AddYP_By_g("YP_NaHCO3", 3f);
                LabShiGuanNaHCO3.chemContainer.fanYingSpeed = 0.1f;
            }
            if (labObj.gmeObj == gmeShiGuanCaOH2)
            {
                LabShiGuanCaOH2 = labObj as LabObjectChem;
                LabShiGuanCaOH2.chemContainer.AddYP("S01799", 0.5f);
                LabShiGuanCaOH2.chemContainer.AddYP("S01968", 0.2f);
            }
            if (labObj.gmeObj == gmeShiGuanCaOH2_2)
            {
                // This tube gets the same contents as the first CaOH2 tube: 0.5 and 0.2 of the
                // same two entries.
                LabShiGuanCaOH2_2 = labObj as LabObjectChem;
                LabShiGuanCaOH2_2.chemContainer.AddYP("S01799", 0.5f);
                LabShiGuanCaOH2_2.chemContainer.AddYP("S01968", 0.2f);
            }
            if (labObj.gmeObj == gmeShiJiPing)
            {
                LabShiJiPing = labObj as LabObjectChem;
                LabShiJiPing.chemContainer.AddYP("S01799", 2.0f);
                LabShiJiPing.chemContainer.AddYP("YP_ShiJiPing", 0.4f);
                // speedXiShuQD is set only here and on the LiangTong container.
                LabShiJiPing.labRongQi.speedXiShuQD = 1f;
            }
            if (labObj.gmeObj == gmeLianTong)
            {
                LabLiangTong = labObj as LabObjectChem;
                LabLiangTong.labRongQi.speedXiShuQD = 1f;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // CaOH2_2 and LiangTong are not passed here, so their labels are never turned by this
        // script.
        BiaoQian_Rotate(LabShiJiPing, gmeShiJiPing);
        BiaoQian_Rotate(LabShiGuanCaOH2, gmeShiGuanCaOH2);
        BiaoQian_Rotate(LabShiGuanNa2CO3, gmeShiGuanNa2CO3);
        BiaoQian_Rotate(LabShiGuanNaHCO3, gmeShiGuanNaHCO3);
        // These are reassigned every frame, so they replace any other value set on these
        // containers by the next frame. The four tubes share 0.1633338, and LiangTong uses
        // 0.1125071.
        LabLiangTong.labRongQi.maxHeightQD = 0.1125071f;
        LabShiGuanCaOH2.labRongQi.maxHeightQD = 0.1633338f;
        LabShiGuanNa2CO3.labRongQi.maxHeightQD = 0.1633338f;
        LabShiGuanNaHCO3.labRongQi.maxHeightQD = 0.1633338f;
        LabShiGuanCaOH2_2.labRongQi.maxHeightQD = 0.1633338f;
    }


    public void CXSY()
    {
        // Lab3D.Init1 runs before the reload, and Start then runs again on the reloaded scene and
        // refills every container.
        Lab3D.Init1();
        SceneManager.LoadScene("chm_chu_078");
    }
    void BiaoQian_Rotate(LabObjectChem Labobj, GameObject gmeobject)
    {

        //这个是调整 标签正对摄像机。
        if (Labobj.labRongQi.isQingDao)
        {
            // The child is looked up by name prefix on every call. isQingDao true gives local Y
            // 270, and false sets it back to 0, so the label returns when the flag clears.
            Lab3D.GetChildGameObjectStartsWith(gmeobject, "BiaoQian").transform.localEulerAngles = new Vector3(0, 270, 0);

        }
        else
        {
            Lab3D.GetChildGameObjectStartsWith(gmeobject, "BiaoQian").transform.localEulerAngles = new Vector3(0, 0, 0);

        }
    }
}
