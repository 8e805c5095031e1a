/*
 * Registers this object as a desktop lab object in Lab3D, then runs a timed effect on an object it
 * touches. OnTriggerEnter accepts an unparented collider whose name starts with "BanLiZhi", stores
 * it as meiTiao and, when that object's LabObject has limitEXType 1, snaps onto it and sets
 * MoCaToMeiTiao. Update then tweens this object and the target's "shape" child, and after more
 * than four seconds sets hasMoCa on the target and clears the state. Every frame ends by syncing
 * link positions and clamping through Lab3D.
 */
using System;
using System.Collections;
using UnityEngine;

public class chm_zenvano_039_ShaZhi : MonoBehaviour
{

	private void Awake()
	{
		base.gameObject.name = "砂纸"+ (Lab3D.ObjNameNO++);
		this.labObj = new LabObjectChem();
		this.labObj.gmeObj = base.gameObject;
		this.labObj.name = base.gameObject.name;
		this.labObj.showName = "砂纸"+ (Lab3D.ObjNameNO - 1);
		this.labObj.parentName = string.Empty;
		this.labObj.prefabName = string.Empty;
		this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
		this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
		this.labObj.position0 = base.transform.position;
		this.labObj.eulerAngles0 = base.transform.eulerAngles;
		this.labObj.scale0 = base.transform.localScale;
		this.labObj.isFreeObject = true;
		this.labObj.isUseGravity = false;
		this.labObj.isCastShadows = true;
		this.labObj.isKinematic = true;
		this.labObj.limitEYType = 1;
		this.labObj.limitEZType = 1;
		this.labObj.limitPXType = 2;
		this.labObj.limitPYType = 2;
		this.labObj.limitPZType = 2;
		this.labObj.limitEXType = 0;
		this.labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		this.labObj.isRigidbody = false;
		Lab3D.AddTCBoxA(this.labObj, "");
		Lab3D.labObjs.Add(this.labObj);
	}

	private void Start()
	{
		// Rebuilds the transform from the values captured in Awake, applying eulerAngles0 as a
		// rotation from identity before the first clamp.
		this.labObj.gmeObj.transform.position = this.labObj.position0;
		this.labObj.gmeObj.transform.rotation = Quaternion.identity;
		this.labObj.gmeObj.transform.Rotate(this.labObj.eulerAngles0);
		this.labObj.gmeObj.transform.localScale = this.labObj.scale0;
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
		// Runs one Update at once, so links and clamping are applied before the first rendered
		// frame.
		this.Update();
	}

	private void Update()
	{
		// Switching limitEXType from 0 to 1 makes this branch run once, so the 0.018 rise of the
		// minimum y is not repeated.
		if (this.labObj.limitEXType == 0 && base.gameObject.layer == LayerMask.NameToLayer("UnInsertObject"))
		{
			this.labObj.limitEXType = 1;
			this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.018f, Lab3D.labScene.desktopMin.z);
		}
		if (this.MoCaToMeiTiao && this.timeToMoCa == 0f)
		{
			Hashtable hashtable = new Hashtable();
			hashtable.Add("position", base.transform.position + new Vector3(0f, 0.03f, 0f));
			hashtable.Add("time", 1f);
			hashtable.Add("", "");
			iTween.MoveTo(base.gameObject, hashtable);
			if (this.shapeMeiTiao != null)
			{
				iTween.ColorTo(this.shapeMeiTiao, new Color(1f, 1f, 1f, 1f), 4f);
			}
		}
		if (this.MoCaToMeiTiao)
		{
			this.meiTiao.layer = LayerMask.NameToLayer("UnInsertObject");
			base.gameObject.layer = LayerMask.NameToLayer("UnInsertObject");
			this.timeToMoCa += Time.deltaTime;
			// The check is strictly greater than 4, and resetting timeToMoCa to 0 afterwards lets
			// OnTriggerEnter accept a new target.
			if (this.timeToMoCa > 4f)
			{
				if (this.meiTiao.GetComponent<chm_zenvano_044_LvTiao>() != null)
				{
					this.meiTiao.GetComponent<chm_zenvano_044_LvTiao>().hasMoCa = true;
				}
				else if (this.meiTiao.GetComponent<chm_zenvano_044_MgTiao>() != null)
				{
					this.meiTiao.GetComponent<chm_zenvano_044_MgTiao>().hasMoCa = true;
				}
				this.MoCaToMeiTiao = false;
				this.meiTiao = null;
				if (base.GetComponent<iTween>() != null)
				{
					iTween.Stop(base.gameObject);
				}
				this.timeToMoCa = 0f;
			}
		}
		// Link properties are refreshed before and after the link and clamp steps, so
		// linkToPropertys end the frame holding the final position.
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(this.labObj);
		this.UpdateTransFormForLink();
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
	}

	public void UpdateLinkByPropertys()
	{
	}

	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in this.labObj.linkToPropertys)
		{
			linkToProperty.position = this.labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink()
	{
		// While this object is on "UnInsertObject" and mouseState is 1, no link moves it.
		if (base.gameObject.layer == LayerMask.NameToLayer("UnInsertObject") && Lab3D.mouseState == 1)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
		{
			if (linkedTo.linkType == "ToJointsLab")
			{
				// For "ToJointsLab" links only z follows the linked object, and only on
				// "UnInsertObject" or when this is the sole link.
				if (this.labObj.gmeObj.layer == LayerMask.NameToLayer("UnInsertObject") || this.labObj.linkedTos.Count == 1)
				{
					GameObject linkedObject = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
					this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, linkedObject.transform.position.z);
				}
			}
			else
			{
				if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
					this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				// Any other link type places this object at the linker's position plus the stored
				// offset, making any Rigidbody kinematic first.
				this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (!other.name.StartsWith("BanLiZhi") || other.transform.parent != null)
		{
			return;
		}
		// Contact counts only when this object is already on "UnInsertObject" and no effect is
		// running.
		if (base.gameObject.layer != LayerMask.NameToLayer("UnInsertObject") || this.timeToMoCa != 0f)
		{
			return;
		}
		this.meiTiao = other.gameObject;
		if (this.meiTiao.GetComponent<chm_zenvano_044_LvTiao>() != null && this.meiTiao.GetComponent<chm_zenvano_044_LvTiao>().hasMoCa)
		{
			return;
		}
		if (this.meiTiao.GetComponent<chm_zenvano_044_MgTiao>() != null && this.meiTiao.GetComponent<chm_zenvano_044_MgTiao>().hasMoCa)
		{
			return;
		}
		this.shapeMeiTiao = Lab3D.GetChildGameObjectByName(this.meiTiao, "shape");
		// No break, so if several entries share the target GameObject the last one is kept.
		foreach (LabObject labObject in Lab3D.labObjs)
		{
			if (labObject.gmeObj == this.meiTiao)
			{
				this.labMeiTiao = labObject;
			}
		}
		if (this.labMeiTiao != null && this.labMeiTiao.limitEXType == 1)
		{
			base.gameObject.layer = LayerMask.NameToLayer("UnInsertObject");
			// Sits 0.01 above the target; Update then moves it 0.03 above this spot over one
			// second.
			base.transform.position = other.transform.position + new Vector3(0f, 0.01f, 0f);
			this.MoCaToMeiTiao = true;
		}
	}

	private LabObject labObj;

	private bool MoCaToMeiTiao;

	private float timeToMoCa;

	private GameObject meiTiao;

	private GameObject shapeMeiTiao;

	private LabObject labMeiTiao;
}
