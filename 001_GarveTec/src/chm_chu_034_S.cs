/*
 * Sets up the shared Lab3D scene for one experiment and keeps one tube's temperature from rising
 * above a limit. Start writes the camera settings and the scene, title and notes names into Lab3D.
 * It then walks Lab3D.labObjs to find the wrappers of the three inspector-assigned objects and
 * fills both tubes with reagents. Update clamps the second tube's temperature every frame, and
 * CXSY reloads a scene and reinitialises Lab3D.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class chm_chu_034_S : MonoBehaviour
{

    public GameObject gmeShiGuanA;
    public GameObject gmeShiGuanCaOH2;
    public GameObject gmeTieJiaTaiV;
  
    LabObject labTieJiaTaiV;//铁架台
  
    LabObjectChem LabShiGuanA;
    LabObjectChem LabShiGuanCaOH2;

    void Start()
    {
        // These values are assigned before the initCamrea call below, which is passed the same
        // slot number 1 that ends each of these field names.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.35f, -0.8f);
        Lab3D.labScene.initLookAtPosition1 = Lab3D.labScene.initLookAtPosition1Value;
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("MainCamera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "zpz_01Title_02ShiYanHuaXueYi";
        Lab3D.currentSceneTitleName = "zpz_01Title_02ShiYanHuaXueYi";
        Lab3D.currentSceneNotesName = "zpz_02Notes_05ShiYanNeiRong_shi";
        Lab3D.titleNamePY = "zpz_01Title_01DengJiNianJi_shi";

        // Entries are matched by GameObject reference. Update depends on this loop having found
        // the CaOH2 tube.
        foreach (var labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShiGuanA)
            {
                LabShiGuanA = labObj as LabObjectChem;
                LabShiGuanA.intDates[0] = -95;
                LabShiGuanA.chemContainer.AddYP("30%稀盐酸", 0.7f);
                LabShiGuanA.chemContainer.AddYP("稀盐酸", 0.7f);
            }
            if (labObj.gmeObj == gmeShiGuanCaOH2)
            {
                LabShiGuanCaOH2 = labObj as LabObjectChem;
                LabShiGuanCaOH2.chemContainer.AddYP("Ca(OH)2溶液", 0.5f);
                LabShiGuanCaOH2.chemContainer.AddYP("水", 1f);
            }
            if (labObj.gmeObj == gmeTieJiaTaiV)
            {
                labTieJiaTaiV = labObj;
            }
        }
    }

    void Update()
    {
        // The clamp runs every frame, so a reading of 25.3 is set back to 22 and a reading of 21
        // is left alone.
        if (LabShiGuanCaOH2.chemContainer.wendu > 22.0f)
        {
            LabShiGuanCaOH2.chemContainer.wendu = 22.0f;
        }
    }

    public void CXSY()
    {
        // Unity finishes LoadScene on the next frame, so Lab3D.Init1 runs before the reloaded
        // scene's Start methods.
        SceneManager.LoadScene("zpz_01Title_02ShiYanHuaXueYi");
        Lab3D.Init1();
    }
}
