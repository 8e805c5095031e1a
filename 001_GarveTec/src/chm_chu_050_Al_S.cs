/*
 * Drives a lab container holding water that reacts when its inner point sits in another
 * container's liquid holding the right reagents: it plays a half-speed particle effect and
 * animates fill levels on child renderers. Awake registers the object with Lab3D, sets position
 * and rotation limits and two link properties, and points the particle shape mesh at the body's
 * vertices. Start fills the chemistry container and runs Update once. Each Update resets the first
 * link property from the linked box's liquid height, resolves links and position, finds the
 * enclosing container, then steps startNum through idle, reacting and stopped. While reacting, the
 * particle shape mesh is trimmed to body vertices below a height that follows the liquid level.
 */
using UnityEngine;
using System;

public partial class chm_chu_050_Al_S : MonoBehaviour
{
	/// <summary>
	/// vertices is read from the Body mesh in Awake, and VerticesStart refers to that same array;
	/// the restore check in Update reads the last element of vertices.
	/// </summary>
	Vector3[] vertices, VerticesStart;
	GameObject gmeBody;
	public GameObject gmeIn;
	LabObjectChem labObj;
	int linkToPropertysNum;// 关联物体的联系方式数量

	public GameObject gmeParticleSystem;
	public GameObject GameStart;
	ParticleSystem PsCD;
	float _hieght;
	Mesh mesh;
	Mesh meshStart;
    /// <summary>
    /// Reaction state: 0 idle, 1 reacting, 2 stopped after leaving the liquid. A stopped state
    /// returns to 0 once the object is back in liquid, so the reaction can start again.
    /// </summary>
    int startNum = 0;
    /// <summary>
    /// Liquid height seen on the previous reacting frame; zero means there is no reading yet, so
    /// the first frame's change counts as zero.
    /// </summary>
    float oldLiuideH;
	/// <summary>
	/// Easing angle for the 颜色_00 fill. Awake resets it to zero, and each marked frame adds
	/// littleStep until it clamps at PI/2.
	/// </summary>
	float radStep = Mathf.PI / 2;
    float HradStep = 0;
	/// <summary>
	/// At PI/36 per frame, both sine easings reach 1 after 18 frames.
	/// </summary>
	float littleStep = Mathf.PI / 36;
	/// <summary>
	/// Height margin added above the liquid surface when trimming particle-shape vertices. Update
	/// picks it from liquid-height bands and keeps the last value when the height is at or below
	/// 0.0364.
	/// </summary>
	float _CanShu = 0.09f;
	void Awake()
	{
		// Overrides the field initializers so both fill animations start from sin(0) = 0.
		radStep = 0;
		HradStep = 0;
		littleStep = Mathf.PI / 36;

		gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "Body");
		GameStart = Lab3D.GetChildGameObjectStartsWith(gameObject,"startPoint");
		// The counter is incremented after it is used, so showName below uses ObjNameNO - 1 to
		// show the same number as the name.
		gameObject.name = "TC_boxA" + Lab3D.ObjNameNO++;

		labObj = new LabObjectChem();
		labObj.gmeObj = gameObject;
		labObj.name = gameObject.name;
		labObj.showName = "物体" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;
		labObj.prefabName = "chm_chu_050_Al_S";
		labObj.isFreeObject = true;
		labObj.type = "TC_boxA";
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;

		//limitPXType :=0 :不受影响：限制物体位置的X坐标的大小。属性 limitMinPosition.x 和 limitMaxPosition.x 为物体位置坐标的最大和最小值。 := 1 : 禁止物体移位：连接后的物体位置不能移动。 := 2 : 只能垂直上下的移位：连接后的物体的X和Z坐标不能改变。
		labObj.limitPXType = 2;

		//limitPYType :=0 :不受影响 := 1 : 物体的高度受限制，限制物体位置的Y坐标的大小：属性 limitMinPosition.Y 和 limitMaxPosition.Y 为物体位置坐标的最大和最小值。 := 2 : 物体只能垂直上下的移位：连接后的物体的X和Z坐标不能改变。
		labObj.limitPYType = 2;

		// Z is held the same way as X and Y.
		labObj.limitPZType = 2;

