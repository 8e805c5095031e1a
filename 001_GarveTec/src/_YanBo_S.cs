/*
 * Builds and runs one lab container object in a Unity scene. Awake creates a LabObjectChem record
 * for the root object, fills in its names, movement limits, link points, box and six-item menu,
 * and adds it to Lab3D.labObjs. Start fills the record's labRongQi tables and particle handles,
 * restores the recorded transform and runs one Update pass. Each frame, Update sets menu states,
 * passes the cached child meshes and particle objects to labRongQi for drawing, sets Rigidbody and
 * shadow state, and runs a fixed chain of link and position updates. LateUpdate passes three
 * particle systems to LabRongQi.PSXiuZheng. Every method shares labObj, so Awake must run before
 * the others.
 */
using System.Runtime.CompilerServices;
using UnityEngine.UI;
using UnityEngine;

public class _YanBo_S : MonoBehaviour
{
    GameObject gmeObjMain;
    GameObject gmeBody;
    GameObject gmeLiquidMesh;
    /// <summary>
    /// Multiplier for most lengths in the Start tables and for the menu offset. It is set to 1 in
    /// Awake, so every product equals its literal. Changing it scales those values together, but
    /// not the 0.09 added to maxHeightQD, the HVStep and QDStep volume columns, or the QDStep
    /// angles.
    /// </summary>
    float initMeshScale;
    /// <summary>
    /// Set in Awake and read in Start through float.Parse, which throws a FormatException if the
    /// string is not numeric. Its parsed value becomes the top volume row and scales every other
    /// volume entry.
    /// </summary>
    string mlType;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;

    /// <summary>
    /// Ten child objects, found in Awake by one name prefix followed by the index 0 to 9, and
    /// passed by reference to DrawAll each frame.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi;

    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;
    GameObject gmePSFennerelDianTypeA;
    GameObject gmePSFennerelDianTypeB;

    /// <summary>
    /// Created and registered in Awake. Start, Update, LateUpdate and the link methods all read and
    /// write this one record.
    /// </summary>
    private LabObjectChem labObj;

