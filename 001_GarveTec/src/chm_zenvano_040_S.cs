/*
 * Prepares the chm_zenvano_040 lab scene when it starts: it names the scene on the shared Lab3D
 * state, sets the background and camera, then walks Lab3D.labObjs and, matching by GameObject
 * reference, loads reagents into containers and limits their menus. It ends by showing the first
 * step message. CXSY clears the shared Lab3D state and reloads the same scene, so Start runs again
 * and rebuilds this setup from scratch.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_zenvano_040_S : MonoBehaviour {
    /// <summary>
    /// 集气瓶
    /// </summary>
    public GameObject gmeJiQiPing;
    /// <summary>
    /// 铁架台
    /// </summary>
    public GameObject gmeTieJiaTai;
    /// <summary>
    /// 广口瓶
    /// </summary>
    public GameObject gmeGuangKouPing;
    /// <summary>
    /// 培养皿
    /// </summary>
    public GameObject gmePeiYangMin;
    /// <summary>
    /// 滤纸
    /// </summary>
    public GameObject gmeLvZhi;

    private LabObjectChem labJiQiPing;
    private LabObject labTieJiaTai;
    private LabObjectChem labGuangKouPing;
    private LabObjectChem labPeiYangMin;
    private LabObject labLvZhi;

    public GameObject buttonCXSY;
    // Use this for initialization
    void Start() {
        // Matches the scene name that CXSY reloads.
        Lab3D.currentSceneName = "chm_zenvano_040";
        Lab3D.currentSceneTitleName = "碘的萃取(分液)";
        Lab3D.currentSceneNotesName = "碘的萃取(分液)";
        Lab3D.titleNamePY = "实验设备";
        //初始化场景
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.24f, -0.5f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.21f, 0f);
        // The camera is set up once its start position and look-at point are assigned.
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
        Lab3D.mouseState = 0;
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);
        //界面初始化时的状态
        foreach (var item in Lab3D.labObjs)
        {
            // Entries are matched by reference to the inspector fields; any other entry in labObjs
            // is left unchanged.
            if (item.gmeObj == gmeJiQiPing)
            {
                labJiQiPing = item as LabObjectChem;
                labJiQiPing.chemContainer.AddYP("I2", 0.006f);
                for (int i = 0; i < item.labMenu.iCount; i++)
                {
                    // Entries 3 and 6 keep their state; every other entry of this object's menu is
                    // set to -1.
                    if (i == 3 || i == 6)
                    {
                        continue;
                    }
                    item.labMenu.iMenuState[i] = -1;
                }
            }
            else if (item.gmeObj == gmeGuangKouPing)
            {
                // Unlike gmeJiQiPing's object, every menu entry here is set to -1.
                for (int i = 0; i < item.labMenu.iCount; i++)
                {
                    item.labMenu.iMenuState[i] = -1;
                }
                labGuangKouPing = item as LabObjectChem;
                labGuangKouPing.chemContainer.AddYP("CS2", 0.3f);
                labGuangKouPing.isKinematic = true;
            }
            else if (item.gmeObj == gmeTieJiaTai)
            {
                labTieJiaTai = item;
                labTieJiaTai.intDates[0] = 0;
                labTieJiaTai.isMenuEnable = false;
            }
            else if (item.gmeObj == gmePeiYangMin)
            {
                labPeiYangMin = item as LabObjectChem;
                labPeiYangMin.isMenuEnable = false;
            }
        }
        _MessageTiShi_S._instance.ShowMessage("实验步骤", "将I2/CS2溶液倒入广口瓶中，取带塞的分液漏斗，塞上准备好的玻璃塞，倒置分液漏斗，将锥形瓶有塑料包裹的一端向下，放入广口瓶中(约放入三分之二)。");
    }
    /// <summary>
    /// 场景刷新按钮
    /// </summary>
    public void CXSY() {
        // Links and Lab3D state are cleared before the reload because static fields persist across
        // scene loads.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene("chm_zenvano_040");
    }
}
