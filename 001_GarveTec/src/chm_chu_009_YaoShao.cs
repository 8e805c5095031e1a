/*
 * Runs a Unity interaction in which this object picks up "h2o" at YaoPing and pours 5 g of it into
 * the _ShiGuang container. Touching YaoPing tweens the object to the "h2o" anchor. OnTriggerStay
 * then shows _gmeYan as the loaded marker, and Update lifts the object back up. Touching _ShiGuang
 * while it is tilted moves the object to its "head" anchor. Staying there rotates the tip and
 * starts the transfer, which Update runs at 5 g per second while shrinking _gmeYan.
 * Lab3D.mouseState is set to 0 whenever a move tween starts, and whether _gmeYan is active decides
 * which branch each callback takes.
 */
using System.Collections.Generic;
using UnityEngine;

public class chm_chu_009_YaoShao : MonoBehaviour
{
	public GameObject YaoPing;

	public GameObject _ShiGuang;

	public GameObject _XiKouPingGai;

	/// <summary>
	/// Set in Start by matching _ShiGuang against Lab3D.labObjs, so any value assigned in the
	/// inspector is replaced.
	/// </summary>
	public LabObjectChem labShiGuan;

	public LabObjectChem labZenvanoMengSuanJia;

	/// <summary>
	/// Reference point on this object; its distance to the anchors gates the trigger, pickup and
	/// delivery steps.
	/// </summary>
	private GameObject _Link;

	private GameObject _LinkByCenter1;

	private GameObject _LinkByCenter2;

	/// <summary>
	/// Active means loaded; its scale shows how much of the 5 g is still to be delivered.
	/// </summary>
	private GameObject _gmeYan;

	private GameObject YsPos;

	private GameObject YsMovepos;

	/// <summary>
	/// Timestamps taken while docked at "head" and loaded; the first entry after a clear starts the
	/// transfer.
	/// </summary>
	private List<float> _time = new List<float>();

	/// <summary>
	/// While set, Update lifts the object toward _LinkByCenter1's height.
	/// </summary>
	private bool _shangSheng;

	public int stepnum = 0;

	private bool _isAdding;

