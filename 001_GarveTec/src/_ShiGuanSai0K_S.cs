/*
 * Registers a stopper-like lab object with the shared Lab3D registry and keeps it in step with its
 * links each frame. Awake fills a LabObjectChem with its name, prefab, position limits, one
 * accepted and one offered "xiangpiSai" link, a collision box and a one-entry menu, then adds it
 * to Lab3D.labObjs. Start restores the stored transform and clamps position and velocity. Update
 * sets tilt and scale, switches rigidbody behaviour on the NoPhyObject layer while
 * Lab3D.mouseState is 1, then runs link refresh, Lab3D.UpdateLinkTos, link following and clamping
 * in a fixed order. intDates[0] carries a Z tilt in degrees, copied from a linked object.
 */
using UnityEngine;

public class _ShiGuanSai0K_S : MonoBehaviour
{
    GameObject linkByCenterDaoGuanLink1;

    GameObject gmeShape;
    /// <summary>
    /// Renderer of the child shape whose shadow casting Update switches every frame.
    /// </summary>
    MeshRenderer meshRenderShapeXiangPiSai;
    GameObject cylinder1;
    GameObject sphere1;

    /// <summary>
    /// Created in Awake, so Start and Update rely on Awake having run first.
    /// </summary>
    LabObjectChem labObj;

