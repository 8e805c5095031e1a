/*
 * Prepares the shared Lab3D scene for another experiment with four chemistry objects and no
 * per-frame logic. Start writes the camera view and the scene, title and notes names into Lab3D.
 * It then scans Lab3D.labObjs and caches the wrappers whose GameObject matches each inspector
 * field. Only the beaker and the object tied to gmeZhuXinPin receive contents, and the other three
 * objects have their menu switched off. CXSY reloads the experiment scene and reinitialises Lab3D,
 * and NoMove only raises a shared mouse-control flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_chu_035_S : MonoBehaviour
{

    public GameObject gmeShaobei;
    public GameObject gmeZhuXinPin;
    public GameObject GmeJiQiPing;
    public GameObject GmeChanJingLouDou;

    LabObjectChem LabShaoBei;
    LabObjectChem LabZhuXinPin;
    LabObjectChem LabJiQiPing;
    LabObjectChem LabChanJingLouDou;
    static int i;
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("MainCamera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "zpz_01Title_02ShiYanHuaXueYi";
        Lab3D.currentSceneTitleName = "zpz_01Title_02ShiYanHuaXueYi";
        Lab3D.currentSceneNotesName = "zpz_02Notes_06ShiYanYuanLi_shi";
        Lab3D.titleNamePY = "zpz_01Title_01DengJiNianJi_shi";


        foreach (var labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShaobei)
            {
                LabShaoBei = labObj as LabObjectChem;
                // Two separate additions put 40 g and then 10 g of the same liquid into the
                // beaker's container.
                LabShaoBei.chemContainer.AddYP_By_g("水", 40);
                LabShaoBei.chemContainer.AddYP_By_g("水", 10);
            }
            if(labObj.gmeObj == gmeZhuXinPin)
            {
                LabZhuXinPin = labObj as LabObjectChem;
                LabZhuXinPin.chemContainer.AddYP("碱液", 0.2f);
                // The beaker is the only one of the four that keeps its menu, because it never
                // gets this assignment.
                LabZhuXinPin.isMenuEnable = false;
            }
            if(labObj.gmeObj == GmeJiQiPing)
            {
                LabJiQiPing = labObj as LabObjectChem;
                LabJiQiPing.isMenuEnable = false;
            }
            if(labObj.gmeObj == GmeChanJingLouDou)
            {
                LabChanJingLouDou = labObj as LabObjectChem;
                LabChanJingLouDou.isMenuEnable = false;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void CXSY()
    {
        SceneManager.LoadScene("zpz_01Title_02ShiYanHuaXueYi");
        Lab3D.Init1();
    }
    public void NoMove()
    {
        // Nothing in this class sets the flag back to false.
        Lab3D.isMouseCtrlButton = true;
    }
}
