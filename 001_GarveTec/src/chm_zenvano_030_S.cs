/*
 * Sets up one lab scene at start: it gives Lab3D's scene camera a start position, look-at point,
 * field of view and grey background, then records the scene's name, title and notes keys and
 * places the reset button. It finds the lab object whose GameObject is gmeGuangKouPing, sets its
 * menu states to -1 and adds MgCl2 to its container. CXSY clears Lab3D's links, runs Init1 and
 * reloads this scene, so Start runs again.
 */
using UnityEngine;
using UnityEngine.UI;

public class chm_zenvano_030_S : MonoBehaviour
{    // 项目中所有GameObject对象
    // 祛除项目中无用的GameObject对象，表的其他数据保持不变

    public GameObject gmeGuangKouPing;

    public GameObject zhiTiao;

    private LabObjectChem labGuangKouPing;

    public GameObject buttonCXSY;

    void Start()
    {
        //初始摄像头位置

        Lab3D.labScene.initCameraPosition1 = new Vector3(0.0f, 0.16f, -0.3f);

        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.0f, 0.13f, 0.0f);

        Lab3D.labScene.initfieldOfView1 = 60;

        Lab3D.labScene.backGroundColor1 = new Color(80.0f/255, 80.0f/255, 80.0f/255, 1.0f);

        Lab3D.labScene.initCamrea(GameObject.Find("Camera").GetComponent(typeof(Camera)) as Camera, 1);

        //保留
        Lab3D.currentSceneName = "chm_zenvano_030";

        Lab3D.currentSceneTitleName = "铁丝在氯气中燃烧";

        Lab3D.currentSceneNotesName = "chm_zenvano_030_nt";//音频

        Lab3D.titleNamePY = "title_py_placeholder";

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0.0f);

        //保留,为切换场景保留数据:Lab3D.currentSceneTitleName
        foreach (LabObject iT in Lab3D.labObjs)
        {
            //保留
            if (iT.gmeObj != gmeGuangKouPing)
            {
                // Only the object matching gmeGuangKouPing is changed; every other entry in
                // Lab3D.labObjs is skipped as it is.
                continue;
            }
            for (int j = 0; j < iT.labMenu.iCount; j++)
            {
                iT.labMenu.iMenuState[j] = -1;
            }

            //广口瓶
            labGuangKouPing = iT as LabObjectChem;
            labGuangKouPing.chemContainer.AddYP("MgCl2",0.02f);
        }

        Lab3D.mouseState = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void CXSY()//重设场景
    {
        Lab3D.RemoveAllLinkeds();//删除动画树中所有连接
        Lab3D.Init1();
        UnityEngine.SceneManagement.SceneManager.LoadScene("chm_zenvano_030");
    }
}
