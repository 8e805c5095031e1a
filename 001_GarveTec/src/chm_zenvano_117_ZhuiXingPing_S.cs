/*
 * Sets up one lab container object and keeps it in step with the Lab3D simulation. Awake finds the
 * child parts by name prefix, picks one of four size variants from the object's name, and
 * registers a LabObjectChem with its movement limits, link points and an eight-item menu in
 * Lab3D.labObjs. Start, which needs that object, fills the container's height, volume and tilt
 * tables, then resets the transform and runs Update once. Each Update recomputes the sealed flag,
 * menu states, drawn contents, mass and rigidbody mode, drives the timed shaking animation, and
 * re-snaps link points. LateUpdate then passes the four particle systems to LabRongQi.PSXiuZheng.
 */
using JLSGUbWRWlHBPFk832;
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class chm_zenvano_117_ZhuiXingPing_S : MonoBehaviour
{
    /// <summary>
    /// The position and euler angles saved when shaking starts, written back when the shake time
    /// runs out.
    /// </summary>
    Vector3 backupPosition, backupeulerAngles;
    //父物体   
    private GameObject gmeObjMain;
    //体   
    private GameObject gmeBody;
    /// <summary>
    /// Update only moves this label to the screen position of gmePointText, or destroys it, when it
    /// is not null.
    /// </summary>
    private GameObject gmeTextNoraml = null;
    //文字的定位点   
    private GameObject gmePointText;
    /// <summary>
    /// Child used as the link-by anchor. UpdateLinkByPropertys copies its world position into the
    /// first link-by property, and Update treats a linked object within 0.001 of it as seated
    /// there.
    /// </summary>
    private GameObject linkByCenter;

    private GameObject gmeLiquidMesh;
    /// <summary>
    /// Body x scale divided by 2.751778. It scales the HR table, the menu offset and a few bottom
    /// heights, so a body scale of 2.751778 gives factor 1 and the table values are used as
    /// written.
    /// </summary>
    private float initMeshScale;
    /// <summary>
    /// Body x scale divided by 4.70577. It scales most HV heights, the solid tilt offsets and the
    /// pour point and axis, so a scale of 9.41154 gives factor 2.
    /// </summary>
    private float initOtherScale;
    private GameObject gmeGasMesh;        //气体   
    private GameObject gmeSolidMesh;

    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten children found by the same prefix with the index 0 to 9 appended, passed by ref to
    /// DrawAll.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi;    //固体   
    private GameObject gmePSQiPaoTypeA;   //固体气泡 
    private GameObject gmePSQiPaoTypeB;   //液体气泡
    /// <summary>
    /// Must be assigned in the scene. Start stops it, and Update stops it while sealed and
    /// otherwise hands it to DrawZhengQi.
    /// </summary>
    public ParticleSystem psParticleSteam;//正气粒子
    private GameObject gmePSFennerelDianTypeA; //沉淀颗粒A 
    private GameObject gmePSFennerelDianTypeB; //沉淀颗粒B
    private LabObjectChem labObj;        //综合参数   
    /// <summary>
    /// One of four strings chosen in Awake from the object's name. Start and Update parse it with
    /// float.Parse, so it must be numeric and at least two characters long, or those calls throw.
    /// </summary>
    private string mlType;
    /// <summary>
    /// Inset taken off the x and z edges of the desktop limits so the object's centre stays that
    /// far inside. Set to 0.03 to 0.05 by size variant.
    /// </summary>
    private float halfR;
    //振荡物体
    private GameObject gmeShake;
    /// <summary>
    /// Time.time when the current shake started. Compared with lifeTimeZD to end the shake.
    /// </summary>
    private float startTimeZD;
    /// <summary>
    /// True while the temporary pivot object exists and this object is being swung on it. It keeps
    /// a shake from being started again while one is running.
    /// </summary>
    private bool isShaking;
    /// <summary>
    /// Must be assigned, since Awake deactivates it before anything else. It is shown and started
    /// only when a shake begins with the required contents.
    /// </summary>
    public GameObject gmeMiaoBiao;//计时器
    /// <summary>
    /// Builds and registers labObj. Start reads labObj, labRongQi and the scale factors set here,
    /// so Start must not run before Awake.
    /// </summary>
    void Awake()
    {
        int tempIndexprintKeLuo;
        string tempStr;
        Lab3D.LinkByProperty linkByProperty;
        Lab3D.LinkToProperty linkToProperty;
        // Hidden until a qualifying shake starts in Update.
        gmeMiaoBiao.SetActive(false);
        gmeObjMain = gameObject;
        // Each GetChildGameObjectStartsWith lookup finds a child by name prefix. The fields it
        // fills are later used without null checks, so the prefab must contain every one of these
        // children.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(50952));
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29574));
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29614));
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29654));
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29700));
        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33318));
        linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(36848));
        // The prefix the object's name starts with picks the size variant. The name is then
        // replaced with a fresh name plus Lab3D.ObjNameNO, which the post-increment advances for
        // the next object.
        if (gmeObjMain.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(56512)))
        {
            mlType = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(38296);
            gmeObjMain.name = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(56552) + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(56592)))
        {
            mlType = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(46286);
            gmeObjMain.name = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(56632) + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(56672)))
        {
            mlType = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33100);
            gmeObjMain.name = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(56712) + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(56752)))
        {
            mlType = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33646);
            gmeObjMain.name = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(56792) + Lab3D.ObjNameNO++;
        }
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774));
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29798));
        // Both scale factors are fixed from the body scale here, at Awake, so a later change to
        // the body scale does not change the tables built in Start.
        initMeshScale = gmeBody.transform.localScale.x / 2.751778f;
        initOtherScale = gmeBody.transform.localScale.x / 4.70577f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29816));
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29838));
        // Exactly ten granule children are looked up. Index i finds the child whose name starts
        // with the prefix followed by i, e.g. prefix plus 3.
        gmeSolidMeshKeLi = new GameObject[10];
        for (tempIndexprintKeLuo = 0; tempIndexprintKeLuo < 10; tempIndexprintKeLuo++)
        {
            gmeSolidMeshKeLi[tempIndexprintKeLuo] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29870) + tempIndexprintKeLuo);
        }
        // labObj is the shared record that Lab3D, LabRongQi and the other scripts read. It is
        // added to Lab3D.labObjs at the end of Awake, once it is fully configured.
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // Uses ObjNameNO - 1 because the counter was already advanced when the name was set. If
        // the counter was 5, the name ends in 5, the counter becomes 6 and the show name gets 6 -
        // 1 = 5.
        labObj.showName = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(56908) + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        // Maps the chosen variant to its prefab name, type and halfR. The comparisons use the same
        // strings that were assigned to mlType above.
        tempStr = mlType;
        if (tempStr == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(38296))
        {
            labObj.prefabName = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(56918);
            labObj.type = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(22078);
            halfR = 0.03f;
        }
        else if (tempStr == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(46286))
        {
            labObj.prefabName = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(57008);
            labObj.type = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(22116);
            halfR = 0.034f;
        }
        else if (tempStr == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33100))
        {
            labObj.prefabName = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(57098);
            labObj.type = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(22154);
            halfR = 0.04f;
        }
        else if (tempStr == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33646))
        {
            labObj.prefabName = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(57188);
            labObj.type = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(56752);
            halfR = 0.05f;
        }
        else
        {
            // Reached when the name matched none of the four prefixes, so mlType stays unset and
            // halfR stays 0.
            Debug.LogError(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(57278));
        }
        // The transform captured here is what Start restores, after Awake's other setup has run.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        // Reads the mass from the Rigidbody on the root object. Update later rebuilds labObj.mass
        // each frame from this base.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Only x and z are inset by halfR; y keeps the desktop bounds. Example: desktopMin.x = -1
        // with halfR = 0.03 gives a minimum x of -0.97.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        // The single link-by point, stored at index 0, which UpdateLinkByPropertys relies on. It
        // accepts one link within ±0.03 in x and z and ±0.05 in y, with its position refreshed
        // from linkByCenter.
        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(21660);
        linkByProperty.linkNameSW = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(36848);
        // Allows only one object to link onto this point.
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.x = -0.03f;
        linkByProperty.rangeMax.x = 0.03f;
        linkByProperty.rangeMin.y = -0.05f;
        linkByProperty.rangeMax.y = 0.05f;
        linkByProperty.rangeMin.z = -0.03f;
        linkByProperty.rangeMax.z = 0.03f;
        labObj.linkByPropertys.Add(linkByProperty);
        // Adds the first of seven link-to properties, all sharing the same link name.
        // UpdateLinkToPropertys resets every one of their positions to this object's position each
        // frame, so the zero vectors set here are only starting values.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17620);
        linkToProperty.linkNameSW = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28860);
        linkToProperty.position = new Vector3(0f, 0f, 0f);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProperty);
        // Second link-to entry. It is the only one that sets ry, and its value depends on the size
        // variant.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(16974);
        linkToProperty.linkNameSW = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28860);
        linkToProperty.position = new Vector3(0f, 0f, 0f);
        linkToProperty.yRevType = 1;
        linkToProperty.ryRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        // The first variant gets ry 0.02; every other variant gets 0.01.
        if (mlType == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(38296))
        {
            linkToProperty.ry = 0.02f;
        }
        else
        {
            linkToProperty.ry = 0.01f;
        }
        labObj.linkToPropertys.Add(linkToProperty);
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17582);
        linkToProperty.linkNameSW = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28860);
        linkToProperty.position = new Vector3(0f, 0f, 0f);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkToProperty);
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18784);
        linkToProperty.linkNameSW = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28860);
        linkToProperty.position = new Vector3(0f, 0f, 0f);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProperty);
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18816);
        linkToProperty.linkNameSW = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28860);
        linkToProperty.position = new Vector3(0f, 0f, 0f);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProperty);
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18178);
        linkToProperty.linkNameSW = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28860);
        linkToProperty.position = new Vector3(0f, 0f, 0f);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProperty);
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17604);
        linkToProperty.linkNameSW = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28860);
        linkToProperty.position = new Vector3(0f, 0f, 0f);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkToProperty);
        // Called after all link-to entries exist and with the same link name they use.
        Lab3D.AddTCBoxA(labObj, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28860));
        labObj.isMenuEnable = true;
        // Eight menu entries. The first three start in state 1 and the other five in state 2.
        // Update may later switch entries 0 and 1 between 0 and 1, but leaves any entry set to -1
        // untouched.
        labObj.labMenu = new LabMenu();
        // The menu offset grows with the body scale. At initMeshScale 1 it is (30, 30, 0).
        labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0f);
        labObj.labMenu.iCount = 8;
        labObj.labMenu.strMenu = new string[8];
        labObj.labMenu.iMenuState = new int[8];
        labObj.labMenu.strMenu[0] = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30014);
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30122);
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48304);
        labObj.labMenu.iMenuState[2] = 1;
        labObj.labMenu.strMenu[3] = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30232);
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30336);
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30442);
        labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.strMenu[6] = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19292);
        labObj.labMenu.iMenuState[6] = 2;
        labObj.labMenu.strMenu[7] = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17342);
        labObj.labMenu.iMenuState[7] = 2;
        labObj.settingDialogName = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30550);
        Lab3D.labObjs.Add(labObj);
    }
    /// <summary>
    /// Builds the container tables in order. The HR table is filled before CreatInitMesh, fMaxV is
    /// set before initGasDX, and the particle modules are cached before Update is called at the
    /// end.
    /// </summary>
    void Start()
    {
        int tempIndex;
        // The steam effect starts stopped. Update restarts it through DrawZhengQi only when the
        // container is not sealed.
        psParticleSteam.Stop();
        // Nine rows of two values each, both scaled by initMeshScale. With a factor of 1, row 0 is
        // (0.002, 0.0241) and row 8 is (0.1005, 0.0125).
        labObj.labRongQi.HRCount = 9;
        labObj.labRongQi.degStep = 3f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        for (tempIndex = 0; tempIndex < labObj.labRongQi.HRCount; tempIndex++)
        {
            switch (tempIndex)
            {
                case 0:
                    labObj.labRongQi.HRStep[tempIndex, 0] = 0.002f * initMeshScale;
                    labObj.labRongQi.HRStep[tempIndex, 1] = 0.0241f * initMeshScale;
                    break;
                case 1:
                    labObj.labRongQi.HRStep[tempIndex, 0] = 0.004f * initMeshScale;
                    labObj.labRongQi.HRStep[tempIndex, 1] = 0.0272f * initMeshScale;
                    break;
                case 2:
                    labObj.labRongQi.HRStep[tempIndex, 0] = 0.006f * initMeshScale;
                    labObj.labRongQi.HRStep[tempIndex, 1] = 0.0286f * initMeshScale;
                    break;
                case 3:
                    labObj.labRongQi.HRStep[tempIndex, 0] = 0.008f * initMeshScale;
                    labObj.labRongQi.HRStep[tempIndex, 1] = 0.0298f * initMeshScale;
                    break;
                case 4:
                    labObj.labRongQi.HRStep[tempIndex, 0] = 0.01f * initMeshScale;
                    labObj.labRongQi.HRStep[tempIndex, 1] = 0.0305f * initMeshScale;
                    break;
                case 5:
                    labObj.labRongQi.HRStep[tempIndex, 0] = 0.012f * initMeshScale;
                    labObj.labRongQi.HRStep[tempIndex, 1] = 0.0308f * initMeshScale;
                    break;
                case 6:
                    labObj.labRongQi.HRStep[tempIndex, 0] = 0.0783f * initMeshScale;
                    labObj.labRongQi.HRStep[tempIndex, 1] = 0.011f * initMeshScale;
                    break;
                case 7:
                    labObj.labRongQi.HRStep[tempIndex, 0] = 0.095f * initMeshScale;
                    labObj.labRongQi.HRStep[tempIndex, 1] = 0.011f * initMeshScale;
                    break;
                case 8:
                    labObj.labRongQi.HRStep[tempIndex, 0] = 0.1005f * initMeshScale;
                    labObj.labRongQi.HRStep[tempIndex, 1] = 0.0125f * initMeshScale;
                    break;
            }
        }
        // Runs once the HR table is filled and before the HV, QD and QDSolid tables are created.
        labObj.labRongQi.CreatInitMesh(true, true, true);
        // Ten rows. Column 0 is a height: row 0 uses initMeshScale, the others use initOtherScale.
        // Column 1 is k * value / 500, where value is the parsed mlType and k runs 0, 100, 200,
        // 250, 300, 350, 400, 450, 500, 580.
        labObj.labRongQi.HVCount = 10;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        for (tempIndex = 0; tempIndex < labObj.labRongQi.HVCount; tempIndex++)
        {
            switch (tempIndex)
            {
                case 0:
                    labObj.labRongQi.HVStep[tempIndex, 0] = 0.002f * initMeshScale;
                    labObj.labRongQi.HVStep[tempIndex, 1] = 0f;
                    break;
                case 1:
                    labObj.labRongQi.HVStep[tempIndex, 0] = 0.0203f * initOtherScale;
                    // Example: if mlType parses to 250, this row gets 100 * 250 / 500 = 50, and
                    // row 8 gets exactly 250.
                    labObj.labRongQi.HVStep[tempIndex, 1] = 100f * float.Parse(mlType) / 500f;
                    break;
                case 2:
                    labObj.labRongQi.HVStep[tempIndex, 0] = 0.0372f * initOtherScale;
                    labObj.labRongQi.HVStep[tempIndex, 1] = 200f * float.Parse(mlType) / 500f;
                    break;
                case 3:
                    labObj.labRongQi.HVStep[tempIndex, 0] = 0.0474f * initOtherScale;
                    labObj.labRongQi.HVStep[tempIndex, 1] = 250f * float.Parse(mlType) / 500f;
                    break;
                case 4:
                    labObj.labRongQi.HVStep[tempIndex, 0] = 0.0603f * initOtherScale;
                    labObj.labRongQi.HVStep[tempIndex, 1] = 300f * float.Parse(mlType) / 500f;
                    break;
                case 5:
                    labObj.labRongQi.HVStep[tempIndex, 0] = 0.0732f * initOtherScale;
                    labObj.labRongQi.HVStep[tempIndex, 1] = 350f * float.Parse(mlType) / 500f;
                    break;
                case 6:
                    labObj.labRongQi.HVStep[tempIndex, 0] = 0.0889f * initOtherScale;
                    labObj.labRongQi.HVStep[tempIndex, 1] = 400f * float.Parse(mlType) / 500f;
                    break;
                case 7:
                    labObj.labRongQi.HVStep[tempIndex, 0] = 0.1041f * initOtherScale;
                    labObj.labRongQi.HVStep[tempIndex, 1] = 450f * float.Parse(mlType) / 500f;
                    break;
                case 8:
                    labObj.labRongQi.HVStep[tempIndex, 0] = 0.1232f * initOtherScale;
                    labObj.labRongQi.HVStep[tempIndex, 1] = 500f * float.Parse(mlType) / 500f;
                    break;
                case 9:
                    labObj.labRongQi.HVStep[tempIndex, 0] = 0.172f * initOtherScale;
                    labObj.labRongQi.HVStep[tempIndex, 1] = 580f * float.Parse(mlType) / 500f;
                    break;
            }
        }
        // Seven rows: an angle that falls from 105 to 30, the same k * value / 500 amount used in
        // the HV table, and a third column that is always 0.
        labObj.labRongQi.QDCount = 7;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        for (tempIndex = 0; tempIndex < labObj.labRongQi.QDCount; tempIndex++)
        {
            switch (tempIndex)
            {
                case 0:
                    labObj.labRongQi.QDStep[tempIndex, 0] = 105f;
                    labObj.labRongQi.QDStep[tempIndex, 1] = 0f;
                    labObj.labRongQi.QDStep[tempIndex, 2] = 0f;
                    break;
                case 1:
                    labObj.labRongQi.QDStep[tempIndex, 0] = 92f;
                    labObj.labRongQi.QDStep[tempIndex, 1] = 100f * float.Parse(mlType) / 500f;
                    labObj.labRongQi.QDStep[tempIndex, 2] = 0f;
                    break;
                case 2:
                    labObj.labRongQi.QDStep[tempIndex, 0] = 83.43069f;
                    labObj.labRongQi.QDStep[tempIndex, 1] = 200f * float.Parse(mlType) / 500f;
                    labObj.labRongQi.QDStep[tempIndex, 2] = 0f;
                    break;
                case 3:
                    labObj.labRongQi.QDStep[tempIndex, 0] = 76.8317f;
                    labObj.labRongQi.QDStep[tempIndex, 1] = 300f * float.Parse(mlType) / 500f;
                    labObj.labRongQi.QDStep[tempIndex, 2] = 0f;
                    break;
                case 4:
                    labObj.labRongQi.QDStep[tempIndex, 0] = 70.9f;
                    labObj.labRongQi.QDStep[tempIndex, 1] = 400f * float.Parse(mlType) / 500f;
                    labObj.labRongQi.QDStep[tempIndex, 2] = 0f;
                    break;
                case 5:
                    labObj.labRongQi.QDStep[tempIndex, 0] = 61f;
                    labObj.labRongQi.QDStep[tempIndex, 1] = 500f * float.Parse(mlType) / 500f;
                    labObj.labRongQi.QDStep[tempIndex, 2] = 0f;
                    break;
                case 6:
                    labObj.labRongQi.QDStep[tempIndex, 0] = 30f;
                    labObj.labRongQi.QDStep[tempIndex, 1] = 580f * float.Parse(mlType) / 500f;
                    labObj.labRongQi.QDStep[tempIndex, 2] = 0f;
                    break;
            }
        }
        // Three symmetric rows: angle -105 with offset +0.04, angle 0 with offset 0, and angle 105
        // with offset -0.04. The offsets are scaled by initOtherScale.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        for (tempIndex = 0; tempIndex < labObj.labRongQi.QDSolidCount; tempIndex++)
        {
            switch (tempIndex)
            {
                case 0:
                    labObj.labRongQi.QDSolidStep[tempIndex, 0] = -105f;
                    labObj.labRongQi.QDSolidStep[tempIndex, 1] = 0.04f * initOtherScale;
                    break;
                case 1:
                    labObj.labRongQi.QDSolidStep[tempIndex, 0] = 0f;
                    labObj.labRongQi.QDSolidStep[tempIndex, 1] = 0f;
                    break;
                case 2:
                    labObj.labRongQi.QDSolidStep[tempIndex, 0] = 105f;
                    labObj.labRongQi.QDSolidStep[tempIndex, 1] = -0.04f * initOtherScale;
                    break;
            }
        }
        // The pour point and the axis end point both sit near the HV table's top height of 0.172
        // (scaled), and maxHeightQD adds 0.05 above that.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0218f * initOtherScale, 0.1715f * initOtherScale);
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
        labObj.labRongQi.maxHeightQD = 0.172f * initOtherScale + 0.05f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScale, 0f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.1719f * initOtherScale, 0f);
        labObj.labRongQi.daoGuanAxisR = 0.016f * initOtherScale;
        // Capacity comes from the last HV row times 1e-06. With mlType parsing to 250, that row is
        // 580 * 250 / 500 = 290, giving 2.9e-4.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
        // Must follow the fMaxV assignment, since it receives the same chemContainer.
        LabRongQi.initGasDX(labObj.chemContainer);
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0f, 0.05f, 0f);
        // Each particle system's emission and shape modules are cached on labRongQi, and the
        // system is stopped, so nothing emits until the draw calls in Update turn it on.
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
        // Restores the transform captured in Awake. The rotation is reset to identity first, so
        // Rotate applies eulerAngles0 from zero instead of adding to the current rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        // Only the gravity and kinematic flags from labObj are applied here. The Rigidbody itself
        // is assumed present.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // Clamps the object to its limits and its velocity, then places the link points at the
        // corrected transform.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Runs the per-frame logic once during Start, so the contents, menu and links are set
        // before the first regular frame.
        Update();
    }
    /// <summary>
    /// Runs after every Update, so PSXiuZheng receives each particle system's local position after
    /// this frame's movement and shaking.
    /// </summary>
    void LateUpdate()
    {
        //固面气泡   
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        //液面气泡   
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        // The two solid-side bubble systems use mode 0, while the two sediment systems use modes 1
        // and 2.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }
    /// <summary>
    /// Per-frame pipeline: clamp, work out the sealed flag, update the menu, draw contents and
    /// effects, handle pouring and overflow, rebuild mass, set the rigidbody mode, run the shake,
    /// enable or disable links, then re-snap links and clamp again.
    /// </summary>
    void Update()
    {
        int tempIndex;
        LabObject tempLabObject;
        Rigidbody tempRigidbody;
        Vector3 tempShakePosition;
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        // isMiFeng is cleared every frame and set again only if a matching object is found in the
        // loop below.
        labObj.chemContainer.isMiFeng = false;
        // Only linked objects sitting within 0.001 of linkByCenter count. The first one whose name
        // matches one of the four prefixes decides the result and ends the loop. The four prefixes
        // need at least 0, 1, 1 and 2 linked objects respectively before the container counts as
        // sealed.
        for (tempIndex = 0; tempIndex < labObj.linkedBys.Count; tempIndex++)
        {
            tempLabObject = Lab3D.FindLabObjectByGuid(labObj.linkedBys[tempIndex].linkByGuid);
            // Objects linked but not seated on the anchor are skipped, and the search moves on to
            // the next linked object.
            if (!(Vector3.Distance(tempLabObject.gmeObj.transform.position, linkByCenter.transform.position) < 0.001))
            {
                continue;
            }
            // This prefix seals the container on its own, with no further condition.
            if (tempLabObject.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34396)))
            {
                labObj.chemContainer.isMiFeng = true;
                break;
            }
            // These three prefixes seal the container only when the seated object itself has more
            // than 0, 1 or 2 objects linked to it. In every case the loop stops at the first
            // match.
            if (tempLabObject.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34424)))
            {
                if (tempLabObject.linkedBys.Count > 0)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
            if (tempLabObject.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34452)))
            {
                if (tempLabObject.linkedBys.Count > 1)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
            if (tempLabObject.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34480)))
            {
                if (tempLabObject.linkedBys.Count > 2)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
        }
        // Menu states are updated only when auto control is on, and entries set to -1 are left as
        // they are.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                labObj.labMenu.iMenuState[0] = 1;
                // Entry 0 is 1 only while the container is free. It becomes 0 if the container is
                // sealed, pouring, inverted or has anything linked to it.
                if (labObj.chemContainer.isMiFeng || labObj.labRongQi.isQingDao || labObj.labRongQi.isDaoZhi || labObj.linkedBys.Count > 0)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
            }
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                // Entry 1 tracks whether the container is inverted or pouring: 1 while either
                // holds, 0 otherwise.
                if (labObj.labRongQi.isDaoZhi || labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 1;
                }
                else
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
        }
        // The meshes and particle objects are passed by ref, so these calls may replace the fields
        // they receive.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        // Steam is stopped while the container is sealed. Otherwise DrawZhengQi manages it.
        if (labObj.chemContainer.isMiFeng)
        {
            psParticleSteam.Stop();
        }
        else
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }
        // Handles pouring and then overflow, after the contents have been drawn for this frame.
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);
        // Mass is rebuilt from scratch each frame. It starts from the Rigidbody mass (0 if there
        // is none), adds the contents' all_zhi_liang scaled by 0.001, subtracts all_fuli, then
        // adds each linked object's mass.
        labObj.mass = 0f;
        tempRigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (tempRigidbody != null)
        {
            labObj.mass = tempRigidbody.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            tempLabObject = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            // While the mouse state is 1, a linked object on the layer named by this string is
            // left out of the total.
            if (Lab3D.mouseState == 1 && tempLabObject.gmeObj.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
            {
                continue;
            }
            labObj.mass += tempLabObject.mass;
        }
        // Keeps the label, if there is one, at the screen projection of the text anchor.
        if (gmeTextNoraml != null)
        {
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }
        // The physics are frozen while the object is on that layer with mouse state 1, or while it
        // is shaking or pouring. Gravity is turned off and the body is put to sleep with zero
        // velocity.
        if ((gmeObjMain.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1) || labObj.labRongQi.isZhenDang || labObj.labRongQi.isQingDao)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
            // The label is destroyed while frozen unless the control-button flag is set.
            if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
            {
                Destroy(gmeTextNoraml);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            // Otherwise the stored gravity and kinematic flags come back and the body is woken.
            // Horizontal velocity is cleared but the vertical part is kept, so the object can
            // still fall without drifting.
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
        }
        // The body casts shadows when the global flag is on or while the object is on that layer.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }
        // Starts a shake only once, on the first frame isZhenDang is true and no shake is running.
        if (labObj.labRongQi.isZhenDang && !isShaking)
        {
            // A shake can start only when nothing is linked onto this container and it is linked
            // to nothing, or only to a single link of the type named by this string. Otherwise
            // isZhenDang is cleared below.
            if (labObj.linkedBys.Count == 0 && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))))
            {
                // The timer is shown only when three specific substances are present and
                // all_yeti_tiji exceeds 49. It is detached from this object, reset to 0 and
                // started, and the menu is disabled. The shake itself starts either way.
                if (labObj.chemContainer.GetYPIndex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(147260)) != -1
                    && labObj.chemContainer.GetYPIndex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71054)) != -1
                    && labObj.chemContainer.GetYPIndex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81728)) != -1
                    && labObj.chemContainer.all_yeti_tiji > 49f)
                {
                    labObj.isMenuEnable = false;
                    gmeMiaoBiao.SetActive(true);
                    gmeMiaoBiao.transform.SetParent(null);
                    gmeMiaoBiao.GetComponent<chm_zenvano_MiaoBiao_S>().startRun = true;
                    gmeMiaoBiao.GetComponent<chm_zenvano_MiaoBiao_S>().timer = 0f;
                }
                // The transform is saved so it can be restored when the shake ends.
                backupPosition = gameObject.transform.position;
                backupeulerAngles = gameObject.transform.eulerAngles;
                // The pivot is placed above the object by the first two characters of mlType
                // parsed as a number times 0.0075. For example, "25" gives 25 * 0.0075 = 0.1875.
                tempShakePosition = gameObject.transform.position + new Vector3(0f, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0f);
                // The pivot is created from a loaded resource at that height with no rotation, and
                // the object is parented to it.
                gmeShake = UnityEngine.Object.Instantiate(Resources.Load(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48886)), tempShakePosition, Quaternion.identity) as GameObject;
                gameObject.transform.parent = gmeShake.transform;
                isShaking = true;
                startTimeZD = Time.time;
            }
            else
            {
                //条件不成立，无法进入振荡。强制关闭   
                labObj.labRongQi.isZhenDang = false;
                // Clearing isZhenDang along with isShaking stops the shake request from being
                // retried on every frame.
                isShaking = false;
            }
        }
        // While shaking, the object is moved off the layer named by the first string onto the one
        // named by the second, so the drag and physics checks above keep treating it as shaking.
        if (isShaking)
        {
            if (gameObject.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
            {
                gameObject.layer = LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(540));
            }
            // After lifeTimeZD seconds the saved transform is restored, the pivot is destroyed and
            // the timer is reattached 0.17 above the object.
            if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD)
            {
                isShaking = false;
                gameObject.transform.position = backupPosition;
                gameObject.transform.eulerAngles = backupeulerAngles;
                UnityEngine.Object.Destroy(gmeShake);
                labObj.labRongQi.isZhenDang = false;
                gmeMiaoBiao.transform.SetParent(gmeObjMain.transform);
                gmeMiaoBiao.transform.localPosition = new Vector3(0f, 0.17f, 0f);
            }
            else
            {
                // Each frame the object is reattached to the pivot, the pivot is rotated, and the
                // object's local rotation is cleared. Detaching it then leaves it in the swung
                // world pose.
                gameObject.transform.parent = gmeShake.transform;
                // currentRadZD moves back and forth between minRadZD and maxRadZD at speedZD per
                // second. boolZD flips at each end, and that frame's step is taken in the new
                // direction.
                if (labObj.labRongQi.boolZD)
                {
                    // An angle above 180 is replaced by its negative before the range check.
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
                else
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
                // Only the pivot's z rotation is set, so the swing happens in the x-y plane around
                // the pivot point.
                gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                // Leaving the object unparented between frames keeps the other scripts working
                // with a root-level transform.
                gameObject.transform.parent = null;
            }
        }
        // While pouring or shaking, every link-by point and every link-to point except the one
        // type named by this string is disabled. Otherwise all of them are enabled again.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty linkBy in labObj.linkByPropertys)
            {
                linkBy.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty linkTo in labObj.linkToPropertys)
            {
                if (linkTo.linkType != sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
                {
                    linkTo.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty linkBy in labObj.linkByPropertys)
            {
                linkBy.isEnable = true;
            }
            foreach (Lab3D.LinkToProperty linkTo in labObj.linkToPropertys)
            {
                linkTo.isEnable = true;
            }
        }
        // After UpdateLinkTos and UpdateTransFormForLink may have moved the object, it is clamped
        // again and the link points are refreshed a second time, so this frame ends with
        // consistent positions.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();//更新可联结点的位置   
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    /// <summary>
    /// Assumes that the only link-by entry is at index 0, as added in Awake.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        // Copies the anchor child's world position so other objects link against where it actually
        // is this frame.
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
    }
    /// <summary>
    /// Every link-to entry shares the object's origin as its position.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty tempLinkToPro in labObj.linkToPropertys)
        {
            tempLinkToPro.position = labObj.gmeObj.transform.position;
        }
    }
    /// <summary>
    /// Moves this object to follow what it is linked to. Nothing happens while it is on that layer
    /// with mouse state 1.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
        {
            return;
        }
        // For links not of the named type, the body is made kinematic and placed at the target
        // point plus the stored relative offset.
        foreach (Lab3D.LinkedTo linkTo in labObj.linkedTos)
        {
            if (linkTo.linkType != sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkTo.linkByProperty.position + linkTo.relativePosition;
                continue;
            }
            // A link of the named type is followed only while the object is on that layer or when
            // it is the only link-to. Targets that cannot be found are skipped.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && labObj.linkedTos.Count != 1)
            {
                continue;
            }
            if (Lab3D.FindLabObjectByGuid(linkTo.guid) == null)
            {
                continue;
            }
            GameObject gmeObj2 = Lab3D.FindLabObjectByGuid(linkTo.guid).gmeObj;
            // Only the target's z is copied; x and y stay where physics or clamping left them.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj2.transform.position.z);
        }
    }
}
