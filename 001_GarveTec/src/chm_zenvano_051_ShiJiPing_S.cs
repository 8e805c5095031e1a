/*
 * Sets up and runs one container object in a Lab3D chemistry scene. Awake builds a LabObjectChem
 * record from the object's name prefix (size, prefab path, desk limits, link points, right-click
 * menu) and adds it to Lab3D.labObjs. Start, which Unity runs after Awake, finds the companion lab
 * object behind gmeFenCengShape, fills the LabRongQi profile tables from initMeshScale and mlType,
 * and wires up four particle systems. Each frame, Update copies the "油" and "气" contents into the
 * companion, refreshes menu states, mass, physics and shadows, redraws the contents and re-applies
 * links in a fixed order. LateUpdate recolours both materials and corrects particle positions,
 * using the fields that Awake and Start filled in.
 */
using UnityEngine;
using System.Security.Cryptography;
using System;
using DG.Tweening;
using System.Collections.Generic;

public class chm_zenvano_051_ShiJiPing_S : MonoBehaviour
{
    /// <summary>
    /// Child objects found by name prefix in Awake. gmeTextNoraml and gmePointText are never
    /// assigned here, so the label code in Update only runs if something else sets them.
    /// </summary>
    GameObject gmeObjMain, gmeBody, linkByCenter, gmeTextNoraml, gmePointText;
    GameObject gmeLiquidMesh;
    /// <summary>
    /// Both are the body's local x scale divided by 1.3, so a body scaled 2.6 gives 2. Every
    /// profile value in Start is multiplied by one of them.
    /// </summary>
    float initMeshScale, initOtherScale;
    GameObject gmeGasMesh, gmeSolidMesh, gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots filled from children whose names start with "KeLi0" through "KeLi9". A slot is
    /// left at whatever the lookup returns when no such child exists.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi;
    GameObject gmePSQiPaoTypeA, gmePSQiPaoTypeB, gmePSFennerelDianTypeA, gmePSFennerelDianTypeB;
    LabObjectChem labObj;
    /// <summary>
    /// Size key set from the name prefix in Awake. It selects the prefab, halfR and link range, and
    /// in Start its digits are parsed as the volume scale.
    /// </summary>
    string mlType;
    /// <summary>
    /// Inset from the desktop bounds on x and z, so the container stays this far inside the desk
    /// edges.
    /// </summary>
    float halfR;

    public float changeColorTime;
    /// <summary>
    /// Companion object that holds the layered contents. It must be assigned in the inspector,
    /// because Start and Update dereference it without a null check.
    /// </summary>
    public GameObject gmeFenCengShape;
    LabObjectChem labFenCengShape;
    /// <summary>
    /// Last "油" volume that was pushed to the companion. Update compares it with the current volume
    /// and sends only the change.
    /// </summary>
    float vFenCeng;
    MeshFilter mesh;
    Material liquidMaterial, fenCengMaterial;
    
    float startTime;

    void Awake()
    {
        // When a saved scene is loading, the first child whose name contains one of the two
        // markers is removed from the registry and destroyed. The loop then breaks, so at most one
        // child is handled.
        if (Lab3D.isLoading == true)
        {
            foreach (Transform transformTmp in transform)
            {
                if (transformTmp.gameObject.name.IndexOf("PSFennerelDianTypeA") != -1 ||
                    transformTmp.gameObject.name.IndexOf("RealCenterPoint") != -1)
                {
                    Lab3D.labObjs.Remove(Lab3D.FindLabObjectByGameObject(transformTmp.gameObject));
                    DestroyImmediate(transformTmp.gameObject);
                    break;
                }
            }
        }

        gmeObjMain = gameObject;
        // Child lookups by prefix. Their results feed the mesh, particle and link setup in Awake
        // and Start.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "小口");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeB");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDianTypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDianTypeB");
        linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "CenterPoint");

        // The first chain handles two prefixes and the second handles six more. Each renames the
        // object as prefix plus Lab3D.ObjNameNO and then increments that counter, so later objects
        // with the same prefix get unique names.
        if (gmeObjMain.name.StartsWith("50ml试管_半混合"))
        {
            mlType = "6ml";
            gmeObjMain.name = "50ml试管_半混合" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("试剂瓶_半混合"))
        {
            mlType = "50ml";
            gmeObjMain.name = "试剂瓶_半混合" + Lab3D.ObjNameNO++;
        }

