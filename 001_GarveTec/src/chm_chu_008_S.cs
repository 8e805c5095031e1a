/*
 * Sets up a chemistry scene. Start configures camera view 1 and records the scene's name keys. It
 * then finds the two lab objects that match the assigned references: one gets 0.5 of YV_yp_71 and
 * the other is set to dissolve. CXSY restarts the scene by reloading it and calling Lab3D.Init1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_chu_008_S : MonoBehaviour
{
    public GameObject gmeGuanKouPin;

    public GameObject gmeShiGuan;

    private LabObjectChem LabShiGuan;

    private LabObjectChem LabGuanKouPin;

    void Start()
    {
        //切换后场景的摄像机位置信息
        Lab3D.labScene.initCameraPosition1 = new Vector3(0,0.13f,-0.65f);
        //切换后场景的朝向点的坐标
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0,0.1f,0);
        //切换后场景的视野大小
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        //切换后场景的座位信息
        Lab3D.labScene.initCamrea(GameObject.Find("SSS").GetComponent<Camera>(), 1);
        //将本场景名字赋值给静态变量，下一次场景初始化时获取本场景名字
        Lab3D.currentSceneName = "chm_chu_008";
        Lab3D.currentSceneTitleName = "chm_chu_008_title";
        Lab3D.currentSceneNotesName = "chm_chu_008_notes";
        Lab3D.titleNamePY = "ReCiXingZhi";
        // Each lab object is checked against both references. An object that matches neither is
        // left as it is, and one that matches both only takes the first case.
        foreach (LabObject obj in Lab3D.labObjs)
        {
            switch (obj.gmeObj)
            {
                //切换后场景摄像机正确完整的匹配出切换前场景对应的物体
                case var _ when obj.gmeObj == gmeGuanKouPin:
                    {
                        // The matched object must be a LabObjectChem; otherwise `as` yields null
                        // and the next line throws.
                        LabGuanKouPin = obj as LabObjectChem;
                        LabGuanKouPin.chemContainer.AddYP("YV_yp_71", 0.5f);
                        LabGuanKouPin.isMenuEnable = false;

                        break;
                    }
                case var _ when obj.gmeObj == gmeShiGuan:
                    {
                        LabShiGuan = obj as LabObjectChem;
                        LabShiGuan.chemContainer.isDissolving = true;
                        LabShiGuan.chemContainer.rongJieSpeed = 0.1f;
                        LabShiGuan.isMenuEnable = false;

                        break;
                    }
            }
        }
    }

    void Update()
    {
    }

    public void CXSY()
    {
        // LoadScene takes effect at the end of the frame, so Init1 runs before the reloaded
        // scene's Start.
        SceneManager.LoadScene("chm_chu_008");

        Lab3D.Init1();

    }

}