		//数据
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.06719717f, Lab3D.labScene.desktopMin.z);
		// The lowest allowed Y is 0.06719717 above the desktop minimum; X and Z span the desktop
		// bounds.
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);

		//limitEXType :=0 :不受影响 := 1 : 物体的X轴欧拉角受限制：属性 limitMinEulerAngles.x 和 limitMaxEulerAngles.x 为物体的X轴欧拉角的最小和最大值。 := 2 : 物体的X轴不动：物体放入液体后它的X轴的欧拉角保持不变。
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		// Each axis uses type 1, so rotation is checked against Euler bounds whose minimum is zero
		// on every axis.
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

		//-----------------------------------------------------
		Lab3D.LinkToProperty linkToProperty;

		// Entry index 0 is the TC_boxA link. Update replaces this slot every frame, so the order
		// of the two Add calls matters.
		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "TC_boxA";
		linkToProperty.linkNameSW = "chm_chu_050_Al_S";

		linkToProperty.position = gameObject.transform.position;
		linkToProperty.xRevType = 1;
		linkToProperty.zRevType = 1;
		linkToProperty.yRevType = 1;

		linkToProperty.rangeMin.x = 0;
		// -0.126 is the default vertical reach; Update restores it whenever the linked box's
		// liquid is at or below 0.0752.
		linkToProperty.rangeMin.y = -0.126f;
		linkToProperty.rangeMin.z = 0;

		labObj.linkToPropertys.Add(linkToProperty);

		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "TC_boxB";
		linkToProperty.linkNameSW = "chm_chu_050_Al_S";

		linkToProperty.position = gameObject.transform.position;
		linkToProperty.xRevType = 1;
		linkToProperty.zRevType = 1;
		linkToProperty.yRevType = 1;

		linkToProperty.rangeMin = new Vector3(0, 0.07f, 0);

		// The TC_boxB link is matched without a collider-trigger check.
		linkToProperty.isCheckByColliderTrigger = false;

		labObj.linkToPropertys.Add(linkToProperty);
		//----------------------------------------------------------
		//限制
		Lab3D.AddTCBoxA(labObj, "TC_boxA");
		Lab3D.labObjs.Add(labObj);

		// PsCD and gmeParticleSystem refer to the same ParticleSystem. The shape module's mesh is
		// the one Update trims.
		PsCD = gmeParticleSystem.GetComponent<ParticleSystem>();
		ParticleSystem.ShapeModule set = PsCD.shape;
		mesh = set.mesh;

        // The shape mesh starts with the full Body vertex set; Update later parks the vertices
        // that lie above a threshold.
        vertices = gmeBody.GetComponent<MeshFilter>().mesh.vertices;
        VerticesStart = vertices;
        mesh.vertices = vertices;
	}

	void Start()
	{
        // Steps run in this order: container limits, then gas init, then clearing, then one unit
        // of H2O marked with iType 1.
        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.fMaxV = 1.0f;
        labObj.chemContainer.fMaxSolidV = 1.4e-06f;
        LabRongQi.initGasDX(labObj.chemContainer);
        labObj.chemContainer.ClearYP();
		labObj.mass = 0.01f;
        labObj.chemContainer.AddYP("H2O", 1f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("H2O")] = 1;
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
        // Update is called directly so links, parent and particle state are resolved before the
        // first frame.
        Update();
    }

	void Update()
	{
        // The first link property is adjusted only by TC_boxA links whose guid still resolves to
        // an object.
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "TC_boxA")
                continue;

            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
                continue;

            GameObject gmeLink = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
            LabObjectChem labLink = Lab3D.FindLabObjectByGameObject(gmeLink) as LabObjectChem;

            Lab3D.LinkToProperty linkToProperty;

            // Above 0.0752 the reach follows the liquid. For a liquid height of 0.1, the new
            // rangeMin.y is 0.1 - 0.2 = -0.1; otherwise it falls back to -0.126.
            if (labLink != null && labLink.labRongQi.liquidHeight > 0.0752f)
            {
                linkToProperty = new Lab3D.LinkToProperty();
                if (linkToProperty.rangeMin.y == labLink.labRongQi.liquidHeight - 0.2f)
                    continue;

                linkToProperty.linkType = "TC_boxA";
                linkToProperty.linkNameSW = "chm_chu_050_Al_S";
                linkToProperty.position = gameObject.transform.position;
                linkToProperty.xRevType = 1;
                linkToProperty.zRevType = 1;
                linkToProperty.yRevType = 1;
                linkToProperty.rangeMin.x = 0;
                linkToProperty.rangeMin.y = labLink.labRongQi.liquidHeight - 0.2f;
                linkToProperty.rangeMin.z = 0;
                // Replaces slot 0, the TC_boxA entry from Awake; the TC_boxB entry at index 1 is
                // untouched.
                labObj.linkToPropertys[0] = linkToProperty;
            }
            else
            {
                linkToProperty = new Lab3D.LinkToProperty();
                if (linkToProperty.rangeMin.y == -0.126f)
                    continue;

                linkToProperty.linkType = "TC_boxA";
                linkToProperty.linkNameSW = "chm_chu_050_Al_S";
                linkToProperty.position = gameObject.transform.position;
                linkToProperty.xRevType = 1;
                linkToProperty.zRevType = 1;
                linkToProperty.yRevType = 1;
                linkToProperty.rangeMin.x = 0;
                linkToProperty.rangeMin.y = -0.126f;
                linkToProperty.rangeMin.z = 0;
                labObj.linkToPropertys[0] = linkToProperty;
            }
        }

        // Link data is refreshed both before and after FixPosition, so the link properties follow
        // the corrected position in the same frame.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        LabObjectChem lab1 = null;

        string lianjiename = labObj.parentName;
        float liquidHeight = 0;

        // Finds the container that encloses gmeIn's world position; liquidHeight comes back
        // through the out parameter.
        lab1 = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeIn.transform.position, out liquidHeight);

        // Inside a 遮光遮雨棚 object the frame ends here, leaving parent, liquid flag and reaction
        // state as they were.
        if (lab1 != null && lab1.name.StartsWith("遮光遮雨棚"))
        {
            return;
        }

        if (lab1 != null)
        {
            labObj.parentName = lab1.name;
            labObj.chemContainer.parentLabObj = lab1;

            // A positive out height marks the object as not in the parent's liquid; zero or less
            // marks it as in the liquid.
            if (liquidHeight > 0)
            {
                labObj.chemContainer.isInParentLiquid = false;
            }
            else
            {
                labObj.chemContainer.isInParentLiquid = true;

                // Returning to the liquid after a stop rearms the reaction.
                if (startNum == 2)
                {
                    startNum = 0;
                }
            }
        }
        else
        {
            // Outside any container the particles are paused by zeroing playback speed, not
            // stopped.
            if (gmeParticleSystem.GetComponent<ParticleSystem>().isPlaying)
            {
                gmeParticleSystem.GetComponent<ParticleSystem>().playbackSpeed = 0;
            }

            labObj.parentName = string.Empty;
            labObj.chemContainer.parentLabObj = null;
            labObj.chemContainer.isInParentLiquid = false;
            lab1 = null;
        }

        // A change of parent flags the container for a reaction refresh.
        if (lianjiename != labObj.parentName)
        {
            labObj.chemContainer.isAutoFanYingNeedUpdate = true;
        }

        if (labObj.chemContainer.isInParentLiquid)
        {
            if (lab1 != null)
            {
                // Reagent_A is checked before Reagent_C, and each gives the particles a different
                // tint.
                if (lab1.chemContainer.GetYPIndex("Reagent_A") != -1)
                {
                    gmeParticleSystem.GetComponent<Renderer>().material.SetColor("_BaseColor", new Color32(169, 169, 169, 45));

                    if (lab1.chemContainer.GetYPIndex("Reagent_B") != -1)
                    {
                        ParticleSystem particle = gmeParticleSystem.GetComponent<ParticleSystem>();
                        // The effect restarts when stopped or paused, always at half speed.
                        // startNum only moves from 0 to 1 here, so a stopped state of 2 is not
                        // overwritten.
                        if (!particle.isPlaying || particle.playbackSpeed == 0)
                        {
                            if (startNum == 0)
                            {
                                startNum = 1;
                            }

                            gmeParticleSystem.GetComponent<ParticleSystem>().Play();
                            gmeParticleSystem.GetComponent<ParticleSystem>().playbackSpeed = 0.5f;
                        }

                        // The parent's Reagent_B amount is zeroed while the effect runs.
                        if (lab1.chemContainer.yp_mol[lab1.chemContainer.GetYPIndex("Reagent_B")] > 0)
                        {
                            lab1.chemContainer.yp_mol[lab1.chemContainer.GetYPIndex("Reagent_B")] = 0;
                        }
                    }
                }
                else if (lab1.chemContainer.GetYPIndex("Reagent_C") != -1)
                {
                    gmeParticleSystem.GetComponent<Renderer>().material.SetColor("_BaseColor", new Color32(101, 45, 13, 45));

                    if (lab1.chemContainer.GetYPIndex("NaHCO3") != -1)
                    {
                        if (startNum == 0)
                        {
                            startNum = 1;
                        }

                        ParticleSystem particle = gmeParticleSystem.GetComponent<ParticleSystem>();
                        if (!particle.isPlaying || particle.playbackSpeed == 0)
                        {
                            gmeParticleSystem.GetComponent<ParticleSystem>().Play();
                            gmeParticleSystem.GetComponent<ParticleSystem>().playbackSpeed = 0.5f;
                            // Setting _FillLevel to -0.1 marks 颜色_00; the fill animations below
                            // only advance while this marker value is present.
                            Lab3D.GetChildGameObjectStartsWith(this.gameObject, "颜色_00").gameObject.GetComponent<MeshRenderer>().material.SetFloat("_FillLevel", -0.1f);
                        }

                        if (lab1.chemContainer.yp_mol[lab1.chemContainer.GetYPIndex("NaHCO3")] > 0)
                        {
                            lab1.chemContainer.yp_mol[lab1.chemContainer.GetYPIndex("NaHCO3")] = 0;
                        }
                    }
                }
            }
        }
        else if (startNum == 1)
        {
            // Leaving the liquid while reacting stops the reaction.
            startNum = 2;
        }

        // lab1 is non-null here: startNum stays 1 only when isInParentLiquid is true, and that
        // flag is set only when a container was found.
        if (startNum == 1)
        {
            // A height of exactly 0.074 falls into neither branch, so nothing changes on that
            // frame.
            if (lab1.labRongQi.liquidHeight < 0.074f && lab1.labRongQi.liquidHeight > 0)
            {
                float liquidH = lab1.labRongQi.liquidHeight;
                float zz = 0;

                if (oldLiuideH != 0)
                {
                    zz = liquidH - oldLiuideH;
                }

                oldLiuideH = liquidH;

                // For example, a liquid height of 0.05 lies in [0.048152603, 0.0533052) and gives
                // 0.08. Heights up to 0.0364 keep the last value.
                if (lab1.labRongQi.liquidHeight > 0.0364f && lab1.labRongQi.liquidHeight < 0.043f)
                {
                    if (lab1.labRongQi.liquidHeight < 0.0397f)
                        _CanShu = 0.05f;
                    else
                        _CanShu = 0.06f;
                }
                else if (lab1.labRongQi.liquidHeight >= 0.043f && lab1.labRongQi.liquidHeight < 0.0533052f)
                {
                    if (lab1.labRongQi.liquidHeight < 0.048152603f)
                        _CanShu = 0.07f;
                    else
                        _CanShu = 0.08f;
                }
                else if (lab1.labRongQi.liquidHeight >= 0.0533052f && lab1.labRongQi.liquidHeight < 0.06552321f)
                {
                    if (lab1.labRongQi.liquidHeight < 0.059414204f)
                        _CanShu = 0.09f;
                    else
                        _CanShu = 0.1f;
                }
                else if (lab1.labRongQi.liquidHeight >= 0.06552321f)
                {
                    _CanShu = 0.11f;
                }

                // Every body vertex whose z exceeds liquid height plus the container's Y plus
                // _CanShu is parked at (0, 0, -10000). For example, 0.05 + 0.8 + 0.08 = 0.93, so
                // emission comes only from vertices below that level.
                Vector3[] bodyVertices = gmeBody.GetComponent<MeshFilter>().mesh.vertices;

                for (int i = 0; i < mesh.vertexCount; i++)
                {
                    if (bodyVertices[i].z > lab1.labRongQi.liquidHeight + lab1.gmeObj.transform.position.y + _CanShu)
                    {
                        bodyVertices[i].x = 0;
                        bodyVertices[i].y = 0;
                        bodyVertices[i].z = -10000;
                    }
                }

                mesh.vertices = bodyVertices;

                // When the level changed this frame and the last element of vertices is parked,
                // the full body vertex set is restored.
                if (!(Mathf.Abs(zz) < 0.00001f))
                {
                    if (vertices[mesh.vertexCount - 1].z == -10000)
                    {
                        mesh.vertices = gmeBody.GetComponent<MeshFilter>().mesh.vertices;
                    }
                }

                if (lab1.chemContainer.GetYPIndex("Reagent_C") != -1)
                {
                    if (Lab3D.GetChildGameObjectStartsWith(this.gameObject, "颜色_00").gameObject.GetComponent<MeshRenderer>().material.GetFloat("_FillLevel") == -0.1f)
                    {
                        // Eases the fill in over 18 frames. With a liquid height of 0.05, t = 0.05
                        // * 2.5675676 ≈ 0.128, which is reached once the sine hits 1.
                        radStep += littleStep;

                        if (radStep >= Mathf.PI / 2)
                        {
                            radStep = Mathf.PI / 2;
                        }

                        float s = 1 * Mathf.Sin(radStep);
                        float t = lab1.labRongQi.liquidHeight * 2.5675676f;

                        Lab3D.GetChildGameObjectStartsWith(this.gameObject, "颜色_00").gameObject.GetComponent<MeshRenderer>().material.SetFloat("_FillAmount", t * s);
                    }
                }
            }
            else if (lab1.labRongQi.liquidHeight > 0.074f)
            {
                if (lab1.chemContainer.GetYPIndex("Reagent_C") != -1)
                {
                    // Above 0.074 the 颜色_00 fill is held at 0.23. Just below that height the eased
                    // value ends near 0.074 * 2.5675676 = 0.19.
                    if (Lab3D.GetChildGameObjectStartsWith(this.gameObject, "颜色_00").gameObject.GetComponent<MeshRenderer>().material.GetFloat("_FillAmount") != 0.23f)
                    {
                        Lab3D.GetChildGameObjectStartsWith(this.gameObject, "颜色_00").gameObject.GetComponent<MeshRenderer>().material.SetFloat("_FillAmount", 0.23f);
                    }

                    if (!PsCD.isPlaying)
                    {
                        PsCD.Play();
                    }

                    // Compares array references, not contents, before restoring the full vertex
                    // set.
                    if (mesh.vertices != gmeBody.GetComponent<MeshFilter>().mesh.vertices)
                    {
                        mesh.vertices = gmeBody.GetComponent<MeshFilter>().mesh.vertices;
                    }

                    if (Lab3D.GetChildGameObjectStartsWith(this.gameObject, "颜色_00").gameObject.GetComponent<MeshRenderer>().material.GetFloat("_FillLevel") == -0.1f)
                    {
                        // The siphon fill eases in the same way. At a liquid height of 0.1, w =
                        // 0.026 * 1.3966479 + 0.21 ≈ 0.246.
                        HradStep += littleStep;

                        if (HradStep >= Mathf.PI / 2)
                        {
                            HradStep = Mathf.PI / 2;
                        }

                        float v = 1 * (Mathf.Sin(HradStep));
                        float w = (lab1.labRongQi.liquidHeight - 0.074f) * 1.3966479f + 0.21f;

                        Lab3D.GetChildGameObjectStartsWith(this.gameObject, "颜色_虹吸管").gameObject.GetComponent<MeshRenderer>().material.SetFloat("_FillAmount", w * v);
                    }
                }
                else
                {
                    if (mesh.vertices != gmeBody.GetComponent<MeshFilter>().mesh.vertices)
                    {
                        mesh.vertices = gmeBody.GetComponent<MeshFilter>().mesh.vertices;
                    }
                }
            }
        }
        else if (startNum == 2)
        {
            // In the stopped state the particles are paused by setting playback speed to zero.
            if (gmeParticleSystem.GetComponent<ParticleSystem>().isPlaying)
            {
                gmeParticleSystem.GetComponent<ParticleSystem>().playbackSpeed = 0;
            }
        }
    }

	/// <summary>
	/// Empty, so calls to it have no effect.
	/// </summary>
	public void UpdateLinkByPropertys()
	{
	}
	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			// Every link property is placed 0.01 along world X from the object, whichever entry it
			// is.
			linkToProperty.position = labObj.gmeObj.transform.position + new Vector3(0.01f, 0, 0);
        }
	}
	public void UpdateTransFormForLink()
	{
		GameObject gmeLink = null;

		// While the object is carried with mouseState 1, its links do not move it.
		if (gameObject.layer == LayerMask.NameToLayer("carryObj") && Lab3D.mouseState == 1)
			return;

		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType != "property")
			{
				// Non-property links make the body kinematic and pin it at an offset from the
				// linking property's position.
				if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
					labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else
			{
				// Property links only adjust the position when the object is carried or has
				// exactly one link.
				if (labObj.gmeObj.layer != LayerMask.NameToLayer("carryObj") && labObj.linkedTos.Count != 1)
					continue;

				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
				{
					gmeLink = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
					// Only Z is taken from the linked object; X and Y stay as they are.
					labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLink.transform.position.z);
				}
			}
		}
    }
}
