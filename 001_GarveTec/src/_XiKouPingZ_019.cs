/*
 * A Unity component that turns its GameObject into a lab container: it registers a LabObjectChem
 * record in Lab3D.labObjs and runs that container every frame. Awake reads the variant from the
 * object's name prefix and builds the record, its link sockets and its menu. Start needs that
 * record: it fills the container's profile, volume and pouring tables, attaches the particle
 * systems, and restores the saved transform. Update then draws the contents, works out the mass,
 * sets the rigidbody state and keeps link positions in step. LateUpdate corrects the particle
 * positions. Everything is shared through labObj and Lab3D static state such as isLoading,
 * mouseState and ObjNameNO.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class _XiKouPingZ_019 : MonoBehaviour
{
    /// <summary>
    /// The GameObject this component is on. Awake finds the other GameObject fields among its
    /// children by name prefix.
    /// </summary>
    private GameObject gmeObjMain;

    private GameObject gmeBody;

    private GameObject linkByCenter;

    private GameObject gmeTextNoraml;

    private GameObject gmePointText;

    /// <summary>
    /// The liquid, gas and solid mesh fields are passed by ref to DrawAll every frame, so that call
    /// can replace them.
    /// </summary>
    private GameObject gmeLiquidMesh;

    /// <summary>
    /// Both scales are the body's local x scale divided by 1.3. A scale of 1.3 gives 1 and 2.6
    /// gives 2, which doubles every height and radius in Start's tables.
    /// </summary>
    private float initMeshScale;

    private float initOtherScale;

    private GameObject gmeGasMesh;

    private GameObject gmeSolidMesh;

    private GameObject gmeSolidMeshFenMo;

    /// <summary>
    /// Ten slots, filled from children named SolidMeshKeLi0 through SolidMeshKeLi9. A slot stays
    /// null when no child has that prefix.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi;

    private GameObject gmePSQiPaoTypeA;

    private GameObject gmePSQiPaoTypeB;

    private GameObject gmePSFennerelDianTypeA;

    private GameObject gmePSFennerelDianTypeB;

    private LabObjectChem labObj;

    /// <summary>
    /// Set in Awake from the object's name prefix. It stays null when no prefix matches.
    /// </summary>
    private string mlType;

    /// <summary>
    /// Distance that the desktop position limits are pulled in on x and z, so the bottle's
    /// footprint stays on the desk.
    /// </summary>
    private float halfR;

    private void Awake()
    {
        // Only while loading, the first child whose name contains TCBox or ObjectShell is
        // destroyed and its lab record is removed. The break ends the loop as soon as the child
        // list has changed.
        if (Lab3D.isLoading)
        {
            foreach (Transform child in base.transform)
            {
                if (child.gameObject.name.IndexOf("TCBox") != -1 || child.gameObject.name.IndexOf("ObjectShell") != -1)
                {
                    Lab3D.labObjs.Remove(Lab3D.FindLabObjectByGameObject(child.gameObject));
                    UnityEngine.Object.DestroyImmediate(child.gameObject);
                    break;
                }
            }
        }
        gmeObjMain = base.gameObject;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "Cylinder");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSQiPaoTypeB");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSFennerelDianTypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSFennerelDianTypeB");
        linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkByCenter");
        // Each matching prefix appends Lab3D.ObjNameNO and increments it, which keeps names
        // unique. The renamed object still starts with only its own prefix, so across both
        // if-chains at most one branch matches and the counter goes up at most once.
        if (gmeObjMain.name.StartsWith("_XiKouPingZ_006_Kong"))
        {
            mlType = "";
            gmeObjMain.name = "_XiKouPingZ_006_Kong" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("_XiKouPingZ_015_Suan"))
        {
            mlType = "酸";
            gmeObjMain.name = "_XiKouPingZ_015_Suan" + Lab3D.ObjNameNO++;
        }
        if (gmeObjMain.name.StartsWith("_XiKouPingZ_016_Jian"))
        {
            mlType = "碱";
            gmeObjMain.name = "_XiKouPingZ_016_Jian" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("_XiKouPingZ_017_ShiRui"))
        {
            mlType = "石蕊";
            gmeObjMain.name = "_XiKouPingZ_017_ShiRui" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("_XiKouPingZ_018_FenTai"))
        {
            mlType = "酚酞";
            gmeObjMain.name = "_XiKouPingZ_018_FenTai" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("_XiKouPingZ_008_ZhengLiuShui"))
        {
            mlType = "蒸馏水";
            gmeObjMain.name = "_XiKouPingZ_008_ZhengLiuShui" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("_XiKouPingZ_024_YuanYe"))
        {
            mlType = "原液";
            gmeObjMain.name = "_XiKouPingZ_024_YuanYe" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("_XiKouPingZ_020_NaCl"))
        {
            mlType = "NaCl";
            gmeObjMain.name = "_XiKouPingZ_020_NaCl" + Lab3D.ObjNameNO++;
        }
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasMesh");
        if (gmeBody == null)
        {
            UnityEngine.Debug.Log(base.gameObject.name);
        }
        // Reads gmeBody.transform, so the body child named with a Cylinder prefix must exist by
        // this point.
        initMeshScale = gmeBody.transform.localScale.x / 1.3f;
        initOtherScale = gmeBody.transform.localScale.x / 1.3f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshFenMo");
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshKeLi" + i);
        }
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // ObjNameNO - 1 is the number just appended to the name. If the counter was 7, the name
        // ends in 7, the counter becomes 8, and the shown name also uses 7.
        labObj.showName = "洗口瓶-" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.chemContainer.labObj = labObj;
        // Each variant gets a prefab name, a type string and halfR. Unmatched input reaches
        // default, which logs the error, leaves halfR at 0, and leaves prefabName and type unset.
        switch (mlType)
        {
            case "":
                labObj.prefabName = "_XiKouPingZ_006_Kong";
                labObj.type = "_XiKouPingZ_Kong";
                halfR = 0.02f;
                break;
            case "酸":
                labObj.prefabName = "_XiKouPingZ_015_Suan";
                labObj.type = "_XiKouPingZ_Suan";
                halfR = 0.02f;
                break;
            case "碱":
                labObj.prefabName = "_XiKouPingZ_016_Jian";
                labObj.type = "_XiKouPingZ_Jian";
                halfR = 0.02f;
                break;
            case "石蕊":
                labObj.prefabName = "_XiKouPingZ_017_ShiRui";
                labObj.type = "_XiKouPingZ_ShiRui";
                halfR = 0.02f;
                break;
            case "酚酞":
                labObj.prefabName = "_XiKouPingZ_018_FenTai";
                labObj.type = "_XiKouPingZ_FenTai";
                halfR = 0.03f;
                break;
            case "蒸馏水":
                labObj.prefabName = "_XiKouPingZ_008_ZhengLiuShui";
                labObj.type = "_XiKouPingZ_ZhengLiuShui";
                halfR = 0.03f;
                break;
            case "原液":
                labObj.prefabName = "_XiKouPingZ_024_YuanYe";
                labObj.type = "_XiKouPingZ_YuanYe";
                halfR = 0.04f;
                break;
            case "NaCl":
                labObj.prefabName = "_XiKouPingZ_020_NaCl";
                labObj.type = "_XiKouPingZ_NaCl";
                halfR = 0.04f;
                break;
            default:
                UnityEngine.Debug.LogError("瓶内液体类型错误！");
                break;
        }
        // The transform recorded here is put back onto the object at the end of Start.
        labObj.position0 = base.transform.position;
        labObj.eulerAngles0 = base.transform.eulerAngles;
        labObj.scale0 = base.transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        // GetComponent<Rigidbody>() is used without a null check, so the object must carry a
        // Rigidbody. This mass is only a starting value; Update recomputes it every frame.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The desk bounds are shrunk by halfR on x and z only. With desktopMin.x = -1 and halfR =
        // 0.02, the lowest allowed x is -0.98, while y uses the desk values as they are.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        // A single socket at the LinkByCenter child that accepts one link. UpdateLinkByPropertys
        // moves its position to that child every frame.
        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkNameSW = "LinkByCenter";
        linkByProperty.maxLinkCount = 1;
        // The variants go in pairs: empty and 酸 share By-1, 碱 and 石蕊 share By-2, 酚酞 and 蒸馏水 share
        // By-3, 原液 and NaCl share By-4. The x and z range matches halfR, and the lower y range
        // grows from -0.08 to -0.1 to -0.12 as the variants get larger.
        if (mlType == "")
        {
            linkByProperty.linkType = "_XiKouPingZ-By-1";
            linkByProperty.rangeMin.x = -0.02f;
            linkByProperty.rangeMax.x = 0.02f;
            linkByProperty.rangeMin.y = -0.08f;
            linkByProperty.rangeMax.y = 0.02f;
            linkByProperty.rangeMin.z = -0.02f;
            linkByProperty.rangeMax.z = 0.02f;
        }
        else if (mlType == "酸")
        {
            linkByProperty.linkType = "_XiKouPingZ-By-1";
            linkByProperty.rangeMin.x = -0.02f;
            linkByProperty.rangeMax.x = 0.02f;
            linkByProperty.rangeMin.y = -0.08f;
            linkByProperty.rangeMax.y = 0.02f;
            linkByProperty.rangeMin.z = -0.02f;
            linkByProperty.rangeMax.z = 0.02f;
        }
        else if (mlType == "碱")
        {
            linkByProperty.linkType = "_XiKouPingZ-By-2";
            linkByProperty.rangeMin.x = -0.02f;
            linkByProperty.rangeMax.x = 0.02f;
            linkByProperty.rangeMin.y = -0.08f;
            linkByProperty.rangeMax.y = 0.02f;
            linkByProperty.rangeMin.z = -0.02f;
            linkByProperty.rangeMax.z = 0.02f;
        }
        else if (mlType == "石蕊")
        {
            linkByProperty.linkType = "_XiKouPingZ-By-2";
            linkByProperty.rangeMin.x = -0.02f;
            linkByProperty.rangeMax.x = 0.02f;
            linkByProperty.rangeMin.y = -0.08f;
            linkByProperty.rangeMax.y = 0.02f;
            linkByProperty.rangeMin.z = -0.02f;
            linkByProperty.rangeMax.z = 0.02f;
        }
        else if (mlType == "酚酞")
        {
            linkByProperty.linkType = "_XiKouPingZ-By-3";
            linkByProperty.rangeMin.x = -0.03f;
            linkByProperty.rangeMax.x = 0.03f;
            linkByProperty.rangeMin.y = -0.1f;
            linkByProperty.rangeMax.y = 0.03f;
            linkByProperty.rangeMin.z = -0.03f;
            linkByProperty.rangeMax.z = 0.03f;
        }
        else if (mlType == "蒸馏水")
        {
            linkByProperty.linkType = "_XiKouPingZ-By-3";
            linkByProperty.rangeMin.x = -0.03f;
            linkByProperty.rangeMax.x = 0.03f;
            linkByProperty.rangeMin.y = -0.1f;
            linkByProperty.rangeMax.y = 0.03f;
            linkByProperty.rangeMin.z = -0.03f;
            linkByProperty.rangeMax.z = 0.03f;
        }
        else if (mlType == "原液")
        {
            linkByProperty.linkType = "_XiKouPingZ-By-4";
            linkByProperty.rangeMin.x = -0.04f;
            linkByProperty.rangeMax.x = 0.04f;
            linkByProperty.rangeMin.y = -0.12f;
            linkByProperty.rangeMax.y = 0.03f;
            linkByProperty.rangeMin.z = -0.04f;
            linkByProperty.rangeMax.z = 0.04f;
        }
        else if (mlType == "NaCl")
        {
            linkByProperty.linkType = "_XiKouPingZ-By-4";
            linkByProperty.rangeMin.x = -0.04f;
            linkByProperty.rangeMax.x = 0.04f;
            linkByProperty.rangeMin.y = -0.12f;
            linkByProperty.rangeMax.y = 0.03f;
            linkByProperty.rangeMin.z = -0.04f;
            linkByProperty.rangeMax.z = 0.04f;
        }
        labObj.linkByPropertys.Add(linkByProperty);
        // Four link-to entries that differ only in linkType, so the bottle can attach to four
        // kinds of socket. All use the same linkNameSW, which is also passed to AddTCBoxA below.
        // Only the -2 entry sets ryRevType and ry.
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "_XiKouPingZ-1";
        linkToProperty.linkNameSW = "_XiKouPingZ019_ShuiMian_SignalWaiter";
        linkToProperty.position = new Vector3(0f, 0f, 0f);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProperty);
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "_XiKouPingZ-2";
        linkToProperty.linkNameSW = "_XiKouPingZ019_ShuiMian_SignalWaiter";
        linkToProperty.position = new Vector3(0f, 0f, 0f);
        linkToProperty.yRevType = 1;
        linkToProperty.ryRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty.ry = 0.02f;
        labObj.linkToPropertys.Add(linkToProperty);
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "_XiKouPingZ-3";
        linkToProperty.linkNameSW = "_XiKouPingZ019_ShuiMian_SignalWaiter";
        linkToProperty.position = new Vector3(0f, 0f, 0f);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkToProperty);
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "_XiKouPingZ-4";
        linkToProperty.linkNameSW = "_XiKouPingZ019_ShuiMian_SignalWaiter";
        linkToProperty.position = new Vector3(0f, 0f, 0f);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkToProperty);
        Lab3D.AddTCBoxA(labObj, "_XiKouPingZ019_ShuiMian_SignalWaiter");
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // The menu offset scales with the body. At initMeshScale 1 it sits 30 units right and 30
        // up, at 2 it sits 60 and 60. Update overwrites the states of entries 0 and 1 when the
        // menu is under auto control.
        labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0f);
        labObj.labMenu.iCount = 6;
        labObj.labMenu.strMenu = new string[6];
        labObj.labMenu.iMenuState = new int[6];
        labObj.labMenu.strMenu[0] = "Lab3DMain.MenuButton_009.Toggle";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "Lab3DMain.MenuButton_010.Toggle";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "Lab3DMain.MenuButton_011.Toggle";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = "Lab3DMain.MenuButton_012.Toggle";
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = "Lab3DMain.MenuButton_013";
        labObj.labMenu.iMenuState[4] = 2;
        labObj.settingDialogName = "Lab3DMain.ObjectSetting";
        Lab3D.labObjs.Add(labObj);
    }

    private void Start()
    {
        // Outside loading, the first TCBox or ObjectShell child is moved under this object's
        // parent, and its lab record gets this object's name as parentName. The break again stops
        // the loop once the hierarchy has changed.
        if (!Lab3D.isLoading)
        {
            foreach (Transform child in base.transform)
            {
                if (child.gameObject.name.IndexOf("TCBox") != -1 || child.gameObject.name.IndexOf("ObjectShell") != -1)
                {
                    child.SetParent(base.gameObject.transform.parent);
                    Lab3D.FindLabObjectByGameObject(child.gameObject).parentName = labObj.name;
                    break;
                }
            }
        }
        // Eighteen rows, one per row increment, and HRCount must equal the row count. Column 0
        // rises from 0.002 to 0.08, and column 1 widens to 0.0189 and then narrows. Every value is
        // scaled by initMeshScale.
        labObj.labRongQi.HRCount = 18;
        int row = 0;
        labObj.labRongQi.degStep = 6f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[row, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HRStep[row, 1] = 0.0145f * initMeshScale;
        row++;
        labObj.labRongQi.HRStep[row, 0] = 0.003f * initMeshScale;
        labObj.labRongQi.HRStep[row, 1] = 0.0153f * initMeshScale;
        row++;
        labObj.labRongQi.HRStep[row, 0] = 0.004f * initMeshScale;
        labObj.labRongQi.HRStep[row, 1] = 0.0156f * initMeshScale;
        row++;
        labObj.labRongQi.HRStep[row, 0] = 0.02f * initMeshScale;
        labObj.labRongQi.HRStep[row, 1] = 0.01715f * initMeshScale;
        row++;
        labObj.labRongQi.HRStep[row, 0] = 0.031f * initMeshScale;
        labObj.labRongQi.HRStep[row, 1] = 0.0178f * initMeshScale;
        row++;
        labObj.labRongQi.HRStep[row, 0] = 0.0484f * initMeshScale;
        labObj.labRongQi.HRStep[row, 1] = 0.0189f * initMeshScale;
        row++;
        labObj.labRongQi.HRStep[row, 0] = 0.0544f * initMeshScale;
        labObj.labRongQi.HRStep[row, 1] = 0.0189f * initMeshScale;
        row++;
        labObj.labRongQi.HRStep[row, 0] = 0.056f * initMeshScale;
        labObj.labRongQi.HRStep[row, 1] = 0.0186f * initMeshScale;
        row++;
        labObj.labRongQi.HRStep[row, 0] = 0.0575f * initMeshScale;
        labObj.labRongQi.HRStep[row, 1] = 0.0179f * initMeshScale;
        row++;
        labObj.labRongQi.HRStep[row, 0] = 0.058f * initMeshScale;
        labObj.labRongQi.HRStep[row, 1] = 0.0172f * initMeshScale;
        row++;
        labObj.labRongQi.HRStep[row, 0] = 0.0585f * initMeshScale;
        labObj.labRongQi.HRStep[row, 1] = 0.0161f * initMeshScale;
        row++;
        labObj.labRongQi.HRStep[row, 0] = 0.059f * initMeshScale;
        labObj.labRongQi.HRStep[row, 1] = 0.0154f * initMeshScale;
        row++;
        labObj.labRongQi.HRStep[row, 0] = 0.06f * initMeshScale;
        labObj.labRongQi.HRStep[row, 1] = 0.0123f * initMeshScale;
        row++;
        labObj.labRongQi.HRStep[row, 0] = 0.061f * initMeshScale;
        labObj.labRongQi.HRStep[row, 1] = 0.0093f * initMeshScale;
        row++;
        labObj.labRongQi.HRStep[row, 0] = 0.062f * initMeshScale;
        labObj.labRongQi.HRStep[row, 1] = 0.0077f * initMeshScale;
        row++;
        labObj.labRongQi.HRStep[row, 0] = 0.063f * initMeshScale;
        labObj.labRongQi.HRStep[row, 1] = 0.0068f * initMeshScale;
        row++;
        labObj.labRongQi.HRStep[row, 0] = 0.0717f * initMeshScale;
        labObj.labRongQi.HRStep[row, 1] = 0.0069f * initMeshScale;
        row++;
        labObj.labRongQi.HRStep[row, 0] = 0.08f * initMeshScale;
        labObj.labRongQi.HRStep[row, 1] = 0.0109f * initMeshScale;
        row++;
        // Called only after HRCount, degStep and every HRStep row have been set.
        labObj.labRongQi.CreatInitMesh(true, true, true);
        // The type names are not numbers; the volume tables scale by each type's size in ml.
        float mlValue = mlType == "" ? 30f : mlType == "酸" ? 60f : mlType == "碱" ? 125f : mlType == "石蕊" ? 250f
            : mlType == "酚酞" ? 500f : mlType == "蒸馏水" ? 1000f : mlType == "原液" ? 2500f : 5000f;
        // Column 1 of HVStep is the volume at the height in column 0. Row 1 equals mlValue and row
        // 2 is 62/60 of it. For mlValue 60 that gives 60 and 62; for 250 it gives 250 and about
        // 258.33.
        labObj.labRongQi.HVCount = 3;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        row = 0;
        labObj.labRongQi.HVStep[row, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HVStep[row, 1] = 0f;
        row++;
        labObj.labRongQi.HVStep[row, 0] = 0.0582f * initOtherScale;
        labObj.labRongQi.HVStep[row, 1] = 60f * mlValue / 60f;
        row++;
        labObj.labRongQi.HVStep[row, 0] = 0.07719f * initOtherScale;
        labObj.labRongQi.HVStep[row, 1] = 62f * mlValue / 60f;
        row++;
        // Two rows: 102 is paired with volume 0 and 27 with the full volume from the last HVStep
        // row. The third column is 0 in both.
        labObj.labRongQi.QDCount = 2;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        row = 0;
        labObj.labRongQi.QDStep[row, 0] = 102f;
        labObj.labRongQi.QDStep[row, 1] = 0f;
        labObj.labRongQi.QDStep[row, 2] = 0f;
        row++;
        labObj.labRongQi.QDStep[row, 0] = 27f;
        labObj.labRongQi.QDStep[row, 1] = 62f * mlValue / 60f;
        labObj.labRongQi.QDStep[row, 2] = 0f;
        // Symmetric rows: -105 with 0.013, 0 with 0, and 105 with -0.013.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        row = 0;
        labObj.labRongQi.QDSolidStep[row, 0] = -105f;
        labObj.labRongQi.QDSolidStep[row, 1] = 0.013f;
        row++;
        labObj.labRongQi.QDSolidStep[row, 0] = 0f;
        labObj.labRongQi.QDSolidStep[row, 1] = 0f;
        row++;
        labObj.labRongQi.QDSolidStep[row, 0] = 105f;
        labObj.labRongQi.QDSolidStep[row, 1] = -0.013f;
        // The height 0.07719 × initOtherScale is also the top HVStep row and the top of the tube
        // axis. maxHeightQD adds 0.05 without scaling, and yBottomQD is also unscaled.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.01f * initOtherScale, 0.07719f * initOtherScale);
        labObj.labRongQi.yBottomQD = 0.002f;
        labObj.labRongQi.maxHeightQD = 0.07719f * initOtherScale + 0.05f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScale, 0f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.07719f * initOtherScale, 0f);
        labObj.labRongQi.daoGuanAxisR = 0.005f * initOtherScale;
        // Capacity is the last HVStep volume times 1e-6, which converts millilitres to cubic
        // metres. A top volume of 62 gives 6.2e-5. It has to be set before initGasDX runs on the
        // next line.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1E-06f;
        LabRongQi.initGasDX(labObj.chemContainer);
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0f, 0.05f, 0f);
        // The emission and shape modules are cached next to each system, and each system is
        // stopped right away.
        labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
        labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
        // All particle systems start stopped. DrawQiPao and DrawFennerelDian decide when they run.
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
        // Rotation is reset to identity and then rotated by the recorded Euler angles, so the
        // object starts from exactly position0, eulerAngles0 and scale0.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Calling Update directly gives the container its drawn, weighted and linked state before
        // the first regular frame.
        Update();
    }

    private void LateUpdate()
    {
        // Corrects the solid and liquid bubble systems and fennerel system A against their
        // children's local positions. Only system A passes 1 as the last argument, and system B is
        // not passed here.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
    }

    private void Update()
    {
        // The container counts as sealed exactly when something is linked onto it, and this is
        // recomputed every frame.
        labObj.chemContainer.isMiFeng = false;
        if (labObj.linkedBys.Count > 0)
        {
            labObj.chemContainer.isMiFeng = true;
        }
        // Under auto control, entry 0 goes to 0 when the bottle is sealed, pouring, upended or
        // linked, and to 1 otherwise. Entry 1 is 1 only while pouring or upended. A state of -1 is
        // never overwritten.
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
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
        }
        // Contents are drawn first, then bubbles and fennerel particles, then pouring with 0 as
        // the second argument, then DealYiChu.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);
        // Mass starts over from the rigidbody's own mass each frame, so it never piles up. Content
        // adds all_zhi_liang × 0.001 and all_fuli is subtracted. For example 0.2 + 100 × 0.001 −
        // 0.01 = 0.29.
        labObj.mass = 0f;
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.mass = rigidbody.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        // Linked objects add their mass. One on the Clone layer is skipped only while mouseState
        // is 1.
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            if (Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid) != null)
            {
                LabObject labObject = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
                if (Lab3D.mouseState != 1 || labObject.gmeObj.layer != LayerMask.NameToLayer("Clone"))
                {
                    labObj.mass += labObject.mass;
                }
            }
        }
        if (gmeTextNoraml != null)
        {
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }
        // A real bottle that is not pouring gets its saved gravity and kinematic flags back, is
        // woken up, and keeps only vertical velocity, so it can fall but not slide.
        if (gmeObjMain.layer != LayerMask.NameToLayer("Clone") && !labObj.labRongQi.isQingDao)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
            }
        }
        else
        {
            // A Clone with mouseState other than 1 is put to sleep and stopped. Its Rigidbody is
            // used without a null check.
            if (gmeObjMain.layer == LayerMask.NameToLayer("Clone") && Lab3D.mouseState != 1)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
            else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                // This branch covers pouring, and a Clone while mouseState is 1. The body is held
                // still with gravity off and is not kinematic.
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
            if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
            {
                UnityEngine.Object.Destroy(gmeTextNoraml);
            }
        }
        // Clones always cast shadows. Real bottles cast them only when isAlwaysShowShadow is set.
        // Find looks for a direct child named exactly Cylinder under gmeBody.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("Clone"))
        {
            gmeBody.transform.Find("Cylinder").GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        }
        else
        {
            gmeBody.transform.Find("Cylinder").GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
        }
        // While pouring or shaking, the socket is disabled and so is every link-to entry whose
        // linkType is not 刚性连接. Otherwise every entry is enabled again.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
            {
                linkByProperty.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
            {
                if (linkToProperty.linkType != "刚性连接")
                {
                    linkToProperty.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty linkByProperty2 in labObj.linkByPropertys)
            {
                linkByProperty2.isEnable = true;
            }
            foreach (Lab3D.LinkToProperty linkToProperty2 in labObj.linkToPropertys)
            {
                linkToProperty2.isEnable = true;
            }
        }
        // Link positions are refreshed before links are applied and before FixPosition and
        // FixVelocity, then refreshed again. This way the stored positions match wherever those
        // calls left the transform.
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
    /// Updates only index 0, the single socket Awake adds.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
    }

    /// <summary>
    /// Every link-to entry uses the object's world position.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// Does nothing for a Clone while mouseState is 1.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("Clone") && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo current in labObj.linkedTos)
        {
            // For a non-rigid link the body becomes kinematic and is placed at the host socket
            // plus the stored offset. With several such links, the last one in the list decides
            // the position.
            if (current.linkType != "刚性连接")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = current.linkByProperty.position + current.relativePosition;
            }
            else if ((labObj.gmeObj.layer == LayerMask.NameToLayer("Clone") || labObj.linkedTos.Count == 1) && Lab3D.FindLabObjectByGuid(current.guid) != null)
            {
                // For a rigid link, applied to Clones or when there is only one link, only the
                // target's z is copied; x and y stay where they are.
                GameObject linkedObj = Lab3D.FindLabObjectByGuid(current.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
            }
        }
    }
}
