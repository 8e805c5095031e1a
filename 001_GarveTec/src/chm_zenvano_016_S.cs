/*
 * Sets up and runs one chemistry lab scene. Awake sets the environment gas. Start configures the
 * camera, scene names and button, binds each inspector-assigned GameObject to its LabObjectChem in
 * Lab3D.labObjs, and fills the bottles and dropper bottles with reagents. Update shows a message
 * while both test tubes hold reagent key 92652, which is the product FanYinTest adds while
 * consuming one of two reagents. CXSY resets Lab3D and reloads the scene by the name Start stored.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using JLSGUbWRWlHBPFk832;

public class chm_zenvano_016_S : MonoBehaviour
{
    public GameObject gmeShiJiPing;
    public GameObject gmeShiJiPingDiGuan;
    public GameObject gmeShiJiPing2;
    public GameObject gmeShiJiPingDiGuan2;
    public GameObject gmeAl;
    public GameObject gmeAl2;
    public GameObject gmeShiGuan;
    public GameObject gmeShiGuan2;
    public GameObject gmeLiangTong;
    public GameObject gmeLiangTong2;

    /// <summary>
    /// Script-side counterparts of the GameObjects above, filled only in Start by matching gmeObj.
    /// Any left null makes the reagent setup in Start, and later Update, throw.
    /// </summary>
    LabObjectChem labShiJiPing;
    LabObjectChem labShiJiPingDiGuan;
    LabObjectChem labShiJiPing2;
    LabObjectChem labShiJiPingDiGuan2;
    LabObjectChem labAl;
    LabObjectChem labAl2;
    LabObjectChem labShiGuan;
    LabObjectChem labShiGuan2;
    LabObjectChem labLiangTong;
    LabObjectChem labLiangTong2;

    /// <summary>
    /// Bubble emitters, taken as the first ParticleSystem found on or under each gmeAl object.
    /// </summary>
    ParticleSystem psQiPaoAl;
    ParticleSystem psQiPaoAl2;

    public GameObject buttonCXSY;

    void Awake()
    {
        // Runs in Awake, so the gas is set before this object's Start configures the rest of the
        // scene.
        Lab3D.environmentQiTi = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62276);
    }
    void Start()
    {
        // 设置背景颜色
        Lab3D.labScene.backGroundColor1 = new Color(80.0f / 256, 80.0f / 256, 80.0f / 256, 1);//灰色  

        //设置相机的起点位置和视野角度

        Lab3D.labScene.initCameraPosition1 = new Vector3(-0.01f, 0.2f, -0.46f);


        Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.01f, 0.16f, 0.0f);
        Lab3D.labScene.initfieldOfView1 = 60f;

        // The far plane is set directly on the main camera before initCamrea receives the camera
        // it looks up by name.
        Camera.main.GetComponent<Camera>().farClipPlane = 1000.1f;

        Lab3D.labScene.initCamrea(GameObject.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238)).GetComponent<Camera>(), 1);

        _MessageTiShi_S._instance.ShowMessage(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(107238), sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(113444));

        //设置该场景的名字
        Lab3D.currentSceneName = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64208);
        Lab3D.currentSceneNotesName = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(113328);
        Lab3D.currentSceneTitleName = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(113298);
        Lab3D.titleNamePY = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(113414);

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);

        // 遍历各个对象并获得相应的对象脚本
        foreach (LabObject tmpLabObj in Lab3D.labObjs)
        {
            // The chained else-if binds each lab object to at most one field. The menu loop below
            // still runs for every object, whether it matched or not.
            if (tmpLabObj.gmeObj == gmeShiJiPing2)
            {
                labShiJiPing2 = tmpLabObj as LabObjectChem;
            }
            else if (tmpLabObj.gmeObj == gmeShiJiPingDiGuan)
            {
                labShiJiPingDiGuan = tmpLabObj as LabObjectChem;
            }
            else if (tmpLabObj.gmeObj == gmeShiJiPing)
            {
                labShiJiPing = tmpLabObj as LabObjectChem;
            }
            else if (tmpLabObj.gmeObj == gmeShiJiPingDiGuan2)
            {
                labShiJiPingDiGuan2 = tmpLabObj as LabObjectChem;
            }
            else if (tmpLabObj.gmeObj == gmeAl)
            {
                labAl = tmpLabObj as LabObjectChem;
            }
            else if (tmpLabObj.gmeObj == gmeAl2)
            {
                labAl2 = tmpLabObj as LabObjectChem;
            }
            else if (tmpLabObj.gmeObj == gmeShiGuan)
            {
                labShiGuan = tmpLabObj as LabObjectChem;
            }
            else if (tmpLabObj.gmeObj == gmeShiGuan2)
            {
                labShiGuan2 = tmpLabObj as LabObjectChem;
            }
            else if (tmpLabObj.gmeObj == gmeLiangTong)
            {
                labLiangTong = tmpLabObj as LabObjectChem;
            }
            else if (tmpLabObj.gmeObj == gmeLiangTong2)
            {
                labLiangTong2 = tmpLabObj as LabObjectChem;
            }

            // 添加初始的菜单状态 初始化胶头香不可选
            for (int i = 0; i < tmpLabObj.labMenu.iCount; i++)
            {
                // Every object starts with menu entry 2 (the dropper) disabled (-1).
                if (i == 2)
                {
                    tmpLabObj.labMenu.iMenuState[i] = -1;
                }
            }
        }

        //加入化学药品 
        labShiJiPing2.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81728), 0.3f);
        labShiJiPing2.chemContainer.AddYP_By_ml(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 50);

        // Each dropper bottle gets the same concentration as its bottle: 0.012 in 2 ml is 0.006
        // per ml, as is 0.3 in 50 ml. By reagent, labShiJiPingDiGuan pairs with labShiJiPing, and
        // labShiJiPingDiGuan2 pairs with labShiJiPing2.
        labShiJiPingDiGuan.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82378), 0.012f);
        labShiJiPingDiGuan.chemContainer.AddYP_By_ml(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 2);

        labShiJiPing.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82378), 0.3f);
        labShiJiPing.chemContainer.AddYP_By_ml(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 50);

        labShiJiPingDiGuan2.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81728), 0.012f);
        labShiJiPingDiGuan2.chemContainer.AddYP_By_ml(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 2);

        labAl.chemContainer.fanYingSpeed = 0.5f;
        labAl2.chemContainer.fanYingSpeed = 0.5f;

        labShiGuan.chemContainer.fanYingSpeed = 0.5f;

        labShiGuan2.chemContainer.fanYingSpeed = 0.5f;

        labShiJiPing2.labRongQi.speedXiShuQD = 1f;
        labShiJiPing.labRongQi.speedXiShuQD = 1f;
        // Cached here once. FanYinTest refetches psQiPaoAl from whichever object it is passed.
        psQiPaoAl = labAl.gmeObj.GetComponentInChildren<ParticleSystem>();
        psQiPaoAl2 = labAl2.gmeObj.GetComponentInChildren<ParticleSystem>();

        // 菜单状态清零
        Lab3D.mouseState = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // GetYPIndex returns -1 for an absent reagent, so the message is shown only while both
        // test tubes contain it, and it is reissued every frame that holds.
        if (labShiGuan.chemContainer.GetYPIndex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(92652)) != -1 && labShiGuan2.chemContainer.GetYPIndex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(92652)) != -1)
        {
            _MessageTiShi_S._instance.ShowMessage(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(107308), sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(113540));
        }
    }

    public void CXSY()
    {
        // Lab3D is used through static members, and static state survives LoadScene, so links are
        // removed and Lab3D reset before the scene named in Start is reloaded.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();

        UnityEngine.SceneManagement.SceneManager.LoadScene(Lab3D.currentSceneName);
    }

    #region 泡泡的方法
    /// <summary>
    /// Each call moves reagent in the passed object's parent container into product 92652 at 0.001
    /// per second scaled by Time.deltaTime. At 60 fps that is about 0.0000167 per call. Reagent
    /// 82378 is consumed first, and 81728 only when 82378 is absent or not above zero. Bubbles stop
    /// when there is no parent, the object is outside the liquid, or neither reagent remains.
    /// </summary>
    private void FanYinTest(LabObjectChem labAl)
    {
        psQiPaoAl = labAl.gmeObj.GetComponentInChildren<ParticleSystem>();

        // With no parent container there is nothing to react with, so bubbles stop before
        // isInParentLiquid is read.
        if (labAl.chemContainer.parentLabObj == null)
        {
            psQiPaoAl.Stop();
            return;
        }

        //如果铝块在液体中则开始反应
        if (labAl.chemContainer.isInParentLiquid)
        {
            if (labAl.chemContainer.parentLabObj.chemContainer.GetYPIndex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82378)) != -1
                && labAl.chemContainer.parentLabObj.chemContainer.yp_mol[labAl.chemContainer.parentLabObj.chemContainer.GetYPIndex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82378))] > 0)
            {
                // The amount removed equals the amount of 92652 added in the same call.
                labAl.chemContainer.parentLabObj.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82378), -0.001f * Time.deltaTime);
                labAl.chemContainer.parentLabObj.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(92652), 0.001f * Time.deltaTime);

                // Checked so Play is issued when bubbling starts, not on every call.
                if (!psQiPaoAl.isPlaying)
                {
                    psQiPaoAl.Play();
                }
            }
            else if (labAl.chemContainer.parentLabObj.chemContainer.GetYPIndex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81728)) != -1
                && labAl.chemContainer.parentLabObj.chemContainer.yp_mol[labAl.chemContainer.parentLabObj.chemContainer.GetYPIndex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81728))] > 0)
            {
                labAl.chemContainer.parentLabObj.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81728), -0.001f * Time.deltaTime);
                labAl.chemContainer.parentLabObj.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(92652), 0.001f * Time.deltaTime);

                if (!psQiPaoAl.isPlaying)
                {
                    psQiPaoAl.Play();
                }
            }
            else
            {
                // Reached when neither reagent is present with an amount above zero.
                psQiPaoAl.Stop();
            }
        }
        else
        {
            psQiPaoAl.Stop();
        }
    }
    #endregion
}