    /// <summary>
    /// Caches the child objects and sets up the lab record. The counter is post-incremented, so
    /// name and showName carry the same number: with Lab3D.ObjNameNO at 3, the name ends in 3, the
    /// counter becomes 4, and showName uses 4 - 1 = 3. The record is added to Lab3D.labObjs only
    /// after every field is set.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        gmeObjMain = gameObject;

        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30992));
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29574));
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29614));
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29654));
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29700));

        gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54204) + Lab3D.ObjNameNO++;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774));
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29798));

        initMeshScale = 1f;
        mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33100);

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29816));
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29838));
        // The child name is the prefix string with the integer index appended, giving ten lookups
        // with suffixes 0 to 9.
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29870) + i);

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.showName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54220) + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54228);
        labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54294);

        #region 记录
        // Start reads these recorded values back to reset the transform, so they must be taken
        // here before anything moves the object.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        #endregion

        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        // The mass is copied from the Rigidbody on the root object, so the prefab must carry one.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The allowed area is the desktop box shrunk by 0.04 on x and z, and raised by 3.0 at the
        // top. With desktopMin.x = -1 and desktopMax.x = 1, x may range from -0.96 to 0.96.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.04f, Lab3D.labScene.desktopMax.y + 3.0f, Lab3D.labScene.desktopMax.z - 0.04f);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        // Seven link properties follow. All share the same linkNameSW, which is the same string
        // used for labObj.type. They differ in linkType and in rangeMin.y: 0, 0, 0, -0.0018,
        // -0.007, -0.013 and 0. UpdateLinkToPropertys later overwrites each position with the
        // object's world position.
        Lab3D.LinkToProperty lTPP1 = new Lab3D.LinkToProperty();
        lTPP1.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54294);
        lTPP1.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17620);
        lTPP1.rangeMin.x = 0.0f;
        lTPP1.rangeMin.y = 0.0f;
        lTPP1.rangeMin.z = 0.0f;
        lTPP1.position = new Vector3(0, 0, 0);
        lTPP1.xRevType = 1;
        lTPP1.yRevType = 1;
        lTPP1.zRevType = 1;
        labObj.linkToPropertys.Add(lTPP1);

        Lab3D.LinkToProperty lTPP2 = new Lab3D.LinkToProperty();
        lTPP2.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54294);
        lTPP2.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(16974);
        lTPP2.rangeMin.y = 0.0f;
        lTPP2.position = new Vector3(0, 0, 0);
        lTPP2.yRevType = 1;
        lTPP2.ry = 0.01f;
        lTPP2.ryRevType = 1;
        labObj.linkToPropertys.Add(lTPP2);

        Lab3D.LinkToProperty lTPP3 = new Lab3D.LinkToProperty();
        lTPP3.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54294);
        lTPP3.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17582);
        lTPP3.rangeMin.y = 0.0f;
        lTPP3.position = new Vector3(0, 0, 0);
        lTPP3.yRevType = 1;
        labObj.linkToPropertys.Add(lTPP3);

        Lab3D.LinkToProperty lTPP4 = new Lab3D.LinkToProperty();
        lTPP4.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54294);
        lTPP4.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18784);
        lTPP4.rangeMin.x = 0.0f;
        lTPP4.rangeMin.y = -0.0018f;
        lTPP4.rangeMin.z = 0.0f;
        lTPP4.position = new Vector3(0, 0, 0);
        lTPP4.xRevType = 1;
        lTPP4.yRevType = 1;
        lTPP4.zRevType = 1;
        labObj.linkToPropertys.Add(lTPP4);

        Lab3D.LinkToProperty lTPP5 = new Lab3D.LinkToProperty();
        lTPP5.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54294);
        lTPP5.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18816);
        lTPP5.rangeMin.x = 0.0f;
        lTPP5.rangeMin.y = -0.007f;
        lTPP5.rangeMin.z = 0.0f;
        lTPP5.position = new Vector3(0, 0, 0);
        lTPP5.xRevType = 1;
        lTPP5.yRevType = 1;
        lTPP5.zRevType = 1;
        labObj.linkToPropertys.Add(lTPP5);

        Lab3D.LinkToProperty lTPP6 = new Lab3D.LinkToProperty();
        lTPP6.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54294);
        lTPP6.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18178);
        lTPP6.rangeMin.x = 0.0f;
        lTPP6.rangeMin.y = -0.013f;
        lTPP6.rangeMin.z = 0.0f;
        lTPP6.position = new Vector3(0, 0, 0);
        lTPP6.xRevType = 1;
        lTPP6.yRevType = 1;
        lTPP6.zRevType = 1;
        labObj.linkToPropertys.Add(lTPP6);

        Lab3D.LinkToProperty lTPP7 = new Lab3D.LinkToProperty();
        lTPP7.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54294);
        lTPP7.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17604);
        lTPP7.rangeMin.y = 0.0f;
        lTPP7.position = new Vector3(0, 0, 0);
        lTPP7.yRevType = 1;
        labObj.linkToPropertys.Add(lTPP7);

        Lab3D.AddTCBoxA(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28860));

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // With initMeshScale at 1, the menu sits at (30, 30, 0).
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        // iCount, strMenu and iMenuState must all stay at six entries. Update writes iMenuState[0]
        // and [1] directly.
        labObj.labMenu.iCount = 6;
        labObj.labMenu.strMenu = new string[6];
        labObj.labMenu.strMenu[0] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30014);
        labObj.labMenu.strMenu[1] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30122);
        labObj.labMenu.strMenu[2] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30232);
        labObj.labMenu.strMenu[3] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30336);
        labObj.labMenu.strMenu[4] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19292);
        labObj.labMenu.strMenu[5] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17342);
        labObj.labMenu.iMenuState = new int[6];
        // Item 0 starts at 1 and the others at 2. Update only rewrites items 0 and 1, and skips
        // either one while its state is -1.
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.iMenuState[5] = 2;

        labObj.settingDialogName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30550);

        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>
    /// Fills the labRongQi tables, which Awake left unset. Each table's array is sized from its own
    /// count field just before it is filled. CreatInitMesh is called once HRStep is complete; the
    /// HV, QD and QDSolid tables are assigned after it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        labObj.labRongQi.HRCount = 10;
        labObj.labRongQi.degStep = 3.0f;

        // Ten rows of pairs. Both columns rise row by row, from (0, 0.02) to (0.0355, 0.07). The
        // last first-column value 0.0355 is reused for maxHeightQD and daoGuanAxisMax.
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0 * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.02f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.0014f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.03f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.00332f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.03524f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.00575f * initMeshScale;
        labObj.labRongQi.HRStep[3, 1] = 0.04001f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.01205f * initMeshScale;
        labObj.labRongQi.HRStep[4, 1] = 0.05002f * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.01579f * initMeshScale;
        labObj.labRongQi.HRStep[5, 1] = 0.05427f * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.02325f * initMeshScale;
        labObj.labRongQi.HRStep[6, 1] = 0.05973f * initMeshScale;
        labObj.labRongQi.HRStep[7, 0] = 0.02839f * initMeshScale;
        labObj.labRongQi.HRStep[7, 1] = 0.06258f * initMeshScale;
        labObj.labRongQi.HRStep[8, 0] = 0.0332f * initMeshScale;
        labObj.labRongQi.HRStep[8, 1] = 0.0699f * initMeshScale;
        labObj.labRongQi.HRStep[9, 0] = 0.0355f * initMeshScale;
        labObj.labRongQi.HRStep[9, 1] = 0.07f * initMeshScale;

        labObj.labRongQi.CreatInitMesh(true, true, true);

        labObj.labRongQi.HVCount = 4;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0 * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0;
        labObj.labRongQi.HVStep[1, 0] = 0.0131f * initMeshScale;
        // The second column is volume scaled by mlType / 250. The last row therefore equals the
        // parsed mlType, and rows 1 and 2 are 80/250 and 200/250 of it. If mlType parses to 100,
        // the column is 0, 32, 80 and 100.
        labObj.labRongQi.HVStep[1, 1] = 80 * float.Parse(mlType) / 250;
        labObj.labRongQi.HVStep[2, 0] = 0.0267f * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 200 * float.Parse(mlType) / 250;
        labObj.labRongQi.HVStep[3, 0] = 0.0353f * initMeshScale;
        labObj.labRongQi.HVStep[3, 1] = 250 * float.Parse(mlType) / 250;

        labObj.labRongQi.QDCount = 6;
        // Six rows of three values. The first column falls 33, 25, 20, 15, 10, 5, while the second
        // rises from 0 to the full parsed mlType by the same /250 scaling. The third column is
        // always 0.
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 33;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0;
        labObj.labRongQi.QDStep[1, 0] = 25;
        labObj.labRongQi.QDStep[1, 1] = 5 * float.Parse(mlType) / 250;
        labObj.labRongQi.QDStep[1, 2] = 0;
        labObj.labRongQi.QDStep[2, 0] = 20;
        labObj.labRongQi.QDStep[2, 1] = 30 * float.Parse(mlType) / 250;
        labObj.labRongQi.QDStep[2, 2] = 0;
        labObj.labRongQi.QDStep[3, 0] = 15;
        labObj.labRongQi.QDStep[3, 1] = 80 * float.Parse(mlType) / 250;
        labObj.labRongQi.QDStep[3, 2] = 0;
        labObj.labRongQi.QDStep[4, 0] = 10;
        labObj.labRongQi.QDStep[4, 1] = 150 * float.Parse(mlType) / 250;
        labObj.labRongQi.QDStep[4, 2] = 0;
        labObj.labRongQi.QDStep[5, 0] = 5;
        labObj.labRongQi.QDStep[5, 1] = 250 * float.Parse(mlType) / 250;
        labObj.labRongQi.QDStep[5, 2] = 0;

        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        // Symmetric table: -33 pairs with 0.03, 0 with 0, and 33 with -0.03.
        labObj.labRongQi.QDSolidStep[0, 0] = -33;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.03f * initMeshScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 33;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.03f * initMeshScale;

        labObj.labRongQi.qingDaoPoint = new Vector2(-0.07937f * initMeshScale, 0.04208f * initMeshScale);
        labObj.labRongQi.yBottomQD = 0.00672f * initMeshScale;
        // With initMeshScale at 1, this is 0.0355 + 0.09 = 0.1255.
        labObj.labRongQi.maxHeightQD = 0.0355f * initMeshScale + 0.09f;

        labObj.labRongQi.SQXb2 = 4;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.00672f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.0355f * initMeshScale, 0f);
        labObj.labRongQi.daoGuanAxisR = 0.03f * initMeshScale;

        // The capacity is the top HVStep volume times 0.000001, so a parsed mlType of 250 gives
        // 0.00025. It is set before initGasDX receives the container.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.05f, 0);

        labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
        labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
        // Each system's emission and shape modules are cached first. Then the system is stopped,
        // so no bubbles or sediment show until DrawQiPao or DrawFennerelDian start them.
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

        // Resets the transform to the values recorded in Awake. Rotation is cleared to identity
        // first, so Rotate applies eulerAngles0 from zero rather than on top of the current
        // rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // The position and velocity are corrected and the link positions are refreshed before the
        // first Update pass, which is called right after.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        Update();
    }

    /// <summary>
    /// Only the two bubble systems and the first sediment system are passed. The last argument is 0
    /// for the bubbles and 1 for the sediment, and each call gets its child's local position.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void LateUpdate()
    {
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
    }

    /// <summary>
    /// Order matters in this method. Menu states are set first, then the drawing and pouring calls
    /// run, then Rigidbody and shadow state are set. Last comes the link chain, where the link
    /// positions are refreshed again after FixPosition so they match the final corrected position.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        labObj.chemContainer.isMiFeng = false;

        // Menu states are recomputed only when the menu is enabled and isMenuAutoControl is set;
        // otherwise they keep whatever they were given.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                // Item 0 starts enabled and drops to 0 if any one condition holds. These are
                // isMiFeng, isQingDao, isDaoZhi, or exactly one link whose linkType differs from
                // the string compared here. With two or more links, the link check does not apply.
                labObj.labMenu.iMenuState[0] = 1;
                if (labObj.chemContainer.isMiFeng)
                    labObj.labMenu.iMenuState[0] = 0;
                if (labObj.labRongQi.isQingDao)
                    labObj.labMenu.iMenuState[0] = 0;
                if (labObj.labRongQi.isDaoZhi)
                    labObj.labMenu.iMenuState[0] = 0;
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
                    labObj.labMenu.iMenuState[0] = 0;
            }

            if (labObj.labMenu.iMenuState[1] != -1)
            {
                // Item 1 is 1 only while isDaoZhi or isQingDao is set; otherwise it is 0.
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                    labObj.labMenu.iMenuState[1] = 0;
            }
        }

        // The mesh and particle fields are passed by ref, so these labRongQi calls can replace the
        // cached objects.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        labObj.labRongQi.DealQingDao(labObj, 0);
        labObj.labRongQi.DealYiChu(labObj);

        // This branch runs while the object is on the named layer with mouseState 1, or while
        // isQingDao is set. Gravity is turned off, the body is put to sleep and its velocity is
        // zeroed, so it stays where it is put.
        if ((gmeObjMain.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            Vector3 v = labObj.gmeObj.GetComponent<Rigidbody>().velocity;
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, v.y, 0);
        }

        // The body casts shadows when the global flag is set or the object is on the named layer,
        // and stops casting them otherwise.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        else
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;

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
    /// Empty; Start and Update call it at each point where the link properties are refreshed.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
    }

    /// <summary>
    /// Copies the object's current world position into every link property. The rangeMin offsets
    /// and the other settings made in Awake stay as they are.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty LTP in labObj.linkToPropertys)
        {
            LTP.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// Moves the object to follow its links, except while it is on the named layer with mouseState
    /// 1. Links of one type put the object at the linked property's position plus relativePosition
    /// and make it kinematic; if several such links exist, the last one processed decides the
    /// position. Links of the matching type only copy the other object's z coordinate.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
            return;

        foreach (Lab3D.LinkedTo LT in labObj.linkedTos)
        {
            if (LT.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = LT.linkByProperty.position + LT.relativePosition;
                continue;
            }

            // A matching-type link is applied only when the object is on the named layer or has
            // exactly one link; otherwise it is skipped.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && labObj.linkedTos.Count != 1)
                continue;

            // The guid may match no registered object, so that link is skipped rather than
            // dereferenced.
            if (Lab3D.FindLabObjectByGuid(LT.guid) == null) continue;
            GameObject gmeAnotherLay = Lab3D.FindLabObjectByGuid(LT.guid).gmeObj;

            // Only z is taken from the other object; x and y stay unchanged.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                labObj.gmeObj.transform.position.y, gmeAnotherLay.transform.position.z);
        }
    }
}
