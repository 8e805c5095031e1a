/*
 * Runs one chemistry scene as a staged process driven by TestState. Start loads the lab objects:
 * two 100 beakers get "His" and Al, the third starts empty, the 50 mL beaker is filled and the jar
 * is stocked. In stage 0, showShaoBei checks each 100 beaker every frame. It turns stirred Al into
 * a single shared solid-product count and records which beaker holds Al (the source) and which
 * does not (the destination). Stage 1 starts once the source's Al is nearly gone and moves Al with
 * the poured liquid until the filter paper receives "His". Stage 2 then draws the precipitate down
 * and adds Al_Cl3 to both beakers.
 */
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Scene script. Start matches the public GameObject fields against Lab3D.labObjs to find the lab
/// wrappers that the rest of the code works on.
/// </summary>
public class chm_chu_024_S : MonoBehaviour
{
    /// <summary>
    /// 广口瓶
    /// </summary>
    public GameObject gmeGuangKouPin;
    /// <summary>
    /// 铁架台
    /// </summary>
    public GameObject gmeTieJiaTaiV;
    /// <summary>
    /// 烧杯1
    /// </summary>
    public GameObject gmeShaoBei100T;
    /// <summary>
    /// 烧杯2
    /// </summary>
    public GameObject gmeShaoBei100F;
    /// <summary>
    /// 烧杯3
    /// </summary>
    public GameObject gmeShaoBei100C;
    /// <summary>
    /// 烧杯200
    /// </summary>
    public GameObject gmeShaoBei200;
    /// <summary>
    /// 药匙
    /// </summary>
    public GameObject gmeYaoChi;
    /// <summary>
    /// 玻璃棒
    /// </summary>
    public GameObject gmeBoLiBangFree;
    /// <summary>
    /// 滤纸
    /// </summary>
    public GameObject gmeLvZhi;
    /// <summary>
    /// 烧杯50mL
    /// </summary>
    public GameObject gmeShaoBei50LZ;

    /// <summary>
    /// Looked up in Start. Each stays null if no entry uses the matching GameObject, or if the `as`
    /// cast fails because that entry is not a LabObjectChem.
    /// </summary>
    private LabObjectChem LabShaoBei100T;
    private LabObjectChem LabShaoBei100F;
    private LabObjectChem LabShaoBei100C;
    private LabObjectChem LabShaoBei200;

    private LabObjectChem LabGuangKouPin;
    private LabObjectChem LabYaoChi;
    private LabObjectChem LabBoLiBangFree;
    private LabObjectChem LabLvZhi;
    private LabObjectChem LabShaoBei50LZ;

    /// <summary>
    /// Public, but Start assigns it from the matching lab object. Its first three intDates entries
    /// configure the stand.
    /// </summary>
    public LabObject  labTieJiaTaiV;

    /// <summary>
    /// Experiment stage read by Update: 0 reacting and stirring, 1 pouring, 2 filtering. It only
    /// ever moves forward.
    /// </summary>
    private int TestState;

    private bool isShowFennerelDian;

    /// <summary>
    /// Beaker with an Al entry that serves as the pouring source. showShaoBei sets it, and stage 1
    /// swaps it with labToShaoBei when the destination is the one being tilted.
    /// </summary>
    private LabObjectChem labFromShaoBei;

    /// <summary>
    /// Beaker without an Al entry that receives the pour. In stage 0 the last such beaker passed to
    /// showShaoBei wins, which is the empty C beaker at first.
    /// </summary>
    private LabObjectChem labToShaoBei;

    private LabObjectChem labGLShaoBei;

    //是否第一次计数
    private bool isFirstCount = true;

    //初装Al的含量
    private float fInitAlAmount;

    private float fJiaoBanTime;

    //固体产物的物质的量
    private float fSolidProductAmount;

    /// <summary>
    /// Hint text found or created in Start. showShaoBei writes the completion message to it and
    /// deactivates it after three seconds.
    /// </summary>
    private GameObject Tishi;

    /// <summary>
    /// Start only searches this object for an existing TishiText. A newly created one is parented
    /// to the object named CanvasObject instead.
    /// </summary>
    public GameObject Canvas;

    /// <summary>
    /// Seconds the completion hint has been counting. It resets to 0 when it reaches 3.
    /// </summary>
    private float fAppearTime;

    private bool isStartCount;

    /// <summary>
    /// Destination liquid volume on the previous pouring frame, starting at 0. It is compared with
    /// fNewLiquidNum to tell whether liquid is still arriving.
    /// </summary>
    private float fOldLiquidNum;

