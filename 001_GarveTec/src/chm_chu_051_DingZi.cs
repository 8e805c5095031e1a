/*
 * Keeps three marker children (Dot1, Dot2, Dot3) and two bar meshes between them in step with the
 * liquid in a linked container, and runs a one-way material change. Awake caches reference values
 * from MXiu. Start registers this object with Lab3D as a LabObject and looks up its children. Each
 * frame, Update scans the linked objects, raises Dot2 with the liquid, and advances Hstate from 0
 * to 3, which starts and later ends the tweens in StartBianHua. Update then refits the bars to the
 * dots and syncs link data with Lab3D in a fixed order.
 */
using System;
using UnityEngine;

public class chm_chu_051_DingZi : MonoBehaviour
{
	private GameObject gmeObjMain;

	private GameObject gmeDingMao;

	private GameObject gmeDingDi;

	private LabObject labObj;

	/// <summary>
	/// Start overwrites this with a child lookup, so any Inspector value is replaced. Dot2 must
	/// rise above this point before Hstate can advance, and HuaHeng1 spans from here to Dot2.
	/// </summary>
	public GameObject Dot1;

	public GameObject Dot2;

	/// <summary>
	/// In state 0 this is the highest point Dot2 may reach. Later threshold checks also measure
	/// Dot2's height against it.
	/// </summary>
	public GameObject Dot3;

	/// <summary>
	/// Read only in Awake. Its values, stored in _Metallic, _Smoothness, _Emission and
	/// _Albedotexture, become tween targets in StartBianHua and the texture restored in state 2.
	/// </summary>
	public Material MXiu;

	/// <summary>
	/// While this panel is active, Hstate can move from 0 to 1.
	/// </summary>
	public GameObject gmePanel;

	private GameObject HuaHeng1;

	private GameObject HuaHeng2;

	/// <summary>
	/// Scratch values recomputed every frame from the dot distances.
	/// </summary>
	private float _ScaleZ1;

	private float _ScaleZ2;

	/// <summary>
	/// One-way progress flag. At 0 Dot2 follows the liquid. At 1 the panel is active with Dot2
	/// above Dot1. At 2 the tweens are running. At 3 the colors have been reset. Nothing shown
	/// lowers it again.
	/// </summary>
	private int Hstate;

	private Color _ColorMain;

	private Color _Emission;

	private float _Metallic;

	private float _Smoothness;

	private Texture _Albedotexture;

	private Texture _NormalMap;