        if (gmeObjMain.name.StartsWith("spost_F"))
        {
            mlType = "450ml";
            gmeObjMain.name = "spost_F" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("sPost_dingliang"))
        {
            mlType = "1L";
            gmeObjMain.name = "sPost_dingliang" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("sPost_light"))
        {
            mlType = "2L";
            gmeObjMain.name = "sPost_light" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("SPost_laibaigao"))
        {
            mlType = "5L";
            gmeObjMain.name = "SPost_laibaigao" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("tiaoguan_F"))
        {
            mlType = "8ml";
            gmeObjMain.name = "tiaoguan_F" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("tube_test"))
        {
            mlType = "10ml";
            gmeObjMain.name = "tube_test" + Lab3D.ObjNameNO++;
        }

        // The liquid mesh's filter and material are cached here. Update replaces the filter's mesh
        // with cut copies, and LateUpdate recolours the material.
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Liquid");
        mesh = gmeLiquidMesh.GetComponent<MeshFilter>();
        liquidMaterial = gmeLiquidMesh.GetComponent<MeshRenderer>().material;
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasMesh");
        if (gmeBody == null)
        {
            Debug.Log(gameObject.name);
        }
        // initMeshScale and initOtherScale come from the same formula, so they are equal at this
        // point. Only their later uses differ.
        initMeshScale = gmeBody.transform.localScale.x / 1.3f;
        initOtherScale = gmeBody.transform.localScale.x / 1.3f;

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "FenMo");
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "KeLi" + i);

        //生成实验
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;

        //右键显示的文本
        labObj.showName = "试剂瓶" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = String.Empty;
        labObj.chemContainer.labObj = labObj;

        // Each size gets a prefab path, the shared type string and a halfR. The default case only
        // logs an error, and halfR keeps its default of 0.
        switch (mlType)
        {
            case "6ml":
                labObj.prefabName = "21.化学物_透明/50ml试管_半混合";
                labObj.type = "试剂瓶";
                halfR = 0.02f;
                break;
            case "50ml":
                labObj.prefabName = "21.化学物_透明/试剂瓶_半混合";
                labObj.type = "试剂瓶";
                halfR = 0.02f;
                break;
            case "450ml":
                labObj.prefabName = "21.化学物_透明/spost_F";
                labObj.type = "试剂瓶";
                halfR = 0.02f;
                break;
            case "1L":
                labObj.prefabName = "22.高中实验化学_过滤与蒸馏/sPost_dingliang";
                labObj.type = "试剂瓶";
                halfR = 0.02f;
                break;
            case "2L":
                labObj.prefabName = "22.高中实验化学_过滤与蒸馏/sPost_light";
                labObj.type = "试剂瓶";
                halfR = 0.03f;
                break;
            case "5L":
                labObj.prefabName = "85.化学物_氢氧化镁_5/SPost_laibaigao";
                labObj.type = "试剂瓶";
                halfR = 0.03f;
                break;
            case "8ml":
                labObj.prefabName = "21.化学物_透明/tiaoguan_F";
                labObj.type = "试剂瓶";
                halfR = 0.04f;
                break;
            case "10ml":
                labObj.prefabName = "21.化学物_透明/tube_test";
                labObj.type = "试剂瓶";
                halfR = 0.04f;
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
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        // The starting mass is the rigidbody's own mass. Update later recomputes it every frame
        // with the contents and any linked objects added.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;

        // Movement limits are the desktop box shrunk by halfR on x and z but not on y. For
        // example, halfR 0.03 with desktopMin.x = -1 gives a minimum x of -0.97.
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR,
            Lab3D.labScene.desktopMin.y,
            Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR,
            Lab3D.labScene.desktopMax.y,
            Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        // 参数设定--------------------------
        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
        // One link-by point, tracked at the "CenterPoint" child, that accepts at most one linked
        // object. Its capture box comes from rangeMin and rangeMax, which are larger for the
        // bigger sizes.
        linkByProperty.linkNameSW = "CenterPoint";
        linkByProperty.maxLinkCount = 1;
        if (mlType == "6ml")
        {
            linkByProperty.linkType = "连通器";
            linkByProperty.rangeMin = new Vector3(-0.02f, -0.08f, -0.02f);
            linkByProperty.rangeMax = new Vector3(0.02f, 0.02f, 0.02f);
        }
        else if (mlType == "50ml")
        {
            linkByProperty.linkType = "连通器";
            linkByProperty.rangeMin = new Vector3(-0.02f, -0.08f, -0.02f);
            linkByProperty.rangeMax = new Vector3(0.02f, 0.02f, 0.02f);
        }
        else if (mlType == "450ml")
        {
            linkByProperty.linkType = "连通器";
            linkByProperty.rangeMin = new Vector3(-0.02f, -0.08f, -0.02f);
            linkByProperty.rangeMax = new Vector3(0.02f, 0.02f, 0.02f);
        }
        else if (mlType == "1L")
        {
            linkByProperty.linkType = "连通器";
            linkByProperty.rangeMin = new Vector3(-0.02f, -0.08f, -0.02f);
            linkByProperty.rangeMax = new Vector3(0.02f, 0.02f, 0.02f);
        }
        else if (mlType == "2L")
        {
            linkByProperty.linkType = "连通器";
            linkByProperty.rangeMin = new Vector3(-0.03f, -0.1f, -0.03f);
            linkByProperty.rangeMax = new Vector3(0.03f, 0.03f, 0.03f);
        }
        else if (mlType == "5L")
        {
            linkByProperty.linkType = "连通器";
            linkByProperty.rangeMin = new Vector3(-0.03f, -0.1f, -0.03f);
            linkByProperty.rangeMax = new Vector3(0.03f, 0.03f, 0.03f);
        }
        else if (mlType == "8ml")
        {
            linkByProperty.linkType = "连通器";
            linkByProperty.rangeMin = new Vector3(-0.04f, -0.12f, -0.04f);
            linkByProperty.rangeMax = new Vector3(0.04f, 0.03f, 0.04f);
        }
        else if (mlType == "10ml")
        {
            linkByProperty.linkType = "连通器";
            linkByProperty.rangeMin = new Vector3(-0.04f, -0.12f, -0.04f);
            linkByProperty.rangeMax = new Vector3(0.04f, 0.03f, 0.04f);
        }
        // UpdateLinkByPropertys writes only index 0, which relies on exactly this one entry being
        // added here.
        labObj.linkByPropertys.Add(linkByProperty);

        // Four link-to entries are added: one of type "进气连接", two of type "进液连接" and one of type
        // "出液连接". All use "RealCenterPoint" and are re-positioned to the object each frame by
        // UpdateLinkToPropertys.
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "进气连接";
        linkToProperty.linkNameSW = "RealCenterPoint";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin = new Vector3(0, 0, 0);
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "进液连接";
        linkToProperty.linkNameSW = "RealCenterPoint";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.ryRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty.ry = 0.02f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "进液连接";
        linkToProperty.linkNameSW = "RealCenterPoint";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "出液连接";
        linkToProperty.linkNameSW = "RealCenterPoint";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        //---------------

        Lab3D.AddTCBoxA(labObj, "RealCenterPoint");

        // Menu of six entries. State 1 and 2 are set here, and Update may overwrite entries 0 and
        // 1 with 0 or 1 unless they hold -1.
        labObj.isMenuEnable = true;

        labObj.labMenu = new LabMenu();
        // The menu offset scales with the body. With initMeshScale 2, it sits at (60, 60, 0).
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        labObj.labMenu.iCount = 6;
        labObj.labMenu.strMenu = new string[6];
        labObj.labMenu.iMenuState = new int[6];
        labObj.labMenu.strMenu[0] = "开盖";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "倾倒";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "橡胶塞";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = "拔出塞";
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = "扣大试管";
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = "加热";
        labObj.labMenu.iMenuState[5] = 2;

        //设置对话框名称
        labObj.settingDialogName = "chm_zenvano_045_ShiJiPing_XianShi";

        // Registration comes last, after all properties are set, so other objects never find a
        // half-built record.
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // Finds the registry entry whose object is gmeFenCengShape. The loop does not break, so if
        // several match, the last one is used. Its liquid material is cached for LateUpdate.
        foreach (LabObject labTmp in Lab3D.labObjs)
        {
            if (labTmp.gmeObj == gmeFenCengShape)
            {
                labFenCengShape = labTmp as LabObjectChem;
                fenCengMaterial = Lab3D.GetChildGameObjectStartsWith(gmeFenCengShape, "Liquid").GetComponent<MeshRenderer>().material;
            }
        }

        // Outside loading, the first child matching the same two markers as in Awake is moved
        // under this object's parent. Its lab object's parentName is then set to this container's
        // name, so it stays tied to this container without being a child.
        if (Lab3D.isLoading == false)
        {
            foreach (Transform transformTmp in transform)
            {
                if (transformTmp.gameObject.name.IndexOf("PSFennerelDianTypeA") != -1 ||
                    transformTmp.gameObject.name.IndexOf("RealCenterPoint") != -1)
                {
                    transformTmp.SetParent(base.gameObject.transform.parent);
                    Lab3D.FindLabObjectByGameObject(transformTmp.gameObject).parentName = labObj.name;
                    break;
                }
            }
        }

        // Eighteen rows of two values, each scaled by initMeshScale, with a 6-degree step. With
        // initMeshScale 1, the first row is 0.002 and 0.0145.
        labObj.labRongQi.HRCount = 18;
        int h = 0;
        labObj.labRongQi.degStep = 6f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];

        labObj.labRongQi.HRStep[h, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HRStep[h, 1] = 0.0145f * initMeshScale;
        h++;
        labObj.labRongQi.HRStep[h, 0] = 0.003f * initMeshScale;
        labObj.labRongQi.HRStep[h, 1] = 0.0153f * initMeshScale;
        h++;
        labObj.labRongQi.HRStep[h, 0] = 0.004f * initMeshScale;
        labObj.labRongQi.HRStep[h, 1] = 0.0156f * initMeshScale;
        h++;
        labObj.labRongQi.HRStep[h, 0] = 0.02f * initMeshScale;
        labObj.labRongQi.HRStep[h, 1] = 0.01715f * initMeshScale;
        h++;
        labObj.labRongQi.HRStep[h, 0] = 0.031f * initMeshScale;
        labObj.labRongQi.HRStep[h, 1] = 0.0178f * initMeshScale;
        h++;
        labObj.labRongQi.HRStep[h, 0] = 0.0484f * initMeshScale;
        labObj.labRongQi.HRStep[h, 1] = 0.0189f * initMeshScale;
        h++;
        labObj.labRongQi.HRStep[h, 0] = 0.0544f * initMeshScale;
        labObj.labRongQi.HRStep[h, 1] = 0.0189f * initMeshScale;
        h++;
        labObj.labRongQi.HRStep[h, 0] = 0.056f * initMeshScale;
        labObj.labRongQi.HRStep[h, 1] = 0.0186f * initMeshScale;
        h++;
        labObj.labRongQi.HRStep[h, 0] = 0.0575f * initMeshScale;
        labObj.labRongQi.HRStep[h, 1] = 0.0179f * initMeshScale;
        h++;
        labObj.labRongQi.HRStep[h, 0] = 0.058f * initMeshScale;
        labObj.labRongQi.HRStep[h, 1] = 0.0172f * initMeshScale;
        h++;
        labObj.labRongQi.HRStep[h, 0] = 0.0585f * initMeshScale;
        labObj.labRongQi.HRStep[h, 1] = 0.0161f * initMeshScale;
        h++;
        labObj.labRongQi.HRStep[h, 0] = 0.059f * initMeshScale;
        labObj.labRongQi.HRStep[h, 1] = 0.0154f * initMeshScale;
        h++;
        labObj.labRongQi.HRStep[h, 0] = 0.06f * initMeshScale;
        labObj.labRongQi.HRStep[h, 1] = 0.0123f * initMeshScale;
        h++;
        labObj.labRongQi.HRStep[h, 0] = 0.061f * initMeshScale;
        labObj.labRongQi.HRStep[h, 1] = 0.0093f * initMeshScale;
        h++;
        labObj.labRongQi.HRStep[h, 0] = 0.062f * initMeshScale;
        labObj.labRongQi.HRStep[h, 1] = 0.0077f * initMeshScale;
        h++;
        labObj.labRongQi.HRStep[h, 0] = 0.063f * initMeshScale;
        labObj.labRongQi.HRStep[h, 1] = 0.0068f * initMeshScale;
        h++;
        labObj.labRongQi.HRStep[h, 0] = 0.0717f * initMeshScale;
        labObj.labRongQi.HRStep[h, 1] = 0.0069f * initMeshScale;
        h++;
        labObj.labRongQi.HRStep[h, 0] = 0.0773f * initMeshScale;
        labObj.labRongQi.HRStep[h, 1] = 0.0089f * initMeshScale;
        h++;

        // Called only after all 18 rows are filled, so the initial mesh is built from the complete
        // table.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Three rows: a scaled first value with a second value of 0, 60 or 62 times the parsed
        // size over 60.
        labObj.labRongQi.HVCount = 3;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        h = 0;
        labObj.labRongQi.HVStep[h, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HVStep[h, 1] = 0f;
        h++;
        labObj.labRongQi.HVStep[h, 0] = 0.0582f * initOtherScale;
        // The unit letters are stripped and the rest is parsed as a number. For "2L" that gives 2,
        // so this row is 60 × 2 / 60 = 2 and the next row is 62 × 2 / 60 ≈ 2.067.
        labObj.labRongQi.HVStep[h, 1] = 60f * float.Parse(mlType.TrimEnd('m', 'l', 'L')) / 60f;
        h++;
        labObj.labRongQi.HVStep[h, 0] = 0.07719f * initOtherScale;
        labObj.labRongQi.HVStep[h, 1] = 62f * float.Parse(mlType.TrimEnd('m', 'l', 'L')) / 60f;
        h++;

        // Two rows of three values: 105 with zeros, then 30 with the same scaled top value as the
        // last HVStep row.
        labObj.labRongQi.QDCount = 2;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        h = 0;
        labObj.labRongQi.QDStep[h, 0] = 105f;
        labObj.labRongQi.QDStep[h, 1] = 0f;
        labObj.labRongQi.QDStep[h, 2] = 0f;
        h++;
        labObj.labRongQi.QDStep[h, 0] = 30f;
        labObj.labRongQi.QDStep[h, 1] = 62f * float.Parse(mlType.TrimEnd('m', 'l', 'L')) / 60f;
        labObj.labRongQi.QDStep[h, 2] = 0f;

        // Three symmetric rows at -105, 0 and 105 with offsets 0.013, 0 and -0.013.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        h = 0;
        labObj.labRongQi.QDSolidStep[h, 0] = -105f;
        labObj.labRongQi.QDSolidStep[h, 1] = 0.013f;
        h++;
        labObj.labRongQi.QDSolidStep[h, 0] = 0f;
        labObj.labRongQi.QDSolidStep[h, 1] = 0f;
        h++;
        labObj.labRongQi.QDSolidStep[h, 0] = 105f;
        labObj.labRongQi.QDSolidStep[h, 1] = -0.013f;

        // These positions use initOtherScale, except daoGuanAxisMin, which uses initMeshScale. The
        // top y of 0.07719 matches the last HVStep row.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.01f * initOtherScale, 0.07719f * initOtherScale);
        labObj.labRongQi.yBottomQD = 0.002f;
        labObj.labRongQi.maxHeightQD = 0.07719f * initOtherScale + 0.05f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.07719f * initOtherScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.005f * initOtherScale;
        // Capacity is the last HVStep value times 1e-6. For "10ml", this is 62 × 10 / 60 ≈ 10.33,
        // giving about 1.033e-5.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;

        //初始化容器
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0f, 0.05f, 0f);

        // Each of the four particle systems has its emission and shape modules cached and is
        // stopped, so nothing emits until the draw methods in Update start it.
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

        // Resets the transform to the values saved in Awake. Rotation is cleared and then rotated
        // by the saved Euler angles rather than assigned.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody == true)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // Link positions are refreshed, and Update is called once directly, so the contents and
        // links are drawn before the first regular frame.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }

    void LateUpdate()
    {
        // Applies fixed colours to both materials only when "油" and "气" are both present.
        // Otherwise the colours are left unchanged.
        if (labObj.chemContainer.GetYPIndex("油") != -1 &&
            labObj.chemContainer.GetYPIndex("气") != -1)
        {
            liquidMaterial.color = new Color(178f / 255f, 198f / 255f, 204f / 255f, 51f / 255f);
            fenCengMaterial.color = new Color(163f / 255f, 32f / 255f, 163f / 255f, 126f / 255f);
        }

        // Corrects the three particle systems against their child offsets. The last argument is 0
        // for the two bubble systems and 1 for the third.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
    }

    void Update()
    {
        // While the companion is active, it is pinned to this object's local origin with no
        // rotation.
        if (gmeFenCengShape.activeSelf == true)
        {
            gmeFenCengShape.transform.localPosition = Vector3.zero;
            gmeFenCengShape.transform.localEulerAngles = Vector3.zero;
        }

        // When the "油" volume differs from vFenCeng, only the change in ml is added to the
        // companion. The amounts of "油" and, if present, "气" are then synced, and vFenCeng is
        // updated. For example, with vFenCeng 0 and a volume of 3, 3 is added; on the next frame,
        // the values are equal and nothing happens.
        if (labObj.chemContainer.GetYPIndex("油") != -1)
        {
            if (vFenCeng != labObj.chemContainer.yp_tiji[labObj.chemContainer.GetYPIndex("油")])
            {
                labFenCengShape.chemContainer.AddYP_By_ml("油", labObj.chemContainer.yp_tiji[labObj.chemContainer.GetYPIndex("油")] - vFenCeng);
                if (labObj.chemContainer.GetYPIndex("油") != -1)
                {
                    SyncFenCengYP("油");
                }
                if (labObj.chemContainer.GetYPIndex("气") != -1)
                {
                    SyncFenCengYP("气");
                }
                vFenCeng = labObj.chemContainer.yp_tiji[labObj.chemContainer.GetYPIndex("油")];
            }
        }

        // Recomputed each frame: the container counts as sealed exactly while at least one object
        // is linked to it.
        labObj.chemContainer.isMiFeng = false;
        if (labObj.linkedBys.Count > 0)
        {
            labObj.chemContainer.isMiFeng = true;
        }

        // With auto control on, entry 0 is 1 unless the container is sealed, isQingDao, isDaoZhi
        // or has links, in which case it is 0. Entry 1 is 1 only while isQingDao or isDaoZhi is
        // set. Entries holding -1 are left alone.
        if (labObj.isMenuEnable == true && labObj.isMenuAutoControl == true)
        {
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                labObj.labMenu.iMenuState[0] = 1;
                if (labObj.chemContainer.isMiFeng == true)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.labRongQi.isQingDao == true)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.labRongQi.isDaoZhi == true)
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

        // DrawAll updates the meshes first. The cut steps then cut the liquid mesh from initMesh
        // on side 1 at this container's plane, then cut that result on side -1 at the companion's
        // plane.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        if (vFenCeng != labObj.chemContainer.all_yeti_tiji)
        {
            mesh.mesh = LabMesh.CreatCutMesh(1, 0f, labObj.labRongQi.cutPlanePosition, labObj.labRongQi.initMesh, mesh.mesh);
            mesh.mesh = LabMesh.CreatCutMesh(-1, 0f, labFenCengShape.labRongQi.cutPlanePosition, mesh.mesh, mesh.mesh);
        }
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass = rigidbody mass + all_zhi_liang × 0.001 − all_fuli + the mass of each linked
        // object. For example, 0.2 + 50 × 0.001 − 0 gives 0.25 before links. A linked object on
        // the AssetPreview layer is skipped while mouseState is 1.
        labObj.mass = 0f;
        Rigidbody rigidbodyTmp = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbodyTmp != null)
        {
            labObj.mass = rigidbodyTmp.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        // Guids that no longer resolve to a lab object are skipped, so a removed linked object
        // adds nothing.
        foreach (Lab3D.LinkedBy linkedByTmp in labObj.linkedBys)
        {
            if (Lab3D.FindLabObjectByGuid(linkedByTmp.linkByGuid) == null)
            {
                continue;
            }
            LabObject labObjTmp = Lab3D.FindLabObjectByGuid(linkedByTmp.linkByGuid);
            if (Lab3D.mouseState != 1 ||
                labObjTmp.gmeObj.layer != LayerMask.NameToLayer("AssetPreview"))
            {
                labObj.mass += labObjTmp.mass;
            }
        }

        if (gmeTextNoraml != null)
        {
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        // While this object is held in preview (AssetPreview layer with mouseState 1) or isQingDao
        // is set, the body floats: gravity is off, it sleeps and its velocity is zeroed. Otherwise
        // the saved flags are restored and only vertical velocity is kept, which cancels
        // horizontal drift each frame.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("AssetPreview") && Lab3D.mouseState == 1) ||
            labObj.labRongQi.isQingDao == true)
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
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // The body casts shadows when the global flag is set or while it is on the AssetPreview
        // layer, and casts none otherwise.
        if (Lab3D.isAlwaysShowShadow == true)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else if (gmeObjMain.layer == LayerMask.NameToLayer("AssetPreview"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // During isQingDao or isZhenDang, every link-by entry is disabled, along with every
        // link-to entry except type "单底板固定". None of the four added in Awake has that type, so all
        // of them are disabled. When neither flag is set, all entries are enabled again.
        if (labObj.labRongQi.isQingDao == true || labObj.labRongQi.isZhenDang == true)
        {
            foreach (Lab3D.LinkByProperty linkByPropertyTmp in labObj.linkByPropertys)
            {
                linkByPropertyTmp.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty linkToPropertyTmp in labObj.linkToPropertys)
            {
                if (linkToPropertyTmp.linkType != "单底板固定")
                {
                    linkToPropertyTmp.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty linkByPropertyTmp in labObj.linkByPropertys)
            {
                linkByPropertyTmp.isEnable = true;
            }
            foreach (Lab3D.LinkToProperty linkToPropertyTmp in labObj.linkToPropertys)
            {
                linkToPropertyTmp.isEnable = true;
            }
        }

        // Order matters. Link positions are refreshed before Lab3D.UpdateLinkTos,
        // UpdateTransFormForLink may then move the object, position and velocity are clamped, and
        // the positions are refreshed again so they match the final transform.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    public void UpdateLinkByPropertys()
    {
        // Moves the single link-by point to the world position of the "CenterPoint" child.
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
    }

    private void SyncFenCengYP(string ypName)
    {
        // Adds the difference between this container's mol and the companion's mol, using 0 when
        // the companion lacks the entry. For example, 0.5 against 0.2 adds 0.3, and 0.5 against
        // none adds 0.5. The caller must first check that this container has the entry.
        int i = labFenCengShape.chemContainer.GetYPIndex(ypName);
        labFenCengShape.chemContainer.AddYP(ypName, labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(ypName)] - (i != -1 ? labFenCengShape.chemContainer.yp_mol[i] : 0f));
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToPropertyTmp in labObj.linkToPropertys)
        {
            // Every link-to entry takes the object's own world position, so all four share one
            // point.
            linkToPropertyTmp.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // Skips repositioning while the object is held in preview.
        if (gmeObjMain.layer == LayerMask.NameToLayer("AssetPreview") && Lab3D.mouseState == 1)
        {
            return;
        }
        GameObject gmeStand = null;
        // For any link other than "单底板固定", the body becomes kinematic and snaps to the link-by
        // point plus the stored offset. A "单底板固定" link only copies the stand's z coordinate, and
        // only in preview or when it is the sole link. With several links, each one in turn
        // overwrites the position.
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "单底板固定")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("AssetPreview") ||
                labObj.linkedTos.Count == 1)
            {
                if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
                {
                    gmeStand = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeStand.transform.position.z);
                }
            }
        }
    }
}
