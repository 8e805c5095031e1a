/*
 * Builds and runs one lab object that has several parts. Awake chooses one of four size variants
 * from the object's name prefix and renames the object with a running counter. It then registers a
 * drag control for the gmeGaiZi child, fills a LabObjectChem record with limits, seven link
 * properties and a seven-entry menu, and adds that record to Lab3D.labObjs. Start fills the
 * labRongQi lookup tables, scaled by initMeshScale and mlType, caches the four particle systems,
 * restores the saved transform and runs Update once. Each Update sets the isMiFeng flag, menu
 * states, a forced 180-degree pose, content clearing, mass and rigidbody state, then redraws
 * through labRongQi and resyncs links. LateUpdate snaps gmeGaiZi home when it is close and saves
 * its position into vector3Dates[0], which Start reads back.
 */
using System;


using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;

using DG.Tweening;

public partial class _RongLiangPing_S : MonoBehaviour
{
    /// <summary>
    /// Rest local position of gmeGaiZi, set per variant in Awake. Update sets isMiFeng only within
    /// 0.001 of it, and LateUpdate snaps gmeGaiZi onto it when closer than 0.03.
    /// </summary>
    Vector3 v3GaiZiInitLocalPosition;
    GameObject gmeObjMain;

    /// <summary>
    /// Its localScale.x sets initMeshScale, and Update switches its renderer's shadow casting each
    /// frame.
    /// </summary>
    GameObject gmeBody;
    GameObject gmeGaiZi;

    /// <summary>
    /// Read only in the forced 180-degree pose: if its world y drops below 0.0065, the whole object
    /// is lifted.
    /// </summary>
    GameObject gmeTop;
    GameObject gmeLiquidMesh;
    /// <summary>
    /// Ratio of gmeBody's x scale to 1.077, and every length in the labRongQi tables is multiplied
    /// by it. Example: a body x scale of 2.154 gives 2.0, doubling each scaled table value.
    /// </summary>
    float initMeshScale;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;

    /// <summary>
    /// Ten children found by one name prefix followed by the digits 0 to 9, then handed by ref to
    /// DrawAll each frame.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi;
    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;

    GameObject gmePSFennerelDianTypeA;
    GameObject gmePSFennerelDianTypeB;

    LabObjectChem labObj;

    /// <summary>
    /// Chosen in Awake from the name prefix. Start runs it through float.Parse to scale the HVStep
    /// and QDStep values, so it has to hold a number.
    /// </summary>
    string mlType;

    //half inside radius 内半径
    float halfR;

