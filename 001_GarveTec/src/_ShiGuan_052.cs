/*
 * Drives one lab container object in a Unity scene. Awake finds its child objects, picks one of
 * six size variants from the object's name prefix, and registers a LabObjectChem with position
 * limits, link points and a ten-entry menu in Lab3D.labObjs. Start fills the labRongQi tables,
 * scaled to the body's size, caches the particle systems, and then runs Update once early. Each
 * Update recomputes isMiFeng and the menu states, forces the tilt, draws contents and particle
 * effects, and runs a timed swing through a temporary pivot. It then re-syncs link points, follows
 * linked objects and clamps position and velocity. The labObj instance is the state every method
 * shares, and the trigger callbacks keep its collider list current.
 */
using UnityEngine;

public partial class _ShiGuan_052 : MonoBehaviour
{
    #region Public

    /// <summary>
    /// Child whose name starts with "Body". Its local scale, divided by fixed reference values,
    /// gives initMeshScaleX and initMeshScaleY, and each Update switches its Renderer's shadow
    /// mode.
    /// </summary>
    private GameObject gmeBody;
    /// <summary>
    /// World position feeds linkToPropertys 0, 1 and 3. UpdateTransFormForLink uses its local
    /// position as an offset so this point, not the root, lands on a link target.
    /// </summary>
    private GameObject linkToCenter;
    /// <summary>
    /// World positions are copied into linkByPropertys[0] and [1]. The first is also the point the
    /// isMiFeng distance test measures from.
    /// </summary>
    private GameObject linkByCenterShiGuanKou;
    private GameObject linkByCenterShiGuanDi;
    /// <summary>
    /// Pivot that exists only for one swing. It is instantiated when a swing starts and destroyed
    /// when lifeTimeZD has passed.
    /// </summary>
    private GameObject gmeShake;

    private GameObject gmeLiquidMesh;
    /// <summary>
    /// Equals 1 when the body's x scale is exactly 0.024. Every horizontal size in Start is
    /// multiplied by it.
    /// </summary>
    private float initMeshScaleX;
    private float initMeshScaleY;
    /// <summary>
    /// fml divided by 98.125, so variant F gives 1 and variant A gives 6.28 / 98.125 ≈ 0.064.
    /// Volume values in Start scale with it.
    /// </summary>
    private float initmlScale;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots, filled in Awake from children named "SolidKeLi0" to "SolidKeLi9" and handed by
    /// ref to DrawAll.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];

    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;

    /// <summary>
    /// Public field assigned from outside. Start calls Stop on it, so it must be set before Start
    /// runs.
    /// </summary>
    public ParticleSystem psParticleSteam;

    private GameObject gmePSFennerelDianTypeA;
    private GameObject gmePSFennerelDianTypeB;
    private LabObjectChem labObj;

    /// <summary>
    /// Two-digit prefix, such as "01", is parsed as a number to set the swing pivot height.
    /// </summary>
    private string mlType;
    private float fml;
    /// <summary>
    /// Margin taken off the desktop bounds on x and z. It is 0.03 for every variant.
    /// </summary>
    private float halfR;
    /// <summary>
    /// Time.time when the current swing began. It is compared with lifeTimeZD to end the swing.
    /// </summary>
    private float startTimeZD;

    /// <summary>
    /// True from pivot creation until the swing ends. It stops a second pivot being created while
    /// isZhenDang stays true.
    /// </summary>
    bool isShaking = false;
    Vector3 backupPosition, backupeulerAngles; // pose kept while shaking

