/// <summary>
/// Awake names the object from the shared counter, finds the body child, and registers a LabObject
/// record with Lab3D. The record keeps x limits 0.04 inside the desktop, a minimum y 0.015 above
/// the desktop top and a maximum y 1000 above it. Each frame Update calls FixPosition with these
/// limits, then applies one-time changes on the first grab. Those changes switch the x-angle limit
/// type to 1, move the body to a fixed local offset rotated 180 degrees about y, and drop the 0.015
/// y inset. Linked placement then either snaps the object to its linked property position plus an
/// offset, or copies only the linked object's z.
/// </summary>
public class chm_zenvano_090_YanBoBang : UnityEngine.MonoBehaviour
{
	private UnityEngine.GameObject gmeBody;

	private LabObject labObj;

	private bool isFirstMove;

	private LabObjectChem labYanBo;

	private float yanMoTime;

	private bool _YboBangTc;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void Awake()
	{
		base.gameObject.name = string.Concat(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(106350), Lab3D.ObjNameNO++);
		gmeBody = Lab3D.GetChildGameObjectByName(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30992));
		labObj = new LabObject();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		labObj.parentName = string.Empty;
		labObj.prefabName = string.Empty;
		labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(106374);
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 1;
		labObj.limitMinPosition = new UnityEngine.Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y + 0.015f, 0f);
		labObj.limitMaxPosition = new UnityEngine.Vector3(Lab3D.labScene.desktopMax.x - 0.04f, Lab3D.labScene.desktopMax.y + 1000f, Lab3D.labScene.desktopMax.z);
		labObj.limitEXType = 0;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new UnityEngine.Vector3(0f, 0f, 0f);
		Lab3D.AddTCBoxA(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(106374));
		Lab3D.labObjs.Add(labObj);
		isFirstMove = true;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void Start()
	{
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void Update()
	{
		Lab3D.FixPosition(labObj);
		// isFirstMove is set true in Awake, so this block runs once, on the first grab after
		// spawning.
		if (isFirstMove && base.gameObject.layer == UnityEngine.LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
		{
			labObj.limitEXType = 1;
			gmeBody.transform.localPosition = new UnityEngine.Vector3(0.00816f, 0.04f, 0f);
			gmeBody.transform.localEulerAngles = new UnityEngine.Vector3(0f, 180f, 0f);
			isFirstMove = false;
			labObj.limitMinPosition = new UnityEngine.Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y, 0f);
		}
		UpdateTransFormForLink();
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
}