    /// <summary>
    /// Runs before Start, so everything Start reads (labObj, mlType, initMeshScale,
    /// vector3Dates[0], the saved transform) is set here first.
    /// </summary>
    void Awake()
    {
        // Every child lookup below goes through Lab3D.GetChildGameObjectStartsWith, which matches
        // on the start of each child's name.
        gmeObjMain = this.gameObject;

        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30992));
        gmeGaiZi = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(32516));

        gmeTop = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(37878));

        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29574));
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29614));
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29654));
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29700));

        // The name prefix picks one of four variants. Each variant sets mlType, renames the object
        // with a fixed prefix plus Lab3D.ObjNameNO and sets gmeGaiZi's rest position. The
        // post-increment puts the current counter in the name and then advances it, so counter 4
        // gives suffix 4 and leaves 5 for the next instance. The rename makes later checks rely on
        // mlType, not the name.
        if (gmeObjMain.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(43428)))
        {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(38296);
            gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(43470) + Lab3D.ObjNameNO++;
            v3GaiZiInitLocalPosition = new Vector3(0, 0.1509f, 0);
        }
        else if (gmeObjMain.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(43512)))
        {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33100);
            gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(43554) + Lab3D.ObjNameNO++;
            v3GaiZiInitLocalPosition = new Vector3(0, 0.205224f, 0);
        }
        else if (gmeObjMain.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(43596)))
        {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33646);
            gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(43638) + Lab3D.ObjNameNO++;
            v3GaiZiInitLocalPosition = new Vector3(0, 0.2579896f, 0);
        }
        else if (gmeObjMain.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(43680)))
        {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(40708);
            gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(43724) + Lab3D.ObjNameNO++;
            v3GaiZiInitLocalPosition = new Vector3(0, 0.3250386f, 0);
        }

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774));
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29798));

        initMeshScale = gmeBody.transform.localScale.x / 1.077f;

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29816));
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29838));
        // The array is sized to 10 to match the loop bound below, so changing one means changing
        // both.
        gmeSolidMeshKeLi = new GameObject[10];

        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29870) + i);
        }

        // Registers gmeGaiZi with Lab3D's translate controls, with min (-1,0,0), max (1,1,0) and
        // isCheckMinMax set. How type and rotate are applied is left to Lab3D.
        Lab3D.TranslateControl d = new Lab3D.TranslateControl();
        d.gameObject = gmeGaiZi;
        d.type = 1;
        d.isCheckMinMax = true;
        d.min = new Vector3(-1, 0, 0);
        d.max = new Vector3(1, 1, 0);
        d.rotate = new Vector3(90, 0, 0);
        Lab3D.tranCtrls.Add(d);

        labObj = new LabObjectChem();

        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // ObjNameNO - 1 is read after the post-increment above, so the shown name carries the same
        // number as the object's name.
        labObj.showName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(43768) + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;

        // These branches test the same string keys as the first chain, so each variant chosen
        // there lands in its matching branch here and sets prefab name, type and halfR (0.025 to
        // 0.035). Any other value is logged as an error and halfR stays 0.
        if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(38296))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(43778);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(43870);
            halfR = 0.025f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33100))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(43910);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(44002);
            halfR = 0.03f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33646))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(44042);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(44134);
            halfR = 0.0325f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(40708))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(44174);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(44268);
            halfR = 0.035f;
        }
        else
        {
            Debug.LogError(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(44310));
        }

        // Start writes these three values back to the transform before the first frame.
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;

        labObj.isCastShadows = true;

        // The rigidbody flags are stored here because Update overwrites useGravity and isKinematic
        // on the live body and later restores them from these fields. Without a rigidbody the
        // defaults are no gravity, not kinematic and mass 1.
        var _Rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();

        if (_Rigidbody != null)
        {
            labObj.isRigidbody = true;
            labObj.isUseGravity = _Rigidbody.useGravity;
            labObj.isKinematic = _Rigidbody.isKinematic;
            labObj.mass = _Rigidbody.mass;
        }
        else
        {
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;
            labObj.mass = 1.0f;
        }

        // All three position axes use limit type 2 with the bounds set just below.
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The horizontal limits are the desktop bounds inset by halfR on x and z, with y left
        // unchanged. Example: desktopMin.x of -0.5 with halfR 0.03 gives -0.47, and desktopMax.x
        // of 0.5 gives 0.47.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        // Seven link properties follow, all under the same linkNameSW, each with its own linkType,
        // rev flags and rangeMin axes. Their position starts at zero, but UpdateLinkToPropertys
        // overwrites it with the world position every frame. Update disables all of them while
        // isDaoZhi holds.
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17620);
        linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(44334);
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(16974);
        linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(44334);
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.ryRevType = 1;
        linkToProperty.rangeMin.y = 0;
        linkToProperty.ry = 0.01f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17582);
        linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(44334);
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18784);
        linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(44334);
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18816);
        linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(44334);
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18178);
        linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(44334);
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17604);
        linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(44334);
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(44334));
        // Index 0 of vector3Dates holds gmeGaiZi's local position. It is added here, read by Start
        // and rewritten by every LateUpdate.
        labObj.vector3Dates.Add(gmeGaiZi.transform.localPosition);

        labObj.isMenuEnable = true;

        // The menu offset scales with initMeshScale, at 30 per unit of scale. The first three
        // entries start at state 1 and the rest at 2, and Update recomputes only entries 0 to 2.
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0);
        labObj.labMenu.iCount = 7;
        labObj.labMenu.strMenu = new string[7];
        labObj.labMenu.iMenuState = new int[7];
        labObj.labMenu.isShowing = false;

        labObj.labMenu.strMenu[0] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30014);
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30122);
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(37656);
        labObj.labMenu.iMenuState[2] = 1;
        labObj.labMenu.strMenu[3] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30232);
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30336);
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19292);
        labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.strMenu[6] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17342);
        labObj.labMenu.iMenuState[6] = 2;

        // The record is added to Lab3D.labObjs only after every field above is filled in.
        labObj.settingDialogName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30550);

        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>
    /// Runs after Awake has built labObj, so the tables below can scale by initMeshScale and
    /// mlType.
    /// </summary>
    void Start()
    {
        // HRStep is a 37-row table of pairs, each scaled by initMeshScale. Column 0 rises from
        // 0.004 to 0.3223, while column 1 climbs to 0.0537 at row 13 and then falls. HRCount sizes
        // the array, so adding a row means raising it too.
        labObj.labRongQi.HRCount = 37;
        labObj.labRongQi.degStep = 6f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];

        labObj.labRongQi.HRStep[0, 0] = 0.004f * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.03f * initMeshScale;

        labObj.labRongQi.HRStep[1, 0] = 0.006f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.036f * initMeshScale;

        labObj.labRongQi.HRStep[2, 0] = 0.008f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.04f * initMeshScale;

        labObj.labRongQi.HRStep[3, 0] = 0.01f * initMeshScale;
        labObj.labRongQi.HRStep[3, 1] = 0.043f * initMeshScale;

        labObj.labRongQi.HRStep[4, 0] = 0.012f * initMeshScale;
        labObj.labRongQi.HRStep[4, 1] = 0.0455f * initMeshScale;

        labObj.labRongQi.HRStep[5, 0] = 0.014f * initMeshScale;
        labObj.labRongQi.HRStep[5, 1] = 0.0474f * initMeshScale;

        labObj.labRongQi.HRStep[6, 0] = 0.016f * initMeshScale;
        labObj.labRongQi.HRStep[6, 1] = 0.0488f * initMeshScale;

        labObj.labRongQi.HRStep[7, 0] = 0.018f * initMeshScale;
        labObj.labRongQi.HRStep[7, 1] = 0.0498f * initMeshScale;

        labObj.labRongQi.HRStep[8, 0] = 0.02f * initMeshScale;
        labObj.labRongQi.HRStep[8, 1] = 0.0507f * initMeshScale;

        labObj.labRongQi.HRStep[9, 0] = 0.022f * initMeshScale;
        labObj.labRongQi.HRStep[9, 1] = 0.0514f * initMeshScale;

        labObj.labRongQi.HRStep[10, 0] = 0.024f * initMeshScale;
        labObj.labRongQi.HRStep[10, 1] = 0.052f * initMeshScale;

        labObj.labRongQi.HRStep[11, 0] = 0.028f * initMeshScale;
        labObj.labRongQi.HRStep[11, 1] = 0.0528f * initMeshScale;

        labObj.labRongQi.HRStep[12, 0] = 0.032f * initMeshScale;
        labObj.labRongQi.HRStep[12, 1] = 0.0534f * initMeshScale;

        labObj.labRongQi.HRStep[13, 0] = 0.036f * initMeshScale;
        labObj.labRongQi.HRStep[13, 1] = 0.0537f * initMeshScale;

        labObj.labRongQi.HRStep[14, 0] = 0.04f * initMeshScale;
        labObj.labRongQi.HRStep[14, 1] = 0.0535f * initMeshScale;

        labObj.labRongQi.HRStep[15, 0] = 0.044f * initMeshScale;
        labObj.labRongQi.HRStep[15, 1] = 0.0532f * initMeshScale;

        labObj.labRongQi.HRStep[16, 0] = 0.048f * initMeshScale;
        labObj.labRongQi.HRStep[16, 1] = 0.0526f * initMeshScale;

        labObj.labRongQi.HRStep[17, 0] = 0.054f * initMeshScale;
        labObj.labRongQi.HRStep[17, 1] = 0.0514f * initMeshScale;

        labObj.labRongQi.HRStep[18, 0] = 0.06f * initMeshScale;
        labObj.labRongQi.HRStep[18, 1] = 0.0498f * initMeshScale;

        labObj.labRongQi.HRStep[19, 0] = 0.066f * initMeshScale;
        labObj.labRongQi.HRStep[19, 1] = 0.0477f * initMeshScale;

        labObj.labRongQi.HRStep[20, 0] = 0.072f * initMeshScale;
        labObj.labRongQi.HRStep[20, 1] = 0.0452f * initMeshScale;

        labObj.labRongQi.HRStep[21, 0] = 0.078f * initMeshScale;
        labObj.labRongQi.HRStep[21, 1] = 0.0426f * initMeshScale;

        labObj.labRongQi.HRStep[22, 0] = 0.084f * initMeshScale;
        labObj.labRongQi.HRStep[22, 1] = 0.0396f * initMeshScale;

        labObj.labRongQi.HRStep[23, 0] = 0.09f * initMeshScale;
        labObj.labRongQi.HRStep[23, 1] = 0.0364f * initMeshScale;

        labObj.labRongQi.HRStep[24, 0] = 0.096f * initMeshScale;
        labObj.labRongQi.HRStep[24, 1] = 0.0326f * initMeshScale;

        labObj.labRongQi.HRStep[25, 0] = 0.102f * initMeshScale;
        labObj.labRongQi.HRStep[25, 1] = 0.0284f * initMeshScale;

        labObj.labRongQi.HRStep[26, 0] = 0.1136f * initMeshScale;
        labObj.labRongQi.HRStep[26, 1] = 0.0202f * initMeshScale;

        labObj.labRongQi.HRStep[27, 0] = 0.1159f * initMeshScale;
        labObj.labRongQi.HRStep[27, 1] = 0.0187f * initMeshScale;

        labObj.labRongQi.HRStep[28, 0] = 0.1181f * initMeshScale;
        labObj.labRongQi.HRStep[28, 1] = 0.0174f * initMeshScale;

        labObj.labRongQi.HRStep[29, 0] = 0.12054f * initMeshScale;
        labObj.labRongQi.HRStep[29, 1] = 0.0161f * initMeshScale;

        labObj.labRongQi.HRStep[30, 0] = 0.12331f * initMeshScale;
        labObj.labRongQi.HRStep[30, 1] = 0.015f * initMeshScale;

        labObj.labRongQi.HRStep[31, 0] = 0.12541f * initMeshScale;
        labObj.labRongQi.HRStep[31, 1] = 0.01408f * initMeshScale;

        labObj.labRongQi.HRStep[32, 0] = 0.12942f * initMeshScale;
        labObj.labRongQi.HRStep[32, 1] = 0.01267f * initMeshScale;

        labObj.labRongQi.HRStep[33, 0] = 0.13319f * initMeshScale;
        labObj.labRongQi.HRStep[33, 1] = 0.01163f * initMeshScale;

        labObj.labRongQi.HRStep[34, 0] = 0.28839f * initMeshScale;
        labObj.labRongQi.HRStep[34, 1] = 0.01248f * initMeshScale;

        labObj.labRongQi.HRStep[35, 0] = 0.29165f * initMeshScale;
        labObj.labRongQi.HRStep[35, 1] = 0.01077f * initMeshScale;

        labObj.labRongQi.HRStep[36, 0] = 0.3223f * initMeshScale;
        labObj.labRongQi.HRStep[36, 1] = 0.01329f * initMeshScale;

        // Called once the HR table is complete and before the HV, QD and solid tables are filled.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Each of the six rows pairs a scaled column-0 value with factor * mlType / 1000, using
        // factors 0, 500, 900, 975, 1000 and 1100. Example: mlType "100" gives 0, 50, 90, 97.5,
        // 100 and 110.
        labObj.labRongQi.HVCount = 6;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

        labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0;

        labObj.labRongQi.HVStep[1, 0] = 0.056f * initMeshScale;
        labObj.labRongQi.HVStep[1, 1] = 500 * float.Parse(mlType) / 1000;

        labObj.labRongQi.HVStep[2, 0] = 0.09f * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 900 * float.Parse(mlType) / 1000;

        labObj.labRongQi.HVStep[3, 0] = 0.1332f * initMeshScale;
        labObj.labRongQi.HVStep[3, 1] = 975 * float.Parse(mlType) / 1000;

        labObj.labRongQi.HVStep[4, 0] = 0.1809f * initMeshScale;
        labObj.labRongQi.HVStep[4, 1] = 1000 * float.Parse(mlType) / 1000;

        labObj.labRongQi.HVStep[5, 0] = 0.321f * initMeshScale;
        labObj.labRongQi.HVStep[5, 1] = 1100 * float.Parse(mlType) / 1000;

        // Five rows. Column 0 falls from 100 to 60 in steps of 10, column 1 is factor * mlType /
        // 1000 for factors 0, 250, 1050, 1080 and 1100, and column 2 is zero. With mlType 100,
        // column 1 reads 0, 25, 105, 108 and 110.
        labObj.labRongQi.QDCount = 5;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];

        labObj.labRongQi.QDStep[0, 0] = 100;
        labObj.labRongQi.QDStep[0, 1] = 0 * float.Parse(mlType) / 1000;
        labObj.labRongQi.QDStep[0, 2] = 0;

        labObj.labRongQi.QDStep[1, 0] = 90;
        labObj.labRongQi.QDStep[1, 1] = 250 * float.Parse(mlType) / 1000;
        labObj.labRongQi.QDStep[1, 2] = 0;

        labObj.labRongQi.QDStep[2, 0] = 80;
        labObj.labRongQi.QDStep[2, 1] = 1050 * float.Parse(mlType) / 1000;
        labObj.labRongQi.QDStep[2, 2] = 0;

        labObj.labRongQi.QDStep[3, 0] = 70;
        labObj.labRongQi.QDStep[3, 1] = 1080 * float.Parse(mlType) / 1000;
        labObj.labRongQi.QDStep[3, 2] = 0;

        labObj.labRongQi.QDStep[4, 0] = 60;
        labObj.labRongQi.QDStep[4, 1] = 1100 * float.Parse(mlType) / 1000;
        labObj.labRongQi.QDStep[4, 2] = 0;

        // Three rows symmetric about zero: -105 with +0.04 * scale, 0 with 0, and 105 with -0.04 *
        // scale.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];

        labObj.labRongQi.QDSolidStep[0, 0] = -105;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.04f * initMeshScale;

        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;

        labObj.labRongQi.QDSolidStep[2, 0] = 105;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.04f * initMeshScale;

        labObj.labRongQi.qingDaoPoint = new Vector2(-0.01432f * initMeshScale, 0.3221f * initMeshScale);

        labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;

        // Only the 0.3221 part scales and the added 0.25 is fixed. At scale 2 this is 0.6442 +
        // 0.25 = 0.8942.
        labObj.labRongQi.maxHeightQD = 0.3221f * initMeshScale + 0.25f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.3221f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.005f * initMeshScale;

        // fMaxV is the last HVStep row times 0.000001, so it must come after HVStep is filled.
        // With mlType 100 that is 110 * 0.000001 = 0.00011.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);

        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);

        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.05f, 0);

        // For each of the four particle systems, the emission and shape module handles are cached
        // into labRongQi and the system is stopped, so none of them emits at start.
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

        // Restores the transform captured in Awake. Rotation is cleared to identity and then
        // turned by the saved Euler angles, and scale is set back.
        labObj.gmeObj.transform.position = labObj.position0;

        labObj.gmeObj.transform.rotation = Quaternion.identity;

        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);

        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Reads the entry that Awake added to vector3Dates.
        gmeGaiZi.transform.localPosition = labObj.vector3Dates[0];

        // Puts the rigidbody flags saved in Awake back on the live body.
        if (labObj.isRigidbody)
        {
            var rigidbodyTemp = labObj.gmeObj.GetComponent<Rigidbody>();

            rigidbodyTemp.useGravity = labObj.isUseGravity;

            rigidbodyTemp.isKinematic = labObj.isKinematic;
        }

        // Position and velocity fixes run first, then link syncing, then one direct Update call,
        // so the per-frame state is already computed inside Start.
        Lab3D.FixPosition(labObj);

        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();

        UpdateLinkToPropertys();

        Update();
    }

    /// <summary>
    /// Runs after every Update, so the snap below is what the next Update sees.
    /// </summary>
    void LateUpdate()
    {
        // Passes three of the four particle systems to LabRongQi.PSXiuZheng with their local
        // positions, using a last argument of 0, 0 and 1. psFennerelDianTypeB is not passed.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);

        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);

        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);

        // When Lab3D.mouseState is not 1, gmeGaiZi within 0.03 of its rest position is snapped
        // exactly onto it. Its distance on the next Update is then 0 and isMiFeng becomes true.
        // Example: an offset of 0.02 snaps, while 0.05 stays.
        if (Lab3D.mouseState != 1)
        {
            if (Vector3.Distance(gmeGaiZi.transform.localPosition, v3GaiZiInitLocalPosition) < 0.03f)
            {
                gmeGaiZi.transform.localPosition = v3GaiZiInitLocalPosition;
            }
        }

        // Written every frame, so vector3Dates[0] tracks the current local position of gmeGaiZi.
        labObj.vector3Dates[0] = gmeGaiZi.transform.localPosition;
    }

    /// <summary>
    /// Also called once directly from the end of Start.
    /// </summary>
    void Update()
    {
        // isMiFeng is cleared each frame and set only when gmeGaiZi is within 0.001 of its rest
        // position.
        labObj.chemContainer.isMiFeng = false;

        if (Vector3.Distance(gmeGaiZi.transform.localPosition, v3GaiZiInitLocalPosition) < 0.001f)
        {
            labObj.chemContainer.isMiFeng = true;
        }

        // Menu states are recomputed only when isMenuAutoControl is on, and an entry at -1 is left
        // untouched. Entry 0 goes to 0 when isQingDao holds. Entry 1 goes to 0 when neither
        // isDaoZhi nor isQingDao holds. When isDaoZhi holds, entries 0 and 2 both go to 0. In
        // other cases they are 1.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                labObj.labMenu.iMenuState[0] = 1;

                if (labObj.labRongQi.isQingDao)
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

                if (labObj.labRongQi.isDaoZhi)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                    labObj.labMenu.iMenuState[2] = 0;
                }
            }
        }

        // With isDaoZhi set and isQingDao clear, the object is forced to 180 degrees about world
        // z, pivoting on the local point halfway up qingDaoPoint.y. The first RotateAround undoes
        // the current z angle about that pivot, which keeps the pivot in place. The rotation is
        // then cleared to identity, which drops any x and y rotation as well, and the 180-degree
        // turn is applied about the same pivot.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.isDaoZhi)
        {
            labObj.labRongQi.isForceDeg = true;
            labObj.labRongQi.forceDeg = 180f;

            Vector3 v3Center = this.gameObject.transform.TransformPoint(new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2f, 0));

            labObj.gmeObj.transform.RotateAround(v3Center, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
            labObj.gmeObj.transform.rotation = Quaternion.identity;
            labObj.gmeObj.transform.RotateAround(v3Center, Vector3.forward, labObj.labRongQi.forceDeg);

            // If gmeTop has sunk below world y 0.0065, the object is lifted by 0.0065, once per
            // frame.
            Vector3 v3TtTemp = gmeTop.transform.position;

            if (v3TtTemp.y < 0.0065f)
            {
                labObj.gmeObj.transform.position += new Vector3(0, 0.0065f, 0);
            }
        }

        // When gmeGaiZi is more than 0.001 off its rest position and its world y is below 0.03, it
        // rises 0.005 per frame. Example: from y 0.018 it takes three frames (0.023, 0.028, 0.033)
        // to pass 0.03.
        if (Vector3.Distance(gmeGaiZi.transform.localPosition, v3GaiZiInitLocalPosition) > 0.001f)
        {
            if (gmeGaiZi.transform.position.y < 0.03f)
            {
                gmeGaiZi.transform.position += new Vector3(0, 0.005f, 0);
            }
        }

        // While isDaoZhi holds, a yp entry is cleared when its wutai starts with the first key. It
        // is also cleared when isMiFeng and isDaoZhiAndInWater are both false and wutai starts
        // with any of four other keys. Clearing zeroes the same index in the amount, string, iType
        // and chendian lists, so those lists are indexed in step with yp.
        if (labObj.labRongQi.isDaoZhi)
        {
            for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
            {
                if (labObj.chemContainer.yp[i].wutai.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(24120)) ||
                    (!labObj.chemContainer.isMiFeng && !labObj.labRongQi.isDaoZhiAndInWater &&
                     (labObj.chemContainer.yp[i].wutai.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23882)) ||
                      labObj.chemContainer.yp[i].wutai.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23890)) ||
                      labObj.chemContainer.yp[i].wutai.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23898)) ||
                      labObj.chemContainer.yp[i].wutai.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23858)))))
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

            // All link properties are disabled while isDaoZhi holds and are re-enabled on every
            // frame when it does not.
            foreach (var link in labObj.linkToPropertys)
            {
                link.isEnable = false;
            }
        }
        else
        {
            foreach (Lab3D.LinkToProperty lp in labObj.linkToPropertys)
            {
                lp.isEnable = true;
            }
        }

        // labRongQi redraws from the contents as left by the clearing above, with meshes and
        // particle objects passed by ref. The pour and overflow handling then follow.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);

        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

        labObj.labRongQi.DealQingDao(labObj, 0f);

        labObj.labRongQi.DealYiChu(labObj);

        // Mass is rebuilt from zero each frame as rigidbody mass, plus all_zhi_liang times 0.001,
        // minus all_fuli, plus each linkedBy object's mass. Example: body 0.2, all_zhi_liang 150
        // and all_fuli 0.01 give 0.34 before linked objects are added.
        labObj.mass = 0;

        var rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();

        if (rigidbody != null)
        {
            labObj.mass = rigidbody.mass;
        }

        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        foreach (var linked in labObj.linkedBys)
        {
            LabObject loTemp = Lab3D.FindLabObjectByGuid(linked.linkByGuid);

            // A linked object on the layer named by this key is left out of the sum while
            // mouseState is 1.
            if (Lab3D.mouseState == 1 && loTemp.gmeObj.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
            {
                continue;
            }

            labObj.mass += loTemp.mass;
        }

        // On that layer during mouseState 1, or while isQingDao or isDaoZhi holds, the rigidbody
        // is held still: no gravity, not kinematic, put to sleep and velocity zeroed. Otherwise
        // the flags saved in Awake are restored, the body is woken, and horizontal velocity is
        // dropped while y velocity is kept.
        if ((gmeObjMain.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1) ||
            labObj.labRongQi.isQingDao || labObj.labRongQi.isDaoZhi)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;

                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;

                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();

                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;

                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;

                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();

                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        // Shadows are cast when Lab3D.isAlwaysShowShadow is set or the object is on that layer,
        // and switched off otherwise.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
        }

        // Links are synced before and after the position fixes. The first pass feeds UpdateLinkTos
        // and UpdateTransFormForLink, and the second leaves linkToPropertys holding the position
        // set by FixPosition.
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
    /// Has an empty body, so its calls in Start and Update change nothing.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
    }

    /// <summary>
    /// Copies the current world position into each link property, replacing the zero set in Awake.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (var lp in labObj.linkToPropertys)
        {
            lp.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// Returns at once while the object is on that layer and mouseState is 1. For each linkedTo
    /// entry whose linkType differs from one key, the body becomes kinematic and the object moves
    /// to the linked property's position plus relativePosition, so with several such entries the
    /// last one wins. For an entry with that key, only z is copied from the linked object, and only
    /// when the object is on that layer or that entry is the sole linkedTo.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
        {
            if (Lab3D.mouseState == 1)
            {
                return;
            }
        }

        foreach (var l in labObj.linkedTos)
        {
            if (l.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                labObj.gmeObj.transform.position = l.linkByProperty.position + l.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) || labObj.linkedTos.Count == 1)
            {
                GameObject gmeObjTemp = Lab3D.FindLabObjectByGuid(l.guid).gmeObj;

                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObjTemp.transform.position.z);
            }
        }
    }

}
