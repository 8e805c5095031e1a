/*
 * Configures a scene with four bottles and four gmePH objects when it starts. It writes scene text
 * into the static Lab3D fields, sets the camera, and walks Lab3D.labObjs once to bind each
 * inspector-assigned GameObject to its LabObjectChem. Every matched object has its menu disabled.
 * The bottles are pre-filled, three with 铬酸钾 and one with 品红, each at 0.2 and each with 2.5 of 钠.
 * CXSY clears links, calls Init1 and requests a different scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class chm_chu_073_S : MonoBehaviour
{
    public GameObject gmeXiKouPing_1;
    public GameObject gmeXiKouPing_2;
    public GameObject gmeXiKouPing_3;
    public GameObject gmeXiKouPing_4;

    private LabObjectChem labXiKouPing_1;
    private LabObjectChem labXiKouPing_2;
    private LabObjectChem labXiKouPing_3;
    private LabObjectChem labXiKouPing_4;

    public GameObject gmePH_1;
    public GameObject gmePH_2;
    public GameObject gmePH_3;
    public GameObject gmePH_4;

    private LabObjectChem labPH_1;
    private LabObjectChem labPH_2;
    private LabObjectChem labPH_3;
    private LabObjectChem labPH_4;

    private float timeForJiShi; // 计时器



    // Start is called before the first frame update
    void Start()
    {
        // 更改场景数据
        Lab3D.currentSceneName = "鉴别NaCl_KCl";
        Lab3D.currentSceneTitleName = "  锻炼生活实践能力";
        Lab3D.currentSceneNotesName = "三个试管中可以焰色反应区分出NaCl和KCl，三个试管中均加入硝酸银（品红显粉红色），第一试管先产生白色沉淀，再生成橙红色的铬酸银，则为NaCl，第二试管则为KCl，可以从表中找出NaCl，KCl掺入的量 。";
        Lab3D.titleNamePY = "jblnyhxt";


        // 更改相机位置
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.initCamrea(GameObject.Find("Light_SYS").GetComponent<Camera>(), 1);
        // 修改物体属性
        foreach (LabObject labObj in Lab3D.labObjs)
        {

            // As in the other setup, the checks are separate ifs, so a GameObject assigned to two
            // fields would run both blocks and receive both sets of AddYP calls.
            if (labObj.gmeObj == gmeXiKouPing_1)
            {
                labXiKouPing_1 = labObj as LabObjectChem;
                labXiKouPing_1.chemContainer.AddYP("铬酸钾", 0.2f);
                labXiKouPing_1.chemContainer.AddYP("钠", 2.5f);

                labXiKouPing_1.isMenuEnable = false;
            }

            if (labObj.gmeObj == gmeXiKouPing_2)
            {
                labXiKouPing_2 = labObj as LabObjectChem;
                labXiKouPing_2.chemContainer.AddYP("铬酸钾", 0.2f);
                labXiKouPing_2.chemContainer.AddYP("钠", 2.5f);

                labXiKouPing_2.isMenuEnable = false;
            }

            if (labObj.gmeObj == gmeXiKouPing_3)
            {
                labXiKouPing_3 = labObj as LabObjectChem;

                labXiKouPing_3.chemContainer.AddYP("品红", 0.2f);
                labXiKouPing_3.chemContainer.AddYP("钠", 2.5f);
                labXiKouPing_3.isMenuEnable = false;
            }

            if (labObj.gmeObj == gmeXiKouPing_4)
            {
                labXiKouPing_4 = labObj as LabObjectChem;
                labXiKouPing_4.chemContainer.AddYP("铬酸钾", 0.2f);
                labXiKouPing_4.chemContainer.AddYP("钠", 2.5f);
                labXiKouPing_4.isMenuEnable = false;
            }

            // The gmePH objects are only cached and have their menus disabled; no contents are
            // added.
            if (labObj.gmeObj == gmePH_1)
            {
                labPH_1 = labObj as LabObjectChem;
                labPH_1.isMenuEnable = false;
            }

            if (labObj.gmeObj == gmePH_2)
            {
                labPH_2 = labObj as LabObjectChem;
                labPH_2.isMenuEnable = false;
            }

            if (labObj.gmeObj == gmePH_3)
            {
                labPH_3 = labObj as LabObjectChem;
                labPH_3.isMenuEnable = false;
            }

            if (labObj.gmeObj == gmePH_4)
            {
                labPH_4 = labObj as LabObjectChem;
                labPH_4.isMenuEnable = false;
            }
        }  
       
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 重现实验
    /// </summary>
    public void CXSY()
    {
        // Here Init1 is called before LoadScene, and the scene requested is 作品1 rather than the
        // one named in Start; since LoadScene completes on the next frame, Init1 runs before the
        // new scene is loaded.
        Lab3D.RemoveAllLinkeds();

        Lab3D.Init1();

        SceneManager.LoadScene("作品1");
    }
}
