/*
 * Builds and runs one lab container object in a 3D chemistry scene. Awake reads the child objects
 * by name prefix and picks one of five size variants from the object's name. It then fills a
 * LabObjectChem with desk limits, link points, a seven-entry menu, the body profile and the volume
 * and pouring tables, and adds it to Lab3D.labObjs. Start binds the particle systems to that
 * shared labRongQi state and restores the saved transform. Every Update rebuilds the sealed flag,
 * the inverted-state rules, drawing, pouring, mass and rigidbody behaviour, and finishes by
 * refreshing link points around Lab3D.UpdateLinkTos and FixPosition.
 */
using JLSGUbWRWlHBPFk832;
using UnityEngine;
using UnityEngine.Rendering;
using DG.Tweening;

using static Lab3D;
using System;

public class chm_zenvano_035_ShaoPing : MonoBehaviour
{
    /// <summary>
    /// The component's own GameObject, cached in Awake; its name decides the size variant and is
    /// then replaced with a numbered name.
    /// </summary>
    GameObject gmeObjMain;
    /// <summary>
    /// Child whose world position feeds the first three link-to entries every frame, and whose
    /// local position is the offset used when snapping to a link.
    /// </summary>
    GameObject linkToCenter;
    /// <summary>
    /// Child that positions link-by entry 0, and the point a linked object must be within 0.001 of
    /// to count toward sealing.
    /// </summary>
    GameObject linkByCenter;
    /// <summary>
    /// Child that positions link-by entry 1.
    /// </summary>
    GameObject linkByMaoJin;

    GameObject gmeShadowCylinder;
    GameObject gmeBody;
    GameObject gmeTextNoraml;

    /// <summary>
    /// World anchor projected to screen space for the floating label in Update.
    /// </summary>
    GameObject gmePointText;

