/*
 * Runs a two-ended piece that is either straight (with an upright variant set up in Awake) or
 * L-shaped ("bolo"), and turns stored gas volume into bubble particles. Awake chooses the form
 * from the object's name prefix and renames the object. It registers translate controls for both
 * ends and builds the LabObject with its link properties and data slots before adding it to
 * Lab3D.labObjs. Start restores the saved transform and end positions from that LabObject, then
 * runs Update once. Each Update reshapes the meshes from the end positions, refreshes the link
 * points, lets Lab3D settle links and moves the piece to follow what it is linked to. LateUpdate
 * writes the ends back into vector3Dates and drives the bubbles for every ChemCommon.logicDaoGuans
 * entry that names this object.
 */
using UnityEngine;

public class chm_zenvano_035_RuanGuan : MonoBehaviour
{
	/// <summary>
	/// The object this component sits on. Awake renames it, and every later method reads and moves
	/// its transform.
	/// </summary>
	private GameObject gmeObjMain;
	/// <summary>
	/// shapesH is scaled and rotated to span the ends, while shapeH only has its renderer switched
	/// on or off. The vertical pair (shapesV, shapeV) is looked up for the bolo form only and stays
	/// null otherwise.
	/// </summary>
	private GameObject shapesH;
	private GameObject shapesV;
	private GameObject shapeH;
	private GameObject shapeV;

	/// <summary>
	/// The two end handles. Their local positions are saved in vector3Dates[0] and [1]. While an
	/// end is linked, UpdateTransFormForLink turns off its collider and puts it back on the
	/// LabObject layer.
	/// </summary>
	private GameObject linkToCenter1;
	private GameObject linkToCenter2;
	/// <summary>
	/// End fittings. Update shows their renderers only while that end is linked.
	/// </summary>
	private GameObject cylinder1;
	private GameObject cylinder2;
	private GameObject sphere1;
	private GameObject sphere2;
    /// <summary>
    /// Corner piece of the bolo form. Update rotates it to match the quadrant that the two arms
    /// point into.
    /// </summary>
    private GameObject sphereHalf;

    /// <summary>
    /// Bubble emitters. Update moves them onto the ends every frame, and LateUpdate picks one of
    /// them through the pipe entry's LinkNO.
    /// </summary>
    private GameObject gmeParticleQiPaoTypeC1;
    private GameObject gmeParticleQiPaoTypeC2;
    private GameObject gmeDot1;
    private GameObject gmeDot2;

    private ParticleSystem psQiPaoTypeC1;
    private ParticleSystem psQiPaoTypeC2;
    /// <summary>
    /// Cached in Awake. LateUpdate sets their rate to zero, so bubbles appear only through explicit
    /// Emit calls.
    /// </summary>
    private ParticleSystem.EmissionModule emQiPaoTypeC1;
    private ParticleSystem.EmissionModule emQiPaoTypeC2;

    private LabObject labObj;
    /// <summary>
    /// Holds "040_chm_RuanGuan" for both straight variants and "bolo" for the L form. It stays null
    /// for any other name, and then every form-specific block in Awake and Update is skipped.
    /// </summary>
    private string mlType;
    /// <summary>
    /// True only for the upright straight variant. It sets the scale and end layout in Awake, the
    /// minimum height in Start and the prefab name.
    /// </summary>
    private bool isHV;
    /// <summary>
    /// Forces the recentering step in the first straight-form Update even when the shape is already
    /// centred. It is cleared at the end of Update.
    /// </summary>
    private bool isFirstUpdate;

