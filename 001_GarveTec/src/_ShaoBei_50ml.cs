/*
 * Sets up and drives one liquid container object in the Lab3D scene, with its data kept in a
 * LabObjectChem record called labObj. Awake builds that record from the object's name prefix,
 * registers it in Lab3D.labObjs, and sets its movement limits, link points and menu. Start fills
 * the labRongQi tables, scaling each one from the body's local scale, then caches and stops the
 * particle systems. Each Update runs pouring alignment, menu state, drawing, mass totals,
 * rigidbody and shadow state, and a fixed chain of link refreshes and position clamps. LateUpdate
 * then corrects the particle systems, so Awake must run before Start, and Start before the first
 * Update.
 */
using UnityEngine;

using DG.Tweening;

/// <summary>
/// MonoBehaviour attached to the container's root object. It keeps no state of its own apart from
/// cached child objects, a few scale factors and the pouring-motion flags; everything else lives in
/// labObj.
/// </summary>
public class _ShaoBei_50ml : MonoBehaviour
{
    /// <summary>
    /// The root object this component sits on. Awake renames it, and Update reads its layer to tell
    /// whether it is being dragged.
    /// </summary>
    GameObject gmeObjMain;
    /// <summary>
    /// Body child, found by the same child-name key that every link entry and AddTCBoxA use. Both
    /// scale factors are derived from its localScale.x, and Update switches its renderer's shadow
    /// mode.
    /// </summary>
    GameObject gmeBody;
    /// <summary>
    /// Child whose world position is copied into labMenu.screen2DCenterPosition at the end of each
    /// Update and each UpdateTransFormForLink.
    /// </summary>
    GameObject gmeScreen2DCenter;
    /// <summary>
    /// Only read behind null checks in Update. It is moved to the screen point of gmePointText, and
    /// destroyed while the object is dragged or pouring.
    /// </summary>
    GameObject gmeTextNoraml;
    /// <summary>
    /// World anchor whose screen projection positions gmeTextNoraml.
    /// </summary>
    GameObject gmePointText;
    /// <summary>
    /// Body localScale.x divided by 0.3. It scales the HRStep table, the bottom heights and the
    /// menu offset.
    /// </summary>
    float initMeshScale;
    /// <summary>
    /// Body localScale.x divided by 0.513. It scales the pour point, QDSolidStep, maxHeightQD and
    /// the tube axis values.
    /// </summary>
    float initOtherScale;
    /// <summary>
    /// Declared but not set in the shown code. The pour point itself lives in
    /// labRongQi.qingDaoPoint.
    /// </summary>
    GameObject gmeQingDaoPoint;

    /// <summary>
    /// Liquid mesh child, passed by ref to DrawAll every frame.
    /// </summary>
    GameObject gmeLiquidMesh;
    /// <summary>
    /// Gas mesh child, passed by ref to DrawAll.
    /// </summary>
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    /// <summary>
    /// Solid mesh child passed to DrawAll. The separate gmeSolidMesh above is looked up but not
    /// passed there.
    /// </summary>
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten solid-piece children, found by suffixing one prefix with 0 to 9. The array length has to
    /// match the loop bound in Awake.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi;

    /// <summary>
    /// Particle child whose ParticleSystem becomes labRongQi.psSolidQiPao. Its local position is
    /// also what LateUpdate passes to PSXiuZheng.
    /// </summary>
    GameObject gmePSQiPaoTypeA;
    /// <summary>
    /// Particle child whose ParticleSystem becomes labRongQi.psLiquidQiPao.
    /// </summary>
    GameObject gmePSQiPaoTypeB;
    /// <summary>
    /// Public so it can be assigned in the Inspector. Start calls Stop on it without a null check,
    /// so it must be assigned before Start runs.
    /// </summary>
    public ParticleSystem psParticleSteam;

    /// <summary>
    /// Particle child backing labRongQi.psFennerelDianTypeA. LateUpdate corrects it with mode 1.
    /// </summary>
    GameObject gmePSFennerelDianTypeA;
    /// <summary>
    /// Particle child backing labRongQi.psFennerelDianTypeB. LateUpdate corrects it with mode 2.
    /// </summary>
    GameObject gmePSFennerelDianTypeB;
    //
    LabObjectChem labObj;
    //
    string mlType;
    //
    float halfR;
    /// <summary>
    /// Collider object found near the pour point in the current frame. It is reset to null at the
    /// start of each search and whenever pouring stops.
    /// </summary>
    GameObject boLiBangYL;
    //
    bool needMove;
    /// <summary>
    /// True from the start of the alignment tween until its completion callback rr runs. While it
    /// is true, Update keeps forcing the object's layer.
    /// </summary>
    bool isMoving;

