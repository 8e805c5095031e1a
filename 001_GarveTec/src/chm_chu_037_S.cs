/*
 * Sets up one Unity lab scene and then reacts to it every frame. Start places the camera, sets the
 * scene labels, fills the bottle and beaker containers found in Lab3D.labObjs, and finds or
 * creates a hint text under a canvas. Update watches how much of one substance the beaker holds.
 * While that amount is under 50 and the bottle is linked and shaken, a flag is armed; once the
 * shaking stops, the bottle and its cap are removed and hidden, and an animated copy takes their
 * place. Update also rewrites the hint from the beaker volume and the bottle and cap state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/*************************
 * 暴露在外的硫酸铜-B
 *************************/
public class chm_chu_037_S : MonoBehaviour {

    //初始实验对象
    public GameObject gmeBottle;
    public GameObject gmeBottleGai;
    //烧杯
    public GameObject gmeShaoBei;

    //瓶子
    private LabObjectChem LabBottle;
    private LabObjectChem LabShaoBei;
    //瓶盖
    private LabObject LabBottleGai;

    //硫酸铜瓶子
    public GameObject gmeBottleWithAnimation;
    /// <summary>
    /// Read in Start only when gmeBottle is found among Lab3D.labObjs, so it stays null otherwise.
    /// </summary>
    private Animator aBottleChange;
    //是否播放动画
    private bool isPlay;

    //提示
    private GameObject Tishi;
    //绘制提示的画板
    public GameObject Canvas;

    //记录出现的时间
    private float fAppearTime;
    private bool isStartCount;

    //记录液体的体积
    private float fLiquidVOld;
    /// <summary>
    /// The last seen total liquid volume of the beaker and the current one; Update compares them to
    /// tell whether the volume changed between frames.
    /// </summary>
    private float fLiquidVNew;

