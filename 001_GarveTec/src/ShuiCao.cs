/*
 * Keeps two objects, ShaoBeiA and ShaoBeiB, lined up around this object once both sit inside its
 * trigger, and registers the object with Lab3D. Trigger callbacks set _A and _B, and Update reads
 * them each frame. If the pair is more than 0.0571 apart it is placed on either side of this
 * object; otherwise this object is centred between them. UpdateTransFormForLink then moves the
 * object from its labObj.linkedTos entries.
 */
using static Lab3D;
using System.Collections.Generic;
using UnityEngine;
using JLSGUbWRWlHBPFk832;
using DG.Tweening;


public partial class ShuiCao : MonoBehaviour
{
	/// <summary>
	/// Positions read at the top of each Update; ShuiCaoPosition uses these cached values, not the
	/// live transforms.
	/// </summary>
	Vector3 _ShaoBeiA, _ShaoBeiB;
	public GameObject ShaoBeiA;
	public GameObject ShaoBeiB;
	public GameObject DiGuanA;
	public GameObject DiGuanB;
	/// <summary>
	/// Set by the trigger callbacks, which match colliders by name and not by reference.
	/// </summary>
	private bool _A;
	private bool _B;
	public bool _InShuiCao;
	private GameObject gmeObjMain;
	private LabObjectChem labObj;

	private void Awake()
	{
		gmeObjMain = base.gameObject;
		labObj = new LabObjectChem();
		labObj.name = gmeObjMain.name;
		labObj.showName = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(52110) + (Lab3D.ObjNameNO - 1);
		labObj.gmeObj = gmeObjMain;
		labObj.parentName = string.Empty;
		// Back-reference so the container can reach its owning lab object.
		labObj.chemContainer.labObj = labObj;
		Lab3D.AddTCBoxA(labObj, "ShuiCao");
	}

	private void Start()
	{
	}

	private void Update()
	{
		_ShaoBeiA = ShaoBeiA.transform.position;
		_ShaoBeiB = ShaoBeiB.transform.position;
		// While on the layer named by AiVF0Wc6T(482) with mouseState 1, y is held at 0.1649 or
		// above and the rotation is fixed at (0,0,180).
		if (base.gameObject.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
		{
			if (base.transform.position.y < 0.1649f)
			{
				base.transform.position = new Vector3(base.transform.position.x, 0.1649f, base.transform.position.z);
			}
			base.transform.localEulerAngles = new Vector3(0f, 0f, 180f);
		}
		if (_A && _B)
		{
			if (Vector3.Distance(_ShaoBeiA, _ShaoBeiB) > 0.0571f)
			{
				// With this object at x=1.0, A goes to 0.9744472 and B to 1.0255528, a gap of
				// 0.0511 that the next frame treats as close. Equal x values move neither.
				if (ShaoBeiA.transform.position.x < ShaoBeiB.transform.position.x)
				{
					ShaoBeiA.transform.position = new Vector3(base.transform.position.x - 0.0255528f, ShaoBeiB.transform.position.y, ShaoBeiB.transform.position.z);
					ShaoBeiB.transform.position = new Vector3(base.transform.position.x + 0.0255528f, ShaoBeiA.transform.position.y, ShaoBeiA.transform.position.z);
				}
				else if (ShaoBeiA.transform.position.x > ShaoBeiB.transform.position.x)
				{
					ShaoBeiA.transform.position = new Vector3(base.transform.position.x + 0.0255528f, ShaoBeiA.transform.position.y, ShaoBeiA.transform.position.z);
					ShaoBeiB.transform.position = new Vector3(base.transform.position.x - 0.0255528f, ShaoBeiA.transform.position.y, ShaoBeiA.transform.position.z);
				}
			}
			else
			{
				// Distance here is 3D, so the x gap is also at most 0.0571.
				ShuiCaoPosition();
			}
			_InShuiCao = true;
		}
		else
		{
			_InShuiCao = false;
		}
		UpdateTransFormForLink();
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.name == ShaoBeiA.name)
		{
			_A = true;
		}
		else if (other.name == ShaoBeiB.name)
		{
			_B = true;
		}
	}

	/// <summary>
	/// Re-sets the flags on each physics step, so a missed enter event still counts.
	/// </summary>
	private void OnTriggerStay(Collider other)
	{
		if (other.name == ShaoBeiA.name)
		{
			_A = true;
		}
		else if (other.name == ShaoBeiB.name)
		{
			_B = true;
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.name == ShaoBeiA.name)
		{
			_A = false;
		}
		if (other.name == ShaoBeiB.name)
		{
			_B = false;
		}
	}

	private void ShuiCaoPosition()
	{
		float dx = Mathf.Abs(_ShaoBeiA.x - _ShaoBeiB.x);
		if (dx <= 0.0571f)
		{
			// Example: A.x=1.05 and B.x=1.0 give dx=0.05, so this object moves to 1.025. Equal x
			// values leave it where it is.
			if (_ShaoBeiA.x > _ShaoBeiB.x)
			{
				base.transform.position = new Vector3(_ShaoBeiA.x - dx / 2f, base.transform.position.y, base.transform.position.z);
			}
			else if (_ShaoBeiA.x < _ShaoBeiB.x)
			{
				base.transform.position = new Vector3(_ShaoBeiB.x - dx / 2f, base.transform.position.y, base.transform.position.z);
			}
			return;
		}
		float distanceToA = Vector3.Distance(base.transform.position, ShaoBeiA.transform.position);
		float distanceToB = Vector3.Distance(base.transform.position, ShaoBeiB.transform.position);
		if (distanceToA < distanceToB)
		{
			base.transform.position = new Vector3(ShaoBeiA.transform.position.x, base.transform.position.y, base.transform.position.z);
		}
		else
		{
			base.transform.position = new Vector3(ShaoBeiB.transform.position.x, base.transform.position.y, base.transform.position.z);
		}
	}

	public void UpdateTransFormForLink()
	{
		// Skipped under the same layer and mouseState condition that Update uses for its clamp.
		if (gmeObjMain.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
		{
			return;
		}
		using (List<LinkedTo>.Enumerator enumerator = labObj.linkedTos.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				LinkedTo current = enumerator.Current;
				// Each link of this type moves the object, so when there are several, the last one
				// in the list wins.
				if (current.linkType != sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
				{
					if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
						labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
					labObj.gmeObj.transform.position = current.linkByProperty.position + current.relativePosition;
				}
				else if ((labObj.gmeObj.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) || labObj.linkedTos.Count == 1) && Lab3D.FindLabObjectByGuid(current.guid) != null)
				{
					GameObject obj = Lab3D.FindLabObjectByGuid(current.guid).gmeObj;
					float x = labObj.gmeObj.transform.position.x;
					float y = labObj.gmeObj.transform.position.y;
					labObj.gmeObj.transform.position = new Vector3(x, y, obj.transform.position.z);
				}
			}
		}
	}
}
