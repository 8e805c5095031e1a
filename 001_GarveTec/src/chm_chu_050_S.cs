/*
 * Sets up the salt solution experiment scene. Start gives Lab3D the scene names, camera settings
 * and background, then walks Lab3D.labObjs and binds each of the six inspector objects to the
 * entry whose gmeObj is that same object. The three salt containers are filled and have every menu
 * entry set to 0, while the three test tubes get isMenuEnable false. CSXY resets Lab3D and loads
 * this scene again, so Start redoes the whole setup.
 */
using UnityEngine;
using UnityEngine.SceneManagement; //用于转场

public class chm_chu_050_S : MonoBehaviour
{
    public GameObject gmeAgNO3;  //AgNO3
    public GameObject gmeCuSO4; //CuSO4
    public GameObject gmeAlSO4; //Al2(SO4)3
    public GameObject gmeShiGuanA; //AgNO3 试管
    public GameObject gmeShiGuanB; //CuSO4试管
    public GameObject gmeShiGuanC; //Al2(SO4)3试管

    /// <summary>
    /// Set only in Start when a lab object's gmeObj matches; stays null if none does.
    /// </summary>
    private LabObjectChem LabAgNO3;
    private LabObjectChem LabCuSO4;
    private LabObjectChem LabAlSO4;  
    private LabObjectChem LabShiGuanA;
    private LabObjectChem LabShiGuanB;
    private LabObjectChem LabShiGuanC;


    // Use this for initialization
    void Start () {

        Lab3D.currentSceneTitleName = "盐的水溶液";
        // These camera values are assigned before initCamrea is called below.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);

        Lab3D.currentSceneName = "chm_chu_050_S"; //为切换场景方便，用英文
        Lab3D.currentSceneNotesName = "chm_chu_050_N"; //当前仿真实验的知识点页面
     

        Lab3D.labScene.initfieldOfView1 = 60.0f;//视野

        // Each channel is 80 / 255, about 0.31, giving a dark gray.
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255.0f, 80 / 255.0f, 80 / 255.0f);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(),1);

        Lab3D.titleNamePY = "chm_chu_050_N";

        // Matching is by reference to the inspector objects; an entry that matches none of them is
        // left untouched.
        foreach (LabObject lb in Lab3D.labObjs)
        {
            if (lb.gmeObj == gmeAgNO3)
            {
                LabAgNO3 = lb as LabObjectChem;
                // Each salt container gets AddYP_By_g with 60 of its salt and 100 of H2O, the same
                // amounts in all three.
                LabAgNO3.chemContainer.AddYP_By_g("AgNO3", 60f);
                LabAgNO3.chemContainer.AddYP_By_g("H2O", 100f);
                LabAgNO3.labRongQi.speedXiShuQD = 10;

                int k1;
                // Sets entries 0 through iCount - 1 to 0; entries beyond iCount are not changed.
                for (k1 = 0; k1 < LabAgNO3.labMenu.iCount; k1++)
                {
                    LabAgNO3.labMenu.iMenuState[k1] = 0;//物质菜单开关
                }

            }
            else if (lb.gmeObj == gmeCuSO4)
            {
                LabCuSO4 = lb as LabObjectChem;
                LabCuSO4.chemContainer.AddYP_By_g("CuSO4", 60f);
                LabCuSO4.chemContainer.AddYP_By_g("H2O", 100f);
                LabCuSO4.labRongQi.speedXiShuQD = 10;
                int k2;
                for (k2 = 0; k2 < LabCuSO4.labMenu.iCount; k2++)
                {
                    LabCuSO4.labMenu.iMenuState[k2] = 0;//物质菜单开关
                }
            }
            else if (lb.gmeObj == gmeAlSO4)
            {
                LabAlSO4 = lb as LabObjectChem;
                LabAlSO4.chemContainer.AddYP_By_g("Al2(SO4)3", 60f);
                LabAlSO4.chemContainer.AddYP_By_g("H2O", 100f);
                LabAlSO4.labRongQi.speedXiShuQD = 10;
                int k2;
                for (k2 = 0; k2 < LabAlSO4.labMenu.iCount; k2++)
                {
                    LabAlSO4.labMenu.iMenuState[k2] = 0;//物质菜单开关
                }
            }
            else if (lb.gmeObj == gmeShiGuanA)
            {
                LabShiGuanA = lb as LabObjectChem;
                LabShiGuanA.isMenuEnable = false;
            }
            else if (lb.gmeObj == gmeShiGuanB)
            {
                LabShiGuanB = lb as LabObjectChem;
                LabShiGuanB.isMenuEnable = false;
            }
            else if (lb.gmeObj == gmeShiGuanC)
            {
                LabShiGuanC = lb as LabObjectChem;
                LabShiGuanC.isMenuEnable = false;
            }
        }


    }

    // Update is called once per frame
    void Update () {
		
	}

    //初始化实验
    public void CSXY()
    {
        // Lab3D is reset and its links removed before the scene loads again.
        Lab3D.Init1();
        Lab3D.RemoveAllLinkeds();
        SceneManager.LoadScene("chm_chu_050_S");   //转场
    }

}
