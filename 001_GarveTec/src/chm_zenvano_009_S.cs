/*
 * Sets up a chemistry experiment scene on start: it writes titles and camera settings into the
 * static Lab3D state, then walks Lab3D.labObjs and matches each entry's gmeObj against the
 * assigned GameObjects to fill the test tube and both reagent bottles with their starting
 * contents. The test tube branch also limits its menu and places a prefabKVC instance in the
 * Content_FENVORO panel. CXSY restarts the experiment by clearing links, reinitialising Lab3D and
 * reloading GLScene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class chm_zenvano_009_S : MonoBehaviour
{
    //试管、试剂瓶盐酸、试剂瓶滴管盐酸、试管支架、面板
    public GameObject gmeShiGuan, gmeShiJiPingHCl, gmeShiJiPingDiGuanHCl, gmeShiGuanZhiJia;
    public _PanelChemContainerYP_S panel;
    private LabObjectChem labShiGuan, labShiJiPingHCl, labShiJiPingDiGuanHCl;
    public GameObject buttonCXSY;//重新试验按钮

    //--------------初始-----------
    void Start()
    {
        //加场景
        //初始化配置

        Lab3D.titleNamePY = "向浓盐酸中加入紫色石蕊";
        Lab3D.currentSceneName = "GLScene"; Lab3D.currentSceneTitleName = "向浓盐酸中加入紫色石蕊";
        Lab3D.currentSceneNotesName = "向浓盐酸中加入紫色石蕊";

        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.03f, 0.21f, -0.39f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.03f, 0.18f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60;
        // The camera is found by name, so if no object has that exact name, Find returns null and
        // GetComponent throws.
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera_pos_1").GetComponent<Camera>(), 1);


        //配置物品
        foreach (LabObject lo in Lab3D.labObjs)
        {
            if (lo.gmeObj == gmeShiGuan)
            {
                //关闭试管的菜单项，保留第4项和第10项
                for (int j = 0; j < lo.labMenu.iCount; j++)
                {
                    // Only menu entries 4 and 10 keep their state; with iCount 12, entries 0-3,
                    // 5-9 and 11 are set to -1.
                    if (j == 10 || j == 4)
                    {
                        continue;
                    }
                    lo.labMenu.iMenuState[j] = -1;
                }

                // The "as" cast gives null when the object is not a LabObjectChem, and the next
                // line would then throw.
                labShiGuan = lo as LabObjectChem;
                labShiGuan.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("lckl")]);
                labShiGuan.chemContainer.isHydrogenion = true;
                labShiGuan.chemContainer.AddYP_By_ml("紫色石蕊试液", 10);
                labShiGuan.chemContainer.AddYP("浓HCl", 0.05f);
                labShiGuan.chemContainer.isAutoFanYing = false;
                Lab3D.lastSelectedGmeObjName = labShiGuan.name;

                //为面板的Content添加kvc的预制内容实例
                GameObject gmeTemp;
                gmeTemp = Instantiate(Resources.Load("Prefabs_FENVORO/Panel/prefabKVC"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                RectTransform rectTransparent;
                GameObject gmeContent;
                gmeContent = GameObject.Find("Content_FENVORO");//找到Content
                gmeTemp.transform.SetParent((gmeContent).transform);//设为Content的孩子
                gmeTemp.transform.localScale = new Vector3(1, 1, 1);
                //设置预制内容实例相对父容器Content的位置
                rectTransparent = gmeTemp.GetComponent<RectTransform>();
                RectTransform rectContent = gmeContent.GetComponent<RectTransform>();
                // x is fixed at -164 and y is half the Content height minus 9, so a Content 200
                // high gives y = 91.
                rectTransparent.anchoredPosition = new Vector2(-164, rectContent.rect.height / 2 - 9);
                // Sets local z to 0 after reparenting and keeps x and y.
                gmeTemp.transform.localPosition = new Vector3(gmeTemp.transform.localPosition.x, gmeTemp.transform.localPosition.y, 0);
            }else if (lo.gmeObj == gmeShiJiPingHCl)
            {
                labShiJiPingHCl = lo as LabObjectChem;
                labShiJiPingHCl.chemContainer.AddYP("指甲油", 0.24f);
                labShiJiPingHCl.chemContainer.AddYP("浓HCl", 2);
                labShiJiPingHCl.chemContainer.isDissolving = true;
                
            }else if (lo.gmeObj == gmeShiJiPingDiGuanHCl)
            {
                labShiJiPingDiGuanHCl = lo as LabObjectChem;
                labShiJiPingDiGuanHCl.chemContainer.AddYP_By_ml("浓HCl", 2.1f);
                labShiJiPingDiGuanHCl.chemContainer.AddYP("指甲油", 0.04f);
                labShiJiPingDiGuanHCl.chemContainer.isDissolving = true;
            }
        } 

        //重置可点击的初始鼠标值
        Lab3D.mouseState = 0;



        //按钮CXSY设置位置
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);
    }

    //--------------重新试验-----------------
    public void CXSY()
    {
        // Links are removed and Lab3D is reset before the scene loads, so Start sees fresh state.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene("GLScene");
    }
}
