/*
 * Sets up one chemistry lab scene: the camera's starting pose and background, the restart button's
 * position, the starting contents of two tubes, and the scene's title and notes stored in Lab3D.
 * Start matches each entry of Lab3D.labObjs to the four assigned GameObjects by reference. It
 * fills both tubes with 40 ml of 盐酸, adds 大理石 to the second, and sets their menu entries to -1.
 * Update then watches the objects found for gmeMuTiao1 and gmeMuTiao2 and warns once when they
 * hold the listed substances. CXSY reloads the scene after resetting Lab3D.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class chm_zenvano_027_S : MonoBehaviour {

    public GameObject gmeShiGuan1;
    public GameObject gmeShiGuan2;
    public GameObject gmeMuTiao1;
    public GameObject gmeMuTiao2;

    LabObjectChem labShiGuan1;
    LabObjectChem labShiGuan2;
    LabObjectChem labMuTiao1;
    LabObjectChem labMuTiao2;

    /// <summary>
    /// 0 until a warning has been shown, then 1 so that Update never shows it again during this
    /// scene load.
    /// </summary>
    int state = 0;

    public GameObject buttonCXSY;

    // Use this for initialization
    void Start()
    {
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.22f, 0f);
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.29f, -0.58f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);

        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f);

        Lab3D.labScene.initCamrea(GameObject.Find("camera1").GetComponent<Camera>(), 1);

        Lab3D.mouseState = 0;

        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShiGuan1)
            {
                labShiGuan1 = labObj as LabObjectChem;
                labShiGuan1.chemContainer.AddYP_By_ml("盐酸", 40f);

                for (int i = 0; i < labObj.labMenu.iCount; i++)
                {
                    // Sets every one of the tube's iCount menu states to -1; the second tube gets
                    // the same treatment.
                    labObj.labMenu.iMenuState[i] = -1;
                }
            }
            else if (labObj.gmeObj == gmeShiGuan2)
            {
                labShiGuan2 = labObj as LabObjectChem;
                labShiGuan2.chemContainer.AddYP_By_ml("盐酸", 40f);
                labShiGuan2.chemContainer.AddYP_By_ml("大理石", 2);

                for (int i = 0; i < labObj.labMenu.iCount; i++)
                {
                    labObj.labMenu.iMenuState[i] = -1;
                }

            }
            else if (labObj.gmeObj == gmeMuTiao1)
            {
                labMuTiao1 = labObj as LabObjectChem;
            }
            else if (labObj.gmeObj == gmeMuTiao2)
            {
                labMuTiao2 = labObj as LabObjectChem;
            }
        }
        _MessageTiShi_S._instance.ShowMessage("气体收集", "思考：在右侧木条处，怎么判断二氧化碳收集满了");

        Lab3D.currentSceneTitleName = "气体收集";
        Lab3D.currentSceneNotesName = "将塑料软管与集气瓶相连，长管通人大理石，短管通人盐酸，反应得到二氧化碳，用多功能瓶收集，儿书稍打开弹簧夹和开关。在右侧木条处，怎么判断二氧化碳收集满了";

        Lab3D.titleNamePY = "气体收集";
        Lab3D.currentSceneName = "chm_zenvano_027";
    }

    // Update is called once per frame
    void Update()
    {
        // GetYPIndex returns -1 when the substance is absent, so this fires when the first object
        // holds 大理石 and the second holds 盐酸.
        if (state == 0 && labMuTiao1.chemContainer.GetYPIndex("大理石") != -1 && labMuTiao2.chemContainer.GetYPIndex("盐酸") != -1)
        {
            _MessageTiShi_S._instance.ShowMessage("气体收集错误", "左试管请放大理石加盐酸");
            state = 1;
        }
        else if (state == 0 && labMuTiao2.chemContainer.GetYPIndex("大理石") != -1 && labMuTiao1.chemContainer.GetYPIndex("盐酸") != -1)
        {
            _MessageTiShi_S._instance.ShowMessage("气体收集错误", "左试管请放大理石加盐酸");
            state = 1;
        }
    }

    public void CXSY()
    {
        // Lab3D's static state is cleared and reset before the load, because static members
        // survive a scene reload.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene("chm_zenvano_027");
    }
}
