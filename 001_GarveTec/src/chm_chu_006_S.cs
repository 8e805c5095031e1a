/*
 * Sets up a chemistry experiment scene and converts a container's liquid volume into a fill
 * height. Start positions and aims the main camera, sets the background colour and the scene's
 * name, title and notes strings on Lab3D, then scans Lab3D.labObjs for the entries bound to
 * gmeShaoBei and gmeXiKouPing. Those two get their starting chemicals and menu states. CXSY resets
 * Lab3D and reloads the "初中化学" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static System.Net.Mime.MediaTypeNames;
using Image = UnityEngine.UI.Image;

public class chm_chu_006_S : MonoBehaviour
{
    // 绑定物体
    public GameObject gmeLaZhu;
    public GameObject gmeShaoBei;
    public GameObject gmeXiKouPing;

    // 变量名称定义
    LabObjectChem LabXiKouPing;
    LabObjectChem LabShaoBei;
    int m;
    // Start is called before the first frame update
    void Start()
    {
        // 设置摄像机位置
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);
        // 改变焦点
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0,0.1f,0);

        Lab3D.labScene.initfieldOfView1 = 60;

        // 背景颜色
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);

        // 设置摄像机
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent <Camera>(), 1);

        Lab3D.currentSceneName = "初中化学";

        Lab3D.currentSceneTitleName = "实验";

        Lab3D.currentSceneNotesName = "ChemistrySci_plus_y2_1_1.html";

        Lab3D.titleNamePY = "原理";

        foreach (LabObject LabObjT1 in Lab3D.labObjs)
        {
            // Entries are matched by GameObject reference, so the inspector fields must point at
            // the same objects Lab3D registered.
            if (LabObjT1.gmeObj == gmeShaoBei)
            {
                LabShaoBei = LabObjT1 as LabObjectChem;
                // 加入液体
                LabShaoBei.chemContainer.AddYP_By_ml("AgNO3", 0.01f / 1000);

                // Both branches write 0, so every menu entry of this object ends at state 0.
                for (m = 0; m < LabShaoBei.labMenu.iCount; m++)
                {
                    if(m == 1)
                    {
                        LabShaoBei.labMenu.iMenuState[m] = 0;
                    }
                    else
                    {
                        LabShaoBei.labMenu.iMenuState[m] = 0;
                    }
                }
            }

            if (LabObjT1.gmeObj == gmeXiKouPing)
            {
                
                //获取对象
                LabXiKouPing = LabObjT1 as LabObjectChem;
                // 加入液体
                LabXiKouPing.chemContainer.AddYP_By_g("AgNO3", 40);
                // 加入液体
                LabXiKouPing.chemContainer.AddYP_By_g("H2O", 10);

                // Starting at index 2 leaves the first two menu entries with their existing state.
                for (int i = 2; i < LabXiKouPing.labMenu.iCount; i++)
                {
                    LabXiKouPing.labMenu.iMenuState[i] = 0;
                    
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {


    }


    //容器最大液面
    float RongQiH(LabObjectChem labobj, float V)
    {
        float height = 0;

        int i;

        // A null object, or a V below the first row's volume, falls through to return 0.
        if (labobj != null)
        {
            if (labobj.labRongQi.HVStep == null)
            {
                return 0;
            }

            // HVStep rows hold height in column 0 and volume in column 1; volumes above the last
            // row clamp to the last height.
            if (V > labobj.labRongQi.HVStep[labobj.labRongQi.HVCount - 1, 1])
            {
                return labobj.labRongQi.HVStep[labobj.labRongQi.HVCount - 1, 0];
            }


            for (i = 0; i < labobj.labRongQi.HVCount - 1; i++)
            {
                if (V < labobj.labRongQi.HVStep[i, 1])
                {
                    continue;
                }

                if (V >= labobj.labRongQi.HVStep[i + 1, 1])
                {
                    continue;
                }


                // Linear interpolation within the matching row pair, e.g. rows (0, 0) and (0.1,
                // 100) with V = 50 give 0 + (1 − 50/100) × 0.1 = 0.05.
                height = labobj.labRongQi.HVStep[i, 0] +
                    (1 - (labobj.labRongQi.HVStep[i + 1, 1] - V) / (labobj.labRongQi.HVStep[i + 1, 1] - labobj.labRongQi.HVStep[i, 1]))
                    * (labobj.labRongQi.HVStep[i + 1, 0] - labobj.labRongQi.HVStep[i, 0]);

                break;
            }

        }

        return height;
    }
    //返回初中化学
    public void CXSY()
    {
        // Lab3D is reset before the scene reloads so its shared state does not carry over.
        Lab3D.Init1();
        SceneManager.LoadScene("初中化学");

    }

}