    GameObject gmeLiquidMesh;
    /// <summary>
    /// Body X scale divided by 0.92, so a body at scale 0.92 gives 1 and one at 1.84 gives 2; it
    /// scales the menu offset and the body profile.
    /// </summary>
    float initMeshScale;
    /// <summary>
    /// Body X scale divided by 2, so a body at scale 2 gives 1; it scales the volume table, the
    /// pour point and the pour axis.
    /// </summary>
    float initOtherScale;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten granule meshes found by prefix plus index 0 to 9, passed by reference to DrawAll.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];

    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;

    /// <summary>
    /// Must be set before Start runs, because Start and Update call it with no null check.
    /// </summary>
    public ParticleSystem psParticleSteam;


    GameObject gmePSFennerelDianTypeA;
    GameObject gmePSFennerelDianTypeB;

    /// <summary>
    /// The shared state record for this container; Awake builds it, and every later method reads or
    /// writes it.
    /// </summary>
    LabObjectChem labObj;
    /// <summary>
    /// Set only by the name-prefix match in Awake and parsed as a float for the volume tables, so
    /// it must hold a numeric string.
    /// </summary>
    string mlType;
    /// <summary>
    /// Inset from the desk's X and Z edges so the container's footprint stays on the desk; it grows
    /// with the variant from 0.0215 to 0.063.
    /// </summary>
    float halfR;

    void Awake()
    {
        gmeObjMain = gameObject;

        // The body must exist, since its scale sets both scale factors below.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(40284));
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29574));
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29614));
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29654));
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29700));
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242));
        linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(36848));
        linkByMaoJin = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(119490));
        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33318));

        // The first matching prefix wins. The name is tested before it is replaced, and ObjNameNO
        // is post-incremented, so the counter ends one past the number used in the new name.
        if (gmeObjMain.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(55128)))
        {
            mlType = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(38222);
            gmeObjMain.name = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(55170) + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(55212)))
        {
            mlType = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(38296);
            gmeObjMain.name = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(55256) + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(55300)))
        {
            mlType = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33100);
            gmeObjMain.name = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(55344) + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(55388)))
        {
            mlType = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33646);
            gmeObjMain.name = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(55432) + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(55476)))
        {
            mlType = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(40708);
            gmeObjMain.name = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(55522) + Lab3D.ObjNameNO++;
        }

        // Liquid and gas meshes are later redrawn by reference in DrawAll.
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774));
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29798));
        // Read after the variant match; renaming the parent does not affect these child lookups.
        initMeshScale = (gmeBody.transform.localScale.x / 0.92f);
        initOtherScale = (gmeBody.transform.localScale.x / 2f);
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29816));
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29838));
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29870) + i);
        }

        labObj = new LabObjectChem();

        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // ObjNameNO - 1 recovers the number used in the rename: if the counter was 5, the name
        // ends in 5, the counter becomes 6, and showName uses 5.
        labObj.showName = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(55568) + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;

        // A second branch on the same variant key picks the prefab name, type and desk inset.
        string strCtrl = mlType;
        if (strCtrl == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(38222))
        {
            labObj.prefabName = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(55580);
            labObj.type = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(55672);
            halfR = 0.0215f;
        }
        else if (strCtrl == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(38296))
        {
            labObj.prefabName = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(55712);
            labObj.type = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19458);
            halfR = 0.028f;
        }
        else if (strCtrl == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33100))
        {
            labObj.prefabName = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(55806);
            labObj.type = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19500);
            halfR = 0.039f;
        }
        else if (strCtrl == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33646))
        {
            labObj.prefabName = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(55900);
            labObj.type = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19542);
            halfR = 0.05f;
        }
        else if (strCtrl == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(40708))
        {
            labObj.prefabName = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(55994);
            labObj.type = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(21942);
            halfR = 0.063f;
        }
        else
        {
            // When no variant matched, halfR stays 0 and mlType stays null, so float.Parse further
            // down throws.
            Debug.LogError(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(41288));
        }

        // This snapshot is what Start writes back to the transform.
        labObj.position0 = gameObject.transform.position;
        labObj.eulerAngles0 = gameObject.transform.eulerAngles;
        labObj.scale0 = gameObject.transform.localScale;
        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;

        // Without a rigidbody, the defaults are mass 1 with no gravity or kinematic flags.
        Rigidbody gme = labObj.gmeObj.GetComponent<Rigidbody>();
        if (gme != null)
        {
            labObj.isRigidbody = true;
            labObj.mass = gme.mass;
            labObj.isKinematic = gme.isKinematic;
            labObj.isUseGravity = gme.useGravity;
        }
        else
        {
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;

            labObj.mass = 1;
        }

        //限制区间
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // Only X and Z are pulled in by halfR; for example, desktopMin.x of -1 with halfR 0.05
        // gives a minimum X of -0.95. The Y minimum is rewritten each frame in Update.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, (Lab3D.labScene.desktopMin.y), Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0f);

        // Y is bounded between -10 and 0, so the clamp allows downward velocity only, while X and
        // Z get zero bounds.
        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;

        labObj.limitMinVelocity = new Vector3(0f, -10f, 0f);
        labObj.limitMaxVelocity = new Vector3(0f, 0f, 0f);

        {
            // Link-by entry 0. Its position is overwritten from linkByCenter on every refresh, so
            // it must stay first in the list. The two smaller variants take a narrower capture box
            // (±0.02, ±0.03) than the others (±0.03, ±0.05).
            LinkByProperty linkBy = new LinkByProperty();
            linkBy.linkType = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(21660);
            linkBy.linkNameSW = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(36848);
            linkBy.maxLinkCount = 1;
            if (mlType == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(38222) || mlType == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(38296))
            {
                linkBy.rangeMin = new Vector3(-0.02f, -0.03f, -0.02f);
                linkBy.rangeMax = new Vector3(0.02f, 0.03f, 0.02f);
            }
            else
            {
                linkBy.rangeMin = new Vector3(-0.03f, -0.05f, -0.03f);
                linkBy.rangeMax = new Vector3(0.03f, 0.05f, 0.03f);
            }
            labObj.linkByPropertys.Add(linkBy);
        }

        {
            // Link-by entry 1, placed at linkByMaoJin on each refresh; its capture box is almost
            // flat in Z (±0.0001).
            LinkByProperty linkBy = new LinkByProperty();
            linkBy.linkType = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(118902);
            linkBy.linkNameSW = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54326);
            linkBy.maxLinkCount = 1;
            linkBy.rangeMin = new Vector3(-0.03f, -0.03f, -0.0001f);
            linkBy.rangeMax = new Vector3(0.03f, 0.03f, 0.0001f);
            labObj.linkByPropertys.Add(linkBy);
        }

        {
            // Link-to entry 0. Its zero position is only a placeholder, because
            // UpdateLinkToPropertys moves entries 0 to 2 onto linkToCenter.
            LinkToProperty linkTo = new LinkToProperty();
            linkTo.linkType = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17620);
            linkTo.linkNameSW = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54326);
            linkTo.position = new Vector3(0, 0, 0);
            linkTo.xRevType = 1;
            linkTo.yRevType = 1;
            linkTo.zRevType = 1;
            linkTo.rangeMin = new Vector3(0f, 0f, 0f);
            labObj.linkToPropertys.Add(linkTo);
        }

        // The vertical tolerance for the two centre links, chosen per variant; -1 marks no match,
        // and the ranges below are then left at their defaults.
        float linkRangeY = -1f;
        if (mlType == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(38222))
        {
            linkRangeY = 0.03f;
        }
        else if (mlType == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(38296))
        {
            linkRangeY = 0.02f;
        }
        else if (mlType == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33100))
        {
            linkRangeY = 0.03f;
        }
        else if (mlType == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33646))
        {
            linkRangeY = 0.04f;
        }
        else if (mlType == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(40708))
        {
            linkRangeY = 0.06f;
        }

        {
            // Link-to entry 1, with a symmetric Y range of ±linkRangeY on both range pairs.
            LinkToProperty linkTo = new LinkToProperty();
            linkTo.linkType = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19124);
            linkTo.linkNameSW = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242);
            linkTo.position = linkToCenter.transform.position;
            linkTo.yRevType = 2;
            if (linkRangeY >= 0f)
            {
                linkTo.rangeMin.y = -linkRangeY;
                linkTo.rangeMax.y = linkRangeY;
                linkTo._rangeMin.y = -linkRangeY;
                linkTo._rangeMax.y = linkRangeY;
            }
            linkTo.ryRevType = 1;
            linkTo.ry = 0f;
            labObj.linkToPropertys.Add(linkTo);
        }

        {
            // Link-to entry 2. For the 33100 variant, rangeMin and rangeMax Y collapse to zero
            // while the underscore pair keeps ±linkRangeY; the other variants set all four the
            // same.
            LinkToProperty linkTo = new LinkToProperty();
            linkTo.linkType = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19748);
            linkTo.linkNameSW = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242);
            linkTo.position = linkToCenter.transform.position;
            linkTo.yRevType = 2;
            if (linkRangeY >= 0f)
            {
                if (mlType == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33100))
                {
                    linkTo.rangeMin.y = -0f;
                    linkTo.rangeMax.y = 0f;
                }
                else
                {
                    linkTo.rangeMin.y = -linkRangeY;
                    linkTo.rangeMax.y = linkRangeY;
                }
                linkTo._rangeMin.y = -linkRangeY;
                linkTo._rangeMax.y = linkRangeY;
            }
            linkTo.ryRevType = 1;
            linkTo.ry = 0f;
            labObj.linkToPropertys.Add(linkTo);
        }

        {
            // Link-to entry 3, the first one UpdateLinkToPropertys places at the object origin; ry
            // is 0.02 for the 38296 variant and 0.01 otherwise.
            LinkToProperty linkTo = new LinkToProperty();
            linkTo.linkType = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(16974);
            linkTo.linkNameSW = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54326);
            linkTo.position = new Vector3(0, 0, 0);
            linkTo.yRevType = 1;
            linkTo.ryRevType = 1;
            linkTo.rangeMin.y = 0f;
            if (mlType == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(38296))
            {
                linkTo.ry = 0.02f;
            }
            else
            {
                linkTo.ry = 0.01f;
            }
            labObj.linkToPropertys.Add(linkTo);
        }

        {
            // Entries 4 and 5 also follow the object origin after each refresh.
            LinkToProperty linkTo = new LinkToProperty();
            linkTo.linkType = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17582);
            linkTo.linkNameSW = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54326);
            linkTo.position = new Vector3(0, 0, 0);
            linkTo.yRevType = 1;
            linkTo.rangeMin.y = 0f;
            labObj.linkToPropertys.Add(linkTo);
        }

        {
            LinkToProperty linkTo = new LinkToProperty();
            linkTo.linkType = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17604);
            linkTo.linkNameSW = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54326);
            linkTo.position = new Vector3(0, 0, 0);
            linkTo.yRevType = 1;
            linkTo.rangeMin.y = 0f;
            labObj.linkToPropertys.Add(linkTo);
        }

        Lab3D.AddTCBoxA(labObj, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54326));

        labObj.isMenuEnable = true;

        //菜单设置
        labObj.labMenu = new LabMenu();
        // The offset scales with the body: at initMeshScale 1 it is (30, 30, 0), and at 2 it is
        // (60, 60, 0).
        labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0);
        // iCount must match both array lengths. Entries 0 and 2 share one label. States 1 and 2
        // are rewritten each frame in Update when auto control is on.
        labObj.labMenu.iCount = 7;
        labObj.labMenu.strMenu = new string[7];
        labObj.labMenu.iMenuState = new int[7];
        labObj.labMenu.strMenu[0] = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(37656);
        labObj.labMenu.strMenu[1] = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30122);
        labObj.labMenu.strMenu[2] = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(37656);
        labObj.labMenu.strMenu[3] = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30232);
        labObj.labMenu.strMenu[4] = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30336);
        labObj.labMenu.strMenu[5] = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19292);
        labObj.labMenu.strMenu[6] = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17342);
        labObj.labMenu.iMenuState[0] = -1;
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.iMenuState[2] = 1;
        labObj.labMenu.iMenuState[3] = 0;
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.iMenuState[6] = 0;

        labObj.settingDialogName = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30550);

        // Registered before the container tables below are filled, so the later lines change an
        // object that is already in the global list.
        Lab3D.labObjs.Add(labObj);

        //杯体区范围
        labObj.labRongQi.HRCount = 30;
        labObj.labRongQi.degStep = 3f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];

        // With r = 0.023·initMeshScale and the angle stepping 6° up to 156°, the two columns trace
        // a circle of radius r lifted by 0.0014. At scale 1, row 0 is (0.0014, 0), row 15 at 90°
        // is (0.0244, 0.023), and row 26 is about (0.0454, 0.0094).
        float r = 0.023f * initMeshScale;//杯半径
        float a = 0f;
        for (int i = 0; i < 27; i++)
        {
            labObj.labRongQi.HRStep[i, 0] = r - r * Mathf.Cos(a) + 0.0014f * initMeshScale;
            labObj.labRongQi.HRStep[i, 1] = r * Mathf.Sin(a);
            a += 6f * Mathf.PI / 180f;
        }
        // Fixed rows continue the profile above the arc's last height of about 0.0454 (at scale
        // 1), narrowing the second column to 0.007 and then 0.0056.
        labObj.labRongQi.HRStep[27, 0] = (0.048f * initMeshScale);
        labObj.labRongQi.HRStep[27, 1] = (0.007f * initMeshScale);
        labObj.labRongQi.HRStep[28, 0] = (0.0509f * initMeshScale);
        labObj.labRongQi.HRStep[28, 1] = (0.0056f * initMeshScale);
        labObj.labRongQi.HRStep[29, 0] = (0.0934f * initMeshScale);
        labObj.labRongQi.HRStep[29, 1] = (0.0056f * initMeshScale);

        // Must run after HRStep is complete, since the mesh is built from it.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        //hourse区范围
        labObj.labRongQi.HVCount = 8;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.0014f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0f;
        float ml = float.Parse(mlType);
        labObj.labRongQi.HVStep[1, 0] = 0.0253f * initOtherScale;
        labObj.labRongQi.HVStep[1, 1] = 100f * ml / 500f;
        labObj.labRongQi.HVStep[2, 0] = 0.0435f * initOtherScale;
        labObj.labRongQi.HVStep[2, 1] = 200f * ml / 500f;
        labObj.labRongQi.HVStep[3, 0] = 0.0535f * initOtherScale;
        labObj.labRongQi.HVStep[3, 1] = 250f * ml / 500f;
        labObj.labRongQi.HVStep[4, 0] = 0.0635f * initOtherScale;
        labObj.labRongQi.HVStep[4, 1] = 300f * ml / 500f;
        labObj.labRongQi.HVStep[5, 0] = 0.0839f * initOtherScale;
        labObj.labRongQi.HVStep[5, 1] = 400f * ml / 500f;
        labObj.labRongQi.HVStep[6, 0] = 0.1041f * initOtherScale;
        labObj.labRongQi.HVStep[6, 1] = 500f * ml / 500f;
        labObj.labRongQi.HVStep[7, 0] = 0.203f * initOtherScale;
        labObj.labRongQi.HVStep[7, 1] = 600f * ml / 500f;

        //倾倒区范围
        labObj.labRongQi.QDCount = 7;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 105f;
        labObj.labRongQi.QDStep[0, 1] = 0f;
        labObj.labRongQi.QDStep[0, 2] = 0f;
        labObj.labRongQi.QDStep[1, 0] = 98f;
        labObj.labRongQi.QDStep[1, 1] = 100f * ml / 500f;
        labObj.labRongQi.QDStep[1, 2] = 0f;
        labObj.labRongQi.QDStep[2, 0] = 90f;
        labObj.labRongQi.QDStep[2, 1] = 200f * ml / 500f;
        labObj.labRongQi.QDStep[2, 2] = 0f;
        labObj.labRongQi.QDStep[3, 0] = 83f;
        labObj.labRongQi.QDStep[3, 1] = 300f * ml / 500f;
        labObj.labRongQi.QDStep[3, 2] = 0f;
        labObj.labRongQi.QDStep[4, 0] = 78f;
        labObj.labRongQi.QDStep[4, 1] = 400f * ml / 500f;
        labObj.labRongQi.QDStep[4, 2] = 0f;
        labObj.labRongQi.QDStep[5, 0] = 73f;
        labObj.labRongQi.QDStep[5, 1] = 500f * ml / 500f;
        labObj.labRongQi.QDStep[5, 2] = 0f;
        labObj.labRongQi.QDStep[6, 0] = 30f;
        labObj.labRongQi.QDStep[6, 1] = 600f * ml / 500f;
        labObj.labRongQi.QDStep[6, 2] = 0f;

        //Solid区间
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -105f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0f;
        labObj.labRongQi.QDSolidStep[1, 0] = 0f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 105f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0f;

        // Its Y matches the top height of the volume table (0.203·initOtherScale); Update uses
        // half of it as the pivot height for the 180° turn.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0115f * initOtherScale, 0.203f * initOtherScale);

        labObj.labRongQi.yBottomQD = 0.002f;

        //杯内区范围
        labObj.labRongQi.maxHeightQD = (0.203f * initOtherScale + 0.05f);

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, (0.002f * initMeshScale), 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, (0.203f * initOtherScale), 0);
        labObj.labRongQi.daoGuanAxisR = (0.009f * initOtherScale);

        // The last volume row times 1e-6 becomes the capacity; with mlType 500 that is 600 × 1e-6
        // = 6e-4.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
    }

    void Start()
    {
        // The steam effect starts stopped; Update then either keeps it stopped while sealed or
        // hands it to DrawZhengQi.
        psParticleSteam.Stop();

        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.05f, 0);

        //固体气泡
        labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();

        labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
        labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
        labObj.labRongQi.psSolidQiPao.Stop();

        //液体气泡
        labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();

        labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
        labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
        labObj.labRongQi.psLiquidQiPao.Stop();

        //固体沉淀
        labObj.labRongQi.psFennerelDianTypeA = gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();

        labObj.labRongQi.shapeFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.shape;
        labObj.labRongQi.emFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.emission;
        labObj.labRongQi.psFennerelDianTypeA.Stop();

        //液体沉淀
        labObj.labRongQi.psFennerelDianTypeB = gmePSFennerelDianTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.shapeFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.shape;
        labObj.labRongQi.emFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.emission;
        labObj.labRongQi.psFennerelDianTypeB.Stop();

        // Rotation is reset to identity before applying the saved Euler angles, so the result does
        // not depend on the prefab's own rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Reapplies the gravity and kinematic flags read in Awake, which Update later restores
        // whenever the object is not held still.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // Clamping and the link refresh run once here so the object starts inside the desk limits
        // with up-to-date link points.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Calls Update directly, so the first frame runs Update twice: once here and once from the
        // engine.
        Update();
    }

    void LateUpdate()
    {
        // Runs after every Update has moved the object. The two bubble systems use mode 0 and
        // deposit type A uses mode 1; deposit type B gets no correction here.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);

        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
    }

    void Update()
    {
        // While inverted, the allowed minimum Y rises 0.18 above the desk top; otherwise it
        // returns to the desk height, with the same halfR inset on X and Z.
        if (labObj.labRongQi.isDaoZhi)
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y + 0.18f, Lab3D.labScene.desktopMin.z + halfR);
        }
        else
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        }

        // The sealed flag is cleared every frame and rebuilt from linked objects lying within
        // 0.001 of linkByCenter. The first matching name prefix decides and ends the search: the
        // first prefix always seals; the second and third seal if that object has at least one
        // link of its own; the fourth needs more than two.
        labObj.chemContainer.isMiFeng = false;
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            LabObject linkByLabObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            if (Vector3.Distance(linkByLabObj.gmeObj.transform.position, linkByCenter.transform.position) < 0.001)
            {
                if (linkByLabObj.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34396)))
                {
                    labObj.chemContainer.isMiFeng = true;
                    break;
                }
                if (linkByLabObj.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34424)))
                {
                    if (linkByLabObj.linkedBys.Count > 0)
                    {
                        labObj.chemContainer.isMiFeng = true;
                    }
                    break;
                }
                if (linkByLabObj.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34452)))
                {
                    if (linkByLabObj.linkedBys.Count >= 1)
                    {
                        labObj.chemContainer.isMiFeng = true;
                    }
                    break;
                }
                if (linkByLabObj.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34480)))
                {
                    if (linkByLabObj.linkedBys.Count > 2)
                    {
                        labObj.chemContainer.isMiFeng = true;
                    }
                    break;
                }
            }
        }

        // Entries set to -1 are never overwritten. For example, an inverted container gets state 1
        // for entry 1 and state 0 for entry 2, while an upright one that is not pouring gets 0 and
        // 1.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                if (labObj.labRongQi.isDaoZhi || labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 1;
                }
                else
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
            if (labObj.labMenu.iMenuState[2] != -1)
            {
                if (labObj.labRongQi.isDaoZhi)
                {
                    labObj.labMenu.iMenuState[2] = 0;
                }
                else
                {
                    labObj.labMenu.iMenuState[2] = 1;
                }
            }
        }

        // While inverted but not pouring, the container is held at exactly 180°. It first rotates
        // back by its current Z angle about a point halfway up the pour height (less 0.0006), then
        // resets the rotation and turns 180° about that same point, so the pivot stays fixed in
        // world space.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.isDaoZhi)
        {
            labObj.labRongQi.isForceDeg = true;
            labObj.labRongQi.forceDeg = 180f;
            Vector3 rotateCenter = gameObject.transform.TransformPoint(new Vector3(0f, labObj.labRongQi.qingDaoPoint.y / 2f - 0.0006f, 0f));
            labObj.gmeObj.transform.RotateAround(rotateCenter, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
            labObj.gmeObj.transform.rotation = Quaternion.identity;
            labObj.gmeObj.transform.RotateAround(rotateCenter, Vector3.forward, labObj.labRongQi.forceDeg);
        }

        // An inverted, open container loses contents. Entries with the first prefix are cleared
        // unconditionally; the four other prefixes are cleared only when the container is not
        // flagged as inverted in water. Clearing zeroes amounts without removing entries, so index
        // k stays valid.
        if (labObj.labRongQi.isDaoZhi && !labObj.chemContainer.isMiFeng)
        {
            for (int k = 0; k < labObj.chemContainer.yp.Count; k++)
            {
                if (labObj.chemContainer.yp[k].wutai.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(24120)))
                {
                    ClearChemical(k);
                }
                if (labObj.chemContainer.isMiFeng || labObj.labRongQi.isDaoZhiAndInWater)
                {
                    continue;
                }
                string wutai = labObj.chemContainer.yp[k].wutai;
                if (wutai.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23882))
                    || wutai.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23890))
                    || wutai.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23898))
                    || wutai.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23858)))
                {
                    ClearChemical(k);
                }
            }
        }

        //show state
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        // A sealed container shows no steam whatever DrawZhengQi would compute.
        if (labObj.chemContainer.isMiFeng)
        {
            psParticleSteam.Stop();
        }
        else
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }

        //lab event deal
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is rebuilt each frame as rigidbody mass + all_zhi_liang × 0.001 − all_fuli + linked
        // objects' masses. For example, 0.2 + 300 × 0.001 − 0.05 = 0.45 before links. Linked
        // objects on the named layer are left out while mouseState is 1.
        labObj.mass = 0;
        Rigidbody rigidBodyGme = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidBodyGme != null)
        {
            labObj.mass = rigidBodyGme.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (LinkedBy link in labObj.linkedBys)
        {
            LabObject linkedObj = Lab3D.FindLabObjectByGuid(link.linkByGuid);

            if (Lab3D.mouseState == 1 && linkedObj.gmeObj.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
            {
                continue;
            }
            labObj.mass += linkedObj.mass;
        }

        // When a label exists, it tracks the screen projection of gmePointText each frame.
        if (gmeTextNoraml != null)
        {
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        // Held still while dragged, pouring or inverted: gravity is off, the body sleeps and its
        // velocity is zeroed, so the forced rotation and pouring are not disturbed. The label is
        // removed unless the control-button flag is set.
        bool isHeldStill = (gmeObjMain.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
            || labObj.labRongQi.isQingDao
            || labObj.labRongQi.isDaoZhi;
        if (isHeldStill)
        {
            if (rigidBodyGme != null)
            {
                rigidBodyGme.useGravity = false;
                rigidBodyGme.isKinematic = false;
                rigidBodyGme.Sleep();
                rigidBodyGme.velocity = new Vector3(0f, 0f, 0f);
            }
            if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
            {
                Destroy(gmeTextNoraml);
            }
        }
        else if (rigidBodyGme != null)
        {
            // Otherwise the Awake flags return and horizontal velocity is dropped, keeping only
            // the fall speed.
            rigidBodyGme.useGravity = labObj.isUseGravity;
            rigidBodyGme.isKinematic = labObj.isKinematic;
            rigidBodyGme.WakeUp();
            rigidBodyGme.velocity = new Vector3(0f, rigidBodyGme.velocity.y, 0f);
        }

        // Shadows are cast when the scene forces them or the object is on the named layer;
        // otherwise they are switched off.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
        }

        // Link points are refreshed before Lab3D.UpdateLinkTos and again after the object is
        // snapped and clamped, so other objects read points that match this frame's final
        // transform.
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
    /// Zeroes every parallel per-substance array at one index without removing the entry, so the
    /// list count and the other indices stay unchanged during the caller's loop. The index must be
    /// valid in all of these arrays.
    /// </summary>
    void ClearChemical(int index)
    {
        labObj.chemContainer.yp_zhiliang[index] = 0f;
        labObj.chemContainer.yp_tiji[index] = 0f;
        labObj.chemContainer.yp_mol[index] = 0f;
        labObj.chemContainer.yp_zhiliang_bl[index] = string.Empty;
        labObj.chemContainer.yp_mol_bl[index] = string.Empty;
        labObj.chemContainer.iType[index] = 0;
        labObj.chemContainer.chendian_mol[index] = 0f;
        labObj.chemContainer.chendian_mol_add[index] = 0f;
        labObj.chemContainer.chendian_mol_reduce[index] = 0f;
    }

    /// <summary>
    /// Depends on the order of the Adds in Awake: entry 0 is the centre link-by and entry 1 the
    /// second one.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
        labObj.linkByPropertys[1].position = linkByMaoJin.transform.position;
    }
    /// <summary>
    /// Entries 0 to 2 (the zero-position link and the two centre links) follow linkToCenter;
    /// entries from index 3 on follow the object origin.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        int k = 0;
        foreach (LinkToProperty labToKeep in labObj.linkToPropertys)
        {
            if (k >= 3)
            {
                labToKeep.position = gameObject.transform.position;
            }
            else
            {
                labToKeep.position = linkToCenter.transform.position;
            }
            k++;
        }
    }

    /// <summary>
    /// Snaps the object to whatever it is linked to, except while it is being dragged.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (LinkedTo linkedTo in labObj.linkedTos)
        {
            // Links of any type other than the 648 constant make the body kinematic and place it
            // at the partner's link point plus the stored relative offset. For the two centre link
            // types, the offset also removes linkToCenter's local position. The 180° turn about Z
            // reverses that offset's X and Y, so the signs flip while inverted.
            if (linkedTo.linkType != sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                if (linkedTo.linkToProperty.linkType == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19124)
                    || linkedTo.linkToProperty.linkType == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19748))
                {
                    if (labObj.labRongQi.isDaoZhi)
                    {
                        labObj.gmeObj.transform.position = linkedTo.linkByProperty.position - linkedTo.relativePosition + linkToCenter.transform.localPosition;
                    }
                    else
                    {
                        labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - linkToCenter.transform.localPosition;
                    }
                }
                else
                {
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                }
                continue;
            }

            // Links of the 648 type only align Z with the partner, and only when the object is on
            // the named layer or has exactly one link-to.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) || labObj.linkedTos.Count == 1)
            {
                GameObject other = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, other.transform.position.z);
            }
        }
    }
}
