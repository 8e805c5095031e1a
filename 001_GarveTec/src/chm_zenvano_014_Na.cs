/*
 * Runs a small lab object that reacts once it sits inside a container below that container's
 * cut-plane height. It then plays sound and particles, floats just under the surface, and adds
 * "Product" to the container. After 3 seconds of that it wanders in random tweened hops while
 * shrinking, and finally plays fire and deactivates. Awake registers a LabObject record with
 * Lab3D, Start applies that record to the transform, and Update runs the reaction followed by the
 * link and limit pipeline. LateUpdate keeps the object inside the radius limitR that Update
 * computes.
 */
using UnityEngine;

public partial class chm_zenvano_014_Na : MonoBehaviour
{
	private LabObject labObj;

	/// <summary>
	/// Original local scale from Awake; Update subtracts scale / scaleTime per second of movement,
	/// so with scaleTime 10 the object loses 10% of its original size each second.
	/// </summary>
	private Vector3 scale;

	private Vector3 newPosition;

	private Vector3 lastPosition;

	private Vector3 direction;

	public float scaleTime;

	/// <summary>
	/// Duration of one random hop, re-rolled every frame in the range 0.4 to 0.6 seconds.
	/// </summary>
	private float moveOneTime;

	public ParticleSystem psFire;

	public ParticleSystem psRed;

	public ParticleSystem psSmoke;

	public ParticleSystem psQiPao;

	private float timer;

	/// <summary>
	/// Seconds since burn-out began; at 0.1 the object deactivates.
	/// </summary>
	private float fireTime;

	private GameObject cube;

	/// <summary>
	/// Maximum horizontal distance from the parent's local origin, recomputed in Update from the
	/// container's HRStep[6,1] and the object's current size.
	/// </summary>
	private float limitR;

	private AudioSource audioSource;

	/// <summary>
	/// Set once any entry in the container's yp list carries the matching name, and never cleared
	/// afterwards.
	/// </summary>
	private bool isContainFenTai;

	private bool startDestory;

	private bool canMove;

	/// <summary>
	/// Counts frames spent below the surface; canMove turns on once it passes 3 seconds.
	/// </summary>
	private float startMoveTimer;

	private void Awake()
	{
		cube = Lab3D.GetChildGameObjectByName(base.gameObject, "Volume");
		audioSource = base.GetComponent<AudioSource>();
		scale = base.transform.localScale;
		// ObjNameNO is post-incremented, so showName uses ObjNameNO - 1 to repeat the same number
		// as the object name.
		base.gameObject.name = "Na-" + Lab3D.ObjNameNO++;
		// The smoke system is detached from this object so it can be positioned in world space on
		// its own.
		psSmoke.transform.SetParent(null);
		labObj = new LabObject();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		labObj.showName = "钠-" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;
		labObj.prefabName = string.Empty;
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The desktop bounds are inset by 0.08 on x and 0.04 on z, and the upper y bound is raised
		// by 1000 so height is effectively unlimited.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f, Lab3D.labScene.desktopMax.y + 1000f, Lab3D.labScene.desktopMax.z - 0.04f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		labObj.limitVXType = 1;
		labObj.limitVYType = 1;
		labObj.limitVZType = 1;
		labObj.limitMinVelocity = Vector3.zero;
		labObj.settingDialogName = string.Empty;
		Lab3D.labObjs.Add(labObj);
	}

	private void Start()
	{
		labObj.gmeObj.transform.position = labObj.position0;
		// Rotation is reset to identity first, so Rotate applies eulerAngles0 as an absolute
		// orientation.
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
		// Runs one full Update pass immediately so links and limits hold from the first frame.
		Update();
	}

	private void LateUpdate()
	{
		// Horizontal distance in the parent's local space; for a local position of (3, y, 4) it is
		// 5.
		float distance = Mathf.Sqrt(base.transform.localPosition.x * base.transform.localPosition.x + base.transform.localPosition.z * base.transform.localPosition.z);
		float angle = Math3D.XYToRad(base.transform.localPosition.x, base.transform.localPosition.z);
		// Clamping only applies after Update has switched on the cube's startChange, which means
		// the object is submerged.
		if (distance > limitR && cube.GetComponent<DrawOctahedronSphere>().startChange)
		{
			base.transform.localPosition = new Vector3(limitR * Mathf.Cos(angle), base.transform.localPosition.y, limitR * Mathf.Sin(angle));
			// Orbits a vertical axis through the parent's x and z at the object's own height, at
			// 10 degrees per second.
			base.transform.RotateAround(new Vector3(base.transform.parent.position.x, base.transform.position.y, base.transform.parent.position.z), Vector3.up, 10f * Time.deltaTime);
			if (base.transform.localScale.x <= 0.15f)
			{
				psFire.Play();
				startDestory = true;
			}
		}
		if (startDestory)
		{
			fireTime += Time.deltaTime;
			if (fireTime >= 0.1f)
			{
				psFire.Stop();
				base.gameObject.SetActive(false);
				audioSource.Stop();
				psRed.Stop();
				psSmoke.Stop();
			}
		}
		// Shrinking can overshoot below zero, so the scale is clamped at zero.
		if (base.transform.localScale.x <= 0f)
		{
			base.transform.localScale = Vector3.zero;
		}
		if (psSmoke.isPlaying)
		{
			psSmoke.transform.position = base.transform.position;
			LabRongQi.PSXiuZheng_RS_Smoke(psSmoke);
		}
	}

