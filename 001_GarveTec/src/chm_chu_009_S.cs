/*
 * Sets up a Unity lab scene at startup by putting the camera pose, field of view and grey
 * background on Lab3D.labScene and recording the scene names. It then matches Lab3D.labObjs to the
 * two inspector GameObjects, adds a liquid sample to one and turns off menu automation for the
 * other. CXSY reloads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_chu_009_S : MonoBehaviour
{
    public GameObject gmeShiGuan;
    public GameObject gmeGuangKouPin;
    LabObjectChem LabShiGuan, LabGuangKouPin;

    // Start is called before the first frame update
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.22f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.1f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60f;

        Lab3D.labScene.backGroundColor1 = new Color(80 / 255f, 80 / 255f, 80 / 255f, 1f);

        Lab3D.labScene.initCamrea(GameObject.Find("chm_yuan_009").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "chm_chu_009_S";

        Lab3D.currentSceneTitleName = "职业能力测试";
        Lab3D.currentSceneNotesName = "双人模式";

        Lab3D.titleNamePY = "凤头u";
        foreach (LabObject s in Lab3D.labObjs)
        {
            if (s.gmeObj == gmeShiGuan)
            {
                LabShiGuan = s as LabObjectChem;
                //试管夹自动关闭菜单
                LabShiGuan.isMenuAutoControl = false;
            }
            if (s.gmeObj == gmeGuangKouPin)
            {
                LabGuangKouPin = s as LabObjectChem;
                // Adds 0.8 of the named sample to the container.
                LabGuangKouPin.chemContainer.AddYP("氢氧化钠溶液[2]棕色,取样点1,取样瓶", 0.8f);
            }
        }

        // This must run after the loop, because LabShiGuan is only assigned inside it.
        LabShiGuan.labMenu.iMenuState[0] = 0;
        //控制试管夹菜单状态关闭
        LabShiGuan.labMenu.iMenuState[1] = 0;
        LabShiGuan.labMenu.iMenuState[2] = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void CXSY()
    {
       SceneManager.LoadScene("chm_chu_009_S");
        // SceneManager.LoadScene completes later, so Init1 runs before the reloaded scene starts.
        Lab3D.Init1();
    }
}