	/// <summary>
	/// Grams counted as delivered in the current transfer; the transfer stops at 5.
	/// </summary>
	private float fAdded;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void Start()
	{
		this._Link = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "linksbCenter");
		this._LinkByCenter1 = Lab3D.GetChildGameObjectStartsWith(this.YaoPing, "linksb");
		this._LinkByCenter2 = Lab3D.GetChildGameObjectStartsWith(this.YaoPing, "h2o");
		this._gmeYan = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "gmeYan");
		this.YsPos = Lab3D.GetChildGameObjectStartsWith(this._ShiGuang, "head");
		this.YsMovepos = Lab3D.GetChildGameObjectStartsWith(this._ShiGuang, "heihdddheihei");
		this._gmeYan.SetActive(false);
		base.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		// Gives the target container a reaction speed of 2 and turns dissolving on, and gives the
		// source container 80 g of "h2o" with its menu turned off.
		foreach (LabObject labObject in Lab3D.labObjs)
		{
			if (labObject.gmeObj == this._ShiGuang)
			{
				this.labShiGuan = (labObject as LabObjectChem);
				this.labShiGuan.chemContainer.fanYingSpeed = 2f;
				this.labShiGuan.chemContainer.isDissolving = true;
			}
			if (labObject.gmeObj == this.YaoPing)
			{
				this.labZenvanoMengSuanJia = (labObject as LabObjectChem);
				this.labZenvanoMengSuanJia.chemContainer.AddYP_By_g("h2o", 80f);
				this.labZenvanoMengSuanJia.isMenuEnable = false;
			}
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void Update()
	{
		// When the object has the "Colliderfalse" layer and mouseState is 1, an empty object tilts
		// to -80 degrees on z, while a loaded one keeps a solid collider.
		if (base.gameObject.layer == LayerMask.NameToLayer("Colliderfalse") && Lab3D.mouseState == 1 && !this._gmeYan.activeSelf)
		{
			base.transform.localEulerAngles = new Vector3(0f, 0f, -80f);
			Lab3D.GetChildGameObjectStartsWith(base.gameObject, "shuihujinangtou").transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		}
		if (base.gameObject.layer == LayerMask.NameToLayer("Colliderfalse") && Lab3D.mouseState == 1 && this._gmeYan.activeSelf)
		{
			base.GetComponent<BoxCollider>().isTrigger = false;
		}
		// Becomes a trigger only when its reference point is within 0.01 in x of the YaoPing
		// anchor and above it, so the pickup can register.
		if (Mathf.Abs(this._Link.transform.position.x - this._LinkByCenter1.transform.position.x) < 0.01f && this._Link.transform.position.y > this._LinkByCenter1.transform.position.y && !this._gmeYan.activeSelf)
		{
			base.GetComponent<BoxCollider>().isTrigger = true;
		}
		// Example at deltaTime 0.02: 0.1 g per frame; at fAdded 4.95 the step is cut to 0.05, so
		// exactly 5 g arrives and adding stops.
		if (this._isAdding)
		{
			float fStep = 5f * Time.deltaTime;
			if (this.fAdded + fStep >= 5f)
			{
				fStep = 5f - this.fAdded;
				this._isAdding = false;
			}
			this.labShiGuan.chemContainer.AddYP_By_g("h2o", fStep);
			this.fAdded += 5f * Time.deltaTime;
			if (this._isAdding)
			{
				// Linear shrink: at fAdded 2.5 the scale is 0.5.
				float scale = (5f - this.fAdded) / 5f;
				this._gmeYan.transform.localScale = new Vector3(scale, scale, scale);
			}
			else
			{
				this._gmeYan.transform.Find("gmeYanChild").gameObject.SetActive(false);
				this._gmeYan.SetActive(false);
				// Tilts back upright only if the x angle reads exactly 45 or 315.
				if (base.transform.localEulerAngles == new Vector3(45f, 0f, 0f) || base.transform.localEulerAngles == new Vector3(315f, 0f, 0f))
				{
					iTween.RotateTo(base.gameObject, new Vector3(0f, 0f, 0f), 1f);
				}
			}
		}
		// The rise stops once the object reaches the anchor height.
		if (base.transform.position.y >= this._LinkByCenter1.transform.position.y)
		{
			this._shangSheng = false;
		}
		if (this._shangSheng && base.transform.position.y < this._LinkByCenter1.transform.position.y)
		{
			// Moves by (c2.y - c1.y)/0.2 per second and subtracts it; when c2 lies below c1 this
			// raises the object and covers the gap in 0.2 s.
			float y = base.transform.position.y - (this._LinkByCenter2.transform.position.y - this._LinkByCenter1.transform.position.y) / 0.2f * Time.deltaTime;
			base.transform.position = new Vector3(base.transform.position.x, y, base.transform.position.z);
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void OnTriggerEnter(Collider other)
	{
		// Pickup starts only from step 0, while empty, and while nothing is linked to the YaoPing
		// container; scale is reset so the shrink starts from 1.
		if (other.transform.name == this.YaoPing.name && this.stepnum == 0 && !this._gmeYan.activeSelf && this.labZenvanoMengSuanJia.linkedBys.Count == 0)
		{
			this._gmeYan.transform.localScale = new Vector3(1f, 1f, 1f);
			iTween.MoveTo(base.gameObject, this._LinkByCenter2.transform.position, 1.5f);
			Lab3D.mouseState = 0;
		}
		// A "glasscup" contact while empty removes 5 g of "h2o" from the YaoPing container.
		if (other.transform.name == "glasscup" && !this._gmeYan.activeSelf && this.labZenvanoMengSuanJia.linkedBys.Count == 0)
		{
			this.ZenvanoMengSuanJia();
		}
		if (other.transform.name == this._ShiGuang.name && this._gmeYan.activeSelf)
		{
			Vector3 localEulerAngles = this._ShiGuang.transform.localEulerAngles;
			// Only tilts of 45 to 90 or 270 to 315 degrees on z start a delivery; each range sets
			// its own tip orientation before the move to "head".
			if (localEulerAngles.z >= 45f && localEulerAngles.z <= 90f)
			{
				base.transform.localEulerAngles = this._ShiGuang.transform.localEulerAngles - new Vector3(0f, 0f, 90f);
				Lab3D.GetChildGameObjectStartsWith(base.gameObject, "shuihujinangtou").transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				this._ShiGuang.GetComponent<CapsuleCollider>().isTrigger = true;
				iTween.MoveTo(base.gameObject, this.YsPos.transform.position, 1.5f);
			}
			else if (localEulerAngles.z >= 270f && localEulerAngles.z <= 315f)
			{
				base.transform.localEulerAngles = this._ShiGuang.transform.localEulerAngles - new Vector3(0f, 0f, 90f);
				Lab3D.GetChildGameObjectStartsWith(base.gameObject, "shuihujinangtou").transform.localEulerAngles = new Vector3(0f, 180f, 180f);
				this._ShiGuang.GetComponent<CapsuleCollider>().isTrigger = true;
				iTween.MoveTo(base.gameObject, this.YsPos.transform.position, 1.5f);
			}
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void OnTriggerStay(Collider other)
	{
		// Exact equality holds once the MoveTo tween has finished at the "h2o" anchor.
		if (other.transform.name == this.YaoPing.name && base.transform.position.y == this._LinkByCenter2.transform.position.y)
		{
			this._shangSheng = true;
			this._gmeYan.SetActive(true);
			this.stepnum = 1;
		}
		// In the same call as the check above, a stepnum of 1 is reset to 0 and the upright
		// rotation starts.
		if (other.transform.name == this.YaoPing.name && this.stepnum == 1)
		{
			iTween.RotateTo(base.gameObject, new Vector3(0f, 0f, 0f), 1f);
			this.stepnum = 0;
		}
		// Keeps the object at or above y 0.155 and at z 0 while it touches _XiKouPingGai.
		if (other.transform.name == this._XiKouPingGai.name && base.transform.position.y < 0.155f)
		{
			base.transform.position = new Vector3(base.transform.position.x, 0.155f, 0f);
		}
		if (other.name != this._ShiGuang.name)
		{
			return;
		}
		if (Vector3.Distance(this._Link.transform.position, this.YsPos.transform.position) <= 0.001f)
		{
			if (this._gmeYan.activeSelf)
			{
				this._time.Add(Time.time);
				// Compares the last timestamp with the first, which is true on the first entry
				// after a clear, so each docking starts one transfer.
				if (this._time[this._time.Count - 1] - this._time[0] <= 0f)
				{
					this._isAdding = true;
					this.fAdded = 0f;
				}
				Vector3 localEulerAngles = this._ShiGuang.transform.localEulerAngles;
				if ((localEulerAngles.z >= 45f && localEulerAngles.z <= 90f) || (localEulerAngles.z >= 270f && localEulerAngles.z <= 315f))
				{
					GameObject gmeTip = base.transform.Find("shuihujinangtou").gameObject;
					// An x of exactly 0 is first nudged to -1, which Unity reads back as 359, so
					// the greater-than-280 test can run.
					if (gmeTip.transform.localEulerAngles.x == 0f)
					{
						Vector3 tipAngles = gmeTip.transform.localEulerAngles;
						gmeTip.transform.localEulerAngles = new Vector3(tipAngles.x - 1f, tipAngles.y, tipAngles.z);
					}
					if (gmeTip.transform.localEulerAngles.x > 280f)
					{
						Vector3 tipAngles = gmeTip.transform.localEulerAngles;
						// From 359 down to 280 is 79 degrees, and 79 / 52.666668 gives a swing of
						// 1.5 s.
						gmeTip.transform.localEulerAngles = new Vector3(tipAngles.x - Time.deltaTime * 52.666668f, tipAngles.y, tipAngles.z);
					}
				}
			}
			else
			{
				// When it arrives empty at "head", it moves on to the second anchor and clears the
				// timestamps so the next load can start a new transfer.
				iTween.MoveTo(base.gameObject, this.YsMovepos.transform.position, 1.5f);
				Lab3D.mouseState = 0;
				this._time.Clear();
			}
		}
		// Once it is empty and more than 0.044 away from _ShiGuang, the tip swings back at the
		// same rate until it reaches 359 degrees.
		if (!this._gmeYan.activeSelf && Vector3.Distance(this._Link.transform.position, this._ShiGuang.transform.position) > 0.044f)
		{
			GameObject gmeTip = base.transform.Find("shuihujinangtou").gameObject;
			if (gmeTip.transform.localEulerAngles.x < 359f)
			{
				Vector3 tipAngles = gmeTip.transform.localEulerAngles;
				gmeTip.transform.localEulerAngles = new Vector3(tipAngles.x + Time.deltaTime * 52.666668f, tipAngles.y, tipAngles.z);
			}
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void OnTriggerExit(Collider other)
	{
		if (other.transform.name == this.YaoPing.name)
		{
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void OnCollisionEnter(Collision other)
	{
		// Keeps the object on the z = 0 plane after any collision.
		base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, 0f);
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void fun(Vector3 value)
	{
		base.gameObject.transform.position = value;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void ZenvanoMengSuanJia()
	{
		// Turns 5 g into the container's unit by dividing by the catalog fenziliang for "h2o"; if
		// that were 18, about 0.278 is taken from every "h2o" entry, and the container is
		// refreshed after each one.
		for (int i = 0; i < this.labZenvanoMengSuanJia.chemContainer.yp.Count; i++)
		{
			if (this.labZenvanoMengSuanJia.chemContainer.yp[i].symbol == "h2o")
			{
				ChemYP chemYP = ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("h2o")];
				float fMol = 5f / chemYP.fenziliang;
				this.labZenvanoMengSuanJia.chemContainer.yp_mol[i] -= fMol;
				LabRongQi.UpdateChemContainer(this.labZenvanoMengSuanJia.chemContainer, 0f);
			}
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private float YeMian(LabObjectChem labObj)
	{
		float fRad;
		if (labObj.labRongQi.isForceDeg)
		{
			fRad = labObj.labRongQi.forceDeg * Mathf.Deg2Rad;
		}
		else
		{
			fRad = labObj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;
		}
		// Projects the cut-plane position onto the tilt angle: at 0 degrees this returns its y,
		// and at 90 degrees its x.
		return labObj.labRongQi.cutPlanePosition.y * Mathf.Cos(fRad) + labObj.labRongQi.cutPlanePosition.x * Mathf.Sin(fRad);
	}
}