    private float fNewLiquidNum;

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        // Configures camera slot 1 and the scene labels. The scene name is the same one CXSY
        // reloads.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.0f, 0.22f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find("CameraObject").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "102-009";
        Lab3D.currentSceneTitleName = "SceneTitle";
        Lab3D.currentSceneNotesName = ("编者按：本实验中Al为绝对过量");
        Lab3D.titleNamePY = "#HeXueShiYan";

        // Compares plain references via the object cast, bypassing UnityEngine.Object's overloaded
        // == operator.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (((object)labObj.gmeObj == gmeGuangKouPin))
            {
                LabGuangKouPin = labObj as LabObjectChem;
                LabGuangKouPin.chemContainer.AddYP("Rxs", 0.2f);
            }
            if (((object)labObj.gmeObj == gmeTieJiaTaiV))
            {
                labTieJiaTaiV = labObj;

                //主动型铁架台
                labTieJiaTaiV.intDates[0] = 0;

                //显示铁架台光泽
                labTieJiaTaiV.intDates[1] = 1; 

                //显示铁夹，否则铁夹隐藏
                labTieJiaTaiV.intDates[2] = 0;
            }
            // T and F start identical: 4 of "His" plus 0.03 of Al, dissolving at 0.0005 and not
            // being stirred. C gets no substances, which makes it the first destination in Update.
            if (((object)labObj.gmeObj == gmeShaoBei100T))
            {
                LabShaoBei100T = labObj as LabObjectChem;
                LabShaoBei100T.chemContainer.AddYP("His", 4);
                LabShaoBei100T.chemContainer.AddYP("Al", 0.03f);
                LabShaoBei100T.chemContainer.isDissolving = true;
                LabShaoBei100T.chemContainer.rongJieSpeed = 0.0005f;
                LabShaoBei100T.labRongQi.isJiaoBan = false;
            }
            if (((object)labObj.gmeObj == gmeShaoBei100F))
            {
                LabShaoBei100F = labObj as LabObjectChem;
                LabShaoBei100F.chemContainer.AddYP("His", 4);
                LabShaoBei100F.chemContainer.AddYP("Al", 0.03f);
                LabShaoBei100F.chemContainer.isDissolving = true;
                LabShaoBei100F.chemContainer.rongJieSpeed = 0.0005f;
                LabShaoBei100F.labRongQi.isJiaoBan = false;
            }
            if (((object)labObj.gmeObj == gmeShaoBei100C))
            {
                LabShaoBei100C = labObj as LabObjectChem;
                LabShaoBei100C.chemContainer.isDissolving = true;
                LabShaoBei100C.chemContainer.rongJieSpeed = 0.0005f;
                LabShaoBei100C.labRongQi.isJiaoBan = false;
            }
            if (((object)labObj.gmeObj == gmeShaoBei200))
            {
                LabShaoBei200 = labObj as LabObjectChem;
                LabShaoBei200.chemContainer.isDissolving = true;
                LabShaoBei200.chemContainer.rongJieSpeed = 0.0005f;
            }
            if (((object)labObj.gmeObj == gmeShaoBei50LZ))
            {
                LabShaoBei50LZ = labObj as LabObjectChem;
                LabShaoBei50LZ.chemContainer.isDissolving = true;
                LabShaoBei50LZ.chemContainer.rongJieSpeed = 0.0005f;
                LabShaoBei50LZ.chemContainer.AddYP_By_ml("His", 20f);
            }
            if (((object)labObj.gmeObj == gmeYaoChi))
            {
                LabYaoChi = labObj as LabObjectChem;
            }
            if (((object)labObj.gmeObj == gmeBoLiBangFree))
            {
                LabBoLiBangFree = labObj as LabObjectChem;
            }
            if (((object)labObj.gmeObj == gmeLvZhi))
            {
                LabLvZhi = labObj as LabObjectChem;
            }
        }
        TestState = 0;

        // Reuses an existing TishiText child of Canvas. Otherwise it instantiates the prefab at
        // anchored position (0, 38.9), resets z and scale, and clears the text.
        Tishi = Lab3D.GetChildGameObjectStartsWith(Canvas, "TishiText");
        if (Tishi == null)
        {
            Tishi = Instantiate(Resources.Load("Prefabs/TishiText"), new Vector3(0, 38.9f, 0), Quaternion.identity) as GameObject;
            Tishi.name = "TishiText";
            Tishi.transform.parent = GameObject.Find("CanvasObject").transform;
            Tishi.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 38.9f, 0);
            Tishi.transform.localPosition = new Vector3(Tishi.transform.localPosition.x, Tishi.transform.localPosition.y, 0);
            Tishi.transform.localScale = new Vector3(1, 1, 1);
            Tishi.GetComponent<Text>().text = "";
        }
        isStartCount = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        if (TestState == 0)
        {
            // The calls run in the order F, T, C, so the last qualifying beaker wins. With T and F
            // both holding Al, labFromShaoBei ends as T and labToShaoBei as C.
            showShaoBei(LabShaoBei100F);
            showShaoBei(LabShaoBei100T);
            showShaoBei(LabShaoBei100C);
            if (labFromShaoBei != null)
            {
                // Stage 1 starts once the source's Al falls below 1e-7 mol. labFromShaoBei is only
                // ever assigned to a beaker that had an Al entry.
                if (labFromShaoBei.chemContainer.yp_mol[labFromShaoBei.chemContainer.GetYPIndex("Al")] < 1e-7f)
                {
                    TestState = 1;
                }
            }
        }
        else if (TestState == 1)
        {
            if (labFromShaoBei != null && labToShaoBei != null)
            {
                // Whichever beaker is being tilted becomes the source, so the user can pour in
                // either direction.
                if (labToShaoBei.labRongQi.isQingDao)
                {
                    LabObjectChem labTemp = labFromShaoBei;
                    labFromShaoBei = labToShaoBei;
                    labToShaoBei = labTemp;
                }
                // Pouring counts only while the source emits particles and is tilted, and only
                // before the filter paper has received "His".
                if (labFromShaoBei.labRongQi.psFennerelDianTypeA.particleCount > 0
                    && labFromShaoBei.labRongQi.isQingDao
                    && LabLvZhi.chemContainer.GetYPIndex("His") == -1)
                {
                    // The first pouring frame takes the source's starting Al amount, once.
                    if (isFirstCount)
                    {
                        fInitAlAmount = labFromShaoBei.chemContainer.yp_mol[labFromShaoBei.chemContainer.GetYPIndex("Al")];
                        isFirstCount = false;
                    }
                    // Al follows the pour at 1e-4 per frame until the source holds half its
                    // starting amount. For example, starting at 0.02, transfer stops at 0.01 after
                    // about 100 frames, if nothing else changes the source's Al.
                    if (labFromShaoBei.chemContainer.yp_mol[labFromShaoBei.chemContainer.GetYPIndex("Al")] > fInitAlAmount / 2)
                    {
                        LabRongQi.SendYPBySymbol("Al", labFromShaoBei.chemContainer, labToShaoBei.chemContainer, 1e-4f, true);
                    }
                    if (labToShaoBei.chemContainer.GetYPIndex("Al") != -1)
                    {
                        // Destination precipitate grows only on frames where its liquid volume
                        // rose since the previous frame. The entry is assigned, not added to, so
                        // it holds one frame's amount, deltaTime × 0.01.
                        fNewLiquidNum = labToShaoBei.chemContainer.all_yeti_tiji;
                        if (fNewLiquidNum > fOldLiquidNum)
                        {
                            labToShaoBei.chemContainer.chendian_mol_add[labToShaoBei.chemContainer.GetYPIndex("Al")] = UnityEngine.Time.deltaTime * 0.01f;
                        }
                        fOldLiquidNum = fNewLiquidNum;
                    }
                    if (labFromShaoBei != null)
                    {
                        // When a tilted, emitting beaker with Al has under 5 of liquid left, its
                        // precipitate reduction is set to a fixed 0.01, not scaled by deltaTime.
                        if (labFromShaoBei.chemContainer.all_yeti_tiji < 5
                            && labFromShaoBei.chemContainer.GetYPIndex("Al") != -1
                            && labFromShaoBei.labRongQi.psFennerelDianTypeA.particleCount > 0
                            && labFromShaoBei.labRongQi.isQingDao)
                        {
                            labFromShaoBei.chemContainer.chendian_mol_reduce[labFromShaoBei.chemContainer.GetYPIndex("Al")] = 0.01f;
                        }
                    }
                    if (labToShaoBei != null)
                    {
                        if (labToShaoBei.chemContainer.all_yeti_tiji < 5
                            && labToShaoBei.chemContainer.GetYPIndex("Al") != -1
                            && labToShaoBei.labRongQi.psFennerelDianTypeA.particleCount > 0
                            && labToShaoBei.labRongQi.isQingDao)
                        {
                            labToShaoBei.chemContainer.chendian_mol_reduce[labToShaoBei.chemContainer.GetYPIndex("Al")] = 0.01f;
                        }
                    }
                }
            }
            // Liquid reaching the filter paper ends the pouring stage. This check runs even when
            // no source or destination is set.
            if (LabLvZhi.chemContainer.GetYPIndex("His") != -1)
            {
                TestState = 2;
            }
        }
        else if (TestState == 2)
        {
            if (labFromShaoBei != null && labToShaoBei != null)
            {
                // Both beakers get the same treatment: particles fall with gravityModifier 0.01,
                // precipitate Al is drawn down at deltaTime × 0.01, and Al_Cl3 is added at 0.01
                // per second.
                labFromShaoBei.labRongQi.psFennerelDianTypeA.gravityModifier = 0.01f;
                // A beaker that never received Al has no precipitate to draw down.
                if (labFromShaoBei.chemContainer.GetYPIndex("Al") != -1)
                    labFromShaoBei.chemContainer.chendian_mol_reduce[labFromShaoBei.chemContainer.GetYPIndex("Al")] = UnityEngine.Time.deltaTime * 0.01f;
                // Al_Cl3 is added while it is absent, or while it is below half of
                // fSolidProductAmount and liquid remains. The check comes before the add, so the
                // total can overshoot by one frame's amount. For example, fSolidProductAmount
                // 0.015 caps each beaker near 0.0075, reached in about 0.75 s.
                if (labFromShaoBei.chemContainer.GetYPIndex("Al_Cl3") == -1
                    || (labFromShaoBei.chemContainer.yp_mol[labFromShaoBei.chemContainer.GetYPIndex("Al_Cl3")] < fSolidProductAmount / 2
                        && labFromShaoBei.chemContainer.all_yeti_tiji > 1e-7f))
                {
                    labFromShaoBei.chemContainer.AddYP("Al_Cl3", 0.01f * UnityEngine.Time.deltaTime);
                }

                labToShaoBei.labRongQi.psFennerelDianTypeA.gravityModifier = 0.01f;
                if (labToShaoBei.chemContainer.GetYPIndex("Al") != -1)
                    labToShaoBei.chemContainer.chendian_mol_reduce[labToShaoBei.chemContainer.GetYPIndex("Al")] = UnityEngine.Time.deltaTime * 0.01f;
                if (labToShaoBei.chemContainer.GetYPIndex("Al_Cl3") == -1
                    || (labToShaoBei.chemContainer.yp_mol[labToShaoBei.chemContainer.GetYPIndex("Al_Cl3")] < fSolidProductAmount / 2
                        && labToShaoBei.chemContainer.all_yeti_tiji > 1e-7f))
                {
                    labToShaoBei.chemContainer.AddYP("Al_Cl3", 0.01f * UnityEngine.Time.deltaTime);
                }
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void showShaoBei(LabObjectChem labObjChem)
    {
        if (labObjChem.chemContainer.GetYPIndex("Al") != -1)
        {
            // The hint fires when H exists as an entry but is below 1e-7 mol while Al remains. It
            // is re-armed on every call where that holds.
            if (labObjChem.chemContainer.GetYPIndex("H") != -1)
            {
                if (labObjChem.chemContainer.yp_mol[labObjChem.chemContainer.GetYPIndex("H")] < 1e-7f
                    && labObjChem.chemContainer.yp_mol[labObjChem.chemContainer.GetYPIndex("Al")] > 0)
                {
                    Tishi.GetComponent<Text>().text = "反应完成！生成AlCl3";
                    isStartCount = true;
                }
            }
            if (isStartCount)
            {
                // fAppearTime advances by deltaTime on each call while counting. At 3 seconds the
                // hint object is deactivated, and nothing here reactivates it.
                fAppearTime += Time.deltaTime;
                if (fAppearTime >= 3)
                {
                    isStartCount = false;
                    Tishi.SetActive(false);
                    fAppearTime = 0;
                }
            }
            if (labObjChem.chemContainer.yp_mol[labObjChem.chemContainer.GetYPIndex("Al")] > 0)
            {
                // While the beaker is stirred, Al moves into the shared fSolidProductAmount at
                // 0.01 per second until Al no longer exceeds it. With one beaker stirred from
                // 0.03, both values reach 0.015 after 1.5 s and conversion stops.
                if (labObjChem.chemContainer.yp_mol[labObjChem.chemContainer.GetYPIndex("Al")] - fSolidProductAmount > 0)
                {
                    if (labObjChem.labRongQi.isJiaoBan)
                    {
                        fSolidProductAmount += Time.deltaTime * 0.01f;
                        labObjChem.chemContainer.AddYP("Al", -Time.deltaTime * 0.01f);
                        labObjChem.chemContainer.chendian_mol_add[labObjChem.chemContainer.GetYPIndex("Al")] = Time.deltaTime * 0.01f;
                    }
                }
            }
            // Any beaker with an Al entry becomes the source, even if its Al amount is zero.
            labFromShaoBei = labObjChem;
        }
        else if (labObjChem.chemContainer.GetYPIndex("Al") == -1)
        {
            labToShaoBei = labObjChem;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CXSY()
    {
        Lab3D.Init1();
        SceneManager.LoadScene("102-009");
    }
}
