/*
 * Sets up one chemistry lab scene. Start writes camera settings and scene titles into the shared
 * Lab3D state, then scans Lab3D.labObjs for the entries whose gmeObj match the two assigned
 * GameObjects and presets their containers. Update reads the tilt flag of the second container
 * every frame to turn a label child. AddMnO2 and CSXY are public entry points, the latter
 * resetting Lab3D and reloading this same scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_chu_019_S : MonoBehaviour
{
    public GameObject gmeShiGuan;
    public GameObject gmeXiKouPing;
    GameObject gmeBiaoQian;
    public LabObjectChem labObjShiGuan, labObjXiKouPing;
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.35f, -0.8f);
        Lab3D.labScene.initLookAtPosition1 = Lab3D.labScene.initLookAtPosition1Value;
        Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find("CameraHid").GetComponent<Camera>(),1);
        Lab3D.currentSceneName = "chm_chu_019_S";
        Lab3D.currentSceneTitleName = "酸碱中和三";
        Lab3D.currentSceneNotesName = "chm_chu_019_S.cs";
        Lab3D.titleNamePY = "suan jian zhong he san";
        // When an entry matches, its as-cast result replaces the field's assigned value. The cast
        // yields null if that entry is not a LabObjectChem.
        foreach (LabObject item in Lab3D.labObjs)
        {
            if (item.gmeObj == gmeShiGuan)
            {
                labObjShiGuan = item as LabObjectChem;
                labObjShiGuan.intDates[0] = 0;
                labObjShiGuan.chemContainer.fanYingSpeed = 2;
                labObjShiGuan.chemContainer.isDissolving = false;
            }
            if (item.gmeObj == gmeXiKouPing)
            {
                labObjXiKouPing = item as LabObjectChem;
                labObjXiKouPing.chemContainer.AddYP_By_g("SIMPLE_SUBSTANCE_符号_NA1P1", 129.744f);
                labObjXiKouPing.chemContainer.AddYP_By_g("NA2CO3.10H2O 磷", 6.828632f);
                labObjXiKouPing.labRongQi.speedXiShuQD = 2;
                labObjXiKouPing.chemContainer.isDissolving = false;
            }
        }
        // Found once after the loop; Update uses this child every frame.
        gmeBiaoQian = Lab3D.GetChildGameObjectStartsWith(gmeXiKouPing, "BiaoQian");
    }
    void Update()
    {
        // While tilted, the label is turned 270 degrees about Y, and the return skips the reset
        // below.
        if (labObjXiKouPing.labRongQi.isQingDao)
        {
            gmeBiaoQian.transform.localEulerAngles = new Vector3(0, 270, 0);
            return;
        }
        gmeBiaoQian.transform.localEulerAngles = new Vector3(0, 0, 0);
    }
    public void AddMnO2()
    {
        // The amount passed is 5 divided by the fenziliang looked up for the same symbol.
        labObjShiGuan.chemContainer.AddYP("MN1O2 二", 5 / ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("MN1O2 二")].fenziliang);
        Lab3D.isMouseCtrlButton = true;
    }
    public void CSXY()
    {
        // Lab3D.Init1 runs before the reload, so the reloaded scene's Start works on state that
        // has just been reset.
        Lab3D.Init1();
        SceneManager.LoadScene("chm_chu_019_S");
    }
}