    /***************************初始函数*************************/
    void Start()
    {
        //初始化场景
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.1f, 0f);
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.13f, -0.65f);
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1.0f);
        Lab3D.labScene.initCamrea(GameObject.Find(Base64.DecodeBase64("TWFpbkNhbWVyYQ==")).GetComponent<Camera>(), 1);
        
        Lab3D.currentSceneName = Base64.DecodeBase64("5Lya6K6u5a6k");

        Lab3D.currentSceneTitleName = Base64.DecodeBase64("5pyA5bCP5a6e6aqM5Y2V5L2N");
        Lab3D.currentSceneNotesName = Base64.DecodeBase64("6aG16Z2i6KeC5pi+6aG55Y+K6aG555uu6K+05piO");

        Lab3D.titleNamePY = Base64.DecodeBase64("5rS76YeP55uQ");
        //查找实验对象
        foreach(LabObject lab in Lab3D.labObjs)
        {
            // Scene objects are matched by GameObject reference. Update dereferences LabBottle and
            // LabShaoBei without checks, so both must be present in labObjs.
            if (lab.gmeObj == gmeBottle)
            {
                LabBottle = lab as LabObjectChem;
                // Clearing first leaves the bottle with just this substance. With standardV = 1,
                // the amount is 0.65 × 0.9317755 ≈ 0.6057.
                LabBottle.chemContainer.ClearYP();
                LabBottle.chemContainer.AddYP(Base64.DecodeBase64("5rOi5Y+L5Y+v5rK55rS76YeP55uQ"), 0.65f / Lab3D.standardV * 0.9317755f);

                //获取瓶子的动画
                aBottleChange = gmeBottleWithAnimation.GetComponent<Animator>();
            }
            if(lab.gmeObj == gmeBottleGai)
            {
                LabBottleGai = lab;
            }
            if (lab.gmeObj == gmeShaoBei)
            {
                //获取初始状态
                LabShaoBei = lab as LabObjectChem;
                //填入200ml的溶液
                LabShaoBei.chemContainer.AddYP_By_ml(Base64.DecodeBase64("54CJ6IW55Y+v5rC05ZCI"), 200);

                // Old starts at 0 while the volume is nonzero, so the first frame above 50 takes
                // the changed branch and shows the first message.
                fLiquidVOld = 0f;
                fLiquidVNew = LabShaoBei.chemContainer.all_yeti_tiji;
            }
        }

        //获取提示
        Tishi = Lab3D.GetChildGameObjectStartsWith(Canvas, Base64.DecodeBase64("54K554Ot5pON5L2c5o+Q56S6"));
        // An existing hint child is reused; the prefab is instantiated only when none is found.
        if (Tishi == null)
        {
            //创建提示
            Tishi = Instantiate(Resources.Load("TishiPrefab"), new Vector3(0f, 38.9f, 0f), Quaternion.identity) as GameObject;
            //重命名
            Tishi.name = Base64.DecodeBase64("54K554Ot5pON5L2c5o+Q56S6");
            //挂接父子关系
            Tishi.transform.parent = GameObject.Find(Base64.DecodeBase64("RmlyZnB1dGVDYW52YXM=")).transform;
            Tishi.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(0f, 38.9f, 0f);

            // Assigning transform.parent keeps the world transform, so z and scale are reset
            // afterwards to fit the canvas.
            Tishi.transform.localPosition = new Vector3(Tishi.transform.localPosition.x, Tishi.transform.localPosition.y, 0f);
            Tishi.transform.localScale = new Vector3(1f, 1f, 1f);

            Tishi.GetComponent<Text>().text = string.Empty;
        }

        isStartCount = false;
    }

    //隔帧更新
    void Update()
    {
        if (LabBottle.chemContainer.GetYPIndex(Base64.DecodeBase64("54CJ6IW55Y+v5rC05ZCI")) != -1
            && LabShaoBei.chemContainer.yp_tiji[LabShaoBei.chemContainer.GetYPIndex(Base64.DecodeBase64("54CJ6IW55Y+v5rC05ZCI"))] < 50f)
        {
            for (int i = 0; i < LabBottle.linkedBys.Count; i++)
            {
                // Only links of this type count; every entry in linkedBys is checked.
                if (LabBottle.linkedBys[i].linkType == "LinkTypePlaceholder")
                {
                    // Shaking only arms isPlay. The swap runs on a later frame, once shaking has
                    // stopped while isPlay is still set.
                    if (LabBottle.labRongQi.isZhenDang)
                    {
                        //渐渐倒出来
                        isPlay = true;
                    }
                    else if (isPlay)
                    {
                        //防止有残影
                        gmeBottleWithAnimation.SetActive(true);

                        //瓶子动画位置
                        gmeBottleWithAnimation.transform.position = gmeBottle.transform.position - new Vector3(0, 0.0037f, 0);

                        //飞走
                        Lab3D.RemoveLinkTos(LabBottle, true);
                        // The links are dropped before the objects leave labObjs, so nothing in
                        // the scene still points at them.
                        Lab3D.labObjs.Remove(LabBottle);
                        Lab3D.RemoveLinkTos(LabBottleGai, true);
                        Lab3D.labObjs.Remove(LabBottleGai);

                        gmeBottle.SetActive(false);
                        gmeBottleGai.SetActive(false);

                        //启动瓶子动画渐渐变化
                        aBottleChange.SetInteger(Base64.DecodeBase64("aXNQbGF5"), 0);
                    }
                }
            }
        }

        if (LabBottle.chemContainer.GetYPIndex(Base64.DecodeBase64("54CJ6IW55Y+v5rC05ZCI")) != -1)
        {
            // An amount of exactly 50 fails both this test and the earlier one.
            if (LabShaoBei.chemContainer.yp_tiji[LabShaoBei.chemContainer.GetYPIndex(Base64.DecodeBase64("54CJ6IW55Y+v5rC05ZCI"))] > 50f)
            {
                //显示体积
                fLiquidVNew = LabShaoBei.chemContainer.all_yeti_tiji;
                // This is an exact float comparison. Text A appears only on a frame where the
                // volume equals the last frame's.
                if (fLiquidVNew != fLiquidVOld)
                {
                    fLiquidVOld = fLiquidVNew;

                    Tishi.GetComponent<Text>().text = Base64.DecodeBase64("6K+36YeN5paw6K6+572u6K+V566h");
                }
                else
                {
                    Tishi.GetComponent<Text>().text = "HintTextPlaceholderA";
                }
            }
            else if (!gmeBottle.activeInHierarchy)
            {
                Tishi.GetComponent<Text>().text = Base64.DecodeBase64("6K+36YeN5paw6K6+572u6K+V566h");
            }
            else if (Lab3D.FindLinkedToByType(LabBottleGai, "LinkTypePlaceholder") == null)
            {
                Tishi.GetComponent<Text>().text = "HintTextPlaceholderB";
            }
            else
            {
                Tishi.GetComponent<Text>().text = Base64.DecodeBase64("6K+36YeN5paw6K6+572u6K+V566h");
            }
        }
    }
    /***************************初始函数*************************/

    //测试函数
    public void CXSY()
    {
        // Unity finishes loading the scene after this frame, so Init1 runs before the new scene is
        // active.
        UnityEngine.SceneManagement.SceneManager.LoadScene(Base64.DecodeBase64("5Lya6K6u5a6k"));
        Lab3D.Init1();
    }

    #region 质量

    //不同温度下，CO2的质量定律
    private float CO2Gas(ChemContainer chemContainer)
    {
        //体积单位是m3
        float f2 = chemContainer.fMaxV / (Lab3D.standardV * 0.001f) * (Lab3D.standardT / chemContainer.wenduK);
        float f3 = f2 * 0.78f;
        float f4 = f2 * 0.21f;
        float f5 = f2 * 0.0094f;
        float f6 = f2 * 0.00029f;
        float f7 = f2 * 0.00031f;

        // Only f7 is returned; f3 to f6 are computed but not used.
        return f7;
    }

    //查找气体的质量
    private float QiTitiji(ChemContainer ChemContainer, string symbol)
    {
        float fTiJi = 0f;
        for (int i = 0; i < ChemContainer.yp.Count; i++)
        {
            // If the symbol appears more than once, the last match wins; with no match the result
            // is 0.
            if (ChemContainer.yp[i].symbol == symbol)
            {
                fTiJi = ChemContainer.yp_tiji[i];
            }
        }

        // The result is a fraction of the total gas volume. If all_qiti_tiji is 0, the float
        // division gives NaN or infinity rather than throwing.
        return fTiJi / ChemContainer.all_qiti_tiji;
    }
    #endregion
}
