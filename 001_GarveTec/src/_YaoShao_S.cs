/*
 * Drives a spoon that takes solid from a reagent bottle and tips it into a test tube. Start links
 * the bottle and tube to their chemistry containers and puts 80 g of "SO4" in the bottle. Trigger
 * contacts then move the spoon through the steps. Touching the bottle loads it and shows the "Yan"
 * heap, and touching the bottle cap removes 5 g from the bottle. Docking at the tilted tube makes
 * Update pour 5 g into the tube over about one second. The shared state is _gmeYan.activeSelf,
 * stepnum and _isAdding.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class _YaoShao_S : MonoBehaviour
{
	public GameObject YaoPing;

	public GameObject _ShiGuang;

	public GameObject _XiKouPingGai;

	public LabObjectChem labShiGuan;

	public LabObjectChem labZenvanoMengSuanJia;

	private GameObject _Link;

	private GameObject _LinkByCenter1;

	private GameObject _LinkByCenter2;

	private GameObject _gmeYan;

	private GameObject YsPos;

	private GameObject YsMovepos;

	private List<float> _time = new List<float>();

	private bool _shangSheng;

	public int stepnum;

	private bool _isAdding;

	private float fAdded;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		_Link = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "Link");
		_LinkByCenter1 = Lab3D.GetChildGameObjectStartsWith(YaoPing, "LinkByCenter1");
		_LinkByCenter2 = Lab3D.GetChildGameObjectStartsWith(YaoPing, "LinkByCenter2");
		_gmeYan = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "Yan");
		YsPos = Lab3D.GetChildGameObjectStartsWith(_ShiGuang, "YsPos");
		YsMovepos = Lab3D.GetChildGameObjectStartsWith(_ShiGuang, "YsMove");
		_gmeYan.SetActive(false);
		base.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		// Bottle and tube are matched by GameObject identity, so either container stays null if
		// its object is not registered in Lab3D.labObjs.
		foreach (LabObject labObj in Lab3D.labObjs)
		{
			if (labObj.gmeObj == _ShiGuang)
			{
				labShiGuan = labObj as LabObjectChem;
				labShiGuan.chemContainer.fanYingSpeed = 2f;
				labShiGuan.chemContainer.isDissolving = true;
			}
			if (labObj.gmeObj == YaoPing)
			{
				labZenvanoMengSuanJia = labObj as LabObjectChem;
				labZenvanoMengSuanJia.chemContainer.AddYP_By_g("SO4", 80f);
				labZenvanoMengSuanJia.isMenuEnable = false;
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// While the user holds the spoon with an empty heap, it is tilted -80 degrees about z and
		// the inner piece is reset.
		if (base.gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1 && !_gmeYan.activeSelf)
		{
			base.transform.localEulerAngles = new Vector3(0f, 0f, -80f);
			base.transform.Find("baiKuaiShi4g").localEulerAngles = new Vector3(0f, 0f, 0f);
		}
		if (base.gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1 && _gmeYan.activeSelf)
		{
			GetComponent<BoxCollider>().isTrigger = false;
		}
		Vector3 position = _LinkByCenter1.transform.position;
		// The collider turns into a trigger only when Link is within 0.01 in x of the bottle's
		// upper link point and above it, so that it can enter the bottle.
		if (Mathf.Abs(_Link.transform.position.x - position.x) < 0.01f && _Link.transform.position.y > position.y && !_gmeYan.activeSelf)
		{
			GetComponent<BoxCollider>().isTrigger = true;
		}
		// Pours 5 g at 5 g per second. The last step is trimmed so that the total reaches exactly
		// 5. For example, with fAdded at 4.9 and a step of 0.1, the step stays 0.1 and pouring
		// stops.
		if (_isAdding)
		{
			float step = 5f * Time.deltaTime;
			if (fAdded + step >= 5f)
			{
				step = 5f - fAdded;
				_isAdding = false;
			}
			labShiGuan.chemContainer.AddYP_By_g("SO4", step);
			fAdded += 5f * Time.deltaTime;
			if (_isAdding)
			{
				// The heap shrinks with what is left to pour: after 2.5 g the scale is (5 - 2.5) /
				// 5 = 0.5.
				float scale = (5f - fAdded) / 5f;
				_gmeYan.transform.localScale = new Vector3(scale, scale, scale);
			}
			else
			{
				_gmeYan.transform.Find("yan").gameObject.SetActive(false);
				_gmeYan.SetActive(false);
				if (base.transform.localEulerAngles == new Vector3(45f, 0f, 0f) || base.transform.localEulerAngles == new Vector3(315f, 0f, 0f))
				{
					iTween.RotateTo(base.gameObject, new Vector3(0f, 0f, 0f), 1f);
				}
			}
		}
		if (base.transform.position.y >= _LinkByCenter1.transform.position.y)
		{
			_shangSheng = false;
		}
		if (_shangSheng && base.transform.position.y < _LinkByCenter1.transform.position.y)
		{
			float posY = base.transform.position.y;
			// Moves by (C2.y - C1.y) / 0.2 per second with the sign reversed. When LinkByCenter2
			// is below LinkByCenter1 this raises the spoon, covering the gap in about 0.2 s. The
			// flag is cleared once it reaches C1.
			posY -= (_LinkByCenter2.transform.position.y - _LinkByCenter1.transform.position.y) / 0.2f * Time.deltaTime;
			base.transform.position = new Vector3(base.transform.position.x, posY, base.transform.position.z);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnTriggerEnter(Collider other)
	{
		// Scooping requires stepnum 0, no heap yet and no object linked to the bottle. Mouse
		// control is dropped while iTween lowers the spoon to the lower link point.
		if (other.transform.name == YaoPing.name && stepnum == 0 && !_gmeYan.activeSelf && labZenvanoMengSuanJia.linkedBys.Count == 0)
		{
			_gmeYan.transform.localScale = new Vector3(1f, 1f, 1f);
			iTween.MoveTo(base.gameObject, _LinkByCenter2.transform.position, 1.5f);
			Lab3D.mouseState = 0;
		}
		if (other.transform.name == _XiKouPingGai.name && !_gmeYan.activeSelf && labZenvanoMengSuanJia.linkedBys.Count == 0)
		{
			ZenvanoMengSuanJia();
		}
		if (other.transform.name == _ShiGuang.name && _gmeYan.activeSelf)
		{
			Vector3 localEulerAngles = _ShiGuang.transform.localEulerAngles;
			// The spoon matches the tube's tilt minus 90 degrees only when the tube leans 45 to 90
			// degrees, or 270 to 315 degrees in Unity's 0 to 360 range. The second case also flips
			// the inner piece.
			if (localEulerAngles.z >= 45f && localEulerAngles.z <= 90f)
			{
				base.transform.localEulerAngles = _ShiGuang.transform.localEulerAngles - new Vector3(0f, 0f, 90f);
			}
			else if (localEulerAngles.z >= 270f && localEulerAngles.z <= 315f)
			{
				base.transform.localEulerAngles = _ShiGuang.transform.localEulerAngles - new Vector3(0f, 0f, 90f);
				base.transform.Find("baiKuaiShi4g").localEulerAngles = new Vector3(0f, 180f, 180f);
			}
			_ShiGuang.GetComponent<CapsuleCollider>().isTrigger = true;
			iTween.MoveTo(base.gameObject, YsPos.transform.position, 1.5f);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnTriggerStay(Collider other)
	{
		// Exact float equality: this fires only when the iTween move has ended exactly at
		// LinkByCenter2.
		if (other.transform.name == YaoPing.name && base.transform.position.y == _LinkByCenter2.transform.position.y)
		{
			_shangSheng = true;
			_gmeYan.SetActive(true);
			stepnum = 1;
		}
		// This runs in the same call as the block above, so stepnum returns to 0 after one frame
		// while the spoon is rotated back upright.
		if (other.transform.name == YaoPing.name && stepnum == 1)
		{
			iTween.RotateTo(base.gameObject, new Vector3(0f, 0f, 0f), 1f);
			stepnum = 0;
		}
		if (other.transform.name == _XiKouPingGai.name && base.transform.position.y < 0.155f)
		{
			base.transform.position = new Vector3(base.transform.position.x, 0.155f, 0f);
		}
		if (other.name != _ShiGuang.name)
		{
			return;
		}
		if (Vector3.Distance(_Link.transform.position, YsPos.transform.position) <= 0.06f)
		{
			if (_gmeYan.activeSelf)
			{
				// The difference is zero only for the first sample after the list was cleared, so
				// pouring starts once per docking.
				_time.Add(Time.time);
				if (_time[_time.Count - 1] - _time[0] <= 0f)
				{
					_isAdding = true;
					fAdded = 0f;
				}
				Vector3 localEulerAngles = _ShiGuang.transform.localEulerAngles;
				if ((localEulerAngles.z >= 45f && localEulerAngles.z <= 90f) || (localEulerAngles.z >= 270f && localEulerAngles.z <= 315f))
				{
					GameObject baiKuaiShi = base.transform.Find("baiKuaiShi4g").gameObject;
					if (baiKuaiShi.transform.localEulerAngles.x == 0f)
					{
						// Nudging from 0 to -1 makes Unity report about 359, which lets the > 280
						// check below take over.
						baiKuaiShi.transform.localEulerAngles = new Vector3(baiKuaiShi.transform.localEulerAngles.x - 1f, baiKuaiShi.transform.localEulerAngles.y, baiKuaiShi.transform.localEulerAngles.z);
					}
					if (baiKuaiShi.transform.localEulerAngles.x > 280f)
					{
						// At 52.666668 degrees per second the inner piece turns the 79 degrees
						// from 359 to 280 in 1.5 s.
						baiKuaiShi.transform.localEulerAngles = new Vector3(baiKuaiShi.transform.localEulerAngles.x - Time.deltaTime * 52.666668f, baiKuaiShi.transform.localEulerAngles.y, baiKuaiShi.transform.localEulerAngles.z);
					}
				}
			}
			else
			{
				iTween.MoveTo(base.gameObject, YsMovepos.transform.position, 1.5f);
				Lab3D.mouseState = 0;
				// Clearing the times makes the next docking with a heap restart the pour.
				_time.Clear();
			}
		}
		// Once the heap is gone and the spoon is more than 0.044 from the tube, the inner piece
		// turns back toward 359 at the same rate.
		if (!_gmeYan.activeSelf && Vector3.Distance(_Link.transform.position, _ShiGuang.transform.position) > 0.044f)
		{
			GameObject baiKuaiShi2 = base.transform.Find("baiKuaiShi4g").gameObject;
			if (baiKuaiShi2.transform.localEulerAngles.x < 359f)
			{
				baiKuaiShi2.transform.localEulerAngles = new Vector3(baiKuaiShi2.transform.localEulerAngles.x + Time.deltaTime * 52.666668f, baiKuaiShi2.transform.localEulerAngles.y, baiKuaiShi2.transform.localEulerAngles.z);
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnTriggerExit(Collider other)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnCollisionEnter(Collision other)
	{
		// Any collision pins the spoon back onto the z = 0 plane.
		base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, 0f);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void fun(Vector3 value)
	{
		base.gameObject.transform.position = value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void ZenvanoMengSuanJia()
	{
		// Each "SO4" entry loses 5 g converted to moles: with a molar mass of 100, that is 0.05
		// mol. The container is then recalculated.
		for (int i = 0; i < labZenvanoMengSuanJia.chemContainer.yp.Count; i++)
		{
			if (labZenvanoMengSuanJia.chemContainer.yp[i].symbol == "SO4")
			{
				ChemYP chemYP = ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("SO4")];
				float mol = 5f / chemYP.fenziliang;
				labZenvanoMengSuanJia.chemContainer.yp_mol[i] -= mol;
				LabRongQi.UpdateChemContainer(labZenvanoMengSuanJia.chemContainer, 0f);
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private float YeMian(LabObjectChem labObj)
	{
		// Liquid height seen through the tilt is the cut plane position projected on the angle,
		// y*cos + x*sin. The forced angle takes priority over the last tilt. At 0 degrees the
		// result is just the cut plane's y.
		float rad = 0f;
		if (labObj.labRongQi.isForceDeg)
		{
			rad = labObj.labRongQi.forceDeg * Mathf.Deg2Rad;
		}
		else
		{
			rad = labObj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;
		}
		return labObj.labRongQi.cutPlanePosition.y * Mathf.Cos(rad) + labObj.labRongQi.cutPlanePosition.x * Mathf.Sin(rad);
	}
}