	/// <summary>
	/// Caches the reference values before Update can call StartBianHua, so tween targets come from
	/// MXiu's starting state.
	/// </summary>
	private void Awake()
	{
		_ColorMain = MXiu.color;
		_Metallic = MXiu.GetFloat(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23226));
		_Smoothness = MXiu.GetFloat(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23248));
		_Emission = MXiu.GetColor(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(99168));
		_Albedotexture = MXiu.GetTexture(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(32466));
		_NormalMap = MXiu.GetTexture(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(99200));
		Hstate = 0;
	}

	/// <summary>
	/// Builds the LabObject record that Lab3D uses for limits, linking and fixing, then finds the
	/// children that Update uses.
	/// </summary>
	private void Start()
	{
		// The name gets a running counter so each nail's name is unique.
		gmeObjMain = base.gameObject;
		base.gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(99220) + Lab3D.ObjNameNO++;
		labObj = new LabObject();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(99238);
		// The transform at Start is stored as the object's initial position, rotation and scale.
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.mass = 0.02f;
		// Every position axis gets limit type 2, with the min/max box given below.
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The box is the desktop bounds shrunk by 0.04 on x and z, with the floor raised by 0.006;
		// the top y is not shrunk. For example, with desktopMin.x = -0.5 and desktopMax.x = 0.5, x
		// may range from -0.46 to 0.46.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y + 0.006f, Lab3D.labScene.desktopMin.z + 0.04f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.04f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.04f);
		labObj.limitEXType = 0;
		labObj.limitEYType = 0;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0f, 135f, -90f);
		// One link property is offered to other objects. UpdateLinkToPropertys overwrites its
		// position every frame, so the position set here is only a starting value.
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19838);
		linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(99238);
		linkToProperty.position = gmeObjMain.transform.position;
		linkToProperty.xRevType = 1;
		linkToProperty.yRevType = 1;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.x = 0f;
		linkToProperty.rangeMin.y = 0f;
		linkToProperty.rangeMin.z = -0.197f;
		linkToProperty.isStrong = true;
		// The property is added to the record before the record goes into Lab3D.labObjs.
		labObj.linkToPropertys.Add(linkToProperty);
		Lab3D.AddTCBoxA(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(99238));
		Lab3D.labObjs.Add(labObj);
		// Children are found by name prefix. Update and the setters below use them without null
		// checks, so each child must exist.
		HuaHeng1 = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(99254));
		HuaHeng2 = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(99276));
		Dot1 = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(99302));
		Dot2 = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(99314));
		Dot3 = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(99326));
		gmeDingMao = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(99338));
		gmeDingDi = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(99356));
	}

	private void Update()
	{
		// While this object is on the named layer and mouseState is 1, its rotation is forced each
		// frame. UpdateTransFormForLink returns early under the same condition, so the link snap
		// does not undo this.
		if (base.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
		{
			labObj.gmeObj.transform.eulerAngles = new Vector3(270f, 0f, 0f);
		}
		// Only links that pass every filter below reach the Dot2 and Hstate logic. Any link can
		// advance Hstate, and a later link in the same frame can move Dot2 again.
		foreach (Lab3D.LinkedTo current in labObj.linkedTos)
		{
			if (current.linkType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
			{
				continue;
			}
			// Links whose guid no longer resolves to an object are skipped.
			if (Lab3D.FindLabObjectByGuid(current.guid) == null)
			{
				continue;
			}
			// The prefix tested here is the same lookup used for linkType in Start.
			if (!Lab3D.FindLabObjectByGuid(current.guid).gmeObj.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19838)))
			{
				continue;
			}
			LabObjectChem labObjectChem = Lab3D.FindLabObjectByGuid(current.guid) as LabObjectChem;
			// The container must carry a chm_chu_051_ShiGuan component. Its LabFenCeng supplies a
			// second liquid height.
			LabObjectChem labFenCeng = labObjectChem.gmeObj.GetComponent<chm_chu_051_ShiGuan>().LabFenCeng;
			// An empty layer gives an offset of 0. A layer height of 0.001 gives -0.00097. A
			// height of 0.003 gives +0.00103, which the check below rejects, so only layers at or
			// under 0.00197 pass.
			float fLayerOffset = labFenCeng.labRongQi.liquidHeight - 0.00197f;
			if (labFenCeng.labRongQi.liquidHeight == 0f)
			{
				fLayerOffset = 0f;
			}
			// For example, a container height of 0.05 with an offset of -0.00097 gives fDepth =
			// 0.04903.
			float fDepth = labObjectChem.labRongQi.liquidHeight + fLayerOffset;
			if (!(fDepth > 0f))
			{
				continue;
			}
			if (!(fLayerOffset <= 0f))
			{
				continue;
			}
			// The liquid counts only once fDepth is greater than the distance from Dot1 to the
			// container's origin.
			if (!(fDepth > Vector3.Distance(Dot1.transform.position, labObjectChem.gmeObj.transform.position)))
			{
				continue;
			}
			// In state 0, Dot2 tracks the liquid top, measured as the container's y plus fDepth,
			// until it is no longer below Dot3. From then on it is snapped onto Dot3 each frame.
			// After state 0 it stays where it was left.
			if (Hstate == 0)
			{
				if (Dot2.transform.position.y < Dot3.transform.position.y)
				{
					Dot2.transform.position = new Vector3(Dot2.transform.position.x, labObjectChem.gmeObj.transform.position.y + fDepth, Dot2.transform.position.z);
				}
				else
				{
					Dot2.transform.position = Dot3.transform.position;
				}
			}
			// Nothing below runs until Dot2 is above Dot1.
			if (!(Dot2.transform.position.y > Dot1.transform.position.y))
			{
				continue;
			}
			// State 1 and the tween start happen in the same frame, because the next check sees
			// Hstate already at 1.
			if (gmePanel.activeSelf && Hstate == 0)
			{
				Hstate = 1;
			}
			if (Hstate == 1)
			{
				// Dot2 counts as reaching Dot3 when it is at most 0.001 below it. Only then does
				// StartBianHua include gmeDingMao's child.
				if (Dot2.transform.position.y - Dot3.transform.position.y >= -0.001f)
				{
					StartBianHua(true);
				}
				else
				{
					StartBianHua(false);
				}
				Hstate = 2;
			}
			else if (Hstate == 2 && HuaHeng1.GetComponent<MeshRenderer>().material.color == new Color(0.40784314f, 0.2f, 0.1254902f, 1f))
			{
				// State 2 waits until HuaHeng1's color equals the tween target used in
				// StartBianHua. It then puts back the cached texture and sets a fixed color on
				// HuaHeng1 and gmeDingDi. gmeDingMao's child is reset as well if Dot2 is less than
				// 0.01 below Dot3, a looser limit than the 0.001 used above.
				HuaHeng1.GetComponent<MeshRenderer>().material.SetTexture(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(32466), _Albedotexture);
				HuaHeng1.GetComponent<MeshRenderer>().material.color = new Color(0.5882353f, 0.5882353f, 0.5882353f, 1f);
				gmeDingDi.GetComponent<MeshRenderer>().material.SetTexture(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(32466), _Albedotexture);
				gmeDingDi.GetComponent<MeshRenderer>().material.color = new Color(0.5882353f, 0.5882353f, 0.5882353f, 1f);
				if (Dot2.transform.position.y - Dot3.transform.position.y > -0.01f)
				{
					gmeDingMao.transform.GetChild(0).GetComponent<MeshRenderer>().material.SetTexture(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(32466), _Albedotexture);
					gmeDingMao.transform.GetChild(0).GetComponent<MeshRenderer>().material.color = new Color(0.5882353f, 0.5882353f, 0.5882353f, 1f);
				}
				Hstate = 3;
			}
		}
		// Each bar is placed at the midpoint of its two dots, using local positions.
		Transform transform = HuaHeng1.transform;
		float x = Dot1.transform.localPosition.x;
		float x2 = Dot2.transform.localPosition.x;
		float y = Dot1.transform.localPosition.y;
		float y2 = Dot2.transform.localPosition.y;
		float z = Dot1.transform.localPosition.z;
		float z2 = Dot2.transform.localPosition.z;
		transform.localPosition = new Vector3((x + x2) * 0.5f, (y + y2) * 0.5f, (z + z2) * 0.5f);
		HuaHeng2.transform.localPosition = new Vector3((x2 + Dot3.transform.localPosition.x) * 0.5f, (y2 + Dot3.transform.localPosition.y) * 0.5f, (z2 + Dot3.transform.localPosition.z) * 0.5f);
		// A bar's z scale is its span divided by a fixed length, so a span equal to that length
		// gives scale 1. For example, a Dot1 to Dot2 distance of 0.04 gives 0.04 / 0.07989998 ≈
		// 0.5006.
		_ScaleZ1 = 1f * (Vector3.Distance(Dot1.transform.localPosition, Dot2.transform.localPosition) / 0.07989998f);
		_ScaleZ2 = 1f * (Vector3.Distance(Dot2.transform.localPosition, Dot3.transform.localPosition) / 0.04836906f);
		HuaHeng1.transform.localScale = new Vector3(HuaHeng1.transform.localScale.x, HuaHeng1.transform.localScale.y, _ScaleZ1);
		HuaHeng2.transform.localScale = new Vector3(HuaHeng2.transform.localScale.x, HuaHeng2.transform.localScale.y, _ScaleZ2);
		// Link positions are refreshed before Lab3D resolves links. The object is then snapped and
		// clamped, and positions are refreshed again so other objects see the final position for
		// this frame.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	/// <summary>
	/// Starts one tween per material value on this GameObject, each from the renderer's current
	/// value to a target: the fixed color for main colors, and the cached MXiu values for the rest.
	/// All use the same numeric argument 3 and a separate method-name entry. gmeDingMao's child is
	/// included only when isTrue. Reading Renderer.material gives each renderer its own material
	/// instance, so the MXiu asset is not changed.
	/// </summary>
	private void StartBianHua(bool isTrue)
	{
		iTween.ValueTo(base.gameObject, iTween.Hash(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72568), HuaHeng1.GetComponent<MeshRenderer>().material.color, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72580), new Color(0.40784314f, 0.2f, 0.1254902f, 1f), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72302), 3, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72548), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(97918)));
		iTween.ValueTo(base.gameObject, iTween.Hash(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72568), HuaHeng1.GetComponent<MeshRenderer>().material.GetFloat(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23226)), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72580), _Metallic, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72302), 3, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72548), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(99372)));
		iTween.ValueTo(base.gameObject, iTween.Hash(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72568), HuaHeng1.GetComponent<MeshRenderer>().material.GetFloat(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23248)), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72580), _Smoothness, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72302), 3, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72548), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(99398)));
		iTween.ValueTo(base.gameObject, iTween.Hash(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72568), HuaHeng1.GetComponent<MeshRenderer>().material.GetColor(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(99168)), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72580), _Emission, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72302), 3, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72548), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(99428)));
		iTween.ValueTo(base.gameObject, iTween.Hash(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72568), gmeDingDi.GetComponent<MeshRenderer>().material.color, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72580), new Color(0.40784314f, 0.2f, 0.1254902f, 1f), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72302), 3, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72548), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(99464)));
		iTween.ValueTo(base.gameObject, iTween.Hash(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72568), gmeDingDi.GetComponent<MeshRenderer>().material.GetFloat(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23226)), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72580), _Metallic, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72302), 3, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72548), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(99486)));
		iTween.ValueTo(base.gameObject, iTween.Hash(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72568), gmeDingDi.GetComponent<MeshRenderer>().material.GetFloat(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23248)), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72580), _Smoothness, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72302), 3, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72548), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(99526)));
		iTween.ValueTo(base.gameObject, iTween.Hash(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72568), gmeDingDi.GetComponent<MeshRenderer>().material.GetColor(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(99168)), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72580), _Emission, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72302), 3, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72548), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(99570)));
		// With isTrue false, only HuaHeng1 and gmeDingDi change.
		if (!isTrue)
		{
			return;
		}
		iTween.ValueTo(base.gameObject, iTween.Hash(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72568), gmeDingMao.transform.GetChild(0).GetComponent<MeshRenderer>().material.color, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72580), new Color(0.40784314f, 0.2f, 0.1254902f, 1f), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72302), 3, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72548), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(99620)));
		iTween.ValueTo(base.gameObject, iTween.Hash(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72568), gmeDingMao.transform.GetChild(0).GetComponent<MeshRenderer>().material.GetFloat(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23226)), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72580), _Metallic, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72302), 3, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72548), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(99644)));
		iTween.ValueTo(base.gameObject, iTween.Hash(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72568), gmeDingMao.transform.GetChild(0).GetComponent<MeshRenderer>().material.GetFloat(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23248)), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72580), _Smoothness, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72302), 3, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72548), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(99686)));
		iTween.ValueTo(base.gameObject, iTween.Hash(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72568), gmeDingMao.transform.GetChild(0).GetComponent<MeshRenderer>().material.GetColor(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(99168)), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72580), _Emission, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72302), 3, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72548), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(99732)));
	}

	/// <summary>
	/// Writes one value into HuaHeng1's material. This and the eleven setters below each take a
	/// single value and apply it to one property of one renderer's material, matching the one-value
	/// form of what StartBianHua tweens.
	/// </summary>
	private void fun(Color value)
	{
		HuaHeng1.GetComponent<MeshRenderer>().material.color = value;
	}

	private void funMetallic(float value)
	{
		HuaHeng1.GetComponent<MeshRenderer>().material.SetFloat(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23226), value);
	}

	private void funGlossiness(float value)
	{
		HuaHeng1.GetComponent<MeshRenderer>().material.SetFloat(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23248), value);
	}

	private void funEmissionColor(Color value)
	{
		HuaHeng1.GetComponent<MeshRenderer>().material.SetColor(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(99168), value);
	}

	/// <summary>
	/// Same as above for the first child of gmeDingMao, which is assumed to exist.
	/// </summary>
	private void funDingMao(Color value)
	{
		gmeDingMao.transform.GetChild(0).GetComponent<MeshRenderer>().material.color = value;
	}

	private void funDingMao_Metallic(float value)
	{
		gmeDingMao.transform.GetChild(0).GetComponent<MeshRenderer>().material.SetFloat(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23226), value);
	}

	private void funDingMao_Glossiness(float value)
	{
		gmeDingMao.transform.GetChild(0).GetComponent<MeshRenderer>().material.SetFloat(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23248), value);
	}

	private void funDingMao_EmissionColor(Color value)
	{
		gmeDingMao.transform.GetChild(0).GetComponent<MeshRenderer>().material.SetColor(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(99168), value);
	}

	/// <summary>
	/// Same as above for gmeDingDi.
	/// </summary>
	private void funDingZi(Color value)
	{
		gmeDingDi.GetComponent<MeshRenderer>().material.color = value;
	}

	private void funDingZi_Metallic(float value)
	{
		gmeDingDi.GetComponent<MeshRenderer>().material.SetFloat(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23226), value);
	}

	private void funDingZi_Glossiness(float value)
	{
		gmeDingDi.GetComponent<MeshRenderer>().material.SetFloat(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23248), value);
	}

	private void funDingZi_EmissionColor(Color value)
	{
		gmeDingDi.GetComponent<MeshRenderer>().material.SetColor(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(99168), value);
	}

	public void UpdateLinkByPropertys()
	{
	}

	/// <summary>
	/// Copies the current world position into every link property, so objects linked to this one
	/// see where it is now. Update calls this both before and after the position is fixed.
	/// </summary>
	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	/// <summary>
	/// Moves this object to match its links unless it is being dragged on the named layer.
	/// </summary>
	public void UpdateTransFormForLink()
	{
		if (base.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
		{
			return;
		}
		// Links of the other type place the object at the linked property's position plus the
		// stored offset, with a fixed rotation. Links of the matching type only copy z. When both
		// kinds are present, later entries overwrite earlier ones.
		foreach (Lab3D.LinkedTo current in labObj.linkedTos)
		{
			if (current.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
			{
				// Making any Rigidbody kinematic stops physics from moving the object away from
				// the snapped position.
				if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
					labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				Vector3 position7 = current.linkByProperty.position + current.relativePosition;
				labObj.gmeObj.transform.position = position7;
				labObj.gmeObj.transform.eulerAngles = new Vector3(273f, 270f, 90f);
				// The BoxCollider is turned off while the object is held by such a link.
				base.transform.GetComponent<BoxCollider>().enabled = false;
				continue;
			}
			// A matching-type link moves the object only when it is on the named layer or has
			// exactly one link.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && labObj.linkedTos.Count != 1)
			{
				continue;
			}
			if (Lab3D.FindLabObjectByGuid(current.guid) == null)
			{
				continue;
			}
			GameObject gmeObj = Lab3D.FindLabObjectByGuid(current.guid).gmeObj;
			// Keeps this object's x and y and takes z from the linked object.
			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
		}
	}

	private float Angle(Vector2 XiangLiang)
	{
		float result = Mathf.Acos(XiangLiang.x / Mathf.Sqrt(XiangLiang.x * XiangLiang.x + XiangLiang.y * XiangLiang.y)) * 57.29578f;
		if (XiangLiang.y > 0f && XiangLiang.x != 0f)
		{
			result = 0f - result;
		}
		return result;
	}
}