	private void Update()
	{
		float height;
		// A negative height is treated as being below the container's liquid surface.
		LabObjectChem labObjectChem = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, base.transform.position, out height);
		timer += Time.deltaTime;
		if (labObjectChem != null && base.transform.parent == labObjectChem.gmeObj.transform)
		{
			for (int i = 0; i < labObjectChem.chemContainer.yp.Count; i++)
			{
				if (labObjectChem.chemContainer.yp[i].name == "针筒")
				{
					isContainFenTai = true;
				}
			}
			if (height < 0f)
			{
				cube.GetComponent<DrawOctahedronSphere>().changeOneTime = 0.5f;
				cube.transform.localScale = new Vector3(0.0045f, 0.0045f, 0.0045f);
				cube.GetComponent<DrawOctahedronSphere>().startChange = true;
				if (!audioSource.isPlaying)
				{
					audioSource.Play();
				}
				if (!psSmoke.isPlaying)
				{
					psSmoke.transform.position = base.transform.position;
					psSmoke.Play();
				}
				if (!psQiPao.isPlaying)
				{
					psQiPao.Play();
				}
				// Pins the object 0.0001 below the container's cut plane in world space, so it
				// floats at the surface.
				base.transform.position = new Vector3(base.transform.position.x, labObjectChem.gmeObj.transform.TransformPoint(labObjectChem.labRongQi.cutPlanePosition).y - 0.0001f, base.transform.position.z);
				if (!canMove)
				{
					startMoveTimer += Time.deltaTime;
					if (startMoveTimer > 3f)
					{
						canMove = true;
					}
				}
				// Adds 2e-7 per second, so 10 seconds submerged add 2e-6 of "Product".
				labObjectChem.chemContainer.AddYP("Product", 2e-07f * Time.deltaTime);
				if (isContainFenTai)
				{
					psRed.Play();
					psRed.transform.position = base.transform.position;
				}
				else
				{
					WaringMessage._instance.ShowMessageTiShi("请先把化学容器拿开再清理桌面！");
				}
			}
			if (canMove)
			{
				moveOneTime = Random.Range(0.4f, 0.6f);
				// The 0.001 tolerance lets a hop start when timer is within a hair of the
				// re-rolled duration; the target offset ranges are -0.06 to 0.05 on x and -0.05 to
				// 0.06 on z.
				if (timer >= moveOneTime - 0.001f)
				{
					timer = 0f;
					iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
					{
						"position",
						base.transform.position + new Vector3(Random.Range(-0.06f, 0.05f), 0f, Random.Range(-0.05f, 0.06f)),
						"time",
						moveOneTime,
						"easyType",
						"linear"
					}));
				}
				newPosition = base.transform.position;
				// A zero lastPosition serves as "not yet recorded", so no direction is computed on
				// the first moving frame.
				if (lastPosition != Vector3.zero)
				{
					direction = (newPosition - lastPosition).normalized;
				}
				lastPosition = newPosition;
				base.transform.localScale -= scale / scaleTime * Time.deltaTime;
			}
			// For example, at scale 1 the diameter is 0.009, so limitR becomes HRStep[6,1] -
			// 0.0045.
			float diameter = base.transform.localScale.x * 0.009f;
			limitR = labObjectChem.labRongQi.HRStep[6, 1] - diameter / 2f;
		}
		// While the object is on the Unselectable layer and mouseState is 1, its rigidbody is
		// frozen and a warning is shown unless the parent's name starts with BlueColorObj.
		if (base.gameObject.layer == LayerMask.NameToLayer("Unselectable") && Lab3D.mouseState == 1)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			}
			if (base.gameObject.transform.parent == null || !base.gameObject.transform.parent.name.StartsWith("BlueColorObj"))
			{
				WaringMessage._instance.ShowMessageTiShi("无法将化学物质置入针筒内！");
			}
			base.gameObject.layer = LayerMask.NameToLayer("Unselectable");
		}
		else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
			rigidbody.velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
		}
		// Properties are refreshed, then links are resolved, then limits are applied, then
		// properties are refreshed again, so linked objects read the final clamped position.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	public void UpdateLinkByPropertys()
	{
	}

	/// <summary>
	/// Copies this object's current world position into every outgoing link property, so objects
	/// linked to it can follow it.
	/// </summary>
	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink()
	{
		// Link following is skipped under the same layer and mouseState condition that freezes the
		// rigidbody in Update.
		if (base.gameObject.layer == LayerMask.NameToLayer("Unselectable") && Lab3D.mouseState == 1)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			// Links of any type other than "Link" make the object kinematic and snap it to the
			// linked property's position plus a stored offset.
			if (linkedTo.linkType != "Link")
			{
				if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
					labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Unselectable") || labObj.linkedTos.Count == 1)
			{
				GameObject linkedObject = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObject.transform.position.z);
			}
		}
	}
}
