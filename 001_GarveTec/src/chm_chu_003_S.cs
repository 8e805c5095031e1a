/*
 * Sets up a simple chemistry apparatus scene. On Start, unless the scene is already initialized,
 * it writes the title text, background color and camera values into the shared Lab3D state and
 * initializes the camera. It then finds the lab objects that match the four assigned GameObjects
 * and loads their containers with reagents. Update runs every frame: it re-sets the fill-height
 * limits of three containers and turns a label on the gmeDiPing object according to its isQingDao
 * flag. CSXY reinitializes Lab3D and reloads this scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 初始化
/// </summary>
public class chm_chu_003_S : MonoBehaviour
{
    //---------------------------外部参数--------------------------
    public GameObject gmeShiGuanA; //试管A
    public GameObject gmeShiGuanB; //试管B
    public GameObject gmeShaoBei; //烧杯

    public GameObject gmeDiPing; //底平

    //---------------------------内部变量--------------------------
    public LabObjectChem labObjA; //试管A
    public LabObjectChem labObjB; //试管B
    public LabObjectChem labObjShaoBei; //烧杯
    public LabObjectChem labObjDiPing; //底平
    private GameObject gmeBiaoQian;
    private int i;

    // Use this for initialization
    void Start()
    {
        // If the shared scene is already initialized, all of the setup below is skipped.
        if (Lab3D.labScene.isInit) return;
        ////1 场景描述
        //a.初始信息
        Lab3D.labScene.sceneValue = 1;
        Lab3D.titleNamePY = "简易装置";
        Lab3D.currentSceneName = "chm_chu_003_S";
        Lab3D.currentSceneTitleName = "化学（初中）";
        Lab3D.currentSceneNotesName = "简易装置";

        // b.创建实验环境,实验器材自动初始化

        //提示
        Lab3D.labScene.setTiShi(1);

        //c.场景设置
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255f, 80 / 255f, 80 / 255f);
        //初始化也可在此重新赋值
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.35f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = Lab3D.labScene.initLookAtPosition1Value;
        Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;
        //初始化摄像机
        Lab3D.labScene.initCamrea(GameObject.Find("sxySheBeiYuanDian/huazxue_che_002_s_tou1_set/xiaobei1").GetComponent<Camera>(), 1);

        { //d.实验过程动态化设置初试形态
            // Each lab object is compared by reference with the four inspector fields. A match is
            // cast to LabObjectChem and kept for Update.
            foreach (LabObject labObj in Lab3D.labObjs)
            {
                if (labObj.gmeObj == gmeShiGuanA)
                {
                    labObjA = labObj as LabObjectChem;
                    labObjA.intDates[0] = 0; //炸

                    labObjA.chemContainer.AddYP("高锰酸钾", 0.03f);
                    labObjA.chemContainer.isDissolving = true;
                    labObjA.labRongQi.maxHeightQD = 0.198f;
                }
                if (labObj.gmeObj == gmeShiGuanB)
                {
                    labObjB = labObj as LabObjectChem;
                    labObjB.intDates[0] = 0; //炸

                    labObjB.chemContainer.AddYP("KI", 0.03f);
                    labObjB.chemContainer.isDissolving = true;
                    labObjB.labRongQi.maxHeightQD = 0.198f;
                }
                if (labObj.gmeObj == gmeShaoBei)
                {
                    labObjShaoBei = labObj as LabObjectChem;
                    labObjShaoBei.chemContainer.AddYP("KI", 10);

                    labObjShaoBei.labRongQi.speedXiShuQD = 10;
                    labObjShaoBei.chemContainer.isDissolving = true;
                    labObjShaoBei.labRongQi.maxHeightQD = 0.096f;
                }
                if (labObj.gmeObj == gmeDiPing)
                {
                    labObjDiPing = labObj as LabObjectChem;
                    // Automatic reaction is turned off for this container before its reagents are
                    // added.
                    labObjDiPing.chemContainer.isAutoFanYing = false;
                    labObjDiPing.chemContainer.AddYP("KI", 2);
                    labObjDiPing.chemContainer.AddYP("淀粉", 0.05f);

                    labObjDiPing.labRongQi.speedXiShuQD = 10;
                }
            }

            // The label is looked up once here so that Update can rotate it every frame without
            // searching again.
            gmeBiaoQian = Lab3D.GetChildGameObjectStartsWith(gmeDiPing, "BiaoQian");
        }
    }

    void Update()
    {
        // These limits are written every frame, so they replace the values set in Start from the
        // first Update on. For example, tube A's 0.198 becomes 0.2187075.
        labObjA.labRongQi.maxHeightQD = 0.2187075f;
        labObjB.labRongQi.maxHeightQD = 0.2187075f;
        labObjShaoBei.labRongQi.maxHeightQD = 0.1156671f;
        // While isQingDao is set, the label is turned to 270 degrees around Y; otherwise it is
        // turned back to zero.
        if (labObjDiPing.labRongQi.isQingDao)
        {
            gmeBiaoQian.transform.localEulerAngles = new Vector3(0, 270, 0);
        }
        else
        {
            gmeBiaoQian.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
    }

    public void CSXY()
    {
        // The shared Lab3D state is reinitialized before the same scene is loaded again.
        Lab3D.Init1();
        SceneManager.LoadScene("chm_chu_003_S");
    }
}
