/*
 * Turns its GameObject into a lab object that is registered with Lab3D, holds a sealed chemical
 * container, and drops into and stacks inside a matching container when released over one. Awake
 * builds and registers the LabObjectChem with desktop position limits, a collider box and a menu,
 * and Start then fills its container, so Start depends on Awake having run. Each frame Update
 * first tries to parent the object to a container, then fades matZhiHua's color toward one of two
 * targets depending on which entries are present. It then sets the collider's trigger state and
 * applies link constraints through UpdateTransFormForLink.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class ZhiHua_S : MonoBehaviour
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		this.gmeMain = base.gameObject;
		this.gmeBody = Lab3D.GetChildGameObjectByName(this.gmeMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(103498));
		// ObjNameNO is read and then incremented, so the showName built below with ObjNameNO - 1
		// has the same number as the GameObject name; if the counter was 7, both end in 7.
		base.gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28382) + Lab3D.ObjNameNO++;
		this.labObj = new LabObjectChem();
		this.labObj.gmeObj = base.gameObject;
		this.labObj.name = base.gameObject.name;
		this.labObj.showName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28382) + (Lab3D.ObjNameNO - 1).ToString();
		this.labObj.parentName = string.Empty;
		this.labObj.position0 = base.transform.position;
		this.labObj.eulerAngles0 = base.transform.eulerAngles;
		this.labObj.scale0 = base.transform.localScale;
		this.labObj.isCastShadows = true;
		this.labObj.isRigidbody = false;
		this.labObj.isUseGravity = false;
		this.labObj.isKinematic = false;
		this.labObj.limitPXType = 2;
		this.labObj.limitPYType = 2;
		this.labObj.limitPZType = 2;
		// Position is bounded by the scene's desktop box, copied component by component.
		this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
		this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
		this.labObj.limitEXType = 1;
		this.labObj.limitEYType = 1;
		this.labObj.limitEZType = 1;
		this.labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		Lab3D.AddTCBoxA(this.labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28382));
		this.labObj.isMenuEnable = true;
		this.labObj.labMenu = new LabMenu();
		this.labObj.labMenu.menuPosition = new Vector3(35f, 0f, 0f);
		this.labObj.labMenu.iCount = 2;
		this.labObj.labMenu.strMenu = new string[2];
		this.labObj.labMenu.strMenu[0] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30336);
		this.labObj.labMenu.iMenuState = new int[2];
		this.labObj.labMenu.iMenuState[0] = 1;
		Lab3D.labObjs.Add(this.labObj);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		this.labObj.chemContainer.isMiFeng = true;
		this.labObj.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71126), 0.1f);
		this.labObj.chemContainer.fMaxV = 1f;
		// GetYPIndex gives -1 for an absent entry, so this index is valid only because AddYP has
		// just added the same entry.
		this.labObj.chemContainer.iType[this.labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71126))] = 1;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// Only an unparented object looks for a container, so once parented it skips this search
		// on later frames.
		if (base.transform.parent == null)
		{
			float fDepth;
			LabObjectChem rongQi = LabRongQi.WorldPositionInWitchRongQiByHRStep(this.labObj, base.transform.position, out fDepth);
			if (rongQi != null && rongQi.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(60972)))
			{
				float count = 0f;
				// Counts the container's children whose names share this object's prefix. This
				// object is not a child yet, so it is not counted.
				foreach (Transform child in rongQi.gmeObj.transform)
				{
					if (child.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28382)))
					{
						count++;
					}
				}
				base.transform.SetParent(rongQi.gmeObj.transform);
				base.transform.localEulerAngles = Vector3.zero;
				// Each piece sits 0.006 above the previous one. With two already inside, count is
				// 2 and the local y is 0.018.
				base.transform.localPosition = new Vector3(0f, 0.006f * (count + 1f), 0f);
			}
		}

		// With no entry for AiVF0Wc6T(29556), the color fades toward (79, 3, 66) out of 255.
		if (this.labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556)) == -1)
		{
			Color color = this.matZhiHua.color;
			if (color.r > 0.30980393f)
			{
				// Each channel moves by a fraction of its remaining distance, so the fade slows
				// near the target. For example, with r at 255/255, deltaTime 0.02 and fColorSpeed
				// 1, r drops by 176*0.02/255, about 0.0138. The check stops the fade once r
				// reaches 79/255.
				this.matZhiHua.color = new Color(color.r + (79f - color.r * 255f) * Time.deltaTime * this.fColorSpeed / 255f, color.g + (3f - color.g * 255f) * Time.deltaTime * this.fColorSpeed / 255f, color.b + (66f - color.b * 255f) * Time.deltaTime * this.fColorSpeed / 255f);
			}
		}
		else if (this.labObj.chemContainer.yp_mol[this.labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556))] > 0f)
		{
			// Without the AiVF0Wc6T(93200) entry, the shift toward (193, 9, 66) happens only while
			// the surrounding container holds a yp_mol above 0.005 for AiVF0Wc6T(71504). It also
			// runs at 0.05 of the rate in the else branch.
			if (this.labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(93200)) == -1)
			{
				float fOtherDepth = 0f;
				LabObjectChem other = LabRongQi.WorldPositionInWitchRongQiByHRStep(this.labObj, base.gameObject.transform.position, out fOtherDepth);
				if (other != null && other.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(60972)) && other.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71504)) != -1 && other.chemContainer.yp_mol[other.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71504))] > 0.005f)
				{
					this.bIsInit = true;
					if (this.bIsInit)
					{
						this.tmpInitColor = this.matZhiHua.color;
						this.bIsInit = false;
					}
					Color color = this.matZhiHua.color;
					// tmpInitColor has just been taken from the current color, so each step is the
					// remaining distance to the target times deltaTime times 0.05.
					this.matZhiHua.color = new Color(color.r + (193f - this.tmpInitColor.r * 255f) * Time.deltaTime * 0.05f / 255f, color.g + (9f - this.tmpInitColor.g * 255f) * Time.deltaTime * 0.05f / 255f, color.b + (66f - this.tmpInitColor.b * 255f) * Time.deltaTime * 0.05f / 255f);
				}
			}
			else
			{
				Color color = this.matZhiHua.color;
				// This fade stops once red reaches 193/255.
				if (color.r < 0.75686276f)
				{
					this.bIsInit = true;
					if (this.bIsInit)
					{
						this.tmpInitColor = this.matZhiHua.color;
						this.bIsInit = false;
					}
					Color current = this.matZhiHua.color;
					this.matZhiHua.color = new Color(current.r + (193f - this.tmpInitColor.r * 255f) * Time.deltaTime / 255f, current.g + (9f - this.tmpInitColor.g * 255f) * Time.deltaTime / 255f, current.b + (66f - this.tmpInitColor.b * 255f) * Time.deltaTime / 255f);
				}
			}
		}
		else
		{
			// The entry exists but its amount is zero or less, so the color fades back as in the
			// first branch, but at 0.05 of that rate.
			Color color = this.matZhiHua.color;
			if (color.r > 0.30980393f)
			{
				this.matZhiHua.color = new Color(color.r + (79f - color.r * 255f) * Time.deltaTime * 0.05f * this.fColorSpeed / 255f, color.g + (3f - color.g * 255f) * Time.deltaTime * 0.05f * this.fColorSpeed / 255f, color.b + (66f - color.b * 255f) * Time.deltaTime * 0.05f * this.fColorSpeed / 255f);
			}
		}

		// If the root differs from this object, it is nested in another object and its collider
		// becomes a trigger. A free object keeps a solid collider and has its world rotation reset
		// to zero.
		if (Lab3D.GetRootGameObjectFormChild(base.gameObject, 1) != null && Lab3D.GetRootGameObjectFormChild(base.gameObject, 1) != base.gameObject)
		{
			base.gameObject.GetComponent<Collider>().isTrigger = true;
		}
		else
		{
			base.gameObject.GetComponent<Collider>().isTrigger = false;
			base.gameObject.transform.eulerAngles = Vector3.zero;
		}
		this.UpdateTransFormForLink();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// Link constraints are skipped while the object is on the layer named by AiVF0Wc6T(482)
		// and mouseState is 1.
		if (base.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
		{
			return;
		}
		// Each link sets the position in turn, so later links overwrite what earlier ones set.
		foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
		{
			if (linkedTo.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
			{
				// A kinematic body stops physics from moving the object away from the position
				// forced below.
				if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
					this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				Vector3 position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				this.labObj.gmeObj.transform.position = position;
			}
			else if (this.labObj.gmeObj.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) || this.labObj.linkedTos.Count == 1)
			{
				// For the link type AiVF0Wc6T(648), only z follows the linked object, and only on
				// that layer or when this is the sole link.
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
				{
					GameObject gameObject = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
					Transform transform = this.labObj.gmeObj.transform;
					float x = this.labObj.gmeObj.transform.position.x;
					float y = this.labObj.gmeObj.transform.position.y;
					transform.position = new Vector3(x, y, gameObject.transform.position.z);
				}
			}
		}
	}

	/// <summary>
	/// Update tints this material. It is public and never assigned here.
	/// </summary>
	public Material matZhiHua;

	private GameObject gmeMain;

	private GameObject gmeBody;

	/// <summary>
	/// Color snapshot from which the fade toward (193, 9, 66) measures its step.
	/// </summary>
	private Color tmpInitColor;

	private LabObjectChem labObj;

	/// <summary>
	/// Scales only the fades toward (79, 3, 66); the fade toward (193, 9, 66) ignores it.
	/// </summary>
	public float fColorSpeed;

	private bool bIsInit;
}
