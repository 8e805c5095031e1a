/// <summary>
/// Awake names the object with the next value of the shared Lab3D.ObjNameNO counter and fills a
/// LabObjectChem record with the spawn transform, registering it with Lab3D. The record keeps x and
/// z limits 0.005 inside the desktop bounds. Start reapplies that transform, then calls Update
/// once. Update syncs link properties before and after repositioning, so each link-to property ends
/// holding this frame's final world position. Linked placement is skipped while the object is on a
/// named layer with mouseState 1. A trigger from a parented collider with a matching name prefix
/// makes that collider a trigger, moves this object to (1000, 1000, 0) and plays a named animation
/// on it.
/// </summary>
public class chm_zenvano_090_JianDao : UnityEngine.MonoBehaviour
{
	private LabObject labObj;

	private UnityEngine.Animation anima;

	private UnityEngine.BoxCollider box;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public chm_zenvano_090_JianDao()
	{
		mVjiDBJbRPt2wl7USA.UNrqlvEiaD5r6WCLZt.Hi9OMtYz1wC8b();
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void Awake()
	{
		base.gameObject.name = string.Concat(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124700), Lab3D.ObjNameNO++);
		labObj = new LabObjectChem();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		labObj.showName = string.Concat(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124720), Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;
		labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30728);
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
		labObj.limitMinPosition = new UnityEngine.Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);
		labObj.limitMaxPosition = new UnityEngine.Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);
		labObj.limitEXType = 0;
		labObj.limitEYType = 0;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new UnityEngine.Vector3(70f, 90f, 0f);
		Lab3D.AddTCBoxA(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124728));
		Lab3D.labObjs.Add(labObj);
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void Start()
	{
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = UnityEngine.Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<UnityEngine.Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<UnityEngine.Rigidbody>().isKinematic = labObj.isKinematic;
		}
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Update();
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void Update()
	{
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
	{
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		if (base.gameObject.layer == UnityEngine.LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
		{
			return;
		}
		foreach (Lab3D.LinkedTo current in labObj.linkedTos)
		{
			if (current.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
			{
				labObj.gmeObj.GetComponent<UnityEngine.Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = current.linkByProperty.position + current.relativePosition;
			}
			else if (labObj.gmeObj.layer == UnityEngine.LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) || labObj.linkedTos.Count == 1)
			{
				UnityEngine.GameObject linkedObj = Lab3D.FindLabObjectByGuid(current.guid).gmeObj;
				UnityEngine.Vector3 position = labObj.gmeObj.transform.position;
				labObj.gmeObj.transform.position = new UnityEngine.Vector3(position.x, position.y, linkedObj.transform.position.z);
			}
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void OnTriggerEnter(UnityEngine.Collider other)
	{
		if (!other.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(141136)))
		{
			return;
		}
		if (other.transform.parent != null)
		{
			anima = other.GetComponent<UnityEngine.Animation>();
			box = other.GetComponent<UnityEngine.BoxCollider>();
			box.isTrigger = true;
			base.gameObject.transform.position = new UnityEngine.Vector3(1000f, 1000f, 0f);
			anima.Play(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(141148));
		}
	}
}
