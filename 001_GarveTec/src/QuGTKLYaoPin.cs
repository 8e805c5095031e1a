/*
 * Runs one of two roles chosen by the GameObject's name: the "guankoupin_200" role picks up a
 * CaCO3 object and tilts its children, and the "yp" role places a CaCO3 object into the tube
 * gmeShiGuan. In the guankoupin_200 role, a touch from "yaopin_shiguan_20" sets _NZstate to 1.
 * Update then spawns a copy of CaCO3_YP under NZyp, takes 0.008 mol of CaCO3 from LabGuanKouPin
 * and sets _NZstate to 2. OnTriggerStay releases that copy near the tube. A yp object that reaches
 * the GT child adds 0.01 of CaCO3 to LabShiGuan, pauses time and destroys itself. Update and the
 * trigger callbacks depend on the references Start caches.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class QuGTKLYaoPin : MonoBehaviour
{
	/// <summary>
	/// Local rotation of the spawned copy, recorded when it is parented under NZyp; it is restored
	/// only when _NZstate is 2.
	/// </summary>
	Vector3 Yp_rotate;
	private void Awake()
	{
		if (base.gameObject.name == "yp")
		{
			this.type = "yp";
		}
		else if (base.gameObject.name == "guankoupin_200")
		{
			this.type = "guankoupin_200";
		}
	}

	private void Start()
	{
		this.Shiguan_LieWen = Lab3D.GetChildGameObjectStartsWith(this.gmeShiGuan, "Shiguan_lieWen");
		this.GT = Lab3D.GetChildGameObjectStartsWith(this.gmeShiGuan, "GT");
		this.CaCO3_yp = Lab3D.GetChildGameObjectStartsWith(this.gmeGuanKouPin, "CaCO3_YP");
		if (this.type == "guankoupin_200")
		{
			base.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			this.P1 = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "p1");
			this.P2 = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "P2");
			this.NZyp = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "NZyp");
			this.P1.transform.localEulerAngles = new Vector3(272f, 90f, 270f);
			this.P1.transform.localPosition = new Vector3(0f, -0.000498288f, 0f);
			this.P2.transform.localEulerAngles = new Vector3(272f, 270f, 270f);
		}
		foreach (LabObject labObject in Lab3D.labObjs)
		{
			if (labObject.gmeObj == this.gmeGuanKouPin)
			{
				this.LabGuanKouPin = (labObject as LabObjectChem);
			}
			if (labObject.gmeObj == this.gmeShiGuan)
			{
				this.LabShiGuan = (labObject as LabObjectChem);
			}
		}
	}

	/// <summary>
	/// The name is checked again every frame, so an object renamed after Awake still gets its type.
	/// </summary>
	private void Update()
	{
		if (base.gameObject.name == "yp")
		{
			this.type = "yp";
		}
		else
		{
			if (base.gameObject.name == "guankoupin_200")
			{
				this.type = "guankoupin_200";
			}
		}
		if (this.type == "yp")
		{
			// Runs only when the yp object is parented to the tube and sits at or below the tube's
			// origin height.
			if (base.transform.parent == this.gmeShiGuan.transform && base.transform.position.y <= this.gmeShiGuan.transform.position.y)
			{
				UnityEngine.Debug.Log(base.transform.position);
				if (Mathf.Abs(base.transform.position.x - this.gmeShiGuan.transform.position.x) <= 0.03f)
				{
					// Snapping onto GT and freezing the body makes the equality test below hold on
					// the same frame.
					base.transform.position = this.GT.transform.position;
					base.transform.GetComponent<BoxCollider>().isTrigger = true;
					base.GetComponent<Rigidbody>().useGravity = false;
					base.GetComponent<Rigidbody>().isKinematic = true;
					if (this._NZstate == 2)
					{
						base.transform.localEulerAngles = this.Yp_rotate;
						this._NZstate = 3;
					}
				}
			}
			// Unity's Vector3 == is approximate, so this matches the snapped position. Because the
			// object is destroyed, the 0.01 is added only once.
			if (base.transform.position == this.GT.transform.position)
			{
				this.LabShiGuan.chemContainer.AddYP("CaCO3", 0.01f);
				if (this.gmeShiGuan.transform.localEulerAngles.z == 0f)
				{
					this.Shiguan_LieWen.GetComponent<MeshRenderer>().enabled = true;
					Lab3D.GetChildGameObjectStartsWith(this.gmeShiGuan, "Shiguan_lieWen").gameObject.GetComponent<MeshRenderer>().enabled = false;
					this.TishiText.text = "已经放置完毕，请继续实验";
					// A timeScale of 0 stops physics, but Update keeps running, so the hint stays
					// visible.
					Time.timeScale = 0f;
					UnityEngine.Debug.Log("yp added");
				}
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
		if (this.type == "guankoupin_200")
		{
			// The "yp" child under NZyp is the held copy. When it is absent, the P1/P2 pose at 272
			// degrees is used; when it is present, the 271-degree pose is used.
			if (this.NZyp.transform.Find("yp") == null)
			{
				if (this._NZstate == 1 && this.LabGuanKouPin.linkedBys.Count == 0)
				{
					// The quaternion is built from four random integers in 0..359, so the copy
					// spawns at an arbitrary rotation.
					this.nz_yp = UnityEngine.Object.Instantiate<GameObject>(this.CaCO3_yp, this.NZyp.transform.position, new Quaternion(UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360)));
					this.nz_yp.SetActive(true);
					this.nz_yp.name = "yp";
					this.nz_yp.transform.parent = this.NZyp.transform;
					this.Yp_rotate = this.nz_yp.transform.localEulerAngles;
					for (int i = 0; i < this.LabGuanKouPin.chemContainer.yp.Count; i++)
					{
						if (this.LabGuanKouPin.chemContainer.yp[i].symbol == "CaCO3")
						{
							// Only entries whose symbol is CaCO3 are reduced by 0.008. The
							// container is refreshed after each change.
							this.LabGuanKouPin.chemContainer.yp_mol[i] -= 0.008f;
							LabRongQi.UpdateChemContainer(this.LabGuanKouPin.chemContainer, 0f);
						}
					}
					// Setting state 2 means the copy is spawned and held. OnTriggerStay waits for
					// this value before it will release the copy at the tube.
					this._NZstate = 2;
				}
				this.P1.transform.localEulerAngles = new Vector3(272f, 90f, 270f);
				this.P1.transform.localPosition = new Vector3(0f, -0.000498288f, 0f);
				this.P2.transform.localEulerAngles = new Vector3(272f, 270f, 270f);
			}
			else
			{
				this.P1.transform.localEulerAngles = new Vector3(271f, 90f, 270f);
				this.P1.transform.localPosition = new Vector3(0f, -0.0002f, 0f);
				this.P2.transform.localEulerAngles = new Vector3(271f, 270f, 270f);
			}
			if (this.NZyp.transform.Find("yp") != null)
			{
				// While a copy is held, the source container's capsule collider is off, so the
				// holder can pass through it.
				this.gmeGuanKouPin.GetComponent<CapsuleCollider>().enabled = false;
				if (Vector3.Distance(this.NZyp.transform.position, this.gmeGuanKouPin.transform.position) >= 0.12f && this._NZCanBeRotate)
				{
					// A held copy that is 0.12 or farther from the source, with rotation still
					// allowed, resets the holder to upright.
					base.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				}
			}
			else
			{
				this.gmeGuanKouPin.GetComponent<CapsuleCollider>().enabled = true;
			}
			// While the holder is tilted to z 270, its height is clamped to at least 0.05605631.
			if (base.transform.localEulerAngles == new Vector3(0f, 0f, 270f) && base.transform.position.y < 0.05605631f)
			{
				base.transform.position = new Vector3(base.transform.position.x, 0.05605631f, base.transform.position.z);
			}
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (this.type == "guankoupin_200")
		{
			// Colliders are matched by name, so any object sharing the name triggers the same
			// branch.
			if (other.name == this.gmeGuanKouPin.name)
			{
				if (this.LabGuanKouPin.linkedBys.Count == 0 && this.NZyp.transform.Find("yp") == null)
				{
					base.transform.localEulerAngles = new Vector3(0f, 0f, 270f);
					this._NZCanBeRotate = true;
				}
			}
			else
			{
				if (other.name == "yaopin_shiguan_20")
				{
					this.P1.transform.localEulerAngles = new Vector3(271f, 90f, 270f);
					this.P1.transform.localPosition = new Vector3(0f, -0.0002f, 0f);
					this.P2.transform.localEulerAngles = new Vector3(271f, 270f, 270f);
					if (this.LabGuanKouPin.linkedBys.Count == 0)
					{
						this._NZstate = 1;
					}
				}
				else
				{
					if (other.name == this.gmeShiGuan.name)
					{
						if (this.NZyp.transform.Find("yp") != null)
						{
							this._NZCanBeRotate = false;
							// Tilting to the tube's angles minus 90 on z gives, for a tube at z 0,
							// a z of -90, which Unity stores as 270.
							base.transform.localEulerAngles = this.gmeShiGuan.transform.localEulerAngles - new Vector3(0f, 0f, 90f);
						}
					}
				}
			}
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (this.type == "guankoupin_200")
		{
			if (other.name == this.gmeGuanKouPin.name)
			{
				if (this.NZyp.transform.Find("yp") != null)
				{
					base.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				}
			}
			else
			{
				if (other.name == this.gmeShiGuan.name)
				{
					if (this.NZyp.transform.Find("yp") == null)
					{
						base.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
					}
				}
			}
		}
	}

	private void OnTriggerStay(Collider other)
	{
		if (this.type == "yp")
		{
			if (other.name == this.gmeShiGuan.name)
			{
				// When Lab3D.mouseState is 0, the object becomes solid with gravity. If the
				// position is inside a container, it is then either parented to the tube or frozen
				// again as a kinematic trigger.
				if (Lab3D.mouseState == 0)
				{
					base.GetComponent<BoxCollider>().isTrigger = false;
					base.GetComponent<Rigidbody>().useGravity = true;
					float num;
					if (LabRongQi.WorldPositionInWitchRongQi(base.transform.position, out num) != null)
					{
						if (!this.Shiguan_LieWen.GetComponent<MeshRenderer>().enabled && Lab3D.GetChildGameObjectStartsWith(this.gmeShiGuan, "Shiguan_lieWen").gameObject.GetComponent<MeshRenderer>().enabled)
						{
							base.transform.SetParent(this.gmeShiGuan.transform);
						}
						else
						{
							base.transform.GetComponent<BoxCollider>().isTrigger = true;
							base.GetComponent<Rigidbody>().useGravity = false;
							base.GetComponent<Rigidbody>().isKinematic = true;
						}
					}
				}
				if (Mathf.Abs(base.transform.position.x - this.gmeShiGuan.transform.position.x) <= 0.01f)
				{
					if (base.transform.position.y < this.gmeShiGuan.transform.position.y)
					{
						base.transform.position = this.GT.transform.position;
					}
				}
				// An upright tube (z exactly 0) tests vertical closeness, and a tilted tube tests
				// horizontal closeness. Within 0.01, the object turns back into a trigger.
				if (this.gmeShiGuan.transform.localEulerAngles.z == 0f)
				{
					if (Mathf.Abs(base.transform.position.y - this.gmeShiGuan.transform.position.y) <= 0.01f)
					{
						base.transform.GetComponent<BoxCollider>().isTrigger = true;
					}
				}
				else
				{
					if (Mathf.Abs(base.transform.position.x - this.gmeShiGuan.transform.position.x) <= 0.01f)
					{
						base.transform.GetComponent<BoxCollider>().isTrigger = true;
					}
				}
			}
		}
		if (this.type == "guankoupin_200")
		{
			if (other.name == this.gmeShiGuan.name && this._NZstate == 2 && this.NZyp.transform.Find("yp") != null)
			{
				// Release happens only within 0.12547 of the tube while Lab3D.mouseState is 0.
				// Resetting _NZstate to 0 stops another release until a new copy is spawned.
				if (this.Juli(this.gmeShiGuan.transform.position, this.NZyp.transform.position) < 0.12547f && Lab3D.mouseState == 0)
				{
					this.NZyp.transform.Find("yp").GetComponent<BoxCollider>().isTrigger = false;
					if (!this.Shiguan_LieWen.GetComponent<MeshRenderer>().enabled && Lab3D.GetChildGameObjectStartsWith(this.gmeShiGuan, "Shiguan_lieWen").gameObject.GetComponent<MeshRenderer>().enabled)
					{
						this.NZyp.transform.Find("yp").transform.parent = null;
					}
					this._NZstate = 0;
				}
			}
			if (other.name == this.gmeGuanKouPin.name && this.LabGuanKouPin.linkedBys.Count != 0)
			{
				// While the source container has links, the holder is kept at a height of at least
				// 0.1232.
				if (base.transform.position.y < 0.1231f)
				{
					base.transform.position = new Vector3(base.transform.position.x, 0.1232f, base.transform.position.z);
				}
			}
		}
	}

	/// <summary>
	/// Computes the plain Euclidean distance; for example, (3,4,0) to (0,0,0) gives sqrt(9+16+0) =
	/// 5.
	/// </summary>
	private float Juli(Vector3 start, Vector3 end)
	{
		Vector3 vector = start - end;
		return Mathf.Sqrt(Mathf.Pow(vector.x, 2f) + Mathf.Pow(vector.y, 2f) + Mathf.Pow(vector.z, 2f));
	}

	public GameObject gmeShiGuan;

	public GameObject gmeGuanKouPin;

	public GameObject gmePinGai;

	/// <summary>
	/// Start finds this by matching gmeObj in Lab3D.labObjs. It stays null if no entry matches or
	/// the entry is not a LabObjectChem.
	/// </summary>
	private LabObjectChem LabGuanKouPin;

	private LabObjectChem LabShiGuan;

	private GameObject GT;

	private GameObject CaCO3_yp;

	private GameObject Shiguan_LieWen;

	public Text TishiText;

	private string type;

	private GameObject P1;

	private GameObject P2;

	private GameObject NZyp;

	/// <summary>
	/// Holds 1 after touching "yaopin_shiguan_20", 2 once a copy is spawned, 0 after release, and 3
	/// after a yp object restores its rotation.
	/// </summary>
	private int _NZstate = 0;

	private GameObject nz_yp;

	private bool _IsCaCO3 = false;

	/// <summary>
	/// Set when the holder tilts at the source container and cleared at the tube. While true,
	/// moving away from the source straightens the holder.
	/// </summary>
	private bool _NZCanBeRotate = false;
}
