/*
 * Registers one glass container in the Lab3D scene and keeps it in step with the simulation each
 * frame. Awake sorts the spawned clone into an mlType size class by its name prefix, renames it
 * from the shared Lab3D.ObjNameNO counter, and builds a LabObjectChem with desk limits, one
 * link-by socket and four link-to entries before adding it to Lab3D.labObjs. Start, which needs
 * the labObj and child references from Awake, fills the labRongQi shape and volume tables, binds
 * the particle systems and restores the saved transform. Update works out the sealed flag and mass
 * from linked objects, redraws the contents, switches rigidbody behaviour while dragged or
 * pouring, and refreshes the link positions around Lab3D.UpdateLinkTos.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class _GuangKouPing_S : MonoBehaviour
{
    GameObject gmeObjMain;
    GameObject gmeBody;
    GameObject gmeLinkByCenter;
    GameObject gmeCubeBoLiPian;
    GameObject gmeTextNoraml;
    GameObject gmePointText;
    GameObject gmeLiquidMesh;
    /// <summary>
    /// Body's local x scale divided by 0.95, so a body scaled 0.95 gives 1.0. Every length in the
    /// container tables and the menu offset is multiplied by this value or by initOtherScale, which
    /// holds the same number.
    /// </summary>
    float initMeshScale;
    float initOtherScale;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten solid-piece children, found by the "mesh固体坷2" prefix followed by the index 0 to 9, and
    /// handed together to DrawAll.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi;
    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;
    GameObject gmePSFennerelDianTypeA;
    GameObject gmePSFennerelDianTypeB;
    LabObjectChem labObj;
    /// <summary>
    /// Size class picked from the clone-name prefix in Awake. It selects the prefab type, halfR,
    /// the link-by range and the mlValue that scales the volume tables.
    /// </summary>
    string mlType;
    /// <summary>
    /// Margin taken off the desktop x and z limits so the container's footprint stays on the desk.
    /// </summary>
    float halfR;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Awake()
    {
        // During a scene load, the first child whose name contains "BaoHuh" loses its lab record
        // and is destroyed at once. The break ends the child loop straight after the destroy, so
        // the loop goes no further over the changed child list.
        if (Lab3D.isLoading)
        {
            foreach (Transform child in this.transform)
            {
                if (child.gameObject.name.IndexOf("BaoHuh") != -1)
                {
                    Lab3D.labObjs.Remove(Lab3D.FindLabObjectByGameObject(child.gameObject));
                    DestroyImmediate(child.gameObject);
                    break;
                }
            }
        }

        // The root is this script's own game object; its name is still the prefab clone name here.
        gmeObjMain = this.gameObject;
        // Saved before the renaming below, because prefabName is cut from this name up to
        // "(Clone)". For example "烧杯(Clone)" gives "3DScPre_ML_烧杯". A name with no "(Clone)" makes
        // IndexOf return -1, and Substring then throws.
        string cloneName = gmeObjMain.name;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Body");
        gmeLinkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkByCenter");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "〇〇气泡Type A");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "〇〇气泡Type B");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "〇〇沉淀Type A");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "〇〇沉淀Type B");
        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Point");

        // The first matching prefix wins. The new name is the prefix plus the counter before its
        // increment: with ObjNameNO at 7 the object becomes "烧杯7" and the counter moves to 8. If
        // no prefix matches, the name stays as it is and mlType stays null.
        if (gmeObjMain.name.StartsWith("烧杯"))
        {
            mlType = "二氧化锰";
            gmeObjMain.name = "烧杯" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("烧瓶"))
        {
            mlType = "高锰酸钾";
            gmeObjMain.name = "烧瓶" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("250 mL 平底烧瓶"))
        {
            mlType = "UnknownMl3";
            gmeObjMain.name = "250 mL 平底烧瓶" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("1000 mL 平底烧瓶"))
        {
            mlType = "UnknownMl4";
            gmeObjMain.name = "1000 mL 平底烧瓶" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("250 ml 锥型瓶"))
        {
            mlType = "二氧化锰";
            gmeObjMain.name = "250 ml 锥型瓶" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("500 ml 锥型瓶"))
        {
            mlType = "高锰酸钾";
            gmeObjMain.name = "500 ml 锥型瓶" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("UnknownObject7"))
        {
            mlType = "UnknownMl3";
            gmeObjMain.name = "UnknownObject7" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("UnknownObject8"))
        {
            mlType = "UnknownMl4";
            gmeObjMain.name = "UnknownObject8" + Lab3D.ObjNameNO++;
        }

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "mesh液体");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "mesh气体");
        // With a body x scale of 1.9 this gives 2.0, which doubles every scaled table value set in
        // Start.
        initMeshScale = gmeBody.transform.localScale.x / 0.95f;
        initOtherScale = gmeBody.transform.localScale.x / 0.95f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "mesh固体体");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "mesh固体粉末");
        gmeSolidMeshKeLi = new GameObject[10];
        for (int a = 0; a < 10; a += 1)
        {
            gmeSolidMeshKeLi[a] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "mesh固体坷2" + a);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // ObjNameNO - 1 is the number just put into the new name, but only when one of the
        // prefixes above matched.
        labObj.showName = "UnknownShowName" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;

        // Each class sets its own halfR: 0.02, 0.025, 0.03 or 0.04. If none matches, the error is
        // logged and prefabName, type and halfR (0) keep their defaults.
        if (this.mlType == "二氧化锰")
        {
            labObj.prefabName =
                "3DScPre_ML_" + cloneName.Substring(0, cloneName.IndexOf("(Clone)"));
            labObj.type = "MLPeiFang";
            halfR = 0.02f;
        }
        else if (this.mlType == "高锰酸钾")
        {
            labObj.prefabName =
                "3DScPre_ML_" + cloneName.Substring(0, cloneName.IndexOf("(Clone)"));
            labObj.type = "UnknownType2";
            halfR = 0.025f;
        }
        else if (this.mlType == "UnknownMl3")
        {
            labObj.prefabName =
                "3DScPre_ML_" + cloneName.Substring(0, cloneName.IndexOf("(Clone)"));
            labObj.type = "UnknownType3";
            halfR = 0.03f;
        }
        else if (this.mlType == "UnknownMl4")
        {
            labObj.prefabName =
                "3DScPre_ML_" + cloneName.Substring(0, cloneName.IndexOf("(Clone)"));
            labObj.type = "UnknownType4";
            halfR = 0.04f;
        }
        else
        {
            Debug.LogError("未定义：");
        }

        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        // The root must carry a Rigidbody; if it has none, GetComponent returns null and this line
        // throws.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Only x and z are pulled in. For example, desktopMin.x = -0.5 with halfR 0.025 gives
        // -0.475, while the y limits are the desktop's own.
        labObj.limitMinPosition = new Vector3(
            Lab3D.labScene.desktopMin.x + halfR,
            Lab3D.labScene.desktopMin.y,
            Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(
            Lab3D.labScene.desktopMax.x - halfR,
            Lab3D.labScene.desktopMax.y,
            Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

        // The single link-by socket, which accepts one partner. Its position is refreshed from
        // LinkByCenter by UpdateLinkByPropertys. If mlType matches no branch below, linkType and
        // the ranges keep their defaults.
        Lab3D.LinkByProperty linkBy = new Lab3D.LinkByProperty();
        linkBy.linkNameSW = "LinkByCenter";
        linkBy.maxLinkCount = 1;
        if (mlType == "UnknownMl3" || mlType == "UnknownMl4")
        {
            linkBy.linkType = "0,0,0,0,1,0";
            // The link range is a box around LinkByCenter. It reaches lower than it reaches
            // higher, and it grows with the size class; the two largest share one.
            linkBy.rangeMin.x = -0.04f;
            linkBy.rangeMax.x = 0.04f;
            linkBy.rangeMin.y = -0.12f;
            linkBy.rangeMax.y = 0.03f;
            linkBy.rangeMin.z = -0.04f;
            linkBy.rangeMax.z = 0.04f;
        }
        else if (mlType == "高锰酸钾")
        {
            linkBy.linkType = "UnknownLinkByType2";
            linkBy.rangeMin.x = -0.03f;
            linkBy.rangeMax.x = 0.03f;
            linkBy.rangeMin.y = -0.100f;
            linkBy.rangeMax.y = 0.03f;
            linkBy.rangeMin.z = -0.03f;
            linkBy.rangeMax.z = 0.03f;
        }
        else if (mlType == "二氧化锰")
        {
            linkBy.linkType = "UnknownLinkByType3";
            linkBy.rangeMin.x = -0.02f;
            linkBy.rangeMax.x = 0.02f;
            linkBy.rangeMin.y = -0.08f;
            linkBy.rangeMax.y = 0.02f;
            linkBy.rangeMin.z = -0.02f;
            linkBy.rangeMax.z = 0.02f;
        }
        labObj.linkByPropertys.Add(linkBy);

        // Four link-to entries, all named "1+2+3" and all starting at the origin.
        // UpdateLinkToPropertys overwrites their positions with the root position every frame, so
        // the zero vectors only hold until the first refresh.
        Lab3D.LinkToProperty linkTo = new Lab3D.LinkToProperty();
        linkTo.linkType = "0,0,0,0,1,1";
        linkTo.linkNameSW = "1+2+3";
        linkTo.position = new Vector3(0f, 0f, 0f);
        linkTo.xRevType = 1;
        linkTo.rangeMin.x = 0f;
        linkTo.yRevType = 1;
        linkTo.rangeMin.y = 0f;
        linkTo.zRevType = 1;
        linkTo.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkTo);

        linkTo = new Lab3D.LinkToProperty();
        linkTo.linkType = "UnknownLinkType2";
        linkTo.linkNameSW = "1+2+3";
        linkTo.position = new Vector3(0f, 0f, 0f);
        linkTo.yRevType = 1;
        linkTo.ryRevType = 1;
        linkTo.rangeMin.y = 0f;
        // Only this second entry sets ry and ryRevType on top of the y settings.
        linkTo.ry = 0.015f;
        labObj.linkToPropertys.Add(linkTo);

        linkTo = new Lab3D.LinkToProperty();
        linkTo.linkType = "UnknownLinkType3";
        linkTo.linkNameSW = "1+2+3";
        linkTo.position = new Vector3(0f, 0f, 0f);
        linkTo.yRevType = 1;
        linkTo.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkTo);

        linkTo = new Lab3D.LinkToProperty();
        linkTo.linkType = "UnknownLinkType4";
        linkTo.linkNameSW = "1+2+3";
        linkTo.position = new Vector3(0f, 0f, 0f);
        linkTo.yRevType = 1;
        linkTo.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkTo);

        Lab3D.AddTCBoxA(
            labObj,
            "1+2+3");
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // The menu offset grows with the body scale; at initMeshScale 1.0 it is (30, 30, 0).
        labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0f);
        labObj.labMenu.iCount = 5;
        labObj.labMenu.strMenu = new string[5];
        labObj.labMenu.strMenu[0] = "各部件";
        labObj.labMenu.strMenu[1] = "属性";
        labObj.labMenu.strMenu[2] = "克隆";
        labObj.labMenu.strMenu[3] = "删除";
        labObj.labMenu.iMenuState = new int[5];
        labObj.labMenu.iMenuState[0] = -1;
        labObj.labMenu.iMenuState[1] = -1;
        labObj.labMenu.iMenuState[2] = -1;
        labObj.labMenu.iMenuState[3] = -1;
        labObj.settingDialogName = "_Setting_MaoPaoByQiu";
        // Once added to labObjs, the record can be found through the Lab3D lookups used by other
        // objects and by Update's GUID searches.
        Lab3D.labObjs.Add(labObj);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Start()
    {
        // Outside loading, the "BaoHuh" child is moved up to be a sibling of this container, and
        // its own lab record is given this container's name as parentName.
        // FindLabObjectByGameObject must find that record, or the assignment throws.
        if (!Lab3D.isLoading)
        {
            foreach (Transform child in this.transform)
            {
                if (child.gameObject.name.IndexOf("BaoHuh") != -1)
                {
                    child.SetParent(this.gameObject.transform.parent);
                    Lab3D.FindLabObjectByGameObject(child.gameObject).parentName = labObj.name;
                    break;
                }
            }
        }

        // Nine rows of two scaled values each. The first column rises from 0.002 to 0.0778 times
        // initMeshScale. CreatInitMesh below reads this table, so the table must be filled first.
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

        labObj.labRongQi.CreatInitMesh(true, true, true);

        labObj.labRongQi.HVCount = 3;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        // The type names are not numbers; the volume tables scale by each type's size in ml.
        float mlValue = mlType == "二氧化锰" ? 100f : mlType == "高锰酸钾" ? 250f : mlType == "UnknownMl3" ? 1020f : 2000f;

        labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0f;

        labObj.labRongQi.HVStep[1, 0] = 0.06f * initOtherScale;
        labObj.labRongQi.HVStep[1, 1] = 60f * mlValue / 60f;

        labObj.labRongQi.HVStep[2, 0] = 0.0775f * initOtherScale;
        labObj.labRongQi.HVStep[2, 1] = 70f * mlValue / 60f;

        labObj.labRongQi.QDCount = 2;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];

        // Two rows of three values. The second row's middle value equals the last volume entry,
        // 70*mlValue/60.
        labObj.labRongQi.QDStep[0, 0] = 90f;
        labObj.labRongQi.QDStep[0, 1] = 0f;
        labObj.labRongQi.QDStep[0, 2] = 0f;

        labObj.labRongQi.QDStep[1, 0] = 28f;
        labObj.labRongQi.QDStep[1, 1] = 70f * mlValue / 60f;
        labObj.labRongQi.QDStep[1, 2] = 0f;

        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];

        labObj.labRongQi.QDSolidStep[0, 0] = -90f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.018f * initOtherScale;

        labObj.labRongQi.QDSolidStep[1, 0] = 0f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;

        labObj.labRongQi.QDSolidStep[2, 0] = 90f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.018f * initOtherScale;

        // The y value 0.0775 times initOtherScale matches the last HVStep height and
        // daoGuanAxisMax. maxHeightQD adds an unscaled 0.05 on top of it.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0159f * initOtherScale, 0.0775f * initOtherScale);
        labObj.labRongQi.yBottomQD = 0.002f;
        labObj.labRongQi.maxHeightQD =
            (0.0775f * initOtherScale + 0.05f);

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScale, 0f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.0775f * initOtherScale, 0f);
        labObj.labRongQi.daoGuanAxisR = 0.010f * initOtherScale;

        // The last volume entry times 1e-6. For the 250 class that is 291.67 * 1e-6 ≈ 2.92e-4, so
        // HVStep must be filled before this line.
        labObj.chemContainer.fMaxV = (
            labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f);

        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0f, 0.05f, 0f);

        // Each particle system comes from a child found in Awake, and GetComponent throws here if
        // that child is missing. The emission and shape modules are kept on labRongQi, and every
        // system is stopped so that none is playing when Start ends.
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

        // Puts back the transform captured in Awake. The rotation is reset to identity before
        // Rotate applies the saved Euler angles, so any rotation picked up since Awake does not
        // add to them.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // The object is clamped and its velocity fixed before the link properties are refreshed,
        // and Update is called directly so the contents and links are drawn once before the first
        // regular frame.
        Lab3D.FixPosition(labObj);

        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();

        UpdateLinkToPropertys();

        Update();

    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void LateUpdate()
    {
        // Three of the four particle systems are passed here, each with its child's local
        // position; the "沉淀Type B" system is not among them. The last argument is 0 for both
        // bubble systems and 1 for "沉淀Type A".
        LabRongQi.PSXiuZheng(
            labObj.labRongQi.psSolidQiPao,
            labObj,
            gmePSQiPaoTypeA.transform.localPosition,
            0);
        LabRongQi.PSXiuZheng(
            labObj.labRongQi.psLiquidQiPao,
            labObj,
            gmePSQiPaoTypeB.transform.localPosition,
            0);
        LabRongQi.PSXiuZheng(
            labObj.labRongQi.psFennerelDianTypeA,
            labObj,
            gmePSFennerelDianTypeA.transform.localPosition,
            1);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Update()
    {
        // Cleared each frame and set again from the link-by partners. The first partner with a
        // known name prefix decides the result and ends the loop; partners with missing GUIDs or
        // unknown names are skipped. For example, an "UnknownLinkedName3" partner with two
        // linkedBys sets the flag, but with one linkedBy it leaves the flag false and still stops
        // the search.
        labObj.chemContainer.isMiFeng = false;
        for (int a = 0; a < labObj.linkedBys.Count; ++a)
        {
            LabObject c =
                Lab3D.FindLabObjectByGuid(labObj.linkedBys[a].linkByGuid);
            if (c == null) continue;
            if (c.name.StartsWith("UnknownLinkedName1"))
            {
                labObj.chemContainer.isMiFeng = true;
                break;
            }
            if (c.name.StartsWith("UnknownLinkedName2"))
            {
                if (c.linkedBys.Count > 0)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
            if (c.name.StartsWith("UnknownLinkedName3"))
            {
                if (c.linkedBys.Count > 1)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
            if (c.name.StartsWith("UnknownLinkedName4"))
            {
                if (c.linkedBys.Count > 2)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
            if (c.name.StartsWith("BaoHuh"))
            {
                labObj.chemContainer.isMiFeng = true;
                break;
            }
        }

        // Drawing happens after the sealed flag is set, so the pouring and overflow handling below
        // sees this frame's value.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is rebuilt from scratch each frame: rigidbody mass plus all_zhi_liang * 0.001 minus
        // all_fuli, plus the mass of each linked-by object. For example 0.2 + 150*0.001 - 0.01 =
        // 0.34. Partners being dragged while mouseState is 1 are left out, and each partner adds
        // its own mass field, so masses build up along a chain of links.
        labObj.mass = 0f;
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
        {
            labObj.mass = rb.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy child in labObj.linkedBys)
        {
            LabObject c = Lab3D.FindLabObjectByGuid(child.linkByGuid);
            if (c == null) continue;
            if (Lab3D.mouseState == 1 && c.gmeObj.layer == LayerMask.NameToLayer("Dragging")) continue;
            labObj.mass += c.mass;
        }

        // When a label exists, it follows gmePointText in screen space.
        if (gmeTextNoraml != null)
        {
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        // While held by the mouse or pouring, gravity is off and the body sleeps with zero
        // velocity, so the drag or pour code moves it alone; the label is destroyed unless the
        // control button is down. Otherwise the saved flags come back and only the vertical
        // velocity is kept, so the container can fall but not slide.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("Dragging") && Lab3D.mouseState == 1) ||
            labObj.labRongQi.isQingDao)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
            if (!Lab3D.isMouseCtrlButton)
            {
                if (gmeTextNoraml != null)
                {
                    Destroy(gmeTextNoraml);
                }
            }
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity =
                    new Vector3(
                        0f,
                        labObj.gmeObj.GetComponent<Rigidbody>().velocity.y,
                        0f
                        );
            }
        }

        // The body casts a shadow only while it is being dragged or when shadows are set to always
        // show.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("Dragging"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
        }

        // The link properties are refreshed before UpdateLinkTos reads them and again after the
        // link snap and clamping, so objects reading them later in the frame see the final
        // position.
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
    /// 更新所有连接授权连接
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
        // Index 0 is the only link-by socket, the one added in Awake.
        labObj.linkByPropertys[0].position = gmeLinkByCenter.transform.position;
    }

    /// <summary>
    /// 更新所有被连接参数
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty child in labObj.linkToPropertys)
        {
            child.position = labObj.gmeObj.transform.position;
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // While the mouse is dragging this object, links do not move it.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Dragging") && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo child in labObj.linkedTos)
        {
            // A non-zero link type makes the body kinematic and snaps it to the partner socket
            // plus the stored offset. The loop then goes on, so with several such links the last
            // one decides the position.
            if (child.linkType != "0,0,0,0,0,0")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position =
                    child.linkByProperty.position +
                    child.relativePosition;
                continue;
            }
            // Entries with the all-zero link type are applied only while dragging or when this is
            // the only link. Then only z is copied from the partner, and x and y stay as they are.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Dragging") && labObj.linkedTos.Count != 1)
            {
                continue;
            }
            if (Lab3D.FindLabObjectByGuid(child.guid) != null)
            {
                GameObject e = Lab3D.FindLabObjectByGuid(child.guid).gmeObj;
                labObj.gmeObj.transform.position =
                    new Vector3(
                        labObj.gmeObj.transform.position.x,
                        labObj.gmeObj.transform.position.y,
                        e.transform.position.z);
            }
        }
    }

}
