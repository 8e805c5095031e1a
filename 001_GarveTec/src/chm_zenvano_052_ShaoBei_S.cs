/*
 * Turns one scene object into a sized lab container and keeps its state in step each frame. Awake
 * works out a size from the object's name prefix, renames the object with a global counter, finds
 * its child objects, and builds a LabObjectChem record (placement limits, link properties,
 * collision box, menu) that it adds to Lab3D.labObjs. Start, which needs the fields Awake set,
 * fills the labRongQi tables scaled by the body's size, sets the container's maximum from them,
 * caches the particle systems, restores the saved transform and runs Update once. Each frame
 * Update sets menu states, forced rotation, content clearing, drawing, mass, physics and link
 * positions, and LateUpdate then adjusts the four particle systems.
 */
using UnityEngine;
using DG.Tweening;

public class chm_zenvano_052_ShaoBei_S : MonoBehaviour
{
    GameObject gmeObjMain;
    GameObject gmeBody;
    GameObject gmeScreen2DCenter;
    GameObject gmeTextNoraml;
    GameObject gmePointText;
    /// <summary>
    /// Body X scale divided by 0.3, so a body scaled 0.3 gives 1.0 and one scaled 0.6 gives 2.0; it
    /// multiplies the HRStep table, the bottom heights and the menu offset.
    /// </summary>
    float initMeshScale;
    /// <summary>
    /// Body X scale divided by 0.513, so a body scaled 0.513 gives 1.0; it multiplies the pour
    /// point, the solid offsets and the full height.
    /// </summary>
    float initOtherScale;
    GameObject gmeQingDaoPoint;
    GameObject gmeLiquidMesh;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots, filled in Awake from children named "SolidMeshKeLi0" to "SolidMeshKeLi9" and
    /// passed by ref to DrawAll each frame.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi;
    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;
    /// <summary>
    /// Public and not looked up in Awake, so it has to be assigned before Start, which calls Stop
    /// on it with no null check; Update hands it to DrawZhengQi.
    /// </summary>
    public ParticleSystem psParticleSteam;
    GameObject gmePSFennerelDianTypeA;
    GameObject gmePSFennerelDianTypeB;
    LabObjectChem labObj;
    /// <summary>
    /// Size as a string ("50" to "500"), set only in Awake; later code compares it as text and
    /// parses it to a float for the QDStep values.
    /// </summary>
    string mlType;
    /// <summary>
    /// Inset from the desktop edges in X and Z that keeps the object inside the table; it stays 0
    /// if the name matched no size.
    /// </summary>
    float halfR;
    // Lab3D::SetLabObject()
    void Awake()
    {
        gmeObjMain = base.gameObject;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "body");
        gmeScreen2DCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Screen2DCenter");//显示文字坐标
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSQiPaoTypeB");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSFennerelDianTypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSFennerelDianTypeB");
        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "pointText");
        // The "ml" in each prefix keeps a "dh_ggjh_500ml" name from passing the 50 test. Each
        // matching branch appends the current Lab3D.ObjNameNO and then increments it, so with the
        // counter at 7 the object becomes "dh_ggjh_50ml_7" and the counter becomes 8.
        if (gmeObjMain.name.StartsWith("dh_ggjh_50ml"))
        {
            mlType = "50";
            gmeObjMain.name = "dh_ggjh_50ml_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("dh_ggjh_100ml"))
        {
            mlType = "100";
            gmeObjMain.name = "dh_ggjh_100ml_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("dh_ggjh_150ml"))
        {
            mlType = "150";
            gmeObjMain.name = "dh_ggjh_150ml_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("dh_ggjh_200ml"))
        {
            mlType = "200";
            gmeObjMain.name = "dh_ggjh_200ml_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("dh_ggjh_250ml"))
        {
            mlType = "250";
            gmeObjMain.name = "dh_ggjh_250ml_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("dh_ggjh_500ml"))
        {
            mlType = "500";
            gmeObjMain.name = "dh_ggjh_500ml_" + Lab3D.ObjNameNO++;
        }
        // Both scales are read from the body child, so Awake needs a child whose name starts with
        // "body" or this line throws.
        initMeshScale = gmeBody.transform.localScale.x / 0.3f;
        initOtherScale = gmeBody.transform.localScale.x / 0.513f;
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasMesh");
        // "SolidMesh" is also a prefix of the "SolidMeshFenMo" and "SolidMeshKeLi" names, so which
        // child this returns depends on Lab3D's search order.
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshFenMo");
        // The array size and the loop bound are both fixed at ten, matching the ten slots DrawAll
        // receives.
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshKeLi" + i);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // The counter was already incremented above, so subtracting one gives the same number as
        // the suffix just added to the object's name.
        labObj.showName = "dh_ggjh" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        // Back-reference so the container can reach the record that owns it.
        labObj.chemContainer.labObj = labObj;
        // Each size sets its own prefab name, type key and edge inset, and the insets grow with
        // size from 0.02 for "50" to 0.0425 for "500". A name that matched no prefix leaves mlType
        // null, logs an error, and leaves halfR at 0.
        if (mlType == "50")
        {
            labObj.prefabName = "ggjh_50ml";
            labObj.type = "dl_ggjh_50";
            halfR = 0.02f;
        }
        else if (mlType == "100")
        {
            labObj.prefabName = "ggjh_100ml";
            labObj.type = "dl_ggjh_100";
            halfR = 0.025f;
        }
        else if (mlType == "150")
        {
            labObj.prefabName = "ggjh_150ml";
            labObj.type = "dl_ggjh_150";
            halfR = 0.03f;
        }
        else if (mlType == "200")
        {
            labObj.prefabName = "ggjh_200ml";
            labObj.type = "dl_ggjh_200";
            halfR = 0.0325f;
        }
        else if (mlType == "250")
        {
            labObj.prefabName = "ggjh_250ml";
            labObj.type = "dl_ggjh_250";
            halfR = 0.035f;
        }
        else if (mlType == "500")
        {
            labObj.prefabName = "ggjh_500ml";
            labObj.type = "dl_ggjh_500";
            halfR = 0.0425f;
        }
        else
        {
            Debug.LogError("错误，烧杯设置不正确");
        }
        // Snapshot of the starting transform; Start applies these values to the object again.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;
        // Copies the Rigidbody settings into the record so Update can restore them after a drag;
        // with no Rigidbody the record gets mass 1 and both flags false.
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
        {
            labObj.isRigidbody = true;
            labObj.isUseGravity = rb.useGravity;
            labObj.isKinematic = rb.isKinematic;
            labObj.mass = rb.mass;
        }
        else
        {
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;
            labObj.mass = 1;
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Only X and Z are pulled in by halfR; with desktopMin.x = -0.5 and halfR = 0.02 the
        // minimum X is -0.48. Update rebuilds the minimum every frame, raising its Y when isDaoZhi
        // is set.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        // Both velocity vectors are plain values here; how the limit type numbers use them is
        // decided in Lab3D.FixVelocity.
        labObj.limitMinVelocity = new Vector3(0, -10, 0);
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);
        {
            // Six link properties, DX to DX6, all on the "body" child. Their position is zero
            // here, but UpdateLinkToPropertys overwrites it with the object's world position, and
            // Update disables every type except "van" while isDaoZhi is set.
            Lab3D.LinkToProperty link;
            {
                link = new Lab3D.LinkToProperty();
                link.linkType = "DX";
                link.linkNameSW = "body";
                link.position = new Vector3(0, 0, 0);
                link.xRevType = 1;
                link.rangeMin.x = 0;
                link.yRevType = 1;
                link.rangeMin.y = 0;
                link.zRevType = 1;
                link.rangeMin.z = 0;
                labObj.linkToPropertys.Add(link);
            }
            {
                link = new Lab3D.LinkToProperty();
                link.linkType = "DX2";
                link.linkNameSW = "body";
                link.position = new Vector3(0, 0, 0);
                link.yRevType = 1;
                link.ryRevType = 1;
                link.rangeMin.y = 0;
                // DX2 gets an ry of 0.02 only for the "100" size and 0.01 for every other size.
                if (mlType == "100")
                {
                    link.ry = 0.02f;
                }
                else
                {
                    link.ry = 0.01f;
                }
                labObj.linkToPropertys.Add(link);
            }
            {
                link = new Lab3D.LinkToProperty();
                link.linkType = "DX3";
                link.linkNameSW = "body";
                link.position = new Vector3(0, 0, 0);
                link.yRevType = 1;
                link.rangeMin.y = 0;
                labObj.linkToPropertys.Add(link);
            }
            {
                link = new Lab3D.LinkToProperty();
                link.linkType = "DX4";
                link.linkNameSW = "body";
                link.position = new Vector3(0, 0, 0);
                link.xRevType = 1;
                link.rangeMin.x = 0;
                link.yRevType = 1;
                link.rangeMin.y = 0;
                link.zRevType = 1;
                link.rangeMin.z = 0;
                labObj.linkToPropertys.Add(link);
            }
            {
                link = new Lab3D.LinkToProperty();
                link.linkType = "DX5";
                link.linkNameSW = "body";
                link.position = new Vector3(0, 0, 0);
                link.xRevType = 1;
                link.rangeMin.x = 0;
                link.yRevType = 1;
                link.rangeMin.y = 0;
                link.zRevType = 1;
                link.rangeMin.z = 0;
                labObj.linkToPropertys.Add(link);
            }
            {
                link = new Lab3D.LinkToProperty();
                link.linkType = "DX6";
                link.linkNameSW = "body";
                link.position = new Vector3(0, 0, 0);
                link.yRevType = 1;
                link.rangeMin.y = 0;
                labObj.linkToPropertys.Add(link);
            }
        }
        // Adds a collision box for the "body" child, which is why Awake needs that child to exist.
        Lab3D.AddTCBoxA(labObj, "body");
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // Offset scales with the body, so at initMeshScale 1 the menu sits at (30, 30, 0) from the
        // object and at 2 it sits at (60, 60, 0).
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);//菜单相对该物体的位置
        labObj.labMenu.iCount = 7;
        labObj.labMenu.strMenu = new string[7];
        labObj.labMenu.iMenuState = new int[7];
        // The first two entries start at state 1 and the others at -1. Update's auto control only
        // rewrites entries 0 and 1, and only while they are not -1, so the remaining entries keep
        // their states unless other code changes them.
        labObj.labMenu.strMenu[0] = "去风化";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "进沸水浴";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "出沸水浴";
        labObj.labMenu.iMenuState[2] = -1;
        labObj.labMenu.strMenu[3] = "去防尘";
        labObj.labMenu.iMenuState[3] = -1;
        labObj.labMenu.strMenu[4] = "去反应";
        labObj.labMenu.iMenuState[4] = -1;
        labObj.labMenu.strMenu[5] = "移开";
        labObj.labMenu.iMenuState[5] = -1;
        labObj.settingDialogName = "dl_lm_3_01";
        // Registers the record in the global list so Lab3D can find it for links, mass and menus.
        Lab3D.labObjs.Add(labObj);
    }
    void Start()
    {
        // Steam starts stopped; Update's DrawZhengQi call takes it from here.
        psParticleSteam.Stop();
        {//HR

            // Nine rows of two values, each multiplied by initMeshScale so the table follows the
            // body's size; the first column rises from 0.002 to 0.0688 and the second from 0.0159
            // to 0.0267.
            labObj.labRongQi.HRCount = 9;
            labObj.labRongQi.degStep = 3;
            labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
            {
                int i = 0;
                {
                    labObj.labRongQi.HRStep[i, 0] = 0.002f * initMeshScale;
                    labObj.labRongQi.HRStep[i, 1] = 0.0159f * initMeshScale;
                }
                i++;
                {
                    labObj.labRongQi.HRStep[i, 0] = 0.003f * initMeshScale;
                    labObj.labRongQi.HRStep[i, 1] = 0.0195f * initMeshScale;
                }
                i++;
                {
                    labObj.labRongQi.HRStep[i, 0] = 0.004f * initMeshScale;
                    labObj.labRongQi.HRStep[i, 1] = 0.0213f * initMeshScale;
                }
                i++;
                {
                    labObj.labRongQi.HRStep[i, 0] = 0.006f * initMeshScale;
                    labObj.labRongQi.HRStep[i, 1] = 0.0229f * initMeshScale;
                }
                i++;
                {
                    labObj.labRongQi.HRStep[i, 0] = 0.008f * initMeshScale;
                    labObj.labRongQi.HRStep[i, 1] = 0.0236f * initMeshScale;
                }
                i++;
                {
                    labObj.labRongQi.HRStep[i, 0] = 0.01f * initMeshScale;
                    labObj.labRongQi.HRStep[i, 1] = 0.024f * initMeshScale;
                }
                i++;
                {
                    labObj.labRongQi.HRStep[i, 0] = 0.056f * initMeshScale;
                    labObj.labRongQi.HRStep[i, 1] = 0.0249f * initMeshScale;
                }
                i++;
                {
                    labObj.labRongQi.HRStep[i, 0] = 0.064f * initMeshScale;
                    labObj.labRongQi.HRStep[i, 1] = 0.026f * initMeshScale;
                }
                i++;
                {
                    labObj.labRongQi.HRStep[i, 0] = 0.0688f * initMeshScale;
                    labObj.labRongQi.HRStep[i, 1] = 0.0267f * initMeshScale;
                }
            }
        }
        // Runs only after all nine HRStep rows are filled and scaled, so any use it makes of the
        // table sees the final values.
        labObj.labRongQi.CreatInitMeshShaoBei(true, true, true, initMeshScale);
        // Scaled by initOtherScale; at scale 1 its Y is 0.11752, and Update uses half of that Y as
        // the pivot for the 180-degree turn.
        labObj.labRongQi.qingDaoPoint = new Vector3(-0.06f * initOtherScale, 0.11752f * initOtherScale, 0);
        {
            // Three symmetric rows: -90 with +0.04, 0 with 0, and 90 with -0.04, with the offsets
            // scaled by initOtherScale.
            labObj.labRongQi.QDSolidCount = 3;
            labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
            {
                int i = 0;
                {
                    labObj.labRongQi.QDSolidStep[i, 0] = -90;
                    labObj.labRongQi.QDSolidStep[i, 1] = 0.04f * initOtherScale;
                }
                i++;
                {
                    labObj.labRongQi.QDSolidStep[i, 0] = 0;
                    labObj.labRongQi.QDSolidStep[i, 1] = 0;
                }
                i++;
                {
                    labObj.labRongQi.QDSolidStep[i, 0] = 90;
                    labObj.labRongQi.QDSolidStep[i, 1] = -0.04f * initOtherScale;
                }
            }
        }
        {
            labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
            // Only the 0.1172 part is scaled; the extra 0.05 is the same for every body size.
            labObj.labRongQi.maxHeightQD = 0.1172f * initOtherScale + 0.05f;
            labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);
            labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.123f * initOtherScale, 0);
            labObj.labRongQi.daoGuanAxisR = 0.04f * initOtherScale;
        }
        {//HV
            // Same value as 0.1172 * initOtherScale, written out from the body scale.
            float fullHeight = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
            // Rows pair a height with a value that rises to the size's top figure. The first
            // height is scaled by initMeshScale, the middle heights are fixed literals, and the
            // last is fullHeight for every size except "500", which uses a fixed 0.1172. The rows
            // stay in ascending order in both columns.
            if (mlType == "500")
            {
                labObj.labRongQi.HVCount = 7;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                int i = 0;
                {
                    labObj.labRongQi.HVStep[i, 0] = 0.002f * initMeshScale;
                    labObj.labRongQi.HVStep[i, 1] = 0;
                }
                i++;
                {
                    labObj.labRongQi.HVStep[i, 0] = 0.0262f;
                    labObj.labRongQi.HVStep[i, 1] = 100;
                }
                i++;
                {
                    labObj.labRongQi.HVStep[i, 0] = 0.04419f;
                    labObj.labRongQi.HVStep[i, 1] = 200;
                }
                i++;
                {
                    labObj.labRongQi.HVStep[i, 0] = 0.0622f;
                    labObj.labRongQi.HVStep[i, 1] = 300;
                }
                i++;
                {
                    labObj.labRongQi.HVStep[i, 0] = 0.0802f;
                    labObj.labRongQi.HVStep[i, 1] = 400;
                }
                i++;
                {
                    labObj.labRongQi.HVStep[i, 0] = 0.0982f;
                    labObj.labRongQi.HVStep[i, 1] = 500;
                }
                i++;
                {
                    labObj.labRongQi.HVStep[i, 0] = 0.1172f;
                    labObj.labRongQi.HVStep[i, 1] = 650;
                }
            }
            else if (mlType == "250")
            {
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                int i = 0;
                {
                    labObj.labRongQi.HVStep[i, 0] = 0.002f * initMeshScale;
                    labObj.labRongQi.HVStep[i, 1] = 0;
                }
                i++;
                {
                    labObj.labRongQi.HVStep[i, 0] = 0.0216f;
                    labObj.labRongQi.HVStep[i, 1] = 50;
                }
                i++;
                {
                    labObj.labRongQi.HVStep[i, 0] = 0.0789f;
                    labObj.labRongQi.HVStep[i, 1] = 250;
                }
                i++;
                {
                    labObj.labRongQi.HVStep[i, 0] = fullHeight;
                    labObj.labRongQi.HVStep[i, 1] = 310;
                }
            }
            else if (mlType == "200")
            {
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                int i = 0;
                {
                    labObj.labRongQi.HVStep[i, 0] = 0.002f * initMeshScale;
                    labObj.labRongQi.HVStep[i, 1] = 0;
                }
                i++;
                {
                    labObj.labRongQi.HVStep[i, 0] = 0.01937f;
                    labObj.labRongQi.HVStep[i, 1] = 40;
                }
                i++;
                {
                    labObj.labRongQi.HVStep[i, 0] = 0.0724f;
                    labObj.labRongQi.HVStep[i, 1] = 200;
                }
                i++;
                {
                    labObj.labRongQi.HVStep[i, 0] = fullHeight;
                    labObj.labRongQi.HVStep[i, 1] = 250;
                }
            }
            else if (mlType == "150")
            {
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                int i = 0;
                {
                    labObj.labRongQi.HVStep[i, 0] = 0.002f * initMeshScale;
                    labObj.labRongQi.HVStep[i, 1] = 0;
                }
                i++;
                {
                    labObj.labRongQi.HVStep[i, 0] = 0.01882f;
                    labObj.labRongQi.HVStep[i, 1] = 30;
                }
                i++;
                {
                    labObj.labRongQi.HVStep[i, 0] = 0.06692f;
                    labObj.labRongQi.HVStep[i, 1] = 150;
                }
                i++;
                {
                    labObj.labRongQi.HVStep[i, 0] = fullHeight;
                    labObj.labRongQi.HVStep[i, 1] = 185;
                }
            }
            else if (mlType == "100")
            {
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                int i = 0;
                {
                    labObj.labRongQi.HVStep[i, 0] = 0.002f * initMeshScale;
                    labObj.labRongQi.HVStep[i, 1] = 0;
                }
                i++;
                {
                    labObj.labRongQi.HVStep[i, 0] = 0.01475f;
                    labObj.labRongQi.HVStep[i, 1] = 20;
                }
                i++;
                {
                    labObj.labRongQi.HVStep[i, 0] = 0.05693f;
                    labObj.labRongQi.HVStep[i, 1] = 100;
                }
                i++;
                {
                    labObj.labRongQi.HVStep[i, 0] = fullHeight;
                    labObj.labRongQi.HVStep[i, 1] = 125;
                }
            }
            else if (mlType == "50")
            {
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                int i = 0;
                {
                    labObj.labRongQi.HVStep[i, 0] = 0.002f * initMeshScale;
                    labObj.labRongQi.HVStep[i, 1] = 0;
                }
                i++;
                {
                    labObj.labRongQi.HVStep[i, 0] = 0.0126f;
                    labObj.labRongQi.HVStep[i, 1] = 10;
                }
                i++;
                {
                    labObj.labRongQi.HVStep[i, 0] = 0.04881f;
                    labObj.labRongQi.HVStep[i, 1] = 50;
                }
                i++;
                {
                    labObj.labRongQi.HVStep[i, 0] = fullHeight;
                    labObj.labRongQi.HVStep[i, 1] = 70;
                }
            }
            else
            {
                // With an unknown size HVStep stays unset, so the read of its last row at the end
                // of Start does not have a table.
                Debug.LogError("错误，烧杯规格未知");
            }
        }
        {//BL

            // Eight rows of three values. The first column falls from 90 to 15, the third is
            // always 0, and the second is scaled by size/500: for "250", 350 * 250 / 500 = 175,
            // and for "500" the factor is 1 so the raw 20 to 650 values stay.
            labObj.labRongQi.QDCount = 8;
            labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
            {
                int i = 0;
                labObj.labRongQi.QDStep[i, 0] = 90;
                labObj.labRongQi.QDStep[i, 1] = 0;
                labObj.labRongQi.QDStep[i, 2] = 0;
                i++;
                labObj.labRongQi.QDStep[i, 0] = 70;
                labObj.labRongQi.QDStep[i, 1] = 20 * float.Parse(mlType) / 500;
                labObj.labRongQi.QDStep[i, 2] = 0;
                i++;
                labObj.labRongQi.QDStep[i, 0] = 60;
                labObj.labRongQi.QDStep[i, 1] = 100 * float.Parse(mlType) / 500;
                labObj.labRongQi.QDStep[i, 2] = 0;
                i++;
                labObj.labRongQi.QDStep[i, 0] = 50;
                labObj.labRongQi.QDStep[i, 1] = 250 * float.Parse(mlType) / 500;
                labObj.labRongQi.QDStep[i, 2] = 0;
                i++;
                labObj.labRongQi.QDStep[i, 0] = 40;
                labObj.labRongQi.QDStep[i, 1] = 350 * float.Parse(mlType) / 500;
                labObj.labRongQi.QDStep[i, 2] = 0;
                i++;
                labObj.labRongQi.QDStep[i, 0] = 30;
                labObj.labRongQi.QDStep[i, 1] = 400 * float.Parse(mlType) / 500;
                labObj.labRongQi.QDStep[i, 2] = 0;
                i++;
                labObj.labRongQi.QDStep[i, 0] = 20;
                labObj.labRongQi.QDStep[i, 1] = 500 * float.Parse(mlType) / 500;
                labObj.labRongQi.QDStep[i, 2] = 0;
                i++;
                labObj.labRongQi.QDStep[i, 0] = 15;
                labObj.labRongQi.QDStep[i, 1] = 650 * float.Parse(mlType) / 500;
                labObj.labRongQi.QDStep[i, 2] = 0;
            }
        }
        // Takes the last HVStep row's value times 0.000001, so "250" gives 310 * 0.000001 =
        // 0.00031 and "500" gives 650 * 0.000001 = 0.00065.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
        // Runs after fMaxV is set, so the gas setup sees the container's final maximum.
        LabRongQi.initGasDX(labObj.chemContainer);
        {//气泡和沉淀
            labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
            labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
            labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.05f, 0);
            labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.05f, 0);

            // Each of the four systems is cached in labRongQi together with its emission and shape
            // modules and then stopped. Those Unity modules are handles onto the live system, so
            // later changes through them affect the cached system.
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
        }
        // Puts the object back to its Awake snapshot: the position, then identity rotation plus
        // the saved Euler angles, then the scale.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // Clamps the restored position and velocity, refreshes link positions, and calls Update
        // directly so the first frame already has drawn contents and set menu states. Unity then
        // calls Update again on its own in that same frame.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }
    void LateUpdate()
    {
        // Runs after every Update in the frame, so each particle system is adjusted against the
        // object's final pose. Each call gets its object's local position and a mode of 0, 0, 1 or
        // 2.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }
    void Update()
    {
        // While isDaoZhi is set the lowest allowed Y is raised 0.06 above the desktop; otherwise
        // the plain desktop minimum is used again.
        if (labObj.labRongQi.isDaoZhi)
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y + 0.06f, Lab3D.labScene.desktopMin.z + halfR);
        }
        else
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        }
        // Cleared at the start of every frame, before the menu, steam and content checks read it.
        labObj.chemContainer.isMiFeng = false;
        // Entry 0 is switched on (1) and then turned off (0) by any of the listed conditions or by
        // any object linked to this one. Entry 1 is on only while isDaoZhi or isQingDao is set.
        // Entries at -1 are left alone.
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
            }
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (labObj.labRongQi.isDaoZhi == false && labObj.labRongQi.isQingDao == false)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
        }
        // While isDaoZhi is set without isQingDao, the object is rotated back to zero Z about a
        // pivot at half the pour point's height minus 0.0006 (0.05816 at scale 1). Its rotation is
        // then reset, which drops any X or Y tilt, and it is turned 180 degrees about world Z
        // through the same pivot. Because both turns share that pivot, the object flips in place
        // each frame.
        if (labObj.labRongQi.isQingDao == false && labObj.labRongQi.isDaoZhi)
        {
            labObj.labRongQi.isForceDeg = true;
            labObj.labRongQi.forceDeg = 180;
            Vector3 localCenter = new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2 - 0.0006f, 0);
            Vector3 worldCenter = gameObject.transform.TransformPoint(localCenter);
            labObj.gmeObj.transform.RotateAround(worldCenter, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
            labObj.gmeObj.transform.rotation = Quaternion.identity;
            labObj.gmeObj.transform.RotateAround(worldCenter, Vector3.forward, labObj.labRongQi.forceDeg);
        }
        if (labObj.labRongQi.isDaoZhi)
        {
            // The container lists are read in parallel by index i, so every list must have at
            // least as many entries as yp. Entries whose wutai starts with "01h" are always
            // zeroed. The four other prefixes are zeroed only when neither isMiFeng nor
            // isDaoZhiAndInWater is set.
            for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
            {
                if (labObj.chemContainer.yp[i].wutai.StartsWith("01h"))
                {
                    labObj.chemContainer.yp_zhiliang[i] = 0;
                    labObj.chemContainer.yp_tiji[i] = 0;
                    labObj.chemContainer.yp_mol[i] = 0;
                    labObj.chemContainer.yp_zhiliang_bl[i] = string.Empty;
                    labObj.chemContainer.yp_mol_bl[i] = string.Empty;
                    labObj.chemContainer.iType[i] = 0;
                    labObj.chemContainer.chendian_mol[i] = 0;
                    labObj.chemContainer.chendian_mol_add[i] = 0;
                    labObj.chemContainer.chendian_mol_reduce[i] = 0;
                }
                if (labObj.chemContainer.isMiFeng || labObj.labRongQi.isDaoZhiAndInWater)
                {
                    continue;
                }
                if (labObj.chemContainer.yp[i].wutai.StartsWith("02y") || labObj.chemContainer.yp[i].wutai.StartsWith("03j") || labObj.chemContainer.yp[i].wutai.StartsWith("04m") || labObj.chemContainer.yp[i].wutai.StartsWith("08c"))
                {
                    labObj.chemContainer.yp_zhiliang[i] = 0;
                    labObj.chemContainer.yp_tiji[i] = 0;
                    labObj.chemContainer.yp_mol[i] = 0;
                    labObj.chemContainer.yp_zhiliang_bl[i] = string.Empty;
                    labObj.chemContainer.yp_mol_bl[i] = string.Empty;
                    labObj.chemContainer.iType[i] = 0;
                    labObj.chemContainer.chendian_mol[i] = 0;
                    labObj.chemContainer.chendian_mol_add[i] = 0;
                    labObj.chemContainer.chendian_mol_reduce[i] = 0;
                }
            }
            // Only "van" links stay enabled while isDaoZhi is set; the else branch enables every
            // link again, "van" included.
            foreach (Lab3D.LinkToProperty link in labObj.linkToPropertys)
            {
                if (link.linkType != "van")
                {
                    link.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkToProperty link in labObj.linkToPropertys)
            {
                link.isEnable = true;
            }
        }
        // The child objects are passed by ref, so these calls may replace the fields they are
        // given.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        // Steam is drawn only while isMiFeng is false.
        if (labObj.chemContainer.isMiFeng == false)
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }
        labObj.labRongQi.DealQingDao(labObj, 0);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is rebuilt every frame: the Rigidbody mass (0 without one), plus all_zhi_liang *
        // 0.001, minus all_fuli. With a body of 0.1, an all_zhi_liang of 50 and no all_fuli the
        // result is 0.15, before the linked objects are added.
        labObj.mass = 0;
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
        {
            labObj.mass = rb.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy lb in labObj.linkedBys)
        {
            LabObject linkedObj = Lab3D.FindLabObjectByGuid(lb.linkByGuid);
            // Each object linked to this one adds its mass, except one that is on the "Selected"
            // layer while mouseState is 1.
            if (Lab3D.mouseState != 1 || linkedObj.gmeObj.layer != LayerMask.NameToLayer("Selected"))
            {
                labObj.mass += linkedObj.mass;
            }
        }
        if (gmeTextNoraml != null)
        {
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }
        // While the object is being dragged, or while isQingDao or isDaoZhi is set, physics is
        // frozen: gravity is off, the body sleeps and its velocity is zeroed. Any label is
        // destroyed unless isMouseCtrlButton is set.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("Selected") && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao || labObj.labRongQi.isDaoZhi)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
            if (Lab3D.isMouseCtrlButton == false && gmeTextNoraml != null)
            {
                Destroy(gmeTextNoraml);
            }
        }
        else
        {
            // Otherwise the stored gravity and kinematic flags come back and only vertical
            // velocity is kept, so the object can fall but not slide sideways.
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }
        // Shadows are on when isAlwaysShowShadow is set or the object is selected, and off
        // otherwise.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else if (gmeObjMain.layer != LayerMask.NameToLayer("Selected"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        // Order matters here. Link positions are refreshed, UpdateLinkTos and
        // UpdateTransFormForLink may move the object onto what it is linked to, FixPosition and
        // FixVelocity clamp the result, and link positions are refreshed again so other objects
        // read the clamped position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Stores the text-anchor child's world position for the menu.
        labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
    }

    /// <summary>
    /// Has no body but is still called from Start and Update, so removing it means editing those
    /// calls too.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        #region 不需要联动
        {

        }
        #endregion
    }
    /// <summary>
    /// Sets each link property's position to the object's current world position; Update calls this
    /// after moving or clamping the object so linked objects read the latest position.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty link in labObj.linkToPropertys)
        {
            link.position = labObj.gmeObj.transform.position;
        }
    }
    public void UpdateTransFormForLink()
    {
        // Skipped while the object is being dragged, so the mouse controls its position instead of
        // the links.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Selected") && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkTo in labObj.linkedTos)
        {
            // For a link that is not "van", the Rigidbody is made kinematic and the object is
            // placed at the target's link position plus the stored offset. With several links,
            // later ones overwrite earlier ones.
            if (linkTo.linkType != "van")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkTo.linkByProperty.position + linkTo.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Selected") || labObj.linkedTos.Count == 1)
            {
                if (Lab3D.FindLabObjectByGuid(linkTo.guid) != null)
                {
                    GameObject gmeTarget = Lab3D.FindLabObjectByGuid(linkTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeTarget.transform.position.z);
                }
            }
        }
        // Updated again here because this method may have moved the object after Update last set
        // it.
        labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
    }
}