	private void Awake()
    {
        isHV = false;
        isFirstUpdate = true;
        gmeObjMain = gameObject;

        // The particle children are looked up before the form is chosen, because every form uses
        // both emitters.
        gmeParticleQiPaoTypeC1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "particleQiPaoTypeC1");
        psQiPaoTypeC1 = gmeParticleQiPaoTypeC1.GetComponent<ParticleSystem>();
        emQiPaoTypeC1 = psQiPaoTypeC1.emission;
        gmeParticleQiPaoTypeC2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "particleQiPaoTypeC2");
        psQiPaoTypeC2 = gmeParticleQiPaoTypeC2.GetComponent<ParticleSystem>();
        emQiPaoTypeC2 = psQiPaoTypeC2.emission;

        // The "_V" prefix must be tested before the plain prefix, since every "_V" name also
        // starts with the plain prefix.
        if (gmeObjMain.name.StartsWith("chm_zenvano_035_RuanGuan_V"))//药剂瓶，90度
        {
            mlType = "040_chm_RuanGuan";
            // The post-increment gives each instance its own suffix. For example, with ObjNameNO
            // at 7 the object becomes "040_chm_RuanGuan_V7" and the counter moves to 8.
            gmeObjMain.name = "040_chm_RuanGuan_V" + (Lab3D.ObjNameNO++);
            shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "shapesH");
            shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "shapeH");
            isHV = true;
        }
        else if (gmeObjMain.name.StartsWith("chm_zenvano_035_RuanGuan"))
        {
            mlType = "040_chm_RuanGuan";
            gmeObjMain.name = "040_chm_RuanGuan" + (Lab3D.ObjNameNO++);
            shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "shapesH");
            shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "shapeH");
        }
        else if (gmeObjMain.name.StartsWith("RuanGuanOld"))
        {
            // This branch only logs. mlType and the shape fields are left unset.
            Debug.LogError("Unsupported RuanGuan type");
        }
        else if (gmeObjMain.name.StartsWith("Bolo"))
        {
            mlType = "bolo";
            gmeObjMain.name = "Bolo" + (Lab3D.ObjNameNO++);
            shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "shapesH");
            shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "shapeH");
            shapesV = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "shapesV");
            shapeV = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "shapeV");
            sphereHalf = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "sphereHalf");
        }

        linkToCenter1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkToCenter1");
        linkToCenter2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkToCenter2");
        if (isHV)
        {
            // The upright variant is narrowed to 0.6 in x and z. Its ends are placed 0.05 above
            // and below the root (times scale.y, which is 1 here) and turned -90 degrees about z.
            gameObject.transform.localScale = new Vector3(0.6f, 1f, 0.6f);
            linkToCenter1.transform.localPosition = new Vector3(0f, 0.05f * gameObject.transform.localScale.y, 0f);
            linkToCenter1.transform.Rotate(0, 0, -90);
            linkToCenter2.transform.localPosition = new Vector3(0f, -0.05f * gameObject.transform.localScale.y, 0f);
            linkToCenter2.transform.Rotate(0, 0, -90);
        }
        cylinder1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "cylinder1");
        cylinder2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "cylinder2");
        sphere1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "sphere1");
        sphere2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "sphere2");

        // Each end gets a translate control in Lab3D.tranCtrls. Update later switches its type
        // between 1 and 2, depending on whether the piece is linked to another straight piece. The
        // bolo form moves end 1 along x and end 2 along y, which match its horizontal and vertical
        // arms.
        Lab3D.TranslateControl c1 = new Lab3D.TranslateControl();
        c1.gameObject = linkToCenter1;
        c1.type = 1;
        c1.isCheckMinMax = false;
        c1.position = new Vector3(0, 0, 0);
        if (mlType == "040_chm_RuanGuan")
        {
            c1.lineBegin = new Vector3(0, -1, 0);
            c1.lineEnd = new Vector3(0, 1, 0);
            c1.rotate = new Vector3(90, 0, 0);
        }
        else if (mlType == "hld01")
        {
            Debug.LogError("Unsupported RuanGuan type");
        }
        else if (mlType == "bolo")
        {
            c1.lineBegin = new Vector3(-1, 0, 0);
            c1.lineEnd = new Vector3(1, 0, 0);
            c1.rotate = new Vector3(90, 0, 0);
        }
        Lab3D.tranCtrls.Add(c1);

        Lab3D.TranslateControl c2 = new Lab3D.TranslateControl();
        c2.gameObject = linkToCenter2;
        c2.type = 1;
        c2.isCheckMinMax = false;
        c2.position = new Vector3(0, 0, 0);
        if (mlType == "040_chm_RuanGuan")
        {
            c2.lineBegin = new Vector3(0, -1, 0);
            c2.lineEnd = new Vector3(0, 1, 0);
            c2.rotate = new Vector3(90, 0, 0);
        }
        else if (mlType == "hld01")
        {
            Debug.LogError("Unsupported RuanGuan type");
        }
        else if (mlType == "bolo")
        {
            c2.lineBegin = new Vector3(0, -1, 0);
            c2.lineEnd = new Vector3(0, 1, 0);
            c2.rotate = new Vector3(90, 0, 0);
        }
        Lab3D.tranCtrls.Add(c2);

        // The LabObject holds everything Lab3D needs and everything saved for this piece. The
        // prefab name recorded here differs per form, even though every form shares one type
        // string.
        labObj = new LabObject();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = string.Empty;
        // This check runs after the rename, so the object already starts with "040_chm_RuanGuan".
        // The V variant is therefore told apart by isHV, which was set before the rename.
        if (mlType == "040_chm_RuanGuan")
        {
            if (isHV)
            {
                labObj.prefabName = "chm_zenvano_035_RuanGuan_V";
            }
            else
            {
                labObj.prefabName = "chm_zenvano_035_RuanGuan";
            }
        }
        else if (mlType == "bolo")
        {
            labObj.prefabName = "chm_zenvano_035_RuanGuan_Bolo";
        }
        labObj.type = "040_chm_RuanGuan";

		// Captured now and written back in Start, so the piece begins from the pose it had when
		// Awake ran.
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.mass = 0f;

        labObj.limitPXType = 0;
        labObj.limitPYType = 0;
        labObj.limitPZType = 0;
        // The position limits are the desktop bounds pulled in by 0.03 in x and z, with the floor
        // raised by 0.005. For example, a desktopMin.x of -0.5 gives a limit of -0.47.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, //x
            Lab3D.labScene.desktopMin.y + 0.005f,//y
            Lab3D.labScene.desktopMin.z + 0.03f);//z
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, //x
            Lab3D.labScene.desktopMax.y,//y
            Lab3D.labScene.desktopMax.z - 0.03f);//z
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);//大于0度
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;//大于这个速度

        // The order of the link-by points matters. Index 0 is end 1, index 1 is end 2 and index 2
        // ("liu") sits at the root, because UpdateLinkByPropertys addresses them by index.
        Lab3D.LinkByProperty ov1 = new Lab3D.LinkByProperty();
        ov1.linkType = "chm_zenvano_jar";
        ov1.linkNameSW = "LinkToCenter1";
        ov1.maxLinkCount = 1;
        // Each end's tolerance box is ±0.01 in x and y but only ±0.0001 in z, so it is almost flat
        // in depth.
        ov1.rangeMin.x = -0.01f;
        ov1.rangeMax.x = 0.01f;
        ov1.rangeMin.y = -0.01f;
        ov1.rangeMax.y = 0.01f;
        ov1.rangeMin.z = -0.0001f;
        ov1.rangeMax.z = 0.0001f;
        labObj.linkByPropertys.Add(ov1);
        Lab3D.LinkByProperty ov2 = new Lab3D.LinkByProperty();
        ov2.linkType = "chm_zenvano_jar";
        ov2.linkNameSW = "LinkToCenter2";
        ov2.maxLinkCount = 1;
        ov2.rangeMin.x = -0.01f;
        ov2.rangeMax.x = 0.01f;
        ov2.rangeMin.y = -0.01f;
        ov2.rangeMax.y = 0.01f;
        ov2.rangeMin.z = -0.0001f;
        ov2.rangeMax.z = 0.0001f;
        labObj.linkByPropertys.Add(ov2);
        // The root point is narrower in x (±0.005) and longer in y (±0.03) than the end points.
        Lab3D.LinkByProperty ov3 = new Lab3D.LinkByProperty();
        ov3.linkType = "040_chm_RuanGuan";
        ov3.linkNameSW = "liu";
        ov3.maxLinkCount = 1;
        ov3.rangeMin.x = -0.005f;
        ov3.rangeMax.x = 0.005f;
        ov3.rangeMin.y = -0.03f;
        ov3.rangeMax.y = 0.03f;
        ov3.rangeMin.z = -0.0001f;
        ov3.rangeMax.z = 0.0001f;
        labObj.linkByPropertys.Add(ov3);

        // The order of the link-to properties matters too. Index 0 is this straight-piece entry,
        // and indices 1 and 2 are the ends; UpdateLinkToPropertys and Update rely on that. The y
        // range of 0 to 0.03 is only a starting value, since Update rewrites it.
        Lab3D.LinkToProperty a = new Lab3D.LinkToProperty();
        a.linkType = "040_chm_RuanGuan";
        a.linkNameSW = "040_chm_RuanGuan";
        a.position = new Vector3(0, 0, 0);
        a.xRevType = 1;
        a.yRevType = 2;
        a.zRevType = 1;
        a.rangeMin.x = 0;
        if (mlType == "040_chm_RuanGuan" || mlType == "bolo")
        {
            a.rangeMin.y = 0f;
            a.rangeMax.y = 0.03f;
            // The rangeMin/rangeMax and _rangeMin/_rangeMax pairs are always written together, and
            // every later update keeps them equal.
            a._rangeMin.y = 0f;
            a._rangeMax.y = 0.03f;
        }
        a.rangeMin.z = 0;
        a.isStrong = true;
        labObj.linkToPropertys.Add(a);

        Lab3D.LinkToProperty a1 = new Lab3D.LinkToProperty();
        a1.linkType = "chm_zenvano_jar";
        a1.linkNameSW = "LinkToCenter1";
        a1.position = new Vector3(0, 0, 0);
        a1.xRevType = 1;
        a1.yRevType = 1;
        a1.zRevType = 1;
        a1.rangeMin.x = 0;
        a1.rangeMin.y = 0f;
        a1.rangeMin.z = 0;
        labObj.linkToPropertys.Add(a1);

        Lab3D.LinkToProperty a2 = new Lab3D.LinkToProperty();
        a2.linkType = "chm_zenvano_jar";
        a2.linkNameSW = "LinkToCenter2";
        a2.position = new Vector3(0, 0, 0);
        a2.xRevType = 1;
        a2.yRevType = 1;
        a2.zRevType = 1;
        a2.rangeMin.x = 0;
        a2.rangeMin.y = 0f;
        a2.rangeMin.z = 0;
        labObj.linkToPropertys.Add(a2);

        Lab3D.AddTCBoxA(labObj, "040_chm_RuanGuan");

        // LateUpdate reads floatDates[0] and [1] as the gas volume waiting at end 1 and end 2, and
        // it lowers them as bubbles are emitted. vector3Dates keeps a fixed order: end 1, end 2,
        // then the shapesH and shapesV scales for bolo only.
        labObj.intDates.Add(0);
		labObj.floatDates.Add(0f);
		labObj.floatDates.Add(0f);
		labObj.floatDates.Add(0f);
		labObj.floatDates.Add(0f);
		labObj.vector3Dates.Add(linkToCenter1.transform.localPosition);
		labObj.vector3Dates.Add(linkToCenter2.transform.localPosition);
        if (mlType == "bolo")
        {
		    labObj.vector3Dates.Add(shapesH.transform.localScale);
		    labObj.vector3Dates.Add(shapesV.transform.localScale);
        }

        // The object is registered only after every property and data slot has been filled in.
        Lab3D.labObjs.Add(labObj);
    }

    private void Start()
    {
        // Rebuilds the pose from the values stored in Awake. The rotation is reset to identity
        // first, so Rotate applies the stored Euler angles absolutely.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        // Restores the ends from the saved slots in the same order that LateUpdate writes them.
        linkToCenter1.transform.localPosition = labObj.vector3Dates[0];
        linkToCenter2.transform.localPosition = labObj.vector3Dates[1];
        if (mlType == "bolo")
        {
            shapesH.transform.localScale = labObj.vector3Dates[2];
            shapesV.transform.localScale = labObj.vector3Dates[3];
        }
        // Applied only when labObj.isRigidbody is true; Awake sets it to false.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // The upright variant keeps its root at least 0.05 high, because its lower end sits 0.05
        // below the root when the root is unrotated. For example, a root at y 0.02 is lifted to
        // 0.05, which brings that end to 0. Other forms are lifted to at least 0.005.
        Vector3 pos = gameObject.transform.position;
        if (isHV)
        {
            if (pos.y < 0.05f)
            {
                gameObject.transform.position = new Vector3(pos.x, 0.05f, pos.z);
            }
        }
        else if (pos.y < 0.005f)
        {
            gameObject.transform.position = new Vector3(pos.x, 0.005f, pos.z);
        }
        // Update is called directly so the layout, the first-frame recentering and the link
        // refresh all run once before the first frame.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }

	/// <summary>
	/// Publishes the world positions of the three link-by points and reopens both end points. An
	/// end that this piece has already linked to something is then marked disabled, so a linked end
	/// is not offered as a link target. Start calls this once, and Update calls it twice.
	/// </summary>
	public void UpdateLinkByPropertys() {
		labObj.linkByPropertys [0].position = linkToCenter1.transform.position;
		labObj.linkByPropertys [1].position = linkToCenter2.transform.position;
		labObj.linkByPropertys [2].position = gameObject.transform.position;
		labObj.linkByPropertys [0].isEnable = true;
		labObj.linkByPropertys [1].isEnable = true;
        foreach (Lab3D.LinkedTo lt in labObj.linkedTos) {
			if (lt.linkToProperty.linkNameSW == "LinkToCenter1") {
				labObj.linkByPropertys [0].isEnable = false;
			}
			if (lt.linkToProperty.linkNameSW == "LinkToCenter2") {
				labObj.linkByPropertys [1].isEnable = false;
			}
		}
	}

	public void UpdateLinkToPropertys() {
        // Refreshes the positions of the link-to points. When another object is linked to one of
        // this piece's ends, the piece's own link from that end is removed and that link-to point
        // is disabled.
        labObj.linkToPropertys[0].position = gmeObjMain.transform.position;
		labObj.linkToPropertys [1].position = linkToCenter1.transform.position;
		labObj.linkToPropertys [2].position = linkToCenter2.transform.position;
        labObj.linkToPropertys[3].position = gmeObjMain.transform.position;
		labObj.linkToPropertys [1].isEnable = true;
		labObj.linkToPropertys [2].isEnable = true;
        foreach (Lab3D.LinkedBy lt in labObj.linkedBys)
        {
            if (lt.linkNameSW == "LinkToCenter1")
            {
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[1]);
                labObj.linkToPropertys[1].isEnable = false;
            }
            if (lt.linkNameSW == "LinkToCenter2")
            {
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[2]);
                labObj.linkToPropertys[2].isEnable = false;
            }
        }
        // While this piece is linked to another straight piece, the straight form drops both end
        // links and the bolo form drops only end 2.
        if (Lab3D.FindLinkedToByType(labObj, "040_chm_RuanGuan") != null)
        {
            if (mlType == "040_chm_RuanGuan")
            {
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[1]);
                labObj.linkToPropertys[1].isEnable = false;
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[2]);
                labObj.linkToPropertys[2].isEnable = false;
            }
            else if (mlType == "bolo")
            {
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[2]);
                labObj.linkToPropertys[2].isEnable = false;
            }
        }
	}

	/// <summary>
	/// Moves the piece or its ends to follow its links, after Lab3D.UpdateLinkTos has run. It
	/// returns early while the whole piece is being dragged, so links do not fight the mouse. The
	/// end colliders are switched back on each call and switched off again below for each end that
	/// is still linked.
	/// </summary>
	public void UpdateTransFormForLink() {
        if (gmeObjMain.layer == LayerMask.NameToLayer("LabSelect") && Lab3D.mouseState == 1)
        {
            return;
        }
        linkToCenter1.GetComponent<Collider>().enabled = true;
        linkToCenter2.GetComponent<Collider>().enabled = true;

        foreach (Lab3D.LinkedTo lt in labObj.linkedTos) {
			if (lt.linkToProperty.linkNameSW == "040_chm_RuanGuan") {
				if (lt.linkType == "040_chm_RuanGuan") {
					// Following another straight piece sets the root to that piece's point plus
					// the stored offset.
					labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
				} else if (lt.linkType == "040_chm_JieTou") {
                    // For this link type only z is copied, so the piece keeps its own x and y.
                    if (Lab3D.FindLabObjectByGuid(lt.guid) != null)
                    {
                        GameObject moveObj = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;
                        Vector3 p0 = labObj.gmeObj.transform.position;
                        labObj.gmeObj.transform.position = new Vector3(p0.x, p0.y, moveObj.transform.position.z);
                    }
				}
				continue;
			}
			if (lt.linkToProperty.linkNameSW == "LinkToCenter1") {
                // When both ends are linked, the bolo form rebuilds its arms from the end
                // positions. For example, end 1 at (0.1, 0.02) and end 2 at (0.04, 0.08) give po
                // 0.06 and pv 0.06, so both arm scales are 6. The root then takes end 1's height,
                // which puts the corner at (end 2 x, end 1 y).
                if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter2") != null)
                {
                    if (mlType == "bolo")
                    {
                        Vector3 o1 = linkToCenter1.transform.position;
                        float po = o1.x - linkToCenter2.transform.position.x;
                        Vector3 o2 = linkToCenter2.transform.position;
                        float pv = o2.y - linkToCenter1.transform.position.y;
                        shapesH.transform.localScale = new Vector3(po * 100f, 1, 1);
                        shapesV.transform.localScale = new Vector3(1, pv * 100f, 1);
                        gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                        linkToCenter2.transform.localPosition = new Vector3(0, pv, 0);
                    }
                }
                else if (mlType == "040_chm_RuanGuan")
                {
                    // Only end 1 is linked here, so the whole piece is translated. For example,
                    // end 1 at x 0.1 with a target of 0.12 moves the root by +0.02.
                    Vector3 from = linkToCenter1.transform.position;
                    Vector3 to = lt.linkByProperty.position + lt.relativePosition;
                    gmeObjMain.transform.position += to - from;
                }
                else if (mlType == "bolo")
                {
                    // When a bolo is also linked to a straight piece, end 1 moves on its own and
                    // the arms are rebuilt. The straight link's relativePosition is then
                    // recomputed so that link matches the new root.
                    Lab3D.LinkedTo lt2 = Lab3D.FindLinkedToByType(labObj, "040_chm_RuanGuan");
                    if (lt2 != null)
                    {
                        linkToCenter1.transform.position = lt.linkByProperty.position + lt.relativePosition;
                        Vector3 o1 = linkToCenter1.transform.position;
                        float po = o1.x - linkToCenter2.transform.position.x;
                        Vector3 o2 = linkToCenter2.transform.position;
                        float pv = o2.y - linkToCenter1.transform.position.y;
                        shapesH.transform.localScale = new Vector3(po * 100f, 1, 1);
                        shapesV.transform.localScale = new Vector3(1, pv * 100f, 1);
                        gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                        linkToCenter2.transform.localPosition = new Vector3(0, pv, 0);
                        lt2.relativePosition = gmeObjMain.transform.position - lt2.linkByProperty.position;
                    }
                    else
                    {
                        Vector3 from = linkToCenter1.transform.position;
                        Vector3 to = lt.linkByProperty.position + lt.relativePosition;
                        gmeObjMain.transform.position += to - from;
                    }
                }
                // If the end was being dragged when it got linked, Lab3D.isMouseCtrlButton is set.
                // The end is then made unpickable until it is unlinked.
                if (linkToCenter1.layer == LayerMask.NameToLayer("LabSelect"))
                {
                    Lab3D.isMouseCtrlButton = true;
                }
                linkToCenter1.GetComponent<Collider>().enabled = false;
                linkToCenter1.layer = LayerMask.NameToLayer("LabObject");
				continue;
			} 
			if (lt.linkToProperty.linkNameSW == "LinkToCenter2") {
                if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter1") != null)
                {
                    // With end 1 also linked, only end 2 is moved. For the bolo form the root
                    // takes end 2's x and end 1 is placed back at (po, 0, 0); a straight piece is
                    // reshaped from these ends in the next Update.
                    linkToCenter2.transform.position = lt.linkByProperty.position + lt.relativePosition;
                    if (mlType == "bolo")
                    {
                        Vector3 o1 = linkToCenter1.transform.position;
                        float po = o1.x - linkToCenter2.transform.position.x;
                        Vector3 o2 = linkToCenter2.transform.position;
                        float pv = o2.y - linkToCenter1.transform.position.y;
                        shapesV.transform.localScale = new Vector3(1, pv * 100f, 1);
                        shapesH.transform.localScale = new Vector3(po * 100f, 1, 1);
                        gmeObjMain.transform.position = new Vector3(linkToCenter2.transform.position.x, gmeObjMain.transform.position.y, gmeObjMain.transform.position.z);
                        linkToCenter1.transform.localPosition = new Vector3(po, 0, 0);
                    }
                }
                else
                {
                    // Only end 2 is linked here, so the whole piece is translated by end 2's
                    // offset from its target.
                    Vector3 from = linkToCenter2.transform.position;
                    Vector3 to = lt.linkByProperty.position + lt.relativePosition;
                    gmeObjMain.transform.position += to - from;
                }
                if (linkToCenter2.layer == LayerMask.NameToLayer("LabSelect"))
                {
                    Lab3D.isMouseCtrlButton = true;
                }
                linkToCenter2.GetComponent<Collider>().enabled = false;
                linkToCenter2.layer = LayerMask.NameToLayer("LabObject");
				continue;
			}
		}
	}

	private void Update() {
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        // While the whole piece is being dragged, gravity is turned off and the body is put to
        // sleep with zero velocity. Otherwise the stored flags are restored and only the vertical
        // velocity is kept; for example, (0.2, -0.5, 0.1) becomes (0, -0.5, 0).
        if (gmeObjMain.layer == LayerMask.NameToLayer("LabSelect") && Lab3D.mouseState == 1)
        {
            if (rb != null)
            {
                rb.useGravity = false;
                rb.isKinematic = false;
                rb.Sleep();
                rb.velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else if (rb != null)
        {
            rb.useGravity = labObj.isUseGravity;
            rb.isKinematic = labObj.isKinematic;
            rb.WakeUp();
            rb.velocity = new Vector3(0f, rb.velocity.y, 0f);
        }

		if (mlType == "040_chm_RuanGuan") {
            // Both end controls switch to type 2 while the piece is linked to another straight
            // piece, and back to type 1 otherwise.
            if (Lab3D.FindLinkedToByType(labObj, "040_chm_RuanGuan") != null)
            {
                Lab3D.FindTCByGameObject(linkToCenter1).type = 2;
                Lab3D.FindTCByGameObject(linkToCenter2).type = 2;
            }
            else
            {
                if (Lab3D.FindTCByGameObject(linkToCenter1) != null)
                {
                    Lab3D.FindTCByGameObject(linkToCenter1).type = 1;
                }
                if (Lab3D.FindTCByGameObject(linkToCenter2) != null)
                {
                    Lab3D.FindTCByGameObject(linkToCenter2).type = 1;
                }
            }

            // A dragged end is held at a height of at least 0.005. When the whole piece is
            // dragged, it is lifted by the lower end's shortfall instead; for example, ends at
            // 0.002 and 0.01 raise the root by 0.003.
            if (linkToCenter1.layer == LayerMask.NameToLayer("LabSelect") && Lab3D.mouseState == 1 && linkToCenter1.transform.position.y < 0.005f)
            {
                linkToCenter1.transform.position = new Vector3(linkToCenter1.transform.position.x, 0.005f, linkToCenter1.transform.position.z);
            }
            else if (linkToCenter2.layer == LayerMask.NameToLayer("LabSelect") && Lab3D.mouseState == 1 && linkToCenter2.transform.position.y < 0.005f)
            {
                linkToCenter2.transform.position = new Vector3(linkToCenter2.transform.position.x, 0.005f, linkToCenter2.transform.position.z);
            }
            else if ((linkToCenter1.transform.position.y <= 0.005f || linkToCenter2.transform.position.y <= 0.005f)
                && gmeObjMain.layer == LayerMask.NameToLayer("LabSelect") && Lab3D.mouseState == 1)
            {
                if (linkToCenter1.transform.position.y < linkToCenter2.transform.position.y)
                {
                    gmeObjMain.transform.position += new Vector3(0f, -linkToCenter1.transform.position.y + 0.005f, 0f);
                }
                else
                {
                    gmeObjMain.transform.position += new Vector3(0f, -linkToCenter2.transform.position.y + 0.005f, 0f);
                }
            }

            // The drawn length never falls below 0.03. For example, ends 0.01 apart are drawn, and
            // redrawn below, as 0.03 long.
            float length = Vector3.Distance(linkToCenter1.transform.position, linkToCenter2.transform.position);
            if (length < 0.03f)
            {
                length = 0.03f;
            }
            Vector3 ap1 = linkToCenter1.transform.position;
            Vector3 ap2 = linkToCenter2.transform.position;
            // Gives the angle of the vector from end 2 to end 1 in the XY plane. The later cos and
            // sin calls use it to place an end at that angle.
            float rad = Math3D.XYToRad(ap1.x - ap2.x, ap1.y - ap2.y);
            // This converts radians to degrees; after snapping, rad is converted back, so the
            // redrawn end follows the snapped angle.
            float deg = 57.295776f * rad;
            // Snapping applies only while at least one end is unlinked. Any angle within 3 degrees
            // of 0, 90, 180, 270 or 360 snaps; for example, 92.5 becomes 90 and 358 becomes 0
            // through the 360 test, while 85 is left alone.
            if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter1") == null
                || Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter2") == null)
            {
                if (Mathf.Abs(deg) < 3f) { deg = 0f; }
                else if (Mathf.Abs(deg - 90f) < 3f) { deg = 90f; }
                else if (Mathf.Abs(deg - 180f) < 3f) { deg = 180f; }
                else if (Mathf.Abs(deg - 270f) < 3f) { deg = 270f; }
                else if (Mathf.Abs(deg - 360f) < 3f) { deg = 0f; }
            }
            rad = deg / 180f * Mathf.PI;
            // The x scale is the length times 100, so a length of 0.05 gives a scale of 5. The
            // rotation is reset before turning about z, so the shape points along the angle.
            shapesH.transform.localScale = new Vector3(length * 100f, 1f, 1f);
            shapesH.transform.rotation = Quaternion.identity;
            shapesH.transform.Rotate(0f, 0f, deg);

            // The dragged end is redrawn at the clamped length and snapped angle from the other
            // end, unless it is linked through "huan" (end 1) or "xiaoponiuhua" (end 2). For
            // example, end 2 at (0, 0) and end 1 dragged to (0.02, 0.0005) gives about 1.4
            // degrees, which snaps to 0, and a length of about 0.02, which becomes 0.03, so end 1
            // is placed at (0.03, 0).
            if (linkToCenter1.layer == LayerMask.NameToLayer("LabSelect") && Lab3D.mouseState == 1
                && Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "huan") == null)
            {
                linkToCenter1.transform.position = new Vector3(
                    linkToCenter2.transform.position.x + length * Mathf.Cos(rad),
                    linkToCenter2.transform.position.y + length * Mathf.Sin(rad),
                    linkToCenter1.transform.position.z);
            }
            else if (linkToCenter2.layer == LayerMask.NameToLayer("LabSelect") && Lab3D.mouseState == 1
                && Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "xiaoponiuhua") == null)
            {
                linkToCenter2.transform.position = new Vector3(
                    linkToCenter1.transform.position.x - length * Mathf.Cos(rad),
                    linkToCenter1.transform.position.y - length * Mathf.Sin(rad),
                    linkToCenter2.transform.position.z);
            }

            // The shape is centred between the ends in x and y and takes its depth from end 2.
            shapesH.transform.position = new Vector3(
                (linkToCenter1.transform.position.x + linkToCenter2.transform.position.x) / 2f,
                (linkToCenter1.transform.position.y + linkToCenter2.transform.position.y) / 2f,
                linkToCenter2.transform.position.z);

            // Once the shape drifts off the root by more than 1e-05 in x or y (or on the first
            // update), the offset is taken off both ends and added to the root, which moves the
            // pivot onto the shape's centre. The ends are turned by deg - 90 so their local up
            // axis points along the piece.
            Vector3 shapeLocal = shapesH.transform.localPosition;
            if (isFirstUpdate || Mathf.Abs(shapeLocal.x) > 1e-05 || Mathf.Abs(shapeLocal.y) > 1e-05)
            {
                Vector3 offset = shapesH.transform.localPosition;
                linkToCenter1.transform.localPosition -= offset;
                linkToCenter2.transform.localPosition -= offset;
                linkToCenter1.transform.rotation = Quaternion.identity;
                linkToCenter1.transform.Rotate(0f, 0f, deg - 90f);
                linkToCenter2.transform.rotation = Quaternion.identity;
                linkToCenter2.transform.Rotate(0f, 0f, deg - 90f);
                gmeObjMain.transform.position += offset;
                shapesH.transform.localPosition = Vector3.zero;
                // Each end's local depth is zeroed, so the ends stay in the root's plane.
                linkToCenter1.transform.localPosition = new Vector3(linkToCenter1.transform.localPosition.x, linkToCenter1.transform.localPosition.y, 0f);
                linkToCenter2.transform.localPosition = new Vector3(linkToCenter2.transform.localPosition.x, linkToCenter2.transform.localPosition.y, 0f);
                // Links to straight pieces get the same offset added to their relativePosition, to
                // match the moved root.
                for (int i = 0; i < labObj.linkedTos.Count; i++)
                {
                    if (labObj.linkedTos[i].linkToProperty.linkType == "040_chm_RuanGuan")
                    {
                        labObj.linkedTos[i].relativePosition += offset;
                    }
                }
            }

            // Only when the ends share x (within 1e-05) does the straight-piece link point open
            // up, and its y range then runs from the lower end to the upper end. For example, ends
            // at local y 0.04 and -0.04 give a range of -0.04 to 0.04. Otherwise the point is
            // disabled.
            if (Mathf.Abs(linkToCenter1.transform.position.x - linkToCenter2.transform.position.x) < 1e-05)
            {
                Lab3D.LinkToProperty lbp = Lab3D.FindLinkedToPropertyByType(labObj, "040_chm_RuanGuan");
                lbp.isEnable = true;
                if (linkToCenter1.transform.position.y > linkToCenter2.transform.position.y)
                {
                    lbp.rangeMin.y = linkToCenter2.transform.localPosition.y;
                    lbp._rangeMin.y = linkToCenter2.transform.localPosition.y;
                    lbp.rangeMax.y = linkToCenter1.transform.localPosition.y;
                    lbp._rangeMax.y = linkToCenter1.transform.localPosition.y;
                }
                else
                {
                    lbp.rangeMin.y = linkToCenter1.transform.localPosition.y;
                    lbp._rangeMin.y = linkToCenter1.transform.localPosition.y;
                    lbp.rangeMax.y = linkToCenter2.transform.localPosition.y;
                    lbp._rangeMax.y = linkToCenter2.transform.localPosition.y;
                }
            }
            else
            {
                Lab3D.FindLinkedToPropertyByType(labObj, "040_chm_RuanGuan").isEnable = false;
            }
		}
		else if (mlType == "bolo") {
            // po is the horizontal arm (end 1 x minus end 2 x) and pv is the vertical arm (end 2 y
            // minus end 1 y). Both stay 0 until they are computed below.
            float po = 0f;
            float pv = 0f;
            // Only end 2's control changes type here, because the bolo form locks only end 2 while
            // linked to a straight piece.
            if (Lab3D.FindLinkedToByType(labObj, "040_chm_RuanGuan") != null)
            {
                Lab3D.FindTCByGameObject(linkToCenter2).type = 2;
            }
            else if (Lab3D.FindTCByGameObject(linkToCenter2) != null)
            {
                Lab3D.FindTCByGameObject(linkToCenter2).type = 1;
            }

            // Same floor rule as the straight form, except that it is checked without testing
            // mouseState.
            if (linkToCenter1.layer == LayerMask.NameToLayer("LabSelect") && linkToCenter1.transform.position.y < 0.005f)
            {
                linkToCenter1.transform.position = new Vector3(linkToCenter1.transform.position.x, 0.005f, linkToCenter1.transform.position.z);
            }
            else if (linkToCenter2.layer == LayerMask.NameToLayer("LabSelect") && linkToCenter2.transform.position.y < 0.005f)
            {
                linkToCenter2.transform.position = new Vector3(linkToCenter2.transform.position.x, 0.005f, linkToCenter2.transform.position.z);
            }
            else if (linkToCenter1.transform.position.y <= 0.005f || linkToCenter2.transform.position.y <= 0.005f)
            {
                if (linkToCenter1.transform.position.y < linkToCenter2.transform.position.y)
                {
                    gmeObjMain.transform.position += new Vector3(0f, -linkToCenter1.transform.position.y + 0.005f, 0f);
                }
                else
                {
                    gmeObjMain.transform.position += new Vector3(0f, -linkToCenter2.transform.position.y + 0.005f, 0f);
                }
            }

            // The world positions of both ends are captured before the root moves, so they can be
            // put back if the root has to shift.
            Vector3 ys1 = linkToCenter1.transform.position;
            Vector3 ys2 = linkToCenter2.transform.position;
            if (linkToCenter1.layer == LayerMask.NameToLayer("LabSelect") && Lab3D.mouseState == 1)
            {
                // Each arm is held to a length of at least 0.03 and keeps its sign. An arm of
                // exactly 0 becomes -0.03.
                po = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                pv = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                if (Mathf.Abs(po) < 0.03f)
                {
                    po = po > 0f ? 0.03f : -0.03f;
                }
                shapesH.transform.localScale = new Vector3(po * 100f, 1f, 1f);
                // When the vertical arm is too short, the root is placed so the corner sits 0.03
                // (signed) from end 2, and both ends are returned to where they were.
                if (Mathf.Abs(pv) < 0.03f)
                {
                    pv = pv > 0f ? 0.03f : -0.03f;
                    shapesV.transform.localScale = new Vector3(1f, pv * 100f, 1f);
                    gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, linkToCenter2.transform.position.y - pv, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.position = ys1;
                    linkToCenter2.transform.position = ys2;
                }
                else
                {
                    // Otherwise the corner takes end 1's height and both ends are rebuilt as pure
                    // arms. Links to straight pieces are shifted by however far the root moved.
                    shapesV.transform.localScale = new Vector3(1f, pv * 100f, 1f);
                    Vector3 oldPosition = gmeObjMain.transform.position;
                    gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.localPosition = new Vector3(po, 0f, 0f);
                    linkToCenter2.transform.localPosition = new Vector3(0f, pv, 0f);
                    for (int i = 0; i < labObj.linkedTos.Count; i++)
                    {
                        if (labObj.linkedTos[i].linkToProperty.linkType == "040_chm_RuanGuan")
                        {
                            labObj.linkedTos[i].relativePosition += gmeObjMain.transform.position - oldPosition;
                        }
                    }
                }
            }
            else if (linkToCenter2.layer == LayerMask.NameToLayer("LabSelect") && Lab3D.mouseState == 1)
            {
                // Mirrors the end 1 case. Here the horizontal arm is clamped, and the corner is
                // placed 0.03 (signed) from end 1 in x.
                po = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                pv = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                if (Mathf.Abs(pv) < 0.03f)
                {
                    pv = pv > 0f ? 0.03f : -0.03f;
                }
                shapesV.transform.localScale = new Vector3(1f, pv * 100f, 1f);
                if (Mathf.Abs(po) < 0.03f)
                {
                    po = po > 0f ? 0.03f : -0.03f;
                    shapesH.transform.localScale = new Vector3(po * 100f, 1f, 1f);
                    gmeObjMain.transform.position = new Vector3(linkToCenter1.transform.position.x - po, linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.position = ys1;
                    linkToCenter2.transform.position = ys2;
                }
                else
                {
                    shapesH.transform.localScale = new Vector3(po * 100f, 1f, 1f);
                    gmeObjMain.transform.position = new Vector3(linkToCenter2.transform.position.x, gmeObjMain.transform.position.y, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.localPosition = new Vector3(po, 0f, 0f);
                    linkToCenter2.transform.localPosition = new Vector3(0f, pv, 0f);
                }
            }
            else
            {
                // With no end dragged, the shape scales decide where the ends go. For example, a
                // shapesH x scale of 6 puts end 1 at local x 0.06, which reverses the factor of
                // 100 used when the arms are drawn.
                po = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                pv = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                linkToCenter1.transform.localPosition = new Vector3(shapesH.transform.localScale.x / 100f, 0f, 0f);
                linkToCenter2.transform.localPosition = new Vector3(0f, shapesV.transform.localScale.y / 100f, 0f);
            }

            // The straight-piece link range covers the vertical arm on the side it points to. A
            // shapesV y scale of 5 gives -0.05 to 0, and a scale of -5 gives 0 to 0.05.
            foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
            {
                if (ltp.linkType != "040_chm_RuanGuan")
                {
                    continue;
                }
                if (shapesV.transform.localScale.y < 0f)
                {
                    ltp.rangeMin.y = 0f;
                    ltp.rangeMax.y = -shapesV.transform.localScale.y * 0.01f;
                    ltp._rangeMin.y = 0f;
                    ltp._rangeMax.y = -shapesV.transform.localScale.y * 0.01f;
                }
                else
                {
                    ltp.rangeMin.y = -shapesV.transform.localScale.y * 0.01f;
                    ltp.rangeMax.y = 0f;
                    ltp._rangeMin.y = -shapesV.transform.localScale.y * 0.01f;
                    ltp._rangeMax.y = 0f;
                }
            }

            // The corner piece is rotated for the quadrant given by the arm signs. If either arm
            // is exactly 0, no case matches and the last rotation stays.
            if (po > 0f && pv < 0f)
            {
                sphereHalf.transform.rotation = Quaternion.identity;
                sphereHalf.transform.Rotate(-90f, 0f, 0f);
            }
            else if (po > 0f && pv > 0f)
            {
                sphereHalf.transform.localRotation = Quaternion.identity;
                sphereHalf.transform.Rotate(90f, 0f, 0f);
            }
            else if (po < 0f && pv < 0f)
            {
                sphereHalf.transform.rotation = Quaternion.identity;
                sphereHalf.transform.Rotate(0f, 90f, -90f);
            }
            else if (po < 0f && pv > 0f)
            {
                sphereHalf.transform.localRotation = Quaternion.identity;
                sphereHalf.transform.Rotate(90f, 180f, 0f);
            }
		}

        // The fittings at each end are shown only while that end is linked to something. The
        // cylinder alone is also shown when something is linked to that end from outside.
        if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter1") != null)
        {
            cylinder1.GetComponent<Renderer>().enabled = true;
            sphere1.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            cylinder1.GetComponent<Renderer>().enabled = false;
            sphere1.GetComponent<Renderer>().enabled = false;
        }
        if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter2") != null)
        {
            cylinder2.GetComponent<MeshRenderer>().enabled = true;
            sphere2.GetComponent<MeshRenderer>().enabled = true;
        }
        else
        {
            cylinder2.GetComponent<MeshRenderer>().enabled = false;
            sphere2.GetComponent<MeshRenderer>().enabled = false;
        }
        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "LinkToCenter1") != null)
        {
            cylinder1.GetComponent<Renderer>().enabled = true;
        }
        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "LinkToCenter2") != null)
        {
            cylinder2.GetComponent<Renderer>().enabled = true;
        }
        // The bolo cylinders are moved to the side of the arm's direction, at ±0.667 in local y.
        if (mlType == "bolo")
        {
            if (linkToCenter1.transform.localPosition.x > 0f)
            {
                cylinder1.transform.localPosition = new Vector3(0f, 0.667f, 0f);
            }
            else
            {
                cylinder1.transform.localPosition = new Vector3(0f, -0.667f, 0f);
            }
            if (linkToCenter2.transform.localPosition.y > 0f)
            {
                cylinder2.transform.localPosition = new Vector3(0f, -0.667f, 0f);
            }
            else
            {
                cylinder2.transform.localPosition = new Vector3(0f, 0.667f, 0f);
            }
        }

        // The shape meshes are drawn only while the piece is selected or while
        // Lab3D.isAlwaysShowShadow is set.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("LabSelect"))
        {
            if (mlType == "040_chm_RuanGuan")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = true;
            }
            else if (mlType == "bolo")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = true;
                shapeV.GetComponent<MeshRenderer>().enabled = true;
            }
        }
        else
        {
            if (mlType == "040_chm_RuanGuan")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = false;
            }
            else if (mlType == "bolo")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = false;
                shapeV.GetComponent<MeshRenderer>().enabled = false;
            }
        }

        // The link points are refreshed before Lab3D settles links and the piece follows them.
        // They are refreshed again after FixPosition, so the published points match the final
        // pose.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Each bubble emitter sits at its end, so bubbles leave from the end's current position.
        gmeParticleQiPaoTypeC1.transform.localPosition = linkToCenter1.transform.localPosition;
        gmeParticleQiPaoTypeC2.transform.localPosition = linkToCenter2.transform.localPosition;
        isFirstUpdate = false;
    }

    private void LateUpdate()
    {
        // Saves the ends (and, for bolo, the arm scales) into the same slots that Start restores
        // from.
        labObj.vector3Dates[0] = linkToCenter1.transform.localPosition;
        labObj.vector3Dates[1] = linkToCenter2.transform.localPosition;
        if (mlType == "bolo")
        {
            labObj.vector3Dates[2] = shapesH.transform.localScale;//水平位移（模拟形变量）
            labObj.vector3Dates[3] = shapesV.transform.localScale;//垂直位移（模拟形变量）
        }
        // The start speed follows the angle between the two emitters. For example, an angle of π/2
        // gives -0.05, and a level pair gives 0.
        Vector3 q1 = gmeParticleQiPaoTypeC1.transform.position;
        Vector3 q2 = gmeParticleQiPaoTypeC2.transform.position;
        float angle = Math3D.XYToRad(q1.x - q2.x, q1.y - q2.y);
        psQiPaoTypeC1.startSpeed = -0.05f * Mathf.Sin(angle);
        psQiPaoTypeC2.startSpeed = -0.05f * Mathf.Sin(angle);

        // Each pipe entry can name this piece on side 1, side 2 or both, and each matching side is
        // handled on its own.
        foreach (ChemCommon.LogicDaoGuan ld in ChemCommon.logicDaoGuans)
        {
            if (ld.daoGuan1 == labObj)
            {
                LabObjectChem chemObj1 = ld.labObj1 as LabObjectChem;
                ParticleSystem ps1;
                ParticleSystem.EmissionModule em1;
                // A LinkNO of 1 uses end 1's emitter, and any other value uses end 2's.
                if (ld.daoGuan1LinkNO == 1)
                {
                    ps1 = psQiPaoTypeC1;
                    em1 = emQiPaoTypeC1;
                }
                else
                {
                    ps1 = psQiPaoTypeC2;
                    em1 = emQiPaoTypeC2;
                }
                if (chemObj1 != null)
                {
                    // Outside edit station 1 the bubbles are paused. If the end is not under
                    // liquid, emission stops but the existing particles are still kept inside the
                    // vessel. If the vessel holds more than 0.1 of liquid (all_yeti_tiji), bubbles
                    // are emitted; otherwise every particle is cleared.
                    if (Lab3D.iEditStation != 1)
                    {
                        ps1.Pause();
                    }
                    else if (!ld.isUnderLiquid1)
                    {
                        ps1.Stop();
                        QiPaoXiuZhengDG(ps1, chemObj1);
                    }
                    else if (chemObj1.chemContainer.all_yeti_tiji > 0.1f)
                    {
                        // The pending gas is scaled by the vessel's temperature over the standard
                        // temperature and by the standard pressure over the vessel's pressure.
                        // Whole multiples of 0.06544985 are emitted as bubbles, and the remainder
                        // is kept. Example: bubbles = 3.4 emits 3 and leaves 0.4/3.4 of the stored
                        // value. At most 6 bubbles are emitted per frame, but the full whole part
                        // is still removed from the store.
                        float volume = ld.daoGuan1LinkNO == 1 ? labObj.floatDates[0] : labObj.floatDates[1];
                        volume = volume * (chemObj1.chemContainer.wenduK / Lab3D.standardT) / (chemObj1.chemContainer.fPa / Lab3D.standardAP);
                        float bubbles = volume / 0.06544985f;
                        int emitCount = (int)bubbles;
                        if (bubbles > 1f)
                        {
                            if (ld.daoGuan1LinkNO == 1)
                            {
                                labObj.floatDates[0] = labObj.floatDates[0] * (bubbles - emitCount) / bubbles;
                            }
                            else
                            {
                                labObj.floatDates[1] = labObj.floatDates[1] * (bubbles - emitCount) / bubbles;
                            }
                            if (emitCount > 6)
                            {
                                emitCount = 6;
                            }
                            Math3D.intVar1 += emitCount;
                            ps1.Emit(emitCount);
                        }
                        // A zero rate means the system adds nothing on its own, so only Emit
                        // creates bubbles.
                        em1.rate = new ParticleSystem.MinMaxCurve(0f);
                        ps1.Play();
                        QiPaoXiuZhengDG(ps1, chemObj1);
                    }
                    else
                    {
                        ps1.Stop();
                        ps1.Clear();
                    }
                }
                else if (ld.labObj1 == null)
                {
                    // With nothing on this side, any bubbles left over are cleared.
                    ps1.Stop();
                    ps1.Clear();
                }
                else if (ld.labObj1.name.StartsWith("ShuiCao"))
                {
                    // The pause here does not skip the emission step below.
                    if (Lab3D.iEditStation != 1)
                    {
                        ps1.Pause();
                    }
                    // For this vessel only the temperature ratio is applied. For example, 0.2 at
                    // equal temperatures gives about 3.06 bubbles, so 3 are emitted and the stored
                    // value drops to about 0.0037.
                    float volume = ld.daoGuan1LinkNO == 1 ? labObj.floatDates[0] : labObj.floatDates[1];
                    volume *= Lab3D.environmentT / Lab3D.standardT;
                    float bubbles = volume / 0.06544985f;
                    int emitCount = (int)bubbles;
                    if (bubbles > 1f)
                    {
                        if (ld.daoGuan1LinkNO == 1)
                        {
                            labObj.floatDates[0] = labObj.floatDates[0] * (bubbles - emitCount) / bubbles;
                        }
                        else
                        {
                            labObj.floatDates[1] = labObj.floatDates[1] * (bubbles - emitCount) / bubbles;
                        }
                        if (emitCount > 6)
                        {
                            emitCount = 6;
                        }
                        Math3D.intVar1 += emitCount;
                        ps1.Emit(emitCount);
                    }
                    em1.rate = new ParticleSystem.MinMaxCurve(0f);
                    ps1.Play();
                    QiPaoXiuZhengDGInShuiCao(ps1, ld.labObj1);
                }
            }

            if (ld.daoGuan2 == labObj)
            {
                // Mirrors the side-1 handling, using labObj2, isUnderLiquid2 and daoGuan2LinkNO.
                LabObjectChem chemObj2 = ld.labObj2 as LabObjectChem;
                ParticleSystem ps2;
                ParticleSystem.EmissionModule em2;
                if (ld.daoGuan2LinkNO == 1)
                {
                    ps2 = psQiPaoTypeC1;
                    em2 = emQiPaoTypeC1;
                }
                else
                {
                    ps2 = psQiPaoTypeC2;
                    em2 = emQiPaoTypeC2;
                }
                if (chemObj2 != null)
                {
                    if (Lab3D.iEditStation != 1)
                    {
                        ps2.Pause();
                    }
                    else if (!ld.isUnderLiquid2)
                    {
                        ps2.Stop();
                        QiPaoXiuZhengDG(ps2, chemObj2);
                    }
                    else if (chemObj2.chemContainer.all_yeti_tiji > 0.1f)
                    {
                        float volume = ld.daoGuan2LinkNO == 1 ? labObj.floatDates[0] : labObj.floatDates[1];
                        volume = volume * (chemObj2.chemContainer.wenduK / Lab3D.standardT) / (chemObj2.chemContainer.fPa / Lab3D.standardAP);
                        float bubbles = volume / 0.06544985f;
                        int emitCount = (int)bubbles;
                        if (bubbles > 1f)
                        {
                            if (ld.daoGuan2LinkNO == 1)
                            {
                                labObj.floatDates[0] = labObj.floatDates[0] * (bubbles - emitCount) / bubbles;
                            }
                            else
                            {
                                labObj.floatDates[1] = labObj.floatDates[1] * (bubbles - emitCount) / bubbles;
                            }
                            if (emitCount > 6)
                            {
                                emitCount = 6;
                            }
                            ps2.Emit(emitCount);
                        }
                        em2.rate = new ParticleSystem.MinMaxCurve(0f);
                        ps2.Play();
                        QiPaoXiuZhengDG(ps2, chemObj2);
                    }
                    else
                    {
                        ps2.Stop();
                        ps2.Clear();
                    }
                }
                else if (ld.labObj2 == null)
                {
                    ps2.Stop();
                    ps2.Clear();
                }
                else if (ld.labObj2.name.StartsWith("ShuiCao"))
                {
                    if (Lab3D.iEditStation != 1)
                    {
                        ps2.Pause();
                    }
                    float volume = ld.daoGuan2LinkNO == 1 ? labObj.floatDates[0] : labObj.floatDates[1];
                    volume *= Lab3D.environmentT / Lab3D.standardT;
                    float bubbles = volume / 0.06544985f;
                    int emitCount = (int)bubbles;
                    if (bubbles > 1f)
                    {
                        if (ld.daoGuan2LinkNO == 1)
                        {
                            labObj.floatDates[0] = labObj.floatDates[0] * (bubbles - emitCount) / bubbles;
                        }
                        else
                        {
                            labObj.floatDates[1] = labObj.floatDates[1] * (bubbles - emitCount) / bubbles;
                        }
                        if (emitCount > 6)
                        {
                            emitCount = 6;
                        }
                        ps2.Emit(emitCount);
                    }
                    em2.rate = new ParticleSystem.MinMaxCurve(0f);
                    ps2.Play();
                    QiPaoXiuZhengDGInShuiCao(ps2, ld.labObj2);
                }
            }
        }
    }

    /// <summary>
    /// Keeps bubbles inside the other object's box, working in that object's local space. Each
    /// particle drifts outward from the emitter, is removed above y 0.056, is held inside ±0.092 in
    /// x and ±0.063 in z, and cannot sink below 0.005 plus the margin.
    /// </summary>
    private void QiPaoXiuZhengDGInShuiCao(ParticleSystem ps, LabObject otherLabObj)
    {
        Vector3 origin = otherLabObj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
        // The buffer is sized to the current particle count, so GetParticles fills all of it.
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
        int count = ps.GetParticles(particles);

        for (int i = 0; i < count; i++)
        {
            Vector3 local = otherLabObj.gmeObj.transform.InverseTransformPoint(particles[i].position);
            float px = local.x;
            float py = local.y;
            float pz = local.z;
            float margin = 0.0025f;
            float dx = px - origin.x;
            float dz = pz - origin.z;
            float distance = Mathf.Sqrt(dx * dx + dz * dz);
            float direction = Math3D.XYToRad(dx, dz);
            // Each frame the outward spread grows by 0.01 per second. For example, a bubble 0.01
            // from the emitter with a deltaTime of 0.02 moves out to 0.0102.
            distance += 0.01f * Time.deltaTime;
            px = origin.x + distance * Mathf.Cos(direction);
            pz = origin.z + distance * Mathf.Sin(direction);

            if (py > 0.056f)
            {
                // A particle is removed by moving it far away and setting its remaining lifetime
                // to zero.
                particles[i].position = new Vector3(0f, 1000f, 0f);
                particles[i].remainingLifetime = 0f;
                continue;
            }

            // A bubble past a wall is put back the margin inside it; for example, x -0.1 becomes
            // -0.0895. Values between 0.0895 and 0.092 are left alone.
            if (px < -0.092f)
            {
                px = -0.092f + margin;
            }
            else if (px > 0.092f)
            {
                px = 0.092f - margin;
            }
            if (pz < -0.063f)
            {
                pz = -0.063f + margin;
            }
            else if (pz > 0.063f)
            {
                pz = 0.063f - margin;
            }
            // On the floor the vertical velocity is zeroed so the bubble stops sinking.
            if (py < 0.005f + margin)
            {
                py = 0.005f + margin;
                particles[i].velocity = new Vector3(particles[i].velocity.x, 0f, particles[i].velocity.z);
            }
            particles[i].position = otherLabObj.gmeObj.transform.TransformPoint(new Vector3(px, py, pz));
        }
        ps.SetParticles(particles, count);
    }

    /// <summary>
    /// Keeps bubbles inside the other vessel's outline. HRStep pairs a height in column 0 with a
    /// radius in column 1, and the allowed radius at any height is interpolated between rows. Rows
    /// must rise in height, and hrCount must be at least 1. The isDaoZhi branch removes bubbles
    /// below the cut plane and caps them at the top row. The other branch removes bubbles above the
    /// plane tilted by oldQingDaoDeg and floors them at the first row.
    /// </summary>
    private void QiPaoXiuZhengDG(ParticleSystem ps, LabObjectChem otherLabobj)
    {
        Vector3 origin = otherLabobj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
        ParticleSystem.Particle[] array = new ParticleSystem.Particle[ps.particleCount];
        int count = ps.GetParticles(array);
        float margin = 0.0025f;
        float[,] hrStep = otherLabobj.labRongQi.HRStep;
        int hrCount = otherLabobj.labRongQi.HRCount;

        if (otherLabobj.labRongQi.isDaoZhi)
        {
            for (int i = 0; i < count; i++)
            {
                Vector3 local = otherLabobj.gmeObj.transform.InverseTransformPoint(array[i].position);
                float py = local.y;
                float px = local.x;
                float pz = local.z;
                float dx = px - origin.x;
                float dz = pz - origin.z;
                float distance = Mathf.Sqrt(dx * dx + dz * dz);
                float direction = Math3D.XYToRad(dx, dz);
                distance += 0.01f * Time.deltaTime;
                px = origin.x + distance * Mathf.Cos(direction);
                pz = origin.z + distance * Mathf.Sin(direction);

                // Bubbles whose y minus the margin is below the cut plane's height are removed.
                if (py - margin < otherLabobj.labRongQi.cutPlanePosition.y)
                {
                    array[i].position = new Vector3(0f, 1000f, 0f);
                    array[i].remainingLifetime = 0f;
                    continue;
                }
                // At the top row a bubble is pinned just under that height, and its radius is
                // limited by row 0's radius minus the margin. Its vertical velocity is zeroed.
                if (py + margin > hrStep[hrCount - 1, 0])
                {
                    float dist = Mathf.Sqrt(px * px + pz * pz);
                    float angle = Math3D.XYToRad(px, pz);
                    float limit = hrStep[0, 1] - margin;
                    Vector3 point;
                    if (dist > limit)
                    {
                        point = new Vector3(limit * Mathf.Cos(angle), hrStep[hrCount - 1, 0] - margin, limit * Mathf.Sin(angle));
                    }
                    else
                    {
                        point = new Vector3(px, hrStep[hrCount - 1, 0] - margin, pz);
                    }
                    array[i].position = otherLabobj.gmeObj.transform.TransformPoint(point);
                    array[i].velocity = new Vector3(array[i].velocity.x, 0f, array[i].velocity.z);
                    continue;
                }
                // The radius is clamped using the band that contains py. For example, rows (0,
                // 0.02) and (0.1, 0.03) with py 0.04 give a fraction of 0.4 and a limit of 0.02 +
                // 0.004 - 0.0025 = 0.0215. The radius is measured from the vessel's axis, not from
                // the emitter.
                float dist2 = Mathf.Sqrt(px * px + pz * pz);
                float angle2 = Math3D.XYToRad(px, pz);
                bool isPlaced = false;
                for (int j = 0; j < hrCount - 1; j++)
                {
                    if (py >= hrStep[j, 0] && py < hrStep[j + 1, 0])
                    {
                        float limit = hrStep[j, 1] + (1f - (hrStep[j + 1, 0] - py) / (hrStep[j + 1, 0] - hrStep[j, 0])) * (hrStep[j + 1, 1] - hrStep[j, 1]) - margin;
                        if (dist2 > limit)
                        {
                            array[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(limit * Mathf.Cos(angle2), py, limit * Mathf.Sin(angle2)));
                            isPlaced = true;
                        }
                        break;
                    }
                }
                // A bubble inside its limit, or outside every band, keeps its spread position.
                if (!isPlaced)
                {
                    array[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(px, py, pz));
                }
            }
        }
        else
        {
            // The tilt turns the removal test into a plane through the cut-plane point with normal
            // (sin, cos) in x and y. Bubbles beyond that plane minus the margin are removed.
            float tiltRad = otherLabobj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;
            for (int i = 0; i < count; i++)
            {
                Vector3 local = otherLabobj.gmeObj.transform.InverseTransformPoint(array[i].position);
                float py = local.y;
                float px = local.x;
                float pz = local.z;
                float dx = px - origin.x;
                float dz = pz - origin.z;
                float distance = Mathf.Sqrt(dx * dx + dz * dz);
                float direction = Math3D.XYToRad(dx, dz);
                distance += 0.01f * Time.deltaTime;
                px = origin.x + distance * Mathf.Cos(direction);
                pz = origin.z + distance * Mathf.Sin(direction);

                if (px * Mathf.Sin(tiltRad) + py * Mathf.Cos(tiltRad) > -margin + otherLabobj.labRongQi.cutPlanePosition.y * Mathf.Cos(tiltRad) + otherLabobj.labRongQi.cutPlanePosition.x * Mathf.Sin(tiltRad))
                {
                    array[i].position = new Vector3(0f, 1000f, 0f);
                    array[i].remainingLifetime = 0f;
                    continue;
                }
                // Below the first row plus the margin, a bubble is lifted onto that height, its
                // radius is limited by row 0, and its vertical velocity is zeroed.
                if (py < hrStep[0, 0] + margin)
                {
                    float dist = Mathf.Sqrt(px * px + pz * pz);
                    float angle = Math3D.XYToRad(px, pz);
                    float limit = hrStep[0, 1] - margin;
                    Vector3 point;
                    if (dist > limit)
                    {
                        point = new Vector3(limit * Mathf.Cos(angle), hrStep[0, 0] + margin, limit * Mathf.Sin(angle));
                    }
                    else
                    {
                        point = new Vector3(px, hrStep[0, 0] + margin, pz);
                    }
                    array[i].position = otherLabobj.gmeObj.transform.TransformPoint(point);
                    array[i].velocity = new Vector3(array[i].velocity.x, 0f, array[i].velocity.z);
                    continue;
                }
                float dist2 = Mathf.Sqrt(px * px + pz * pz);
                float angle2 = Math3D.XYToRad(px, pz);
                bool isPlaced = false;
                for (int j = 0; j < hrCount - 1; j++)
                {
                    if (py >= hrStep[j, 0] && py < hrStep[j + 1, 0])
                    {
                        // This uses the same per-band interpolation as the upright branch.
                        float limit = hrStep[j, 1] + (1f - (hrStep[j + 1, 0] - py) / (hrStep[j + 1, 0] - hrStep[j, 0])) * (hrStep[j + 1, 1] - hrStep[j, 1]) - margin;
                        if (dist2 > limit)
                        {
                            array[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(limit * Mathf.Cos(angle2), py, limit * Mathf.Sin(angle2)));
                            isPlaced = true;
                        }
                        break;
                    }
                }
                if (!isPlaced)
                {
                    array[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(px, py, pz));
                }
            }
        }
        // Writes back only the count that GetParticles returned.
        ps.SetParticles(array, count);
    }
}