    /// <summary>
    /// Builds labObj and its fixed configuration. Start depends on initMeshScaleX/Y, initmlScale
    /// and labObj set here.
    /// </summary>
    private void Awake()
    {
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "Body");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeB");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDianTypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDianTypeB");
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "LinkCenter");
        linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gameObject, "LinkShiGuanKouAndShiGuanDi");
        linkByCenterShiGuanDi = Lab3D.GetChildGameObjectStartsWith(gameObject, "LinkChemContainerAndShiGuanDi");

        // The name prefix picks the variant, and the object is renamed with the next ObjNameNO,
        // keeping the prefix. If no prefix matches, mlType stays null, fml stays 0, and the switch
        // below logs an error.
        if (gameObject.name.StartsWith("ShiGuanA"))
        {
            mlType = "01_TypeA";
            fml = 6.28f;
            gameObject.name = "ShiGuanA_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("ShiGuanB"))
        {
            mlType = "02_TypeB";
            fml = 10.85f;
            gameObject.name = "ShiGuanB_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("ShiGuanC"))
        {
            mlType = "03_TypeC";
            fml = 21.2f;
            gameObject.name = "ShiGuanC_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("ShiGuanD"))
        {
            mlType = "04_TypeD";
            fml = 36.6f;
            gameObject.name = "ShiGuanD_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("ShiGuanE"))
        {
            mlType = "05_TypeE";
            fml = 50.24f;
            gameObject.name = "ShiGuanE_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("ShiGuanF"))
        {
            mlType = "06_TypeF";
            fml = 98.125f;
            gameObject.name = "ShiGuanF_" + Lab3D.ObjNameNO++;
        }

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "LiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "GasMesh");
        // Both ratios are 1 for a body at the reference scale. A body twice as wide gives
        // initMeshScaleX = 2, doubling every x size set in Start.
        initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
        initmlScale = fml / 98.125f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "SolidMeshFenMo");

        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "SolidKeLi" + i);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        // ObjNameNO was post-incremented above, so ObjNameNO - 1 is the same number used in the
        // new name.
        labObj.showName = "ShiGuan " + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.chemContainer.labObj = labObj;

        // All six branches set the same halfR. They differ only in the prefab and type strings.
        switch (mlType)
        {
            case "01_TypeA":
                labObj.prefabName = "ShiGuanA.prefab";
                labObj.type = "ShiGuanTypeA";
                halfR = 0.03f;
                break;
            case "02_TypeB":
                labObj.prefabName = "ShiGuanB.prefab";
                labObj.type = "ShiGuanTypeB";
                halfR = 0.03f;
                break;
            case "03_TypeC":
                labObj.prefabName = "ShiGuanC.prefab";
                labObj.type = "ShiGuanTypeC";
                halfR = 0.03f;
                break;
            case "04_TypeD":
                labObj.prefabName = "ShiGuanD.prefab";
                labObj.type = "ShiGuanTypeD";
                halfR = 0.03f;
                break;
            case "05_TypeE":
                labObj.prefabName = "ShiGuanE.prefab";
                labObj.type = "ShiGuanTypeE";
                halfR = 0.03f;
                break;
            case "06_TypeF":
                labObj.prefabName = "ShiGuanF.prefab";
                labObj.type = "ShiGuanTypeF";
                halfR = 0.03f;
                break;
            default:
                Debug.LogError("Unknown mlType");
                break;
        }

        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.mass = rigidbody.mass;
        }
        else
        {
            labObj.mass = 1f;
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Only x and z are narrowed by halfR, keeping the centre at least 0.03 inside the desktop
        // edges. The y bounds are used unchanged.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;
        labObj.limitAVXType = 1;
        labObj.limitAVYType = 1;
        labObj.limitAVZType = 1;
        labObj.limitMinAngleVelocity = Vector3.zero;

        {
            // Becomes linkByPropertys[0]. UpdateLinkByPropertys rewrites entries 0 and 1 by index,
            // so the order of these two additions matters.
            Lab3D.LinkByProperty l = new Lab3D.LinkByProperty();
            l.linkType = "LinkByShiGuanKou";
            l.linkNameSW = "LinkShiGuanKouAndShiGuanDi";
            l.maxLinkCount = 1;
            l.rangeMin.x = -0.02f;
            l.rangeMax.x = 0.02f;
            l.rangeMin.y = -0.05f;
            l.rangeMax.y = 0.03f;
            l.rangeMin.z = -0.02f;
            l.rangeMax.z = 0.02f;
            labObj.linkByPropertys.Add(l);
        }
        {//下方连接点
            Lab3D.LinkByProperty l = new Lab3D.LinkByProperty();
            l.linkType = "LinkByShiGuanDi";
            l.linkNameSW = "LinkChemContainerAndShiGuanDi";
            l.maxLinkCount = 1;
            l.rangeMin.x = -0.003f;
            l.rangeMax.x = 0.003f;
            l.rangeMin.y = -0.05f;
            l.rangeMax.y = 0.03f;
            l.rangeMin.z = -0.003f;
            l.rangeMax.z = 0.003f;
            labObj.linkByPropertys.Add(l);
        }
        {
            // linkToPropertys[0]. Update disables it whenever intDates[0] is neither 0 nor 180.
            // The y range widens with the variant, from ±0.04 for A to ±0.1 for F, and
            // rangeMin/Max and _rangeMin/Max always match.
            Lab3D.LinkToProperty l = new Lab3D.LinkToProperty();
            l.linkType = "LinkToShiGuanKouA";
            l.linkNameSW = "LinkCenter";
            l.position = gameObject.transform.position;
            l.yRevType = 2;
            if (mlType == "01_TypeA")
            {
                l.rangeMin.y = -0.04f;
                l.rangeMax.y = 0.04f;
                l._rangeMin.y = -0.04f;
                l._rangeMax.y = 0.04f;
            }
            else if (mlType == "02_TypeB")
            {
                l.rangeMin.y = -0.048f;
                l.rangeMax.y = 0.048f;
                l._rangeMin.y = -0.048f;
                l._rangeMax.y = 0.048f;
            }
            else if (mlType == "03_TypeC")
            {
                l.rangeMin.y = -0.06f;
                l.rangeMax.y = 0.06f;
                l._rangeMin.y = -0.06f;
                l._rangeMax.y = 0.06f;
            }
            else if (mlType == "04_TypeD")
            {
                l.rangeMin.y = -0.072f;
                l.rangeMax.y = 0.072f;
                l._rangeMin.y = -0.072f;
                l._rangeMax.y = 0.072f;
            }
            else if (mlType == "05_TypeE")
            {
                l.rangeMin.y = -0.08f;
                l.rangeMax.y = 0.08f;
                l._rangeMin.y = -0.08f;
                l._rangeMax.y = 0.08f;
            }
            else if (mlType == "06_TypeF")
            {
                l.rangeMin.y = -0.1f;
                l.rangeMax.y = 0.1f;
                l._rangeMin.y = -0.1f;
                l._rangeMax.y = 0.1f;
            }
            l.ryRevType = 1;
            l.ry = 0;
            l.isCheckByColliderTrigger = true;
            labObj.linkToPropertys.Add(l);
        }
        {
            // linkToPropertys[1] has the same ranges as entry 0 under another link type. The
            // intDates[0] rule does not disable it.
            Lab3D.LinkToProperty l = new Lab3D.LinkToProperty();
            l.linkType = "LinkToShiGuanKouB";
            l.linkNameSW = "LinkCenter";
            l.position = gameObject.transform.position;
            l.yRevType = 2;
            if (mlType == "01_TypeA")
            {
                l.rangeMin.y = -0.04f;
                l.rangeMax.y = 0.04f;
                l._rangeMin.y = -0.04f;
                l._rangeMax.y = 0.04f;
            }
            else if (mlType == "02_TypeB")
            {
                l.rangeMin.y = -0.048f;
                l.rangeMax.y = 0.048f;
                l._rangeMin.y = -0.048f;
                l._rangeMax.y = 0.048f;
            }
            else if (mlType == "03_TypeC")
            {
                l.rangeMin.y = -0.06f;
                l.rangeMax.y = 0.06f;
                l._rangeMin.y = -0.06f;
                l._rangeMax.y = 0.06f;
            }
            else if (mlType == "04_TypeD")
            {
                l.rangeMin.y = -0.072f;
                l.rangeMax.y = 0.072f;
                l._rangeMin.y = -0.072f;
                l._rangeMax.y = 0.072f;
            }
            else if (mlType == "05_TypeE")
            {
                l.rangeMin.y = -0.08f;
                l.rangeMax.y = 0.08f;
                l._rangeMin.y = -0.08f;
                l._rangeMax.y = 0.08f;
            }
            else if (mlType == "06_TypeF")
            {
                l.rangeMin.y = -0.1f;
                l.rangeMax.y = 0.1f;
                l._rangeMin.y = -0.1f;
                l._rangeMax.y = 0.1f;
            }
            l.ryRevType = 1;
            l.ry = 0;
            l.isCheckByColliderTrigger = true;
            labObj.linkToPropertys.Add(l);
        }
        {
            // linkToPropertys[2] is positioned at the object's root rather than LinkCenter.
            // UpdateTransFormForLink places links of this type without the LinkCenter offset.
            Lab3D.LinkToProperty l = new Lab3D.LinkToProperty();
            l.linkType = "LinkShiGuanKouAndShiGuanKouLine";
            l.linkNameSW = "LinkToSide";
            l.position = gameObject.transform.position;
            l.xRevType = 1;
            l.yRevType = 1;
            l.zRevType = 1;
            l.rangeMin = new Vector3(0, 0, 0);
            l.isCheckByColliderTrigger = false;
            labObj.linkToPropertys.Add(l);
        }

        Lab3D.AddTCBoxA(labObj, "LinkCenter");
        // intDates[0] is the target tilt. It starts at 0, and Update compares it with 0, -45, -95
        // and 180.
        labObj.intDates.Add(0);
        labObj.isMenuEnable = false;

        // Ten entries, and only 0 to 2 start at 1. Update's auto control recomputes just those
        // three and never touches an entry holding -1. The menu offset scales with initMeshScaleX
        // on both x and y.
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScaleX, 30 * initMeshScaleX, 0);
        labObj.labMenu.iCount = 10;
        labObj.labMenu.strMenu = new string[10];
        labObj.labMenu.iMenuState = new int[10];
        labObj.labMenu.strMenu[0] = "切换液体";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "当前液体";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "正向倾倒";
        labObj.labMenu.iMenuState[2] = 1;
        labObj.labMenu.strMenu[3] = "反向倾倒";
        labObj.labMenu.iMenuState[3] = -1;
        labObj.labMenu.strMenu[4] = "移除";
        labObj.labMenu.iMenuState[4] = -1;
        labObj.labMenu.strMenu[5] = "还原物体";
        labObj.labMenu.iMenuState[5] = -1;
        labObj.labMenu.strMenu[6] = "使用辅助";
        labObj.labMenu.iMenuState[6] = -1;
        labObj.labMenu.strMenu[7] = "重置体积质量";
        labObj.labMenu.iMenuState[7] = -1;
        labObj.labMenu.strMenu[8] = "红外线设置";
        labObj.labMenu.iMenuState[8] = -1;
        labObj.labMenu.strMenu[9] = "光线轨迹颜色";
        labObj.labMenu.iMenuState[9] = -1;

        labObj.settingDialogName = "0玩意/0实管.prefab";

        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>
    /// Runs after Awake and before the first frame. The tables must be filled before each labRongQi
    /// call that follows them.
    /// </summary>
    private void Start()
    {
        psParticleSteam.Stop();

        labObj.labRongQi.HRCount = 10;
        labObj.labRongQi.degStep = 3.0f;

        // Ten rows. Column 0 rises and scales with the body's y, and column 1 scales with its x.
        // The table is complete before CreatInitMesh reads it. The last row jumps to 0.1991 while
        // column 1 holds at 0.0113.
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        {
            int i = 0;
            labObj.labRongQi.HRStep[i, 0] = 0.002f * initMeshScaleY;
            labObj.labRongQi.HRStep[i, 1] = 0.0031f * initMeshScaleX;
        }
        {
            int i = 1;
            labObj.labRongQi.HRStep[i, 0] = 0.003f * initMeshScaleY;
            labObj.labRongQi.HRStep[i, 1] = 0.0062f * initMeshScaleX;
        }
        {
            int i = 2;
            labObj.labRongQi.HRStep[i, 0] = 0.004f * initMeshScaleY;
            labObj.labRongQi.HRStep[i, 1] = 0.0075f * initMeshScaleX;
        }
        {
            int i = 3;
            labObj.labRongQi.HRStep[i, 0] = 0.005f * initMeshScaleY;
            labObj.labRongQi.HRStep[i, 1] = 0.0085f * initMeshScaleX;
        }
        {
            int i = 4;
            labObj.labRongQi.HRStep[i, 0] = 0.006f * initMeshScaleY;
            labObj.labRongQi.HRStep[i, 1] = 0.00935f * initMeshScaleX;
        }
        {
            int i = 5;
            labObj.labRongQi.HRStep[i, 0] = 0.007f * initMeshScaleY;
            labObj.labRongQi.HRStep[i, 1] = 0.01f * initMeshScaleX;
        }
        {
            int i = 6;
            labObj.labRongQi.HRStep[i, 0] = 0.008f * initMeshScaleY;
            labObj.labRongQi.HRStep[i, 1] = 0.0106f * initMeshScaleX;
        }
        {
            int i = 7;
            labObj.labRongQi.HRStep[i, 0] = 0.009f * initMeshScaleY;
            labObj.labRongQi.HRStep[i, 1] = 0.0111f * initMeshScaleX;
        }
        {
            int i = 8;
            labObj.labRongQi.HRStep[i, 0] = 0.01f * initMeshScaleY;
            labObj.labRongQi.HRStep[i, 1] = 0.0113f * initMeshScaleX;
        }
        {
            int i = 9;
            labObj.labRongQi.HRStep[i, 0] = 0.1991f * initMeshScaleY;
            labObj.labRongQi.HRStep[i, 1] = 0.0113f * initMeshScaleX;
        }

        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Two rows pairing a y-scaled value with a volume. Row 1's volume, 98 × initmlScale,
        // becomes fMaxV after × 0.000001. Variant F gives 98e-6, and variant A gives 6.272 × 1e-6.
        labObj.labRongQi.HVCount = 2;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.001f * initMeshScaleY;
        labObj.labRongQi.HVStep[0, 1] = 0;
        labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
        labObj.labRongQi.HVStep[1, 1] = 98f * initmlScale;

        // Six rows. Column 0 falls from 90 to 30 while column 1 rises from 0 to 98 × initmlScale,
        // ending at HVStep's top volume. Column 2 is 0 in every row.
        labObj.labRongQi.QDCount = 6;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        {
            int i = 0;
            labObj.labRongQi.QDStep[i, 0] = 90f;
            labObj.labRongQi.QDStep[i, 1] = 0f;
            labObj.labRongQi.QDStep[i, 2] = 0;
        }
        {
            int i = 1;
            labObj.labRongQi.QDStep[i, 0] = 85f;
            labObj.labRongQi.QDStep[i, 1] = 30f * initmlScale;
            labObj.labRongQi.QDStep[i, 2] = 0;
        }
        {
            int i = 2;
            labObj.labRongQi.QDStep[i, 0] = 80f;
            labObj.labRongQi.QDStep[i, 1] = 60f * initmlScale;
            labObj.labRongQi.QDStep[i, 2] = 0;
        }
        {
            int i = 3;
            labObj.labRongQi.QDStep[i, 0] = 75f;
            labObj.labRongQi.QDStep[i, 1] = 80f * initmlScale;
            labObj.labRongQi.QDStep[i, 2] = 0;
        }
        {
            int i = 4;
            labObj.labRongQi.QDStep[i, 0] = 70f;
            labObj.labRongQi.QDStep[i, 1] = 90f * initmlScale;
            labObj.labRongQi.QDStep[i, 2] = 0;
        }
        {
            int i = 5;
            labObj.labRongQi.QDStep[i, 0] = 30f;
            labObj.labRongQi.QDStep[i, 1] = 98f * initmlScale;
            labObj.labRongQi.QDStep[i, 2] = 0;
        }

        // Symmetric rows, ±95.1 with opposite-signed x offsets around an all-zero middle row.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
        labObj.labRongQi.QDSolidStep[1, 0] = 0f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;

        // Update also reads qingDaoPoint.y, using half of it as the height of the pivot it rotates
        // about.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * 1 * initMeshScaleX, 0.1991f * initMeshScaleY);
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
        labObj.labRongQi.maxHeightQD = 0.25f * 1 * initMeshScaleX;
        labObj.labRongQi.SQXb2 = 0.2f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1988f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisR = 0.009f * 1 * initMeshScaleX;
        // Reads the last HVStep row, so it must follow that table. initGasDX runs only after fMaxV
        // is set.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.01f, 0);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.01f, 0);

        // For each of the four systems, the emission and shape modules are cached into labRongQi
        // and the system is stopped, so none plays at start.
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

        // Reapplies the pose saved in Awake. Rotation is reset to identity before Rotate, so
        // eulerAngles0 is applied absolutely rather than added to the current rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Applies the flags chosen in Awake, which are both false.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // Clamps the pose and then syncs link points, so the first Update starts from a position
        // inside the limits.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Start precedes the first Update, so on the first frame Update runs twice, and meshes,
        // effects and links are set up before any frame renders.
        Update();
    }

    /// <summary>
    /// Only objects on the trigger layer are tracked. Each enter appends without a duplicate check,
    /// and each exit removes one matching entry.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer(ShuJuJieGou.StrLayTrigger))
        {
            labObj.gmeLinkByColliders.Add(other.gameObject);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer(ShuJuJieGou.StrLayTrigger))
        {
            for (int i = 0; i < labObj.gmeLinkByColliders.Count; i++)
            {
                if (labObj.gmeLinkByColliders[i] == other.gameObject)
                {
                    labObj.gmeLinkByColliders.RemoveAt(i);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Runs after every Update, so it sees the pose Update left. Iterations 0 to 3 call PSXiuZheng
    /// on the two QiPao systems (mode 0) and on FennerelDian A (1) and B (2). Iterations 4 and 5
    /// reach default and do nothing.
    /// </summary>
    private void LateUpdate()
    {
        for (int i = 0; i < 6; i++)
        {
            switch (i)
            {
                case 0:
                    LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
                    break;
                case 1:
                    LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
                    break;
                case 2:
                    LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
                    break;
                case 3:
                    LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
                    break;
                default:
                    break;
            }
        }
    }

    private void Update()
    {
        // isMiFeng is recomputed every frame. It becomes true only when the first linked-by object
        // named "SealPrefix…" that has its own linkedBys sits within 0.001 of the ShiGuanKou
        // point. The loop breaks at that first candidate whether or not the distance test passes.
        labObj.chemContainer.isMiFeng = false;
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            LabObject linkedLabObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            if (linkedLabObj.name.StartsWith("SealPrefix") && linkedLabObj.linkedBys.Count > 0)
            {
                if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, linkedLabObj.gmeObj.transform.position) < 0.001f)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
        }

        // The link-enable block near the end reapplies this rule after it sets every entry.
        if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
        {
            labObj.linkToPropertys[0].isEnable = false;
        }

        // Entry 0 drops to 0 if isMiFeng, isQingDao or isDaoZhi is set, if anything links by, or
        // if linkedTos has more than one entry or one whose type isn't
        // "LinkChemContainerAndShiGuanKou". Entry 1 is 1 only while isDaoZhi or isQingDao holds.
        // Entry 2 uses only the linkedTos rules.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                labObj.labMenu.iMenuState[0] = 1;
                if (labObj.chemContainer.isMiFeng)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.labRongQi.isDaoZhi)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.linkedBys.Count > 0)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.linkedTos.Count > 1)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "LinkChemContainerAndShiGuanKou")
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
            }
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
            if (labObj.labMenu.iMenuState[2] != -1)
            {
                labObj.labMenu.iMenuState[2] = 1;
                if (labObj.linkedTos.Count > 1)
                {
                    labObj.labMenu.iMenuState[2] = 0;
                }
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "LinkChemContainerAndShiGuanKou")
                {
                    labObj.labMenu.iMenuState[2] = 0;
                }
            }
        }

        // With isQingDao set, forceDeg is pinned at 180. Otherwise, when not isZhenDang, a target
        // of 0, -45 or -95 missed by more than 1 is snapped: intDates[0] = -45 with forceDeg 0
        // gives |0 + 45| = 45 > 1, so forceDeg becomes -45. Other targets, such as 180, never
        // snap.
        if (labObj.labRongQi.isQingDao)
        {
            labObj.labRongQi.isForceDeg = false;
            labObj.labRongQi.forceDeg = 180f;
        }
        else if (!labObj.labRongQi.isZhenDang)
        {
            if ((labObj.intDates[0] == 0 && Mathf.Abs(labObj.labRongQi.forceDeg) > 1)
                || (labObj.intDates[0] == -45 && Mathf.Abs(labObj.labRongQi.forceDeg - -45) > 1)
                || (labObj.intDates[0] == -95 && Mathf.Abs(labObj.labRongQi.forceDeg - -95) > 1))
            {
                labObj.labRongQi.isForceDeg = true;
                labObj.labRongQi.forceDeg = labObj.intDates[0];

                //调整旋转量
                Vector3 pointOfMove = base.gameObject.transform.TransformPoint(new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2, 0));
                // The pivot is computed in world space before any turn. The first RotateAround
                // undoes the z tilt about it, identity clears leftover x and y rotation, and the
                // second applies the target angle about the same point. With no x or y rotation,
                // the midpoint stays fixed.
                labObj.gmeObj.transform.RotateAround(pointOfMove, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
                labObj.gmeObj.transform.rotation = Quaternion.identity;
                labObj.gmeObj.transform.RotateAround(pointOfMove, Vector3.forward, labObj.intDates[0]);
            }
        }

        // Re-checked every frame: at forceDeg -95, with isQingDao off and nothing linked by, the
        // liquid keeps being cleared.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95f && labObj.linkedBys.Count == 0)
        {
            labObj.chemContainer.ClearLiquid();
        }

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

        // Each gas-state product of the son container's reactions sets qi_pao_molB to fLastMol ×
        // iProduct. Later matches overwrite earlier ones, and the value is left unchanged when
        // none is found.
        if (labObj.chemContainer.sonLabObj != null)
        {
            ChemContainer sonContainer = labObj.chemContainer.sonLabObj.chemContainer;
            for (int i = 0; i < sonContainer.fcs.Count; i++)
            {
                for (int j = 0; j < sonContainer.fcs[i].productCount; j++)
                {
                    int index = ChemCommon.ypname_to_index_in_ChemContainer(sonContainer, sonContainer.fcs[i].strProduct[j]);
                    if (sonContainer.yp[index].wutai == "GasState")
                    {
                        labObj.chemContainer.qi_pao_molB = sonContainer.fcs[i].fLastMol * sonContainer.fcs[i].iProduct[j];
                    }
                }
            }
        }

        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

        // Steam is stopped while isMiFeng is set; otherwise DrawZhengQi drives it.
        if (labObj.chemContainer.isMiFeng)
        {
            psParticleSteam.Stop();
        }
        else
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }

        labObj.labRongQi.DealQingDao(labObj, 0);
        labObj.labRongQi.DealYiChu(labObj);

        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        // Same condition as the early return in UpdateTransFormForLink. Here physics pauses:
        // gravity off, asleep, zero velocity. Otherwise Awake's flags are restored, the body
        // wakes, and x and z velocity are cleared, keeping only y.
        if (base.gameObject.layer == LayerMask.NameToLayer(ShuJuJieGou.STRLAYFORBUTTON_CHEM) && Lab3D.mouseState == 1)
        {
            if (rigidbody != null)
            {
                rigidbody.useGravity = false;
                rigidbody.isKinematic = false;
                rigidbody.Sleep();
                rigidbody.velocity = new Vector3(0, 0, 0);
            }
        }
        else if (rigidbody != null)
        {
            rigidbody.useGravity = labObj.isUseGravity;
            rigidbody.isKinematic = labObj.isKinematic;
            rigidbody.WakeUp();
            rigidbody.velocity = new Vector3(0, rigidbody.velocity.y, 0);
        }

        if (Lab3D.isAlwaysShowShadow || base.gameObject.layer == LayerMask.NameToLayer(ShuJuJieGou.STRLAYFORBUTTON_CHEM))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        //晃动
        if (labObj.labRongQi.isZhenDang && !isShaking)
        {
            // A swing starts only when nothing links by and there is at most one linkedTo, of type
            // "LinkChemContainerAndShiGuanKou". Otherwise the request is dropped by clearing
            // isZhenDang.
            if (labObj.linkedBys.Count == 0 && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "LinkChemContainerAndShiGuanKou")))
            {
                backupPosition = base.gameObject.transform.position;
                backupeulerAngles = base.gameObject.transform.eulerAngles;
                // The pivot sits above the object by the mlType number × 0.0075: "01_TypeA" gives
                // 0.0075, and "06_TypeF" gives 0.045.
                Vector3 shakePosition = base.gameObject.transform.position + new Vector3(0, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0);
                gmeShake = Instantiate(Resources.Load("ShakePivot"), shakePosition, Quaternion.identity) as GameObject;
                base.gameObject.transform.parent = gmeShake.transform;
                isShaking = true;
                startTimeZD = Time.time;
            }
            else
            {
                labObj.labRongQi.isZhenDang = false;
                isShaking = false;
            }
        }

        if (isShaking)
        {
            // After lifeTimeZD seconds, the saved pose is restored, the pivot destroyed and
            // isZhenDang cleared, which also lets the links re-enable below.
            if ((Time.time - startTimeZD) > labObj.labRongQi.lifeTimeZD)
            {
                isShaking = false;
                base.gameObject.transform.position = backupPosition;
                base.gameObject.transform.eulerAngles = backupeulerAngles;
                Destroy(gmeShake);
                labObj.labRongQi.isZhenDang = false;
            }
            else
            {
                // Each frame the object is parented to the pivot, the pivot's z angle is set,
                // local rotation is zeroed and the parent removed. The object is thus carried
                // around the pivot and left in world space with the pivot's tilt.
                base.gameObject.transform.parent = gmeShake.transform;

                // currentRadZD falls at speedZD per second until it is no longer above minRadZD,
                // then rises until it reaches maxRadZD, and repeats. boolZD records the direction.
                // Any value above 180 is negated.
                if (labObj.labRongQi.boolZD == false)
                {
                    if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD)
                    {
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                    else
                    {
                        labObj.labRongQi.boolZD = true;
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                }
                else
                {
                    if (labObj.labRongQi.currentRadZD > 180f)
                    {
                        labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
                    }
                    if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD)
                    {
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                    else
                    {
                        labObj.labRongQi.boolZD = false;
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                }

                gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);

                base.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                base.gameObject.transform.parent = null;
            }
        }

        // While isQingDao or isZhenDang holds, every linkBy point and every linkTo point except
        // those of type "LinkChemContainerAndShiGuanKou" are disabled. Otherwise all are enabled,
        // then entry 0 is disabled again unless intDates[0] is 0 or 180.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty m in labObj.linkByPropertys)
            {
                m.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty m in labObj.linkToPropertys)
            {
                if (m.linkType != "LinkChemContainerAndShiGuanKou")
                {
                    m.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty m in labObj.linkByPropertys)
            {
                m.isEnable = true;
            }
            foreach (Lab3D.LinkToProperty m in labObj.linkToPropertys)
            {
                m.isEnable = true;
            }
            if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
            {
                labObj.linkToPropertys[0].isEnable = false;
            }
        }

        // Points are synced to the current pose before UpdateLinkTos. Following links and clamping
        // can then move the object, so the points are synced again to the final pose.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        //跟随
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    /// <summary>
    /// Relies on entry 0 being the ShiGuanKou link and entry 1 the ShiGuanDi link, as added in
    /// Awake. Only the first child is null-checked.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        if (linkByCenterShiGuanKou != null)
        {
            labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
            labObj.linkByPropertys[1].position = linkByCenterShiGuanDi.transform.position;
        }
    }

    /// <summary>
    /// Needs at least four entries. Entries 0, 1 and 3 follow LinkCenter, and entry 2 follows the
    /// root.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
        labObj.linkToPropertys[2].position = base.gameObject.transform.position;
        labObj.linkToPropertys[3].position = linkToCenter.transform.position;
    }

    #endregion Public

    /// <summary>
    /// Returns early under the same condition that pauses physics in Update, so the object isn't
    /// moved then.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (base.gameObject.layer == LayerMask.NameToLayer(ShuJuJieGou.STRLAYFORBUTTON_CHEM) && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // For any other link type the body becomes kinematic. A
            // "LinkShiGuanKouAndShiGuanKouLine" link puts the root at the linked point plus
            // relativePosition. Other types subtract LinkCenter's world offset so LinkCenter lands
            // there instead.
            if (linkedTo.linkType != "LinkChemContainerAndShiGuanKou")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                if (linkedTo.linkType == "LinkShiGuanKouAndShiGuanKouLine")
                {
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                }
                else
                {
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - base.gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
                }
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer(ShuJuJieGou.STRLAYFORBUTTON_CHEM) || labObj.linkedTos.Count == 1)
            {
                // For "LinkChemContainerAndShiGuanKou" links, only when on the layer or when this
                // is the sole link, z is copied from the linked object and x and y are kept.
                if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
                {
                    GameObject gme = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gme.transform.position.z);
                }
            }
        }
    }
}