    #region MonoBehaviour
    // Use this for initialization
    void Awake()
    {
        // Cached first because every child lookup below searches under it.
        gmeObjMain = this.gameObject;
        //
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28966));
        gmeScreen2DCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(46164));

        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29574));
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29614));
        //
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29654));
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29700));

        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33318));

        // The name prefix selects mlType, and Start later passes mlType to float.Parse, so it must
        // be numeric text. Each branch renames the object with a post-increment of
        // Lab3D.ObjNameNO. For example, if the counter is 5, the name gets suffix 5 and the
        // counter becomes 6. If no prefix matches, mlType stays null and the name is left
        // unchanged.
        if (gmeObjMain.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(87954)))
        {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(38222);
            gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(87982) + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(46196)))
        {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(38296);
            gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(46226) + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(46256)))
        {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(46286);
            gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(46296) + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(46326)))
        {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(46356);
            gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(46366) + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(46396)))
        {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33100);
            gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(46426) + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(46456)))
        {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33646);
            gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(46486) + Lab3D.ObjNameNO++;
        }

        // For example, a body scale x of 0.3 gives initMeshScale 1 and initOtherScale about 0.585.
        // A body scale of 0.513 gives about 1.71 and exactly 1.
        initMeshScale = gmeBody.transform.localScale.x / 0.3f;
        initOtherScale = gmeBody.transform.localScale.x / 0.513f;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774));
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29798));
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29816));
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29838));
        // The loop below fills all ten slots in index order, using suffixes 0 to 9.
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29870) + i);
        }

        // Builds the record that Lab3D and LabRongQi share. The chemContainer back-reference set
        // below lets container code reach this record.
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // ObjNameNO was already incremented during renaming, so subtracting 1 gives back the same
        // number used in the object name. With the example above, this suffix is also 5.
        labObj.showName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(46516) + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.chemContainer.labObj = labObj;

        // Chooses the prefab name, the type and halfR per mlType, following the same branch order
        // as the naming block. halfR only narrows the X and Z position limits set further down.
        if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(38222))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(88010);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(88088);
            halfR = 0.02f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(38296))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(46524);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(46604);
            halfR = 0.025f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(46286))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(46632);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(46712);
            halfR = 0.03f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(46356))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(46740);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(46820);
            halfR = 0.0325f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33100))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(46848);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(46928);
            halfR = 0.035f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33646))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(46956);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47036);
            halfR = 0.0425f;
        }
        else
        {
            // Reached when mlType matched none of the six values. halfR then stays 0, so the
            // limits become the bare desktop bounds.
            Debug.LogError(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47064));
        }
        //
        labObj.position0 = this.transform.position;
        // Initial pose and scale are captured before any limits or links are applied.
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;
        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;

        // The rigidbody settings are copied from the prefab so that Update can restore them after
        // drag or pour, when it temporarily disables gravity. Without a rigidbody, the record
        // keeps mass 1 and all physics flags off.
        Rigidbody gmeRigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (gmeRigidbody != null)
        {
            labObj.isRigidbody = true;
            labObj.isUseGravity = gmeRigidbody.useGravity;
            labObj.isKinematic = gmeRigidbody.isKinematic;
            labObj.mass = gmeRigidbody.mass;
        }
        else
        {
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;
            labObj.mass = 1f;
        }
        //
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The desktop box is shrunk by halfR on X and Z only, and Y keeps the desktop range. For
        // example, a desktop X range of -0.5 to 0.5 with halfR 0.02 allows -0.48 to 0.48.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        // Velocity bounds run from (0, -10, 0) to zero. How each axis applies them depends on the
        // limitV type codes above.
        labObj.limitMinVelocity = new Vector3(0, -10, 0);
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);
        //
        Lab3D.LinkToProperty linkToProperty;
        {
            // First of five link points. All five use the body child-name key, and all have their
            // position overwritten with the object's world position by UpdateLinkToPropertys.
            linkToProperty = new Lab3D.LinkToProperty();
            linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17620);
            linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28966);
            linkToProperty.position = new Vector3(0, 0, 0);
            linkToProperty.xRevType = 1;
            linkToProperty.rangeMin.x = 0;
            linkToProperty.yRevType = 1;
            linkToProperty.rangeMin.y = 0;
            linkToProperty.zRevType = 1;
            linkToProperty.rangeMin.z = 0;
            labObj.linkToPropertys.Add(linkToProperty);
        }
        {
            linkToProperty = new Lab3D.LinkToProperty();
            linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(16974);
            linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28966);
            linkToProperty.position = new Vector3(0, 0, 0);
            linkToProperty.yRevType = 1;
            linkToProperty.ryRevType = 1;
            linkToProperty.rangeMin.y = 0;
            // Only the mlType that matched the second name prefix gets ry 0.02; every other size
            // gets 0.01.
            if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(38296))
            {
                linkToProperty.ry = 0.02f;
            }
            else
            {
                linkToProperty.ry = 0.01f;
            }
            labObj.linkToPropertys.Add(linkToProperty);
        }
        {
            linkToProperty = new Lab3D.LinkToProperty();
            linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17582);
            linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28966);
            linkToProperty.position = new Vector3(0, 0, 0);
            linkToProperty.yRevType = 1;
            linkToProperty.rangeMin.y = 0;
            labObj.linkToPropertys.Add(linkToProperty);
        }
        {
            linkToProperty = new Lab3D.LinkToProperty();
            linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17604);
            linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28966);
            linkToProperty.position = new Vector3(0, 0, 0);
            linkToProperty.yRevType = 1;
            linkToProperty.rangeMin.y = 0;
            labObj.linkToPropertys.Add(linkToProperty);
        }
        {
            linkToProperty = new Lab3D.LinkToProperty();
            linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(88114);
            linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28966);
            linkToProperty.xRevType = 1;
            linkToProperty.rangeMin.x = 0;
            linkToProperty.yRevType = 1;
            linkToProperty.rangeMin.y = 0;
            linkToProperty.zRevType = 1;
            linkToProperty.rangeMin.z = 0;
            labObj.linkToPropertys.Add(linkToProperty);
        }
        // Registers a box keyed on the same body child name as the links.
        Lab3D.AddTCBoxA(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28966));
        //
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // The menu offset grows with initMeshScale, so a larger body keeps its menu the same
        // relative distance away.
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        // Seven slots are allocated. States set to 1 are the ones Update's auto control
        // recomputes; those set to -1 it leaves alone.
        labObj.labMenu.iCount = 7;
        labObj.labMenu.strMenu = new string[7];
        labObj.labMenu.iMenuState = new int[7];
        labObj.labMenu.strMenu[0] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30014);
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30122);
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30232);
        labObj.labMenu.iMenuState[2] = -1;
        labObj.labMenu.strMenu[3] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30336);
        labObj.labMenu.iMenuState[3] = -1;
        labObj.labMenu.strMenu[4] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30442);
        labObj.labMenu.iMenuState[4] = -1;
        labObj.labMenu.strMenu[5] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19292);
        labObj.labMenu.iMenuState[5] = -1;
        labObj.settingDialogName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30550);
        //
        Lab3D.labObjs.Add(labObj);

        // Link positions are synced once here so they are valid before Start and the first Update.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    // Use this for initialization
    void Start()
    {
        // Stopped so that steam only plays when DrawZhengQi starts it.
        psParticleSteam.Stop();

        // Nine rows, each holding two values scaled by initMeshScale. Both columns increase row by
        // row. Row 0's first value, 0.002*initMeshScale, is the same bottom height used for
        // yBottomQD, daoGuanAxisMin and HVStep row 0. The table is filled before
        // CreatInitMeshShaoBei runs.
        labObj.labRongQi.HRCount = 9;
        labObj.labRongQi.degStep = 3;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        for (int i = 0; i < labObj.labRongQi.HRCount; i++)
        {
            switch (i)
            {
                case 0:
                    labObj.labRongQi.HRStep[i, 0] = 0.002f * initMeshScale;
                    labObj.labRongQi.HRStep[i, 1] = 0.0159f * initMeshScale;
                    break;
                case 1:
                    labObj.labRongQi.HRStep[i, 0] = 0.003f * initMeshScale;
                    labObj.labRongQi.HRStep[i, 1] = 0.0195f * initMeshScale;
                    break;
                case 2:
                    labObj.labRongQi.HRStep[i, 0] = 0.004f * initMeshScale;
                    labObj.labRongQi.HRStep[i, 1] = 0.0213f * initMeshScale;
                    break;
                case 3:
                    labObj.labRongQi.HRStep[i, 0] = 0.006f * initMeshScale;
                    labObj.labRongQi.HRStep[i, 1] = 0.0229f * initMeshScale;
                    break;
                case 4:
                    labObj.labRongQi.HRStep[i, 0] = 0.008f * initMeshScale;
                    labObj.labRongQi.HRStep[i, 1] = 0.0236f * initMeshScale;
                    break;
                case 5:
                    labObj.labRongQi.HRStep[i, 0] = 0.01f * initMeshScale;
                    labObj.labRongQi.HRStep[i, 1] = 0.024f * initMeshScale;
                    break;
                case 6:
                    labObj.labRongQi.HRStep[i, 0] = 0.056f * initMeshScale;
                    labObj.labRongQi.HRStep[i, 1] = 0.0249f * initMeshScale;
                    break;
                case 7:
                    labObj.labRongQi.HRStep[i, 0] = 0.064f * initMeshScale;
                    labObj.labRongQi.HRStep[i, 1] = 0.026f * initMeshScale;
                    break;
                case 8:
                    labObj.labRongQi.HRStep[i, 0] = 0.0688f * initMeshScale;
                    labObj.labRongQi.HRStep[i, 1] = 0.0267f * initMeshScale;
                    break;
            }
        }

        // Receives initMeshScale, so the mesh scales with the body in the same way as the HRStep
        // values.
        labObj.labRongQi.CreatInitMeshShaoBei(true, true, true, initMeshScale);

        // Pour point in the root's local space. Update converts it to world space with
        // TransformPoint for the collider search and the downward raycast.
        labObj.labRongQi.qingDaoPoint = new Vector3(-0.06f * initOtherScale, 0.11752f * initOtherScale, 0);

        // Three symmetric rows: -90 pairs with +0.04*initOtherScale, 0 with 0, and 90 with
        // -0.04*initOtherScale.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        for (int i = 0; i < labObj.labRongQi.QDSolidCount; i++)
        {
            switch (i)
            {
                case 0:
                    labObj.labRongQi.QDSolidStep[i, 0] = -90;
                    labObj.labRongQi.QDSolidStep[i, 1] = 0.04f * initOtherScale;
                    break;
                case 1:
                    labObj.labRongQi.QDSolidStep[i, 0] = 0;
                    labObj.labRongQi.QDSolidStep[i, 1] = 0;
                    break;
                case 2:
                    labObj.labRongQi.QDSolidStep[i, 0] = 90;
                    labObj.labRongQi.QDSolidStep[i, 1] = -0.04f * initOtherScale;
                    break;
            }
        }

        labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
        // Unlike the other values here, the 0.05 term is not scaled. With initOtherScale 1 this
        // gives 0.1672.
        labObj.labRongQi.maxHeightQD = 0.1172f * initOtherScale + 0.05f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.123f * initOtherScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.04f * initOtherScale;

        // Picks the HVStep table by mlType. Row 0 is always the bottom height paired with 0, and
        // both columns increase down the rows. Only row 0, and the last row in the four-row
        // tables, are scaled by the body; the middle rows are fixed numbers. The last row's second
        // value sets fMaxV below.
        if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33646))
        {
            labObj.labRongQi.HVCount = 7;
            labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
            for (int i = 0; i < labObj.labRongQi.HVCount; i++)
            {
                switch (i)
                {
                    case 0:
                        labObj.labRongQi.HVStep[i, 0] = 0.002f * initMeshScale;
                        labObj.labRongQi.HVStep[i, 1] = 0;
                        break;
                    case 1:
                        labObj.labRongQi.HVStep[i, 0] = 0.0262f;
                        labObj.labRongQi.HVStep[i, 1] = 100;
                        break;
                    case 2:
                        labObj.labRongQi.HVStep[i, 0] = 0.04419f;
                        labObj.labRongQi.HVStep[i, 1] = 200;
                        break;
                    case 3:
                        labObj.labRongQi.HVStep[i, 0] = 0.0622f;
                        labObj.labRongQi.HVStep[i, 1] = 300;
                        break;
                    case 4:
                        labObj.labRongQi.HVStep[i, 0] = 0.0802f;
                        labObj.labRongQi.HVStep[i, 1] = 400;
                        break;
                    case 5:
                        labObj.labRongQi.HVStep[i, 0] = 0.0982f;
                        labObj.labRongQi.HVStep[i, 1] = 500;
                        break;
                    case 6:
                        labObj.labRongQi.HVStep[i, 0] = 0.1172f;
                        labObj.labRongQi.HVStep[i, 1] = 650;
                        break;
                }
            }
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33100))
        {
            labObj.labRongQi.HVCount = 4;
            labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
            for (int i = 0; i < labObj.labRongQi.HVCount; i++)
            {
                switch (i)
                {
                    case 0:
                        labObj.labRongQi.HVStep[i, 0] = 0.002f * initMeshScale;
                        labObj.labRongQi.HVStep[i, 1] = 0;
                        break;
                    case 1:
                        labObj.labRongQi.HVStep[i, 0] = 0.0216f;
                        labObj.labRongQi.HVStep[i, 1] = 50;
                        break;
                    case 2:
                        labObj.labRongQi.HVStep[i, 0] = 0.0789f;
                        labObj.labRongQi.HVStep[i, 1] = 250;
                        break;
                    case 3:
                        // Same as 0.1172 * initOtherScale, which matches the base term of
                        // maxHeightQD, so the top row lines up with that height.
                        labObj.labRongQi.HVStep[i, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
                        labObj.labRongQi.HVStep[i, 1] = 310;
                        break;
                }
            }
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(46356))
        {
            labObj.labRongQi.HVCount = 4;
            labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
            for (int i = 0; i < labObj.labRongQi.HVCount; i++)
            {
                switch (i)
                {
                    case 0:
                        labObj.labRongQi.HVStep[i, 0] = 0.002f * initMeshScale;
                        labObj.labRongQi.HVStep[i, 1] = 0;
                        break;
                    case 1:
                        labObj.labRongQi.HVStep[i, 0] = 0.01937f;
                        labObj.labRongQi.HVStep[i, 1] = 40;
                        break;
                    case 2:
                        labObj.labRongQi.HVStep[i, 0] = 0.0724f;
                        labObj.labRongQi.HVStep[i, 1] = 200;
                        break;
                    case 3:
                        labObj.labRongQi.HVStep[i, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
                        labObj.labRongQi.HVStep[i, 1] = 250;
                        break;
                }
            }
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(46286))
        {
            labObj.labRongQi.HVCount = 4;
            labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
            for (int i = 0; i < labObj.labRongQi.HVCount; i++)
            {
                switch (i)
                {
                    case 0:
                        labObj.labRongQi.HVStep[i, 0] = 0.002f * initMeshScale;
                        labObj.labRongQi.HVStep[i, 1] = 0;
                        break;
                    case 1:
                        labObj.labRongQi.HVStep[i, 0] = 0.01882f;
                        labObj.labRongQi.HVStep[i, 1] = 30;
                        break;
                    case 2:
                        labObj.labRongQi.HVStep[i, 0] = 0.06692f;
                        labObj.labRongQi.HVStep[i, 1] = 150;
                        break;
                    case 3:
                        labObj.labRongQi.HVStep[i, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
                        labObj.labRongQi.HVStep[i, 1] = 185;
                        break;
                }
            }
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(38296))
        {
            labObj.labRongQi.HVCount = 4;
            labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
            for (int i = 0; i < labObj.labRongQi.HVCount; i++)
            {
                switch (i)
                {
                    case 0:
                        labObj.labRongQi.HVStep[i, 0] = 0.002f * initMeshScale;
                        labObj.labRongQi.HVStep[i, 1] = 0;
                        break;
                    case 1:
                        labObj.labRongQi.HVStep[i, 0] = 0.01475f;
                        labObj.labRongQi.HVStep[i, 1] = 20;
                        break;
                    case 2:
                        labObj.labRongQi.HVStep[i, 0] = 0.05693f;
                        labObj.labRongQi.HVStep[i, 1] = 100;
                        break;
                    case 3:
                        labObj.labRongQi.HVStep[i, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
                        labObj.labRongQi.HVStep[i, 1] = 125;
                        break;
                }
            }
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(38222))
        {
            labObj.labRongQi.HVCount = 4;
            labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
            for (int i = 0; i < labObj.labRongQi.HVCount; i++)
            {
                switch (i)
                {
                    case 0:
                        labObj.labRongQi.HVStep[i, 0] = 0.002f * initMeshScale;
                        labObj.labRongQi.HVStep[i, 1] = 0;
                        break;
                    case 1:
                        labObj.labRongQi.HVStep[i, 0] = 0.0126f;
                        labObj.labRongQi.HVStep[i, 1] = 10;
                        break;
                    case 2:
                        labObj.labRongQi.HVStep[i, 0] = 0.04881f;
                        labObj.labRongQi.HVStep[i, 1] = 50;
                        break;
                    case 3:
                        labObj.labRongQi.HVStep[i, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
                        labObj.labRongQi.HVStep[i, 1] = 70;
                        break;
                }
            }
        }
        else
        {
            // An unmatched mlType leaves HVStep unset, yet the fMaxV line below reads HVStep's
            // last row.
            Debug.LogError(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47086));
        }

        // Eight rows. Column 0 falls from 90 to 15 while column 1 rises, and column 2 is always 0.
        // Column 1 scales with the parsed mlType divided by 500, so a parsed value of 500 keeps
        // the listed numbers unchanged, and 250 halves them (row 3 becomes 125).
        labObj.labRongQi.QDCount = 8;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        for (int i = 0; i < labObj.labRongQi.QDCount; i++)
        {
            labObj.labRongQi.QDStep[i, 2] = 0;
            switch (i)
            {
                case 0:
                    labObj.labRongQi.QDStep[i, 0] = 90;
                    labObj.labRongQi.QDStep[i, 1] = 0;
                    break;
                case 1:
                    labObj.labRongQi.QDStep[i, 0] = 70;
                    labObj.labRongQi.QDStep[i, 1] = 20 * float.Parse(this.mlType) / 500;
                    break;
                case 2:
                    labObj.labRongQi.QDStep[i, 0] = 60;
                    labObj.labRongQi.QDStep[i, 1] = 100 * float.Parse(this.mlType) / 500;
                    break;
                case 3:
                    labObj.labRongQi.QDStep[i, 0] = 50;
                    labObj.labRongQi.QDStep[i, 1] = 250 * float.Parse(this.mlType) / 500;
                    break;
                case 4:
                    labObj.labRongQi.QDStep[i, 0] = 40;
                    labObj.labRongQi.QDStep[i, 1] = 350 * float.Parse(this.mlType) / 500;
                    break;
                case 5:
                    labObj.labRongQi.QDStep[i, 0] = 30;
                    labObj.labRongQi.QDStep[i, 1] = 400 * float.Parse(this.mlType) / 500;
                    break;
                case 6:
                    labObj.labRongQi.QDStep[i, 0] = 20;
                    labObj.labRongQi.QDStep[i, 1] = 500 * float.Parse(this.mlType) / 500;
                    break;
                case 7:
                    labObj.labRongQi.QDStep[i, 0] = 15;
                    labObj.labRongQi.QDStep[i, 1] = 650 * float.Parse(this.mlType) / 500;
                    break;
            }
        }
        //
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
        //
        LabRongQi.initGasDX(labObj.chemContainer);

        // Local offsets for the effect systems, also written to labRongQi.
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);

        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.05f, 0);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.05f, 0);

        // The emission and shape modules are cached in labRongQi. Each system is stopped so
        // nothing plays until DrawQiPao or DrawFennerelDian starts it.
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

        // Restores the physics flags captured in Awake.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // Clamps the starting position and velocity to the limits set in Awake. The link positions
        // are then re-synced so they reflect the clamped pose.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Runs one full Update pass during Start, so contents, menu state and clamping are applied
        // before the first rendered frame. This pass is in addition to the normal per-frame
        // Update.
        Update();
    }

    /// <summary>
    /// Runs after every Update, so the particle correction sees the positions from this frame's
    /// link and clamp chain. Each system is passed its child's local position and a mode index: 0
    /// for both bubble systems, and 1 and 2 for the two FennerelDian systems.
    /// </summary>
    void LateUpdate()
    {
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }

    // Update is called once per frame
    void Update()
    {
        // While the alignment tween is running, the object is held in one fixed layer. In VR mode
        // the ShowLine target is cleared as well.
        if (isMoving)
        {
            this.gameObject.layer = LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(540));
            if (CameraMain_S.IsVR)
            {
                ShowLine.UseObj = null;
            }
        }
        //
        if (labObj.labRongQi.isQingDao && labObj.chemContainer.all_yeti_tiji > 0)
        {
            Vector3 vQingDaoPoint = labObj.gmeObj.transform.TransformPoint(labObj.labRongQi.qingDaoPoint);
            // Searches a sphere of radius 0.01 around the world pour point and keeps the first
            // collider with the expected name.
            Collider[] colliders = Physics.OverlapSphere(vQingDaoPoint, 0.01f);
            boLiBangYL = null;
            for (int i = 0; i < colliders.Length; i++)
            {
                if (colliders[i].gameObject.name == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47124))
                {
                    boLiBangYL = colliders[i].gameObject;
                    break;
                }
            }

            if (boLiBangYL != null)
            {
                Vector3 vEulerAngles = boLiBangYL.transform.localEulerAngles;
                // localEulerAngles are reported in the 0 to 360 range, so a small negative tilt
                // about X reads as above 270. Alignment also requires this object to be in the
                // Hidden layer with mouseState 0.
                if (vEulerAngles.x > 270 && this.gameObject.layer == LayerMask.NameToLayer("Hidden") && Lab3D.mouseState == 0)
                {
                    // Starts the 0.5 s tween only once per pour, because needMove is cleared here
                    // and re-armed only when pouring stops. rr clears isMoving when the tween
                    // completes.
                    if (!DOTween.IsTweening(this.transform) && needMove)
                    {
                        isMoving = true;
                        // The target is the other object's position + offset - pourPoint +
                        // ownPosition, which moves the root so that the pour point lands at that
                        // offset spot. For example, if the pour point is 0.02 to the right of the
                        // spot, the root moves 0.02 to the left.
                        this.transform.DOMove(boLiBangYL.transform.position + new Vector3(-0.007f, 0.05f, 0) - vQingDaoPoint + this.transform.position, 0.5f).OnComplete(rr);
                        needMove = false;
                    }
                    else
                    {
                        // Later frames set the same target directly, so the pour point stays
                        // pinned to the other object as it moves.
                        this.gameObject.transform.position = boLiBangYL.transform.position + new Vector3(-0.007f, 0.05f, 0) - vQingDaoPoint + this.transform.position;
                    }
                }
            }
            else
            {
                // With no matching collider nearby, looks straight down 0.5 from the pour point to
                // find the receiving object.
                Ray ray = new Ray(vQingDaoPoint, Vector3.down);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 0.5f))
                {
                    GameObject gmeRoot = Lab3D.GetRootGameObjectFormChild(hit.collider.gameObject, 1);
                    LabObjectChem labObjHit = Lab3D.FindLabObjectByGameObject(gmeRoot) as LabObjectChem;
                    // Only acts when the hit root is a registered LabObjectChem whose name has a
                    // specific prefix and which has at least one linkedBys entry.
                    if (labObjHit != null && labObjHit.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28738)) && labObjHit.linkedBys.Count > 0)
                    {
                        LabObjectChem labObjLinked = null;
                        // Looks only at the first entry: the loop breaks after one pass whether or
                        // not the name matched.
                        foreach (Lab3D.LinkedBy linkedBy in labObjHit.linkedBys)
                        {
                            if (linkedBy.linkByNameSW == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(39540))
                            {
                                labObjLinked = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid) as LabObjectChem;
                            }
                            break;
                        }

                        if (labObjLinked != null)
                        {
                            _LvZhi_S lvZhi = labObjLinked.gmeObj.transform.GetComponent<_LvZhi_S>();
                            // Shows a message when the linked object has _LvZhi_S without
                            // isHaveBoLiBang and this container's gmeLiuShui is active. The
                            // existing message object under the found parent is reused, and the
                            // prefab is instantiated only when none exists.
                            if (lvZhi != null && !lvZhi.isHaveBoLiBang && labObj.gmeLiuShui.activeInHierarchy)
                            {
                                GameObject gmeMessage = Lab3D.GetChildGameObjectByName(GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28412)), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28428));
                                if (gmeMessage == null)
                                {
                                    gmeMessage = Instantiate(Resources.Load(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28532))) as GameObject;
                                    gmeMessage.transform.SetParent(GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28412)).transform);
                                }
                                gmeMessage.GetComponent<_Message_S>().ShowMessage(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(88134), 0);
                            }
                        }
                    }
                }
            }
        }
        else
        {
            boLiBangYL = null;
            // Re-arms the one-time tween for the next pour.
            needMove = true;
        }
        // isMiFeng is cleared on every frame before the menu and steam checks below read it.
        labObj.chemContainer.isMiFeng = false;
        //
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            // Entry 0 becomes 1 unless the container is sealed, pouring, in the isDaoZhi state, or
            // linked by another object, in which case it becomes 0. Entry 1 is 1 only while
            // pouring or in the isDaoZhi state. Entries set to -1 are never changed here.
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
        //
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        // The bubble and FennerelDian effects are drawn after DrawAll, which updates the content
        // meshes. DealQingDao and DealYiChu run after all drawing.
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        if (!labObj.chemContainer.isMiFeng)
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }

        labObj.labRongQi.DealQingDao(labObj, 0);
        labObj.labRongQi.DealYiChu(labObj);
        //
        labObj.mass = 0;
        // The mass is rebuilt from scratch every frame: the rigidbody mass (0 without a body),
        // plus all_zhi_liang scaled by 0.001, minus all_fuli. For example, 0.1 + 50 * 0.001 - 0 =
        // 0.15.
        Rigidbody gmeRigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (gmeRigidbody != null)
        {
            labObj.mass = gmeRigidbody.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        // Adds the mass of each object linked onto this one. An object is skipped only while it is
        // being dragged, which here means mouseState is 1 and it is in the Hidden layer.
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject labObjFrom = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            if (Lab3D.mouseState != 1 || labObjFrom.gmeObj.layer != LayerMask.NameToLayer("Hidden"))
            {
                labObj.mass += labObjFrom.mass;
            }
        }
        //
        if (gmeTextNoraml != null)
        {
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }
        //
        if ((gmeObjMain.layer == LayerMask.NameToLayer("Hidden") && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao)
        {
            // While dragged or pouring, the body is held still: gravity off, put to sleep,
            // velocity zeroed. This lets the tween and direct positioning take over without
            // physics working against them.
            if (gmeRigidbody != null)
            {
                gmeRigidbody.useGravity = false;
                gmeRigidbody.isKinematic = false;
                gmeRigidbody.Sleep();
                gmeRigidbody.velocity = new Vector3(0, 0, 0);
            }
            if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
            {
                Destroy(gmeTextNoraml);
            }
        }
        else if (gmeRigidbody != null)
        {
            // Otherwise the prefab physics flags come back, the body is woken, and horizontal
            // velocity is cleared while the vertical fall is kept.
            gmeRigidbody.useGravity = labObj.isUseGravity;
            gmeRigidbody.isKinematic = labObj.isKinematic;
            gmeRigidbody.WakeUp();
            gmeRigidbody.velocity = new Vector3(0, gmeRigidbody.velocity.y, 0);
        }
        //
        if (Lab3D.isAlwaysShowShadow)
        {
            // The global flag forces shadows on. Without it, shadows are on only while the object
            // is in the Hidden layer.
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else if (gmeObjMain.layer != LayerMask.NameToLayer("Hidden"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        //
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            // During pouring or isZhenDang, every link-by and every link-to entry is disabled,
            // except link-to entries of one linkType, so the object cannot attach while in these
            // states. In all other frames everything is re-enabled.
            foreach (Lab3D.LinkByProperty linkBy in labObj.linkByPropertys)
            {
                linkBy.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty linkTo in labObj.linkToPropertys)
            {
                if (linkTo.linkType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
                {
                    continue;
                }
                linkTo.isEnable = false;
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
        //
        UpdateLinkByPropertys();
        // The order matters: sync link positions, let Lab3D resolve links, snap to the objects
        // this one is linked to, clamp to the limits, then sync again so the stored link positions
        // match the final clamped pose.
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Refreshed last so the menu follows the position after clamping.
        labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
    }
    #endregion

    #region UpdateLink
    public void UpdateLinkByPropertys()
    {

    }

    /// <summary>
    /// Copies the root's current world position into every link-to entry, replacing the zero
    /// positions set in Awake. Update calls it both before and after clamping.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkTo in labObj.linkToPropertys)
        {
            linkTo.position = labObj.gmeObj.transform.position;
        }
    }
    #endregion

    #region UpdateMenuLine
    public void UpdateTransFormForLink()
    {
        // Skips snapping while the object is being dragged, so the cursor keeps control of it.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Hidden") && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // For links other than the excluded type, and when not pouring, the object turns
            // kinematic and snaps to the linking property's position plus the stored relative
            // offset.
            if (linkedTo.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648) && !labObj.labRongQi.isQingDao)
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            // For the remaining links, only Z is aligned to the target object, and only when the
            // object is in the Hidden layer or has exactly one linkedTo. Targets whose guid no
            // longer resolves are skipped.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("Hidden") || labObj.linkedTos.Count == 1)
            {
                if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
                {
                    continue;
                }
                GameObject gmeToObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeToObj.transform.position.z);
            }
        }
        // Updated here as well, so the menu follows any snap made above.
        labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;

    }
    #endregion

    #region BoLiBang
    /// <summary>
    /// Completion callback for the alignment tween in Update. Clearing isMoving stops Update from
    /// forcing the object's layer.
    /// </summary>
    void rr()
    {
        isMoving = false;
    }
    #endregion


}
