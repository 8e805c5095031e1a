/*
 * Drives one container lab object and keeps its state in step with Lab3D's shared lists. Awake
 * picks one of four size codes from the GameObject's name prefix, then registers a LabObjectChem
 * label (links, position limits, menu) and a TranslateControl for the Plumbing cover child. Start
 * fills the label's labRongQi profile tables, builds the meshes, caches the child particle systems
 * and runs one Update pass. Each frame Update works out isMiFeng, moves the cover on or off the
 * mouth, adds or removes Fe3O4 pieces to follow the mole amount, handles the inverted state,
 * redraws contents and then recomputes mass, rigidbody state and link positions. LateUpdate
 * carries particles inside the container along when it moves and saves the cover's x offset into
 * floatDates[0].
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All child references are found in Awake by name prefix, so the prefab's child names decide which
/// objects these fields point to.
/// </summary>
public class chm_zenvano_040_JiQiPing : MonoBehaviour
{
    /// <summary>
    /// 主父物体对象
    /// </summary>
    private GameObject gmeObjMain;

    /// <summary>
    /// 溶于溶剂小立方物体对象
    /// </summary>
    private GameObject gmeCubeBoLiPian;

    /// <summary>
    /// 平移控件参数
    /// </summary>
    private Lab3D.TranslateControl TC;

    /// <summary>
    /// 关联用的子物体的中心点
    /// </summary>
    private GameObject linkByCenter;

    /// <summary>
    /// 溶于溶剂小立方物体脚本对象
    /// </summary>
    private BoLiPianInJiQiPing_S script_BoLiPianInJiQiPing_S;

    /// <summary>
    /// Fe3O4物体对象列表
    /// </summary>
    private List<GameObject> gmeFe3O4s = new List<GameObject>();

    /// <summary>
    /// Fe3O4时用于判断增加还是减少的变量
    /// </summary>
    private float fFe3O4;

    /// <summary>
    /// 儀器對象Body
    /// </summary>
    private GameObject gmeBody;

    /// <summary>
    /// 液体棉对象
    /// </summary>
    private GameObject gmeLiquidMesh;

    /// <summary>
    /// 初始化的缩放比例Mesh
    /// </summary>
    private float initMeshScale;

    /// <summary>
    /// 初始化的缩放比例其他
    /// </summary>
    private float initOtherScale;

    /// <summary>
    /// 气体棉对象
    /// </summary>
    private GameObject gmeGasMesh;

    /// <summary>
    /// 固体棉对象
    /// </summary>
    private GameObject gmeSolidMesh;

    /// <summary>
    /// 固体棉对象（粉末）
    /// </summary>
    private GameObject gmeSolidMeshFenMo;

    /// <summary>
    /// 固体棉对象（颗粒）
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];

    /// <summary>
    /// A反应
    /// </summary>
    private GameObject gmePSQiPaoTypeA;

    /// <summary>
    /// B反应
    /// </summary>
    private GameObject gmePSQiPaoTypeB;

    /// <summary>
    /// 正被使用的粒子系统
    /// </summary>
    public ParticleSystem psParticleSteam;

    /// <summary>
    /// A反应
    /// </summary>
    private GameObject gmePSFennerelDianTypeA;

    /// <summary>
    /// B反应
    /// </summary>
    private GameObject gmePSFennerelDianTypeB;

    /// <summary>
    /// 标签物体
    /// </summary>
    private LabObjectChem labObj;

    /// <summary>
    /// 使用类型
    /// </summary>
    private string mlType;

    /// <summary>
    /// 体积棉的高度
    /// </summary>
    private float halfR;

    /// <summary>
    /// 初始化子物体、平移控件与标签
    /// </summary>
    void Awake()
    {
        //载入时清除残留的玻璃片
        if (Lab3D.isLoading)
        {
            // While Lab3D.isLoading is set, the first child whose name contains Plumbing is
            // removed from Lab3D.labObjs and destroyed at once; the break ends the loop straight
            // after, so the loop does not go on over the children it has just changed.
            foreach (Transform a in transform)
            {
                if (a.gameObject.name.IndexOf("Plumbing") != -1)
                {
                    Lab3D.labObjs.Remove(Lab3D.FindLabObjectByGameObject(a.gameObject));
                    DestroyImmediate(a.gameObject);
                    break;
                }
            }
        }

        //子物体
        gmeObjMain = gameObject;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Body");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeB");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDianTypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDianTypeB");
        // Emptied so that Update counts Fe3O4 pieces for this instance from zero.
        gmeFe3O4s.Clear();
        linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkByCenter");

        //标签尺寸类型
        if (gmeObjMain.name.StartsWith("小火架铁架"))
        {
            // Each size branch rewrites the name as the prefix plus Lab3D.ObjNameNO and
            // post-increments the counter, so every instance gets a distinct suffix; showName
            // below reads the same number back as ObjNameNO - 1.
            mlType = "75";
            gmeObjMain.name = "小火架铁架" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("大火架铁架"))
        {
            mlType = "100";
            gmeObjMain.name = "大火架铁架" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("水浴加热"))
        {
            mlType = "125";
            gmeObjMain.name = "水浴加热" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("酒精灯"))
        {
            mlType = "150";
            gmeObjMain.name = "酒精灯" + Lab3D.ObjNameNO++;
        }

        // The cover child; Update parents it to this object or to nothing, and that parent tells
        // Update whether the cover is on the mouth.
        gmeCubeBoLiPian = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Plumbing");
        script_BoLiPianInJiQiPing_S = gmeCubeBoLiPian.GetComponent<BoLiPianInJiQiPing_S>();
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasMesh");
        // Both scales are the body's x scale divided by 0.95, so a body at 0.95 gives 1 and every
        // profile length in Start is used unchanged; at 1.9 every length doubles.
        initMeshScale = gmeBody.transform.localScale.x / 0.95f;
        initOtherScale = gmeBody.transform.localScale.x / 0.95f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshFenMo");
        int h;
        // Fills the ten slots from children named SolidMeshKeLi0 to SolidMeshKeLi9; DrawAll takes
        // the whole array by ref.
        for (h = 0; h < 10; h++)
        {
            gmeSolidMeshKeLi[h] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshKeLi" + h);
        }

        //平移控件参数
        TC = new Lab3D.TranslateControl();
        // The cover starts as a type 3 control without min/max checks; Update switches this same
        // object to type 1 when the cover is pulled off and back to 3 when it is set down.
        TC.gameObject = gmeCubeBoLiPian;
        TC.type = 3;
        TC.isCheckMinMax = false;
        // Each size code gives the cover a rest position and a horizontal line at the mouth
        // height; for "75" the line runs from x -0.05 to 0.05 at y 0.0793, and for "150" from
        // -0.076 to 0.076 at y 0.1593.
        if (mlType == "75")
        {
            TC.position = new Vector3(0, 0.0793f, 0);
            TC.lineBegin = new Vector3(-0.05f, 0.0793f, 0);
            TC.lineEnd = new Vector3(0.05f, 0.0793f, 0);
        }
        else if (mlType == "100")
        {
            TC.position = new Vector3(0, 0.1009f, 0);
            TC.lineBegin = new Vector3(-0.048f, 0.1009f, 0);
            TC.lineEnd = new Vector3(0.048f, 0.1009f, 0);
        }
        else if (mlType == "125")
        {
            TC.position = new Vector3(0, 0.1267f, 0);
            TC.lineBegin = new Vector3(-0.059f, 0.1267f, 0);
            TC.lineEnd = new Vector3(0.059f, 0.1267f, 0);
        }
        else if (mlType == "150")
        {
            TC.position = new Vector3(0, 0.1593f, 0);
            TC.lineBegin = new Vector3(-0.076f, 0.1593f, 0);
            TC.lineEnd = new Vector3(0.076f, 0.1593f, 0);
        }
        TC.rotate = Vector3.zero;
        // Added once to the shared Lab3D.tranCtrls list; from here on Update changes this object
        // in place and never adds it again.
        Lab3D.tranCtrls.Add(TC);

        //必须的标签设置
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // Example: with ObjNameNO at 7 before the rename, the name gets suffix 7, the counter
        // becomes 8, and showName again ends in 7.
        labObj.showName = "仪器铁架" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;

        //使用标签
        string sss = mlType;
        // The size code also picks the prefab name, the label type and halfR, the inset from the
        // desktop edges used for the x and z limits.
        if (sss == "75")
        {
            labObj.prefabName = "chm_zenvano_040_JiQiPingSmall";
            labObj.type = "260";
            halfR = 0.02f;
        }
        else if (sss == "100")
        {
            labObj.prefabName = "chm_zenvano_040_JiQiPing";
            labObj.type = "225";
            halfR = 0.025f;
        }
        else if (sss == "125")
        {
            labObj.prefabName = "chm_zenvano_040_JiQiPingMiddle";
            labObj.type = "60";
            halfR = 0.03f;
        }
        else if (sss == "150")
        {
            labObj.prefabName = "chm_zenvano_040_JiQiPingBig";
            labObj.type = "100";
            halfR = 0.04f;
        }
        else
        {
            // With no matching prefix, mlType stays null and prefabName, type and halfR keep their
            // defaults.
            Debug.LogError("chm_zenvano_040_JiQiPing -- Awake -- sss is null");
        }

        //标签内容
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        // Reads the mass from the root's Rigidbody, so this prefab has to carry one when Awake
        // runs.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;
        labObj.isSeparateXZ = true;

        //控制参数
        labObj.limitPXType = 2; labObj.limitPYType = 2; labObj.limitPZType = 2;
        // The desktop bounds are pulled in by halfR on x and z only; with halfR 0.025 for "100", x
        // may range from desktopMin.x + 0.025 to desktopMax.x - 0.025.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1; labObj.limitEYType = 1; labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = Vector3.zero;

        //被关联参数
        Lab3D.LinkByProperty linkBy = new Lab3D.LinkByProperty();
        // A single link-by anchor named LinkByCenter that takes at most one linked item, with a
        // range of ±0.03 on x and z and ±0.05 on y; UpdateLinkByPropertys moves it to the
        // LinkByCenter child every frame.
        linkBy.linkType = "25";
        linkBy.linkNameSW = "LinkByCenter";
        linkBy.maxLinkCount = 1;
        linkBy.rangeMin.x = -0.03f;
        linkBy.rangeMax.x = 0.03f;
        linkBy.rangeMin.y = -0.05f;
        linkBy.rangeMax.y = 0.05f;
        linkBy.rangeMin.z = -0.03f;
        linkBy.rangeMax.z = 0.03f;
        labObj.linkByPropertys.Add(linkBy);

        //主动关联参数
        Lab3D.LinkToProperty linkTo = new Lab3D.LinkToProperty();
        // The four link-to entries of types 27 to 30 all start at the origin;
        // UpdateLinkToPropertys overwrites their positions with the root's world position each
        // frame.
        linkTo.linkType = "27";
        linkTo.linkNameSW = "JiQiPing";
        linkTo.position = new Vector3(0, 0, 0);
        linkTo.xRevType = 1;
        linkTo.rangeMin.x = 0;
        linkTo.yRevType = 1;
        linkTo.rangeMin.y = 0;
        linkTo.zRevType = 1;
        linkTo.rangeMin.z = 0;
        labObj.linkToPropertys.Add(linkTo);

        linkTo = new Lab3D.LinkToProperty();
        linkTo.linkType = "28";
        linkTo.linkNameSW = "JiQiPing";
        linkTo.position = new Vector3(0, 0, 0);
        linkTo.yRevType = 1;
        linkTo.ryRevType = 1;
        linkTo.rangeMin.y = 0;
        // The two smaller sizes get ry 0.02 and the two larger ones 0.01.
        if (mlType == "75" || mlType == "100")
        {
            linkTo.ry = 0.02f;
        }
        else
        {
            linkTo.ry = 0.01f;
        }
        labObj.linkToPropertys.Add(linkTo);

        linkTo = new Lab3D.LinkToProperty();
        linkTo.linkType = "29";
        linkTo.linkNameSW = "JiQiPing";
        linkTo.position = new Vector3(0, 0, 0);
        linkTo.yRevType = 1;
        linkTo.rangeMin.y = 0;
        labObj.linkToPropertys.Add(linkTo);

        linkTo = new Lab3D.LinkToProperty();
        linkTo.linkType = "30";
        linkTo.linkNameSW = "JiQiPing";
        linkTo.position = new Vector3(0, 0, 0);
        linkTo.yRevType = 1;
        linkTo.rangeMin.y = 0;
        labObj.linkToPropertys.Add(linkTo);

        Lab3D.AddTCBoxA(labObj, "JiQiPing");
        labObj.isMenuEnable = true;

        //菜单参数
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        // Nine entries; states start at 1 for entries 0 to 3 and at 2 for entries 4 to 8. Update
        // rewrites only entries 1 to 3, switching them between 1 and 0, and leaves any entry set
        // to -1 as it is.
        labObj.labMenu.iCount = 9;
        labObj.labMenu.strMenu = new string[9];
        labObj.labMenu.iMenuState = new int[9];
        labObj.labMenu.isShowing = false;
        labObj.labMenu.strMenu[0] = "属性设置";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "反应";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "开/关加热";
        labObj.labMenu.iMenuState[2] = 1;
        labObj.labMenu.strMenu[3] = "开/关磁子转动";
        labObj.labMenu.iMenuState[3] = 1;
        labObj.labMenu.strMenu[4] = "显示/隐藏水浴锅";
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = "显示/隐藏圆底烧瓶";
        labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.strMenu[6] = "显示/隐藏溶剂";
        labObj.labMenu.iMenuState[6] = 2;
        labObj.labMenu.strMenu[7] = "显示/隐藏溶剂小粒子";
        labObj.labMenu.iMenuState[7] = 2;
        labObj.labMenu.strMenu[8] = "删除";
        labObj.labMenu.iMenuState[8] = 2;
        labObj.settingDialogName = "SettingDialogJiQiPing";
        // Registered in the shared Lab3D.labObjs list, which the loading branch above removes
        // cover objects from.
        Lab3D.labObjs.Add(labObj);

        // The cover's script gets this label as its parent only when the component exists.
        if (script_BoLiPianInJiQiPing_S != null)
        {
            script_BoLiPianInJiQiPing_S.labObjParent = labObj;
        }
        // Gives floatDates[0] an initial 0 so the index exists; Start moves the cover to this x,
        // and LateUpdate writes the cover's local x back every frame.
        labObj.floatDates.Add(0f);
    }

    /// <summary>
    /// 生成Mesh之类需要时间处理的
    /// </summary>
    void Start()
    {
        labObj.chemContainer.isDissolving = true;
        psParticleSteam.Stop();
        // Only x comes from floatDates[0]; y and z keep the cover's current local values.
        gmeCubeBoLiPian.transform.localPosition = new Vector3(labObj.floatDates[0], gmeCubeBoLiPian.transform.localPosition.y, gmeCubeBoLiPian.transform.localPosition.z);

        //气体棉参数
        labObj.labRongQi.HRCount = 9;
        labObj.labRongQi.degStep = 6f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.018f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.003f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.0192f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.004f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.0195f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.0443f * initMeshScale;
        labObj.labRongQi.HRStep[3, 1] = 0.0198f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.058f * initMeshScale;
        labObj.labRongQi.HRStep[4, 1] = 0.0194f * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.0585f * initMeshScale;
        labObj.labRongQi.HRStep[5, 1] = 0.019f * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.0629f * initMeshScale;
        labObj.labRongQi.HRStep[6, 1] = 0.0132f * initMeshScale;
        labObj.labRongQi.HRStep[7, 0] = 0.0646f * initMeshScale;
        labObj.labRongQi.HRStep[7, 1] = 0.0125f * initMeshScale;
        labObj.labRongQi.HRStep[8, 0] = 0.0778f * initMeshScale;
        labObj.labRongQi.HRStep[8, 1] = 0.0144f * initMeshScale;

        //计算并生成Mesh
        labObj.labRongQi.CreatInitMesh(true, true, true);

        //气量棉参数
        labObj.labRongQi.HVCount = 3;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        int d;
        for (d = 0; d < labObj.labRongQi.HVCount; d++)
        {
            if (d == 0)
            {
                labObj.labRongQi.HVStep[d, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[d, 1] = 0f;
            }
            if (d == 1)
            {
                labObj.labRongQi.HVStep[d, 0] = 0.06f * initOtherScale;
                labObj.labRongQi.HVStep[d, 1] = 60f * float.Parse(mlType) / 60f;
            }
            if (d == 2)
            {
                labObj.labRongQi.HVStep[d, 0] = 0.0775f * initOtherScale;
                labObj.labRongQi.HVStep[d, 1] = 70f * float.Parse(mlType) / 60f;
            }
        }

        //体积棉参数
        labObj.labRongQi.QDCount = 2;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        for (d = 0; d < labObj.labRongQi.QDCount; d++)
        {
            if (d == 0)
            {
                labObj.labRongQi.QDStep[d, 0] = 90f;
                labObj.labRongQi.QDStep[d, 1] = 0f;
                labObj.labRongQi.QDStep[d, 2] = 0f;
            }
            if (d == 1)
            {
                labObj.labRongQi.QDStep[d, 0] = 28f;
                labObj.labRongQi.QDStep[d, 1] = 70f * float.Parse(mlType) / 60f;
                labObj.labRongQi.QDStep[d, 2] = 0f;
            }
        }
        // Three rows laid out symmetrically: angle -90 with +0.018 × initOtherScale, 0 with 0, and
        // 90 with -0.018 × initOtherScale.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        for (d = 0; d < labObj.labRongQi.QDSolidCount; d++)
        {
            if (d == 0)
            {
                labObj.labRongQi.QDSolidStep[d, 0] = -90f;
                labObj.labRongQi.QDSolidStep[d, 1] = 0.018f * initOtherScale;
            }
            if (d == 1)
            {
                labObj.labRongQi.QDSolidStep[d, 0] = 0f;
                labObj.labRongQi.QDSolidStep[d, 1] = 0f;
            }
            if (d == 2)
            {
                labObj.labRongQi.QDSolidStep[d, 0] = 90f;
                labObj.labRongQi.QDSolidStep[d, 1] = -0.018f * initOtherScale;
            }
        }

        //特有参数
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0159f * initOtherScale, 0.0775f * initOtherScale);
        labObj.labRongQi.yBottomQD = 0.002f;
        labObj.labRongQi.maxHeightQD = 0.0775f * initOtherScale + 0.05f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.0775f * initOtherScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.01f * initOtherScale;
        // fMaxV takes the last HVStep volume times 0.000001; for "100" that is about 116.67 ×
        // 0.000001 ≈ 0.0001167, and for "150" it is 175 × 0.000001 = 0.000175.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

        // initGasDX is called only after fMaxV has been set.
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.05f, 0);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.05f, 0);

        //设置粒子系统及其Shape和Emission
        labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
        labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
        labObj.labRongQi.psSolidQiPao.Stop();
        labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
        labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
        labObj.labRongQi.psLiquidQiPao.Stop();
        labObj.labRongQi.psFennerelDianTypeA = gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.emission;
        labObj.labRongQi.shapeFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.shape;
        labObj.labRongQi.psFennerelDianTypeA.Stop();
        labObj.labRongQi.psFennerelDianTypeB = gmePSFennerelDianTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.emFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.emission;
        labObj.labRongQi.shapeFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.shape;
        labObj.labRongQi.psFennerelDianTypeB.Stop();

        //固定相关设置
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // Position and velocity are corrected and link anchors refreshed before oldPosition and
        // oldEulerAngles are recorded, so the first LateUpdate finds no movement and moves no
        // particles.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        labObj.oldPosition = transform.position;
        labObj.oldEulerAngles = transform.eulerAngles;
        // One Update pass is run at once so that limits, seal state and meshes are set before the
        // first frame draws.
        Update();
    }

    /// <summary>
    /// LateUpdate for PS
    /// </summary>
    void LateUpdate()
    {
        // PSXiuZheng is called for each of the four systems with its child's local position; the
        // last argument is 0 for both bubble systems, 1 for type A and 2 for type B.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
        // Keeps the cover's current local x in floatDates[0], the value Start reads back.
        labObj.floatDates[0] = gmeCubeBoLiPian.transform.localPosition.x;

        // Particle shifting runs only in a frame where the root's position or Euler angles differ
        // from the values recorded at the end of the previous LateUpdate.
        if (labObj.oldPosition != gameObject.transform.position || labObj.oldEulerAngles != gameObject.transform.eulerAngles)
        {
            Vector3 newPosition = gameObject.transform.position;
            Vector3 newEulerAngles = gameObject.transform.eulerAngles;

            List<ParticleSystem> ps;
            ParticleSystem.Particle[] particles;
            // Goes over every system in Lab3D.psWorlds, not only this object's children, so
            // particles emitted elsewhere that lie inside this container are carried along too.
            ps = Lab3D.psWorlds;
            foreach (ParticleSystem p in ps)
            {
                //【非常重要】粒子系统(PS)位置同步修正器
                particles = new ParticleSystem.Particle[p.particleCount];
                int len, i;
                len = p.GetParticles(particles);
                Vector3 local;
                float waterDistance;
                for (i = 0; i < len; i++)
                {
                    //回到上一帧的位置判断粒子是否在此容器内
                    gameObject.transform.position = labObj.oldPosition;
                    gameObject.transform.eulerAngles = labObj.oldEulerAngles;

                    //在此容器内的粒子随容器移动
                    if (LabRongQi.WorldPositionInWitchRongQiByHRStep(null, particles[i].position, out waterDistance) == labObj)
                    {
                        local = transform.InverseTransformPoint(particles[i].position);
                        gameObject.transform.position = newPosition;
                        gameObject.transform.eulerAngles = newEulerAngles;
                        particles[i].position = transform.TransformPoint(local);
                    }
                }
                // Writes back only the len particles that GetParticles returned.
                p.SetParticles(particles, len);
            }

            // Restores the new pose after the loop, because the last particle may have left the
            // transform at the old pose.
            gameObject.transform.position = newPosition;
            gameObject.transform.eulerAngles = newEulerAngles;
        }
        // Saved every frame, moved or not, as the reference pose for the next comparison.
        labObj.oldPosition = gameObject.transform.position;
        labObj.oldEulerAngles = gameObject.transform.eulerAngles;
    }

    /// <summary>
    /// 每帧刷新Mesh
    /// </summary>
    void Update()
    {
        int i;
        GameObject gme;
        float r;

        //倒置时抬高限制位置
        if (labObj.labRongQi.isDaoZhi)
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y + 0.0778f * initMeshScale, Lab3D.labScene.desktopMin.z + halfR);
        }
        else
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        }

        //玻璃片
        if (gmeCubeBoLiPian.activeSelf)
        {
            // A parent that is not null means the cover is under this object, since this class
            // only ever parents it here or to nothing.
            if (gmeCubeBoLiPian.transform.parent != null)
            {
                //移出瓶口则脱离
                Vector3 v = gmeCubeBoLiPian.transform.localPosition;
                // Sliding the visible cover to 0.045 or more either side of centre detaches it;
                // the control then becomes type 1, rotated 90 on x, with bounds of x from -1.5 to
                // 1.5 and y from 0.0015 to 2.
                if ((v.x >= 0.045f || v.x <= -0.045f) && gmeCubeBoLiPian.GetComponent<MeshRenderer>().enabled)
                {
                    gmeCubeBoLiPian.transform.parent = null;
                    labObj.chemContainer.isMiFeng = false;
                    TC.type = 1;
                    TC.isCheckMinMax = true;
                    TC.rotate = new Vector3(90, 0, 0);
                    TC.max = new Vector3(1.5f, 2f, 0);
                    TC.min = new Vector3(-1.5f, 0.0015f, 0);
                }
            }
            else
            {
                //盖回瓶口
                Vector3 v2 = gmeCubeBoLiPian.transform.position;
                // The cover snaps back only when it lies within 0.045 horizontally of the bottle
                // and within 0.001 of the link centre's height, then takes the mouth's local height
                // for this size.
                if (Mathf.Abs(v2.x - transform.position.x) < 0.045f
                    && Mathf.Abs(v2.y - linkByCenter.transform.position.y) < 0.001f)
                {
                    // On snapping back, the cover takes the mouth height stored in TC.position for
                    // this size and the control returns to unchecked type 3 sliding.
                    gmeCubeBoLiPian.transform.parent = gmeObjMain.transform;
                    gmeCubeBoLiPian.transform.localPosition = new Vector3(gmeCubeBoLiPian.transform.localPosition.x, TC.position.y, gmeCubeBoLiPian.transform.localPosition.z);
                    TC.type = 3;
                    TC.isCheckMinMax = false;
                    labObj.chemContainer.isMiFeng = true;
                }
            }
        }

        // Sets isMiFeng from the cover's parent; the reset further down replaces this value in the
        // same frame.
        if (gmeCubeBoLiPian.transform.parent == transform)
        {
            labObj.chemContainer.isMiFeng = true;
        }
        else
        {
            labObj.chemContainer.isMiFeng = false;
        }

        //Fe3O4颗粒
        i = labObj.chemContainer.GetYPIndex("Fe3O4");
        if (i != -1)
        {
            r = labObj.chemContainer.yp_mol[i];
            // A piece is added only while fewer than 100 exist and the mole amount is more than
            // 0.00005 above fFe3O4; removal is checked even at 100. Example: fFe3O4 0.0001 and r
            // 0.0003 adds one piece and sets fFe3O4 to 0.0003; a rise of 0.00004 adds none.
            if (gmeFe3O4s.Count < 100 || fFe3O4 - r > 0.00005f)
            {
                if (r - fFe3O4 > 0.00005f)
                {
                    //增加
                    gme = (GameObject.Instantiate(Resources.Load("Fe3O4"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject);
                    gme.name = "Fe3O4";
                    gme.transform.parent = gameObject.transform;
                    // x and z each use their own random radius of up to initMeshScale × 0.016 and
                    // their own random angle, at a height of 0.003 × initMeshScale above the root.
                    gme.transform.localPosition = new Vector3(Random.Range(0, initMeshScale) * 0.016f * Mathf.Cos(Random.Range(0, Mathf.PI * 2)), 0.003f * initMeshScale, Random.Range(0, initMeshScale) * 0.016f * Mathf.Sin(Random.Range(0, Mathf.PI * 2)));
                    // Uniform scale between 0.5 and 1.5 applied to all three axes.
                    float s = Random.Range(0.5f, 1.5f);
                    gme.transform.localScale = new Vector3(s, s, s);
                    fFe3O4 = r;
                    gmeFe3O4s.Add(gme);
                }
                else if (fFe3O4 - r > 0.00005f)
                {
                    //减少
                    if (gmeFe3O4s.Count > 0)
                    {
                        // Each drop of more than 0.00005 removes only the last piece added, one
                        // per frame, and fFe3O4 follows r even when the list is already empty.
                        Destroy(gmeFe3O4s[gmeFe3O4s.Count - 1]);
                        gmeFe3O4s.RemoveAt(gmeFe3O4s.Count - 1);
                    }
                    fFe3O4 = r;
                }
            }
            // Below 0.00001 mol every piece is destroyed at once; fFe3O4 keeps its last value.
            if (r < 0.00001f)
            {
                for (int iam = 0; iam < gmeFe3O4s.Count; iam++)
                {
                    Destroy(gmeFe3O4s[iam]);
                }
                gmeFe3O4s.Clear();
            }
        }
        else
        {
            for (int iam = 0; iam < gmeFe3O4s.Count; iam++)
            {
                Destroy(gmeFe3O4s[iam]);
            }
            gmeFe3O4s.Clear();
        }

        // From here on isMiFeng is worked out again: it starts false, and only the linked-item
        // check or a centred cover below can set it true.
        labObj.chemContainer.isMiFeng = false;
        // The cover is turned back on each frame and Lab3D.UpdatePlayerAndPlayerControl is called
        // after each change to its active state; the linked check below can turn it off again in
        // the same frame.
        if (!gmeCubeBoLiPian.activeSelf)
        {
            gmeCubeBoLiPian.SetActive(true);
            Lab3D.UpdatePlayerAndPlayerControl();
        }

        //检查瓶口关联的物体是否密封
        for (i = 0; i < labObj.linkedBys.Count; i++)
        {
            LabObject linkedObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            if (!(Vector3.Distance(linkedObj.gmeObj.transform.position, linkByCenter.transform.position) < 0.001))
                continue;

            if (linkedObj.name.StartsWith("玻璃漏斗"))
            {
                labObj.chemContainer.isMiFeng = true;
                break;
            }
            if (linkedObj.name.StartsWith("单孔橡皮塞"))
            {
                // A stopper seals only when at least as many items are linked into it as its
                // prefix's hole count; a two-hole stopper with one tube has Count 1, which is not
                // more than 1, so it does not seal.
                if (linkedObj.linkedBys.Count > 0) labObj.chemContainer.isMiFeng = true;
                break;
            }
            if (linkedObj.name.StartsWith("双孔橡皮塞"))
            {
                if (linkedObj.linkedBys.Count > 1) labObj.chemContainer.isMiFeng = true;
                break;
            }
            if (linkedObj.name.StartsWith("三孔橡皮塞"))
            {
                if (linkedObj.linkedBys.Count > 2) labObj.chemContainer.isMiFeng = true;
                break;
            }
        }

        //有关联物体时隐藏玻璃片
        if (labObj.linkedBys.Count > 0 && gmeCubeBoLiPian.activeSelf)
        {
            gmeCubeBoLiPian.SetActive(false);
            Lab3D.UpdatePlayerAndPlayerControl();
        }

        //玻璃片盖在瓶口中央则密封
        if (gmeCubeBoLiPian.activeSelf && gmeCubeBoLiPian.transform.parent == transform)
        {
            Vector3 v3 = gmeCubeBoLiPian.transform.localPosition;
            if (v3.x >= -0.01f && v3.x <= 0.01f && gmeCubeBoLiPian.GetComponent<MeshRenderer>().enabled)
            {
                labObj.chemContainer.isMiFeng = true;
            }
        }

        //菜单状态
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (labObj.labRongQi.isQingDao) labObj.labMenu.iMenuState[1] = 0;
            }
            if (labObj.labMenu.iMenuState[2] != -1)
            {
                labObj.labMenu.iMenuState[2] = 1;
                if (labObj.labRongQi.isDaoZhi || labObj.labRongQi.isQingDao) labObj.labMenu.iMenuState[2] = 0;
            }
            if (labObj.labMenu.iMenuState[3] != -1)
            {
                labObj.labMenu.iMenuState[3] = 1;
                if (labObj.labRongQi.isDaoZhi)
                {
                    if (labObj.labMenu.iMenuState[1] != -1) labObj.labMenu.iMenuState[1] = 0;
                    labObj.labMenu.iMenuState[3] = 0;
                }
            }
        }

        //倒置
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.isDaoZhi)
        {
            labObj.labRongQi.isForceDeg = true;
            labObj.labRongQi.forceDeg = 180f;
            Vector3 vCenter = gameObject.transform.TransformPoint(new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2f - 0.0006f, 0));
            // Turning back by the current z angle and then resetting to identity before turning
            // 180 keeps the pivot point fixed while the result does not depend on any earlier
            // tilt.
            labObj.gmeObj.transform.RotateAround(vCenter, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
            labObj.gmeObj.transform.rotation = Quaternion.identity;
            labObj.gmeObj.transform.RotateAround(vCenter, Vector3.forward, labObj.labRongQi.forceDeg);
            // When the attached cover sits below world y 0.0065, the whole object is lifted by
            // 0.0065.
            if (gmeCubeBoLiPian.transform.position.y < 0.0065f && gmeCubeBoLiPian.transform.parent == transform)
            {
                //刷新关联的位置
                labObj.gmeObj.transform.position += new Vector3(0, 0.0065f, 0);
            }
        }

        //溶质处理(倒置时未密封则倒出)
        if (labObj.labRongQi.isDaoZhi)
        {
            // While inverted, entries whose wutai starts with the first prefix are always emptied;
            // entries in the four listed states are emptied only when isMiFeng is false and
            // isDaoZhiAndInWater is not set.
            for (i = 0; i < labObj.chemContainer.yp.Count; i++)
            {
                if (labObj.chemContainer.yp[i].wutai.StartsWith("固体颜料"))
                {
                    labObj.chemContainer.yp_zhiliang[i] = 0f;
                    labObj.chemContainer.yp_tiji[i] = 0f;
                    labObj.chemContainer.yp_mol[i] = 0f;
                    labObj.chemContainer.yp_zhiliang_bl[i] = string.Empty;
                    labObj.chemContainer.yp_mol_bl[i] = string.Empty;
                    labObj.chemContainer.iType[i] = 0;
                    labObj.chemContainer.chendian_mol[i] = 0f;
                    labObj.chemContainer.chendian_mol_add[i] = 0f;
                    labObj.chemContainer.chendian_mol_reduce[i] = 0f;
                }
                if (!labObj.chemContainer.isMiFeng && !labObj.labRongQi.isDaoZhiAndInWater
                    && (labObj.chemContainer.yp[i].wutai.StartsWith("液态")
                    || labObj.chemContainer.yp[i].wutai.StartsWith("固态")
                    || labObj.chemContainer.yp[i].wutai.StartsWith("粉末")
                    || labObj.chemContainer.yp[i].wutai.StartsWith("颗粒")))
                {
                    labObj.chemContainer.yp_zhiliang[i] = 0f;
                    labObj.chemContainer.yp_tiji[i] = 0f;
                    labObj.chemContainer.yp_mol[i] = 0f;
                    labObj.chemContainer.yp_zhiliang_bl[i] = string.Empty;
                    labObj.chemContainer.yp_mol_bl[i] = string.Empty;
                    labObj.chemContainer.iType[i] = 0;
                    labObj.chemContainer.chendian_mol[i] = 0f;
                    labObj.chemContainer.chendian_mol_add[i] = 0f;
                    labObj.chemContainer.chendian_mol_reduce[i] = 0f;
                }
            }
            // Inverted, every link-to entry except type "26" is turned off; upright, all are
            // turned back on each frame.
            foreach (Lab3D.LinkToProperty a in labObj.linkToPropertys)
            {
                if (a.linkType != "26")
                {
                    a.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkToProperty a in labObj.linkToPropertys)
            {
                a.isEnable = true;
            }
        }

        //释放Mesh
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

        //液体产生泡泡
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);

        //沉淀
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

        //产生蒸汽
        if (labObj.chemContainer.isMiFeng)
        {
            psParticleSteam.Stop();
        }
        else
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }

        //处理清倒反应
        labObj.labRongQi.DealQingDao(labObj, 0f);

        //残液回收
        labObj.labRongQi.DealYiChu(labObj);

        //质量修改
        labObj.mass = 0;
        Rigidbody dt;
        dt = labObj.gmeObj.GetComponent<Rigidbody>();
        if (dt != null)
        {
            labObj.mass = dt.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        //关联的所有物体质量
        foreach (Lab3D.LinkedBy a in labObj.linkedBys)
        {
            LabObject linkedObj = Lab3D.FindLabObjectByGuid(a.linkByGuid);
            // A linked item being dragged (mouseState 1 on the ShotPlayer layer) is left out of
            // the total.
            if (Lab3D.mouseState == 1 && linkedObj.gmeObj.layer == LayerMask.NameToLayer("ShotPlayer"))
                continue;
            labObj.mass += linkedObj.mass;
        }

        //刚体
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        // While this object is dragged, pouring or inverted, gravity is off, the body is put to
        // sleep and velocity is zeroed so the forced pose is not disturbed by physics.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("ShotPlayer") && Lab3D.mouseState == 1)
            || labObj.labRongQi.isQingDao || labObj.labRongQi.isDaoZhi)
        {
            if (rb != null)
            {
                rb.useGravity = false;
                rb.isKinematic = false;
                rb.Sleep();
                rb.velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            if (rb != null)
            {
                rb.useGravity = labObj.isUseGravity;
                rb.isKinematic = labObj.isKinematic;
                rb.WakeUp();
                // Otherwise the body is woken and keeps only its vertical velocity, so it cannot
                // slide on x or z.
                rb.velocity = new Vector3(0, rb.velocity.y, 0);
            }
        }

        //阴影
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("ShotPlayer"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        //更新关联数据
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    /// <summary>
    /// 刷新主要关联坐标
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        // Writes the LinkByCenter world position into linkByPropertys[0], the first link-by entry
        // added in Awake.
        if (linkByCenter != null)
        {
            labObj.linkByPropertys[0].position = linkByCenter.transform.position;
        }
    }

    /// <summary>
    /// 刷新仪器本身关联坐标
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        // Every link-to entry takes the root's world position, with no offset.
        foreach (Lab3D.LinkToProperty a in labObj.linkToPropertys)
        {
            a.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// 刷新与自己关联物体的变换信息
    /// 以自己带状态
    /// </summary>
    public void UpdateTransFormForLink()
    {
        // Returns at once while this object is dragged, so the dragged pose is not overridden by a
        // link.
        if (gmeObjMain.layer == LayerMask.NameToLayer("ShotPlayer") && Lab3D.mouseState == 1)
        {
            return;//被拖动中,返回
        }
        foreach (Lab3D.LinkedTo a in labObj.linkedTos)
        {
            // For any link type other than "26" the body becomes kinematic and is placed at the
            // linked property's position plus the stored relative offset.
            if (a.linkType != "26")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = a.linkByProperty.position + a.relativePosition;
                continue;
            }
            // A type "26" link applies only while this object is on the ShotPlayer layer or has
            // exactly one linked-to entry; it then copies only the z of the linked object.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("ShotPlayer") && labObj.linkedTos.Count != 1)
                continue;
            if (Lab3D.FindLabObjectByGuid(a.guid) == null)
                continue;

            GameObject linkedGmeObj = Lab3D.FindLabObjectByGuid(a.guid).gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedGmeObj.transform.position.z);
        }
    }
}
