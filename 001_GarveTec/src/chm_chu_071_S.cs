/*
 * Builds a chemistry lab scene where liquids are placed in containers and a two-wire probe lights
 * up over a liquid. Start sets the camera and scene names, finds the lab object for each assigned
 * GameObject, fills its container and turns off every object's menu. Every frame, Update moves
 * both wires onto their anchor transforms and IsDaoDian sets the two lights from where the probe
 * tips are. CXSY clears all links and reloads this same scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_chu_071_S : MonoBehaviour
{
    //以下两化学物质是稀释盐酸的两种原料
    public GameObject gmeH2O;
    public GameObject gmeYiChun;
    //以下四化学物质用于检验稀释盐酸
    public GameObject gmeHCl;
    public GameObject gmeH2SO4;
    public GameObject gmeNaOH;
    public GameObject gmeCaOH2;
    //私有化学仪器
    private LabObjectChem labH2O;
    private LabObjectChem labYiChun;
    private LabObjectChem labHCl;
    private LabObjectChem labH2SO4;
    private LabObjectChem labNaOH;
    private LabObjectChem labCaOH2;

    public GameObject daoXian_1;
    public GameObject daoXian_2;
    public Transform pos_1;
    public Transform pos_2;
    public GameObject endPos_1;
    public GameObject endPos_2;
    public GameObject qiCai_1;
    public GameObject qiCai_2;
    private Light pointLight_1;
    private Light pointLight_2;
    
	// Use this for initialization
	void Start ()
    {
        //控制电脑鼠标样式
        Lab3D.mouseState = 0;

        // Both lights are looked up as named children of qiCai_1 and start switched off; IsDaoDian
        // turns them on or off again every frame.
        pointLight_1 = Lab3D.GetChildGameObjectByName(qiCai_1, "point light (3)").GetComponent<Light>();

        pointLight_2 = Lab3D.GetChildGameObjectByName(qiCai_1, "spot light (1)").GetComponent<Light>();

        pointLight_1.enabled = false;
        pointLight_2.enabled = false;

        //三段设置观察方角
        //第一段控制上下角度
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);
       //第二段控制左右角度
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);
        //第三段控制远近角度
        Lab3D.labScene.initfieldOfView1 = 60;

        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1f);

        Lab3D.labScene.initCamrea(GameObject.Find("teacherPoint1").GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = "chm_chu_071_S";

        //demo的左上角版本号
        Lab3D.currentSceneTitleName = "chm_chu_070_S";
        //demo的左上角实验名称
        Lab3D.currentSceneNotesName = "chm_chu_070_S"; 

        Lab3D.titleNamePY =  "chm_chu_070_S";

        //遍历场景中的所有仪器
        foreach (LabObject lab in Lab3D.labObjs)
        {
            //找相应的液体
            if (lab.gmeObj == gmeH2O)
            {
                // Matching is by GameObject reference, so an assigned GameObject with no entry in
                // Lab3D.labObjs leaves its field null and its container empty.
                labH2O = lab as LabObjectChem;
                labH2O.chemContainer.AddYP("100009", 12);
            }
            else if (lab.gmeObj == gmeYiChun)
            {
                labYiChun = lab as LabObjectChem;
                labYiChun.chemContainer.AddYP("200033", 4);
            }
            else if(lab.gmeObj == gmeHCl)
            {
                labHCl = lab as LabObjectChem;
                labHCl.chemContainer.AddYP("100009", 12);
                // Each of the four test liquids gets the same 12 units as the plain liquid plus a
                // second reagent of 2 units.
                labHCl.chemContainer.AddYP("", 2);
            }
            else if (lab.gmeObj == gmeH2SO4)
            {
                labH2SO4 = lab as LabObjectChem;
                labH2SO4.chemContainer.AddYP("100009", 12);
                labH2SO4.chemContainer.AddYP("", 2);
            }
            else if (lab.gmeObj == gmeNaOH)
            {
                labNaOH = lab as LabObjectChem;
                labNaOH.chemContainer.AddYP("100009", 12);
                labNaOH.chemContainer.AddYP("", 2);
            }
            else if (lab.gmeObj == gmeCaOH2)
            {
                labCaOH2 = lab as LabObjectChem;
                labCaOH2.chemContainer.AddYP("100009", 12);
                labCaOH2.chemContainer.AddYP("", 2);
            }
            
        }

        //关闭所有仪器的菜单
        for (int i = 0; i < Lab3D.labObjs.Count; i++)
        {
            // This runs after the filling loop, so every lab object in the scene, not only the
            // matched ones, has its menu disabled.
            Lab3D.labObjs[i].isMenuEnable = false;
        }
    }

	// Update is called once per frame
	void Update () {
        // The 0.008 lift puts each wire just above its anchor, and setting it each frame keeps the
        // wires following the anchors as they move.
        daoXian_1.transform.position = pos_1.position + new Vector3(0, 0.008f, 0);
        daoXian_2.transform.position = pos_2.position + new Vector3(0, 0.008f, 0);
        IsDaoDian();
	}

    //第二题各个试剂导电情况
    public void IsDaoDian()
    {
        LabObjectChem lab;
        float weiGai = 0;

        // Both lookups write to weiGai, so only the value from the second tip's lookup reaches the
        // test below.
        lab = LabRongQi.WorldPositionInWitchRongQiByHRStep(null, endPos_1.transform.position, out weiGai);

        LabObjectChem lab2 = LabRongQi.WorldPositionInWitchRongQiByHRStep(null, endPos_2.transform.position, out weiGai);

        // Both tips must resolve to the same non-null container; otherwise the else branch
        // switches both lights off.
        if (lab != null && lab == lab2 && weiGai < 0)
        {
            // gmeH2O and gmeYiChun keep both lights off even with the probe in place.
            if (lab.gmeObj == gmeH2O || lab.gmeObj == gmeYiChun)
            {
                pointLight_1.enabled = false;
                pointLight_2.enabled = false;
            }
            else
            {
                pointLight_1.enabled = true;
                pointLight_2.enabled = true;
                // gmeH2SO4 and gmeHCl drive pointLight_2 at intensity 2, while every other matched
                // container uses 1.4; pointLight_1's intensity is never changed here.
                if (lab.gmeObj == gmeH2SO4 || lab.gmeObj == gmeHCl)
                {
                    pointLight_2.intensity = 2f;
                }
                else
                {
                    pointLight_2.intensity = 1.4f;
                }
            }
        }
        else
        {
            pointLight_1.enabled = false;
            pointLight_2.enabled = false;
        }
    }
    

    //退出场景的方法
    public void CXSY()
    {
        //删除变更连线板，重置连线状态
        Lab3D.RemoveAllLinkeds();

        //重新加载场景，场景中的initMenu将被执行
        SceneManager.LoadScene("chm_chu_071_S");
        // Unity finishes a non-additive LoadScene on the next frame, so this call runs before the
        // reloaded scene's Start.
        Lab3D.Init1();
    }

}
