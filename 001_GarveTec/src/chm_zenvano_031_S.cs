/*
 * Sets up a lab scene with several chemical containers. Start configures Lab3D's camera and
 * background, stores the scene name, title and notes keys, and moves the reset button. It then
 * walks Lab3D.labObjs once and matches each object's GameObject against the seven inspector
 * fields. Each matching container is filled with its starting substances. Five of the containers
 * also go through HideMenus, while the two reagent bottles keep their menus. CXSY clears the
 * links, runs Init1 and reloads whatever scene name Lab3D holds at that moment.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class chm_zenvano_031_S : MonoBehaviour
{
    // 项目中所有GameObject对象
    // 祛除项目中无用的GameObject对象，表的其他数据保持不变

    public GameObject gmeHCl;

    public GameObject gmeNaCl;

    public GameObject gmeNa2CO3;

    public GameObject gmeH2O;

    public GameObject gmeH2O_zl;

    public GameObject gmeShiJiPing_1;

    public GameObject gmeShiJiPing_2;

    private LabObjectChem labHCl;

    private LabObjectChem labNaCl;

    private LabObjectChem labNa2CO3;

    private LabObjectChem labH2O;

    private LabObjectChem labH2O_zl;

    private LabObjectChem labShiJiPing_1;

    private LabObjectChem labShiJiPing_2;

    public GameObject buttonCXSY;

    void Start()
    {
        //初始摄像头位置

        Lab3D.labScene.initCameraPosition1 = new Vector3(0.02f, 0.21f, -0.53f);

        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.02f, 0.19f, 0.0f);

        Lab3D.labScene.initfieldOfView1 = 60;

        Lab3D.labScene.backGroundColor1 = new Color(80.0f / 255, 80.0f / 255, 80.0f / 255, 1.0f);

        // GameObject.Find needs an active object named Camera in the loaded scene, and the 1
        // passed here matches the 1-suffixed fields set just above.
        Lab3D.labScene.initCamrea(GameObject.Find("Camera").GetComponent(typeof(Camera)) as Camera, 1);

        //保留
        Lab3D.currentSceneName = "chm_zenvano_032";

        Lab3D.currentSceneTitleName = "验证碳酸盐";

        Lab3D.currentSceneNotesName = "chm_zenvano_032_nt";//音频

        Lab3D.titleNamePY = "title_py_placeholder";

        //试验自适应窗体
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0.0f);

        //保留,为切换场景保留数据:Lab3D.currentSceneTitleName
        foreach (LabObject iT in Lab3D.labObjs)
        {
            //保留
            if (iT.gmeObj == gmeHCl)
            {
                HideMenus(iT);
                labHCl = iT as LabObjectChem;
                // AddYP takes a substance name and an amount, and every container in this loop
                // gets NaCl next to its own substance.
                labHCl.chemContainer.AddYP("HCl", 0.05f);
                labHCl.chemContainer.AddYP("NaCl", 0.2f);
            }
            else if (iT.gmeObj == gmeNaCl)
            {
                HideMenus(iT);
                labNaCl = iT as LabObjectChem;
                labNaCl.chemContainer.AddYP("Ca(OH)2", 0.02f);
                labNaCl.chemContainer.AddYP("NaCl", 0.2f);
            }
            else if (iT.gmeObj == gmeNa2CO3)
            {
                HideMenus(iT);
                labNa2CO3 = iT as LabObjectChem;
                labNa2CO3.chemContainer.AddYP("CaCO3", 0.001f);
                labNa2CO3.chemContainer.AddYP("NaCl", 0.2f);
            }
            else if (iT.gmeObj == gmeH2O)
            {
                HideMenus(iT);
                labH2O = iT as LabObjectChem;
                labH2O.chemContainer.AddYP("Ca(OH)2", 0.02f);
                labH2O.chemContainer.AddYP("NaCl", 0.2f);
            }
            else if (iT.gmeObj == gmeH2O_zl)
            {
                HideMenus(iT);
                labH2O_zl = iT as LabObjectChem;
                labH2O_zl.chemContainer.AddYP("NaCl", 0.2f);
            }
            else if (iT.gmeObj == gmeShiJiPing_1)
            {
                labShiJiPing_1 = iT as LabObjectChem;
                labShiJiPing_1.chemContainer.AddYP("AgNO3", 0.1f);
                // The two reagent bottles get 2f of NaCl, ten times the 0.2f given to the other
                // containers.
                labShiJiPing_1.chemContainer.AddYP("NaCl", 2f);
            }
            else if (iT.gmeObj == gmeShiJiPing_2)
            {
                labShiJiPing_2 = iT as LabObjectChem;
                labShiJiPing_2.chemContainer.AddYP("Ag", 0.15f);
                labShiJiPing_2.chemContainer.AddYP("NaCl", 2f);
            }
        }

        // mouseState is reset only after the loop has filled every matched container.
        Lab3D.mouseState = 0;
    }

    /// <summary>
    /// Sets every menu entry of iT to -1 except indices 4 and 10, which keep whatever state they
    /// had. With iCount 12, for example, ten entries become -1 and two are left unchanged; with
    /// iCount 4 all four become -1.
    /// </summary>
    private void HideMenus(LabObject iT)
    {
        for (int j = 0; j < iT.labMenu.iCount; j++)
        {
            if (j == 4 || j == 10)
            {
                continue;
            }
            iT.labMenu.iMenuState[j] = -1;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void CXSY()//重设场景
    {
        Lab3D.RemoveAllLinkeds();//删除动画树中所有连接
        Lab3D.Init1();
        // The reload uses the name stored in Lab3D.currentSceneName, which Start set to
        // "chm_zenvano_032", not a literal of this class.
        UnityEngine.SceneManagement.SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