    // Use this for initialization
    void Awake()
    {
        // Found by name prefix; the next line assumes a match exists.
        gmeShape = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmeShape0K");
        meshRenderShapeXiangPiSai = gmeShape.GetComponent<MeshRenderer>();
        // The shared counter makes names unique, e.g. a counter of 7 gives "Obj7" and the next
        // instance gets "Obj8".
        name = "Obj" + Lab3D.ObjNameNO++;

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = name;
        labObj.prefabName = "_ShiGuanSai0K";
        labObj.parentName = string.Empty;
        labObj.type = "Assemble";
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // X and Z are kept 0.04 inside the desktop edges, and Y at least 0.006 above the desktop
        // minimum.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y + 0.006f, Lab3D.labScene.desktopMin.z + 0.04f);

        // The X and Z maximums are inset by the same 0.04, but Y has no offset.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.040f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.040f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        // Overwritten in Start and in every Update with intDates[0] as the Z component.
        labObj.limitMinEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

        {
            // Accepts at most one "xiangpiSai" link, with range bounds of ±0.01 on X and Y and
            // only ±0.0001 on Z.
            Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
            linkByProperty.linkType = "xiangpiSai";
            linkByProperty.linkNameSW = "LinkNameSW";
            linkByProperty.maxLinkCount = 1;
            linkByProperty.rangeMin.x = -0.01f;
            linkByProperty.rangeMax.x = 0.01f;
            linkByProperty.rangeMin.y = -0.01f;
            linkByProperty.rangeMax.y = 0.01f;
            linkByProperty.rangeMin.z = -0.0001f;
            linkByProperty.rangeMax.z = 0.0001f;
            labObj.linkByPropertys.Add(linkByProperty);
        }

        {
            // Offers a "xiangpiSai" link at this object's position; UpdateLinkToPropertys moves
            // that position along every frame.
            Lab3D.LinkToProperty propertyLinkTo;
            propertyLinkTo = new Lab3D.LinkToProperty();
            propertyLinkTo.linkType = "xiangpiSai";
            propertyLinkTo.linkNameSW = "Assemble";
            propertyLinkTo.position = gameObject.transform.position;
            propertyLinkTo.xRevType = 1;
            propertyLinkTo.yRevType = 1;
            propertyLinkTo.zRevType = 1;
            propertyLinkTo.rangeMin.x = 0;
            propertyLinkTo.rangeMin.y = 0;
            propertyLinkTo.rangeMin.z = 0;
            propertyLinkTo.isStrong = true;
            labObj.linkToPropertys.Add(propertyLinkTo);
        }

        Lab3D.AddTCBoxA(labObj, "Assemble");
        // Creates the single slot that Start, Update and UpdateTransFormForLink index as
        // intDates[0].
        labObj.intDates.Add(0);
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();

        {
            labObj.labMenu.menuPosition = new Vector3(10.0f, 10.0f, 0.0f);
            labObj.labMenu.iCount = 1;
            labObj.labMenu.strMenu = new string[1];
            labObj.labMenu.strMenu[0] = "ShiGuanSai";
            labObj.labMenu.iMenuState = new int[1];
            labObj.labMenu.iMenuState[0] = 2;
        }

        // Registration lets other objects find this one through Lab3D lookups by guid.
        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization
    void Start()
    {
        labObj.gmeObj.transform.position = labObj.position0;
        // Rotation is reset before Rotate so the Awake angles are applied once, not added to the
        // current rotation.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Awake sets isRigidbody to false, so this runs only if the flag is changed before Start.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        labObj.limitMinEulerAngles = new Vector3(0.0f, 0.0f, labObj.intDates[0]);
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    // Update is called once per frame
    void Update()
    {
        labObj.limitMinEulerAngles = new Vector3(0.0f, 0.0f, labObj.intDates[0]);

        {
            Vector3 vec3Position = gameObject.transform.position;
            // Below a height of 0.04 the stopper is turned toward 180 degrees about Z, otherwise
            // toward upright, by at most 10 degrees per frame.
            if (vec3Position.y < 0.04f)
            {
                gameObject.transform.rotation = Quaternion.RotateTowards(gameObject.transform.rotation, Quaternion.Euler(0.0f, 0.0f, 180.0f), 10.0f);
            }
            else
            {
                gameObject.transform.rotation = Quaternion.RotateTowards(gameObject.transform.rotation, Quaternion.Euler(0.0f, 0.0f, 0.0f), 10.0f);
            }
        }

        // Only the first linked object that can be found and matches a name prefix sets the scale;
        // if none match, the scale stays unchanged. For example, a link to an object named
        // "ShiGuan…" gives X and Z of 0.72.
        if (labObj.linkedTos.Count != 0)
        {
            for (int iLinkName = 0; iLinkName < labObj.linkedTos.Count; iLinkName++)
            {
                if (Lab3D.FindLabObjectByGuid(labObj.linkedTos[iLinkName].guid) == null)
                {
                    continue;
                }

                string nameLinkTo = Lab3D.FindLabObjectByGuid(labObj.linkedTos[iLinkName].guid).name;
                if (nameLinkTo.StartsWith(LabObjectChem.gmeType_JieGuanDang))
                {
                    gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    break;
                }
                if (nameLinkTo.StartsWith(LabObjectChem.gmeType_TieGuanJia))
                {
                    gameObject.transform.localScale = new Vector3(0.78f, 1.0f, 0.78f);
                    break;
                }
                if (nameLinkTo.StartsWith("ShiGuan"))
                {
                    gameObject.transform.localScale = new Vector3(0.72f, 1.0f, 0.72f);
                    break;
                }
            }
        }

        // Both branches check for null because the object may have no Rigidbody.
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        // In this state gravity is off and all velocity is cleared. Otherwise gravity comes from
        // labObj and only vertical speed is kept: (0.3, -1, 0.2) becomes (0, -1, 0).
        if (gameObject.layer == LayerMask.NameToLayer("NoPhyObject") && Lab3D.mouseState == 1)
        {
            if (rigidbody != null)
            {
                rigidbody.useGravity = false;
                rigidbody.isKinematic = false;
                rigidbody.Sleep();
                rigidbody.velocity = new Vector3(0.0f, 0.0f, 0.0f);
            }
        }
        else if (rigidbody != null)
        {
            rigidbody.useGravity = labObj.isUseGravity;
            rigidbody.WakeUp();
            rigidbody.velocity = new Vector3(0.0f, rigidbody.velocity.y, 0.0f);
        }

        if (Lab3D.isAlwaysShowShadow || gameObject.layer == LayerMask.NameToLayer("NoPhyObject"))
        {
            meshRenderShapeXiangPiSai.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            meshRenderShapeXiangPiSai.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // Link positions are refreshed before Lab3D.UpdateLinkTos so it sees this frame's
        // position. After following links and clamping, they are refreshed again so the stored
        // link position matches the final one.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Fed the world position every frame.
        labObj.labMenu.screen2DCenterPosition = gameObject.transform.position;
    }

    /**
	 * 刷新LinkByPropertys属性。
	 */
    public void UpdateLinkByPropertys()
    {

    }

    /**
     * 刷新LinkToPropertys属性。
     */
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            // Every offered link point is moved to the object's current world position.
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    /**
     * 刷新变换。
     */
    public void UpdateTransFormForLink()
    {
        // Links are not followed in this state, so the object keeps the position it was given
        // elsewhere.
        if (gameObject.layer == LayerMask.NameToLayer("NoPhyObject") && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "WenduJi")
            {
                // For links other than WenduJi, the position is the host's link point plus the
                // stored offset.
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                // As in the WenduJi branch below, a linked object that can no longer be found is
                // skipped, and the last tilt is kept.
                if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
                {
                    labObj.intDates[0] = Lab3D.FindLabObjectByGuid(linkedTo.guid).intDates[0];
                }
                // Resetting first makes the tilt absolute: intDates[0] of 30 gives exactly 30
                // degrees about Z, not a growing angle. This overrides the RotateTowards that ran
                // earlier in the same Update.
                labObj.gmeObj.transform.rotation = Quaternion.identity;

                labObj.gmeObj.transform.Rotate(0.0f, 0.0f, labObj.intDates[0]);
                continue;
            }

            // A WenduJi link is followed only while on the NoPhyObject layer, or when it is the
            // only link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("NoPhyObject") && labObj.linkedTos.Count != 1)
            {
                continue;
            }

            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
            {
                continue;
            }

            GameObject gmaObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

            {//动态跟变。
                // Only Z is taken from the linked object; X and Y keep their current values.
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmaObj.transform.position.z);
            }
        }
    }
}
