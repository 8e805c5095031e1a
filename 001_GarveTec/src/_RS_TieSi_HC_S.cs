/*
 * Runs one lab object made of a TieSi shape and a HuoChai part. Awake registers a LabObjectChem
 * with its menu, position limits and link box in Lab3D's lists. Start resets the transform, gives
 * the sealed chemContainer 0.01 mol of H2O and stops every effect. Each Update finds the container
 * the object sits in and turns the parent's gas fractions into burning of the HuoChai (fHuoChai
 * shrinks) and of the TieSi (the H2O amount sets the mesh length), then publishes the combined
 * heating state and refreshes links. LateUpdate spreads spark particles outward and keeps them
 * inside the parent's HRStep profile.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class _RS_TieSi_HC_S : MonoBehaviour
{
    // The menu texts, name, prefab and link name of the wire; no file names them, so each is its own name.
    static readonly string[] LTStrings = { "LTStrings0", "LTStrings1", "LTStrings2", "LTStrings3", "LTStrings4", "LTStrings5" };
    /// <summary>
    /// Working copy of the TieSi vertices, taken once in Awake and edited in place; vertices
    /// collapsed in Update are never restored from the original mesh.
    /// </summary>
    Vector3[] vertices;
	Mesh mesh;

	public GameObject gmeIn;
	public GameObject gmePS;
	public GameObject gmeFlare;
	public GameObject gmeSparks;
	public GameObject gmePointLight;
	public GameObject gmeSmoke_FeCl3;

	public GameObject gmeShapeTieSi;
	public GameObject gmeHuoChaiWithTieSi;
	public GameObject gmeHuoXin;
	public GameObject gmeBodyCube;
	public GameObject gmeFire;
	public GameObject gmeSmoke;
	public GameObject gmeHuoChaiTou;

	/// <summary>
	/// Remaining HuoChai amount, 0 or more; burning lowers it and it drives the body cube's scale
	/// and gmeHuoXin's height in Update.
	/// </summary>
	public float fHuoChai = 0;

	_MuTiaoDuan_S scriptMuTiaoDuan;

	ParticleSystem psFlare;
	ParticleSystem psSparks;
	ParticleSystem psSmoke_FeCl3;

	LabObjectChem labObj;

	/// <summary>
	/// Each is 3 while its part burns and 0 otherwise; Update ORs the two into
	/// chemContainer.iHeatingType, which both checks read on the next frame.
	/// </summary>
	int iHeatingType_TS = 0;
	int iHeatingType_HC = 0;

	void Awake()
	{
		// MeshFilter.mesh hands back this renderer's own instance, so the vertex edits don't
		// change the shared mesh asset.
		mesh = gmeShapeTieSi.GetComponent<MeshFilter>().mesh;
		vertices = mesh.vertices;

		// Takes a unique number from the global counter; showName later uses ObjNameNO - 1 to
		// repeat it, e.g. counter 7 gives "Raw_7" and leaves 8, so showName gets 7.
		gameObject.name = "Raw_" + Lab3D.ObjNameNO++;

		labObj = new LabObjectChem();

		labObj.isRigidbody = false;		// 公共属性
		labObj.isCastShadows = true;
		labObj.name = gameObject.name;
		labObj.gmeObj = gameObject;
		labObj.labMenu = new LabMenu();

		labObj.labMenu.iCount = 3;							// 菜单项数
		labObj.labMenu.strMenu = new string[3];
		labObj.labMenu.strMenu[0] = LTStrings[0];
		labObj.labMenu.strMenu[1] = LTStrings[1];
		labObj.labMenu.strMenu[2] = LTStrings[2];
		labObj.labMenu.iMenuState = new int[3];
		labObj.labMenu.iMenuState[0] = 2;
		labObj.labMenu.iMenuState[1] = 2;
		labObj.labMenu.iMenuState[2] = 2;
		labObj.labMenu.isShowing = false;					// 菜单是否正在显示，防止开启功能时同时开启菜单

		labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);

		labObj.isMenuEnable = true;
		labObj.isFreeObject = true;
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;

		labObj.showName = LTStrings[3] + (Lab3D.ObjNameNO - 1);

		labObj.prefabName = LTStrings[4];
		labObj.parentName = string.Empty;
		labObj.settingDialogName = string.Empty;
		labObj.chemContainer.isShowWDAndQY = false;

		// 物理属性
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.limitPXType = 2;
		labObj.limitEXType = 1;
		labObj.limitPYType = 2;
		labObj.limitEYType = 1;
		labObj.limitPZType = 2;
		labObj.limitEZType = 1;
		// The lowest allowed Y is 0.005 above desktopMin.y; the other bounds are the desktop box.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
		labObj.limitMinEulerAngles = transform.localEulerAngles;

		Lab3D.AddTCBoxA(labObj, LTStrings[5]);

		labObj.scale0 = transform.localScale;

		Lab3D.labObjs.Add(labObj);
	}
	void Start()
	{
		// Detached so it no longer follows this transform; Update places it at the TieSi tip each
		// frame, and OnDestroy has to destroy it separately.
		gmePS.transform.SetParent(null);
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		// Rotation is rebuilt from identity plus the Euler angles captured in Awake.
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;

		iHeatingType_TS = 0;
		iHeatingType_HC = 0;

		labObj.chemContainer.isMiFeng = true;
		labObj.chemContainer.fMaxV = 1f;
		labObj.chemContainer.iHeatingType = 0;
		labObj.chemContainer.ClearYP();            // 必须做：初始化，一定不能缺少初始化这一步！！！
		labObj.mass = 0.01f;
		// This 0.01 mol of H2O is the TieSi amount: Update maps 0.01 mol to the full mesh length
		// and stops the TieSi burning when it reaches 0.
		labObj.chemContainer.AddYP("H2O", 0.01f);
		labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("H2O")] = 1;

		psFlare = gmeFlare.GetComponent<ParticleSystem>();
		psSparks = gmeSparks.GetComponent<ParticleSystem>();
		psSmoke_FeCl3 = gmeSmoke_FeCl3.GetComponent<ParticleSystem>();

		psFlare.Stop();
		psSparks.Stop();
		psSmoke_FeCl3.Stop();
		gmePointLight.GetComponent<Light>().enabled = false;
		gmeHuoXin.SetActive(false);
		gmeHuoChaiTou.SetActive(true);
		gmeSmoke.GetComponent<ParticleSystem>().Stop();
		gmeFire.GetComponent<ParticleSystem>().Stop();

		// Kept in Lab3D.psWorlds for this object's lifetime; OnDestroy removes it.
		Lab3D.psWorlds.Add(psSmoke_FeCl3);
	}
	void Update()
	{
		LabObjectChem labObjParent;
		string strParentName;
		float fDepth;
		float fRate_HC;
		bool bHuoChaiInAir;
		float fMol;
		int i, j;
		float fMol_TieSi;
		Vector3 vec3TieSiTop;
		float fRed;
		float fRate_TS, fRate2_TS;
		float fMol_TS, fMol2_TS;

		#region 所在容器

		// Previous parent name, kept so a change of container can set isAutoFanYingNeedUpdate
		// below.
		strParentName = labObj.parentName;
		labObjParent = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeIn.transform.position, out fDepth);
		if (labObjParent == null)
		{
			labObj.parentName = string.Empty;
			labObj.chemContainer.parentLabObj = null;
			labObj.chemContainer.isInParentLiquid = false;
		}
		else
		{
			// 放在上级的子物体
			labObj.parentName = labObjParent.name;
			labObj.chemContainer.parentLabObj = labObjParent;
			// A positive fDepth means gmeIn is above the parent's liquid; zero or less counts as
			// inside it.
			if (fDepth > 0f)
			{
				labObj.chemContainer.isInParentLiquid = false;
			}
			else
			{
				labObj.chemContainer.isInParentLiquid = true;
			}
		}

		if (strParentName != labObj.parentName)
		{
			labObj.chemContainer.isAutoFanYingNeedUpdate = true;
		}

		#endregion

		#region 火柴头

		// Ignition needs the container above 80 with some fHuoChai left. After that, state 3 lasts
		// until the rate tests below put the flame out.
		if (iHeatingType_HC == 0 && labObj.chemContainer.wendu > 80f && fHuoChai > 0f)
		{
			iHeatingType_HC = 3;
			gmeHuoXin.SetActive(true);
			gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(1f, 0.15294118f, 0.09411765f, 1f);
			gmeFire.GetComponent<ParticleSystem>().Play();
			if (gmeHuoChaiTou != null)
			{
				gmeHuoChaiTou.SetActive(false);
			}
		}

		// For example, fHuoChai 1 gives a body Y scale of 0.2 and puts gmeHuoXin at -0.0375; at 0
		// the scale is 0 and the position is 0.0025.
		gmeBodyCube.transform.localScale = new Vector3(1f, 0.2f * fHuoChai, 1f);
		gmeHuoXin.transform.localPosition = new Vector3(0f, -0.04f * fHuoChai + 0.0025f, 0f);
		gmeFire.transform.position = gmeHuoXin.transform.position;

		// The flame rate is 0.21 with no parent. Inside a parent whose water doesn't hold the fire
		// point, it is the parent's Fe moles divided by all its gas moles. It is 0 in water, and
		// then bHuoChaiInAir also blocks the smoke puff.
		fRate_HC = 0f;
		bHuoChaiInAir = true;
		if (labObjParent == null)
		{
			fRate_HC = 0.21f;
		}
		else if (LabRongQi.WorldPositionInWitchRongQiInWater(gmeFire.transform.position) == null)
		{
			fMol = 0f;
			i = labObjParent.chemContainer.GetYPIndex("Fe");
			if (i != -1)
			{
				fMol = labObjParent.chemContainer.yp_mol[i];
			}
			// Guards against dividing by a gas total that is almost zero.
			if (labObjParent.chemContainer.all_qiti_mol < 1E-10)
			{
				fRate_HC = 0f;
			}
			else
			{
				fRate_HC = fMol / labObjParent.chemContainer.all_qiti_mol;
			}
		}
		else
		{
			// 在液体里
			fRate_HC = 0f;
			bHuoChaiInAir = false;
		}

		// Dipped in the parent's liquid there is no flame, and the temperature moves a tenth of
		// the gap toward the parent's each frame, e.g. 100 against 20 becomes 92.
		if (labObj.chemContainer.isInParentLiquid)
		{
			fRate_HC = 0f;
			if (labObjParent == null)
			{
				labObj.chemContainer.wendu -= (labObj.chemContainer.wendu - 20f) / 10f;
			}
			else
			{
				labObj.chemContainer.wendu -= (labObj.chemContainer.wendu - labObjParent.chemContainer.wendu) / 10f;
			}
		}

		// Air without a parent (0.21) lands in the middle band: startSize 0.03 and a burn of 0.2
		// per second. A rate of 0.5 gives startSize 0.05*0.29+0.03 = 0.0445 and a burn of 0.75 per
		// second.
		if (fRate_HC > 0.22)
		{
			gmeFire.GetComponent<ParticleSystem>().startSize = 0.05f * (fRate_HC - 0.21f) + 0.03f;
			if (iHeatingType_HC == 3)
			{
				fHuoChai -= 0.75f * Time.deltaTime;
			}
		}
		else if (fRate_HC > 0.03)
		{
			gmeFire.GetComponent<ParticleSystem>().startSize = 0.03f;
			if (iHeatingType_HC == 3)
			{
				fHuoChai -= 0.2f * Time.deltaTime;
			}
		}
		else
		{
			// Below 0.03 the flame goes out; the smoke puff plays only if it was burning in air.
			if (iHeatingType_HC == 3 && bHuoChaiInAir)
			{
				gmeSmoke.GetComponent<ParticleSystem>().Play();
			}
			iHeatingType_HC = 0;
			gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
			gmeFire.GetComponent<ParticleSystem>().Stop();
		}

		// The negated test also catches NaN. Once empty, gmeFire is deactivated, and nothing here
		// turns it back on.
		if (!(fHuoChai > 0f))
		{
			fHuoChai = 0f;
			if (iHeatingType_HC == 3 && bHuoChaiInAir)
			{
				gmeSmoke.GetComponent<ParticleSystem>().Play();
			}
			iHeatingType_HC = 0;
			gmeFire.SetActive(false);
			gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
		}

		#endregion

		#region 铁丝

		// The H2O amount sets the tip position: 0.01 mol gives 0 (full length), 0.005 gives 0.02
		// and 0 gives 0.04. The same value is used as mesh z and as gmePS's local y.
		fMol_TieSi = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("H2O")];
		vec3TieSiTop = new Vector3(0f, 0.04f - 0.04f * (fMol_TieSi / 0.01f), 0f);
		gmePS.transform.position = transform.TransformPoint(vec3TieSiTop);

		// Vertices below the tip along z collapse onto the axis at the tip, which shortens the
		// visible shape.
		for (j = 0; j < mesh.vertexCount; j++)
		{
			if (vertices[j].z < vec3TieSiTop.y)
			{
				vertices[j].x = 0f;
				vertices[j].y = 0f;
				vertices[j].z = vec3TieSiTop.y;
			}
		}
		mesh.vertices = vertices;

		// The shape reddens above 300, e.g. 427.5 gives (127.5/255)/2 = 0.25 and a red of 0.75; at
		// 555 and above red stays at 1.
		if (labObj.chemContainer.wendu > 300f)
		{
			fRed = (labObj.chemContainer.wendu - 300f) / 255f;
			if (fRed > 1f)
			{
				fRed = 1f;
			}
			fRed /= 2f;
			gmeShapeTieSi.GetComponent<MeshRenderer>().material.color = new Color(fRed + 0.5f, 0.5f, 0.5f);
		}
		else
		{
			gmeShapeTieSi.GetComponent<MeshRenderer>().material.color = new Color(0.5f, 0.5f, 0.5f);
		}

		// Without gmeHuoChaiWithTieSi, TieSi burning, the heating state and the link updates are
		// all skipped.
		if (gmeHuoChaiWithTieSi == null)
		{
			return;
		}

		// Fe and HCl fractions of the parent's gas, measured at the TieSi tip (gmePS) rather than
		// at the flame.
		fRate_TS = 0f;
		fRate2_TS = 0f;
		if (labObjParent == null)
		{
			fRate_TS = 0.21f;
			fRate2_TS = 0f;
		}
		else if (LabRongQi.WorldPositionInWitchRongQiInWater(gmePS.transform.position) == null)
		{
			fMol_TS = 0f;
			i = labObjParent.chemContainer.GetYPIndex("Fe");
			if (i != -1)
			{
				fMol_TS = labObjParent.chemContainer.yp_mol[i];
			}
			fMol2_TS = 0f;
			i = labObjParent.chemContainer.GetYPIndex("HCl");
			if (i != -1)
			{
				fMol2_TS = labObjParent.chemContainer.yp_mol[i];
			}
			if (labObjParent.chemContainer.all_qiti_mol < 1E-10)
			{
				fRate_TS = 0f;
				fRate2_TS = 0f;
			}
			else
			{
				fRate_TS = fMol_TS / labObjParent.chemContainer.all_qiti_mol;
				fRate2_TS = fMol2_TS / labObjParent.chemContainer.all_qiti_mol;
			}
		}
		else
		{
			fRate_TS = 0f;
			fRate2_TS = 0f;
		}

		if (labObj.chemContainer.isInParentLiquid)
		{
			fRate_TS = 0f;
			fRate2_TS = 0f;
			if (labObjParent == null)
			{
				labObj.chemContainer.wendu -= (labObj.chemContainer.wendu - 20f) / 10f;
			}
			else
			{
				labObj.chemContainer.wendu -= (labObj.chemContainer.wendu - labObjParent.chemContainer.wendu) / 10f;
			}
		}

		#region 反应中
		// iHeatingType here is last frame's combined value, so a burning HuoChai can light the
		// TieSi. Without it, HCl above 0.1 plus a temperature over 200 is enough.
		if (fRate_TS > 0.3f || fRate2_TS > 0.1f)
		{
			if (labObj.chemContainer.iHeatingType == 3 || (fRate2_TS > 0.1f && labObj.chemContainer.wendu > 200f))
			{
				// The burning state is held only while some TieSi amount is left.
				if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("H2O")] > 0f)
				{
					iHeatingType_TS = 3;
				}

				if (!psFlare.isPlaying)
				{
					psFlare.Play();
				}

				// Sparks and the point light need the Fe fraction above 0.3; HCl alone gives only
				// the flare and FeCl3 smoke.
				if (!psSparks.isPlaying && fRate_TS > 0.3f)
				{
					gmePointLight.GetComponent<Light>().enabled = true;
					psSparks.Play();
				}

				if (fRate2_TS > 0.1f && (labObj.chemContainer.wendu > 200f || labObj.chemContainer.iHeatingType == 3))
				{
					psSmoke_FeCl3.Play();
				}
			}
		}
		else
		{
			iHeatingType_TS = 0;
			psFlare.Stop();
			psSparks.Stop();
			psSmoke_FeCl3.Stop();
			gmePointLight.GetComponent<Light>().enabled = false;
		}
		#endregion

		// This still turns off sparks and light while HCl alone keeps the flare going.
		if (fRate_TS <= 0.3f)
		{
			gmePointLight.GetComponent<Light>().enabled = false;
			psSparks.Stop();
		}

		// A used-up amount (zero, negative or NaN) is clamped to 0 and every TieSi effect stops.
		if (!(labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("H2O")] > 0f))
		{
			labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("H2O")] = 0f;
			iHeatingType_TS = 0;
			psFlare.Stop();
			psSparks.Stop();
			psSmoke_FeCl3.Stop();
			gmePointLight.GetComponent<Light>().enabled = false;
		}

		if (gmePointLight.GetComponent<Light>().enabled)
		{
			// The intensity is re-rolled between 1 and 2 every frame to flicker.
			gmePointLight.GetComponent<Light>().intensity = UnityEngine.Random.Range(1f, 2f);
		}

		#endregion

		if (iHeatingType_HC == 3 || iHeatingType_TS == 3)
		{
			labObj.chemContainer.iHeatingType = 3;
		}
		else
		{
			labObj.chemContainer.iHeatingType = 0;
		}

		// Link-to positions are published both before and after FixPosition and FixVelocity, so
		// linked objects read the position that is final for this frame.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}
	void LateUpdate()
	{
		int i, j, k;
		int iCount;

		ParticleSystem psFire;
		ParticleSystem.Particle[] particles;
		LabObjectChem labObjParent;
		Vector3 vec3TubeTS;
		Vector3 vec3Now;
		float fX, fY, fZ;
		float fDX, fDZ;
		float fR, fRadius, fAngle, fXZ;
		bool isDead;

		#region 烧瓶铁丝流光

		// The parent is found by name in Lab3D.labObjs. With no match the method returns early,
		// which also skips the smoke correction at the end.
		if (psSparks.isPlaying || labObj.parentName != string.Empty)
		{
			psFire = psSparks;

			labObjParent = null;
			for (i = 0; i < Lab3D.labObjs.Count; i++)
			{
				if (Lab3D.labObjs[i].name == labObj.parentName)
				{
					labObjParent = Lab3D.labObjs[i] as LabObjectChem;
					break;
				}
			}

			if (labObjParent == null)
			{
				return;
			}

			// Works in the parent's local space, centred on the spark emitter.
			vec3TubeTS = labObjParent.gmeObj.transform.InverseTransformPoint(psFire.transform.position);

			particles = new ParticleSystem.Particle[psFire.particleCount];
			iCount = psFire.GetParticles(particles);

			for (k = 0; k < iCount; k++)
			{
				vec3Now = labObjParent.gmeObj.transform.InverseTransformPoint(particles[k].position);
				fY = vec3Now.y;
				fX = vec3Now.x;
				fZ = vec3Now.z;

				// 以铁丝为中心向外扩散
				fDX = fX - vec3TubeTS.x;
				fDZ = fZ - vec3TubeTS.z;
				fRadius = Mathf.Sqrt(fDX * fDX + fDZ * fDZ);
				fAngle = Math3D.XYToRad(fDX, fDZ);
				// Each particle moves outward from the emitter by 0.01 per second in XZ and keeps
				// its height.
				fRadius += 0.01f * Time.deltaTime;
				fX = vec3TubeTS.x + fRadius * Mathf.Cos(fAngle);
				fZ = vec3TubeTS.z + fRadius * Mathf.Sin(fAngle);

				isDead = false;
				// HRStep rows are read as (height, radius) pairs; a particle below the first
				// height plus 0.001 is removed.
				if (fY < labObjParent.labRongQi.HRStep[0, 0] + 0.001f)
				{
					// 低于容器底部
					isDead = true;
				}
				else
				{
					// The wall test measures distance from the parent's local axis, not from the
					// emitter; particles above the last step are never tested.
					fXZ = Mathf.Sqrt(fX * fX + fZ * fZ);
					for (j = 0; j < labObjParent.labRongQi.HRCount - 1; j++)
					{
						if (fY >= labObjParent.labRongQi.HRStep[j, 0] && fY < labObjParent.labRongQi.HRStep[j + 1, 0])
						{
							// Linear interpolation between two steps minus 0.001: heights 0 and
							// 0.1 with radii 0.02 and 0.04 give 0.029 at a height of 0.05.
							fR = labObjParent.labRongQi.HRStep[j, 1] + (1f - (labObjParent.labRongQi.HRStep[j + 1, 0] - fY) / (labObjParent.labRongQi.HRStep[j + 1, 0] - labObjParent.labRongQi.HRStep[j, 0])) * (labObjParent.labRongQi.HRStep[j + 1, 1] - labObjParent.labRongQi.HRStep[j, 1]) - 0.001f;
							if (fXZ > fR)
							{
								// 超出容器内壁
								isDead = true;
							}
							break;
						}
					}
				}

				if (isDead)
				{
					// Zero lifetime removes the particle, and the far position keeps it out of
					// view in the meantime.
					particles[k].position = new Vector3(0f, 10000f, 0f);
					particles[k].remainingLifetime = 0f;
				}
				else
				{
					particles[k].position = labObjParent.gmeObj.transform.TransformPoint(new Vector3(fX, fY, fZ));
				}
			}
			psFire.SetParticles(particles, iCount);
		}

		#endregion

		LabRongQi.PSXiuZheng_RS_Smoke(psSmoke_FeCl3);
	}

	// 各物体动态连接到此属性
	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
		{
			ltp.position = labObj.gmeObj.transform.position;      // 自身属性
		}
	}
	// 显示连接到其它物体
	public void UpdateLinkByPropertys()
	{

	}
	// 跟随连接物体移动
	public void UpdateTransFormForLink()
	{
		// With the object on the ObjSelectShow layer and Lab3D.mouseState at 1, links don't move
		// it.
		if (gameObject.layer == LayerMask.NameToLayer("ObjSelectShow"))
		{
			if (Lab3D.mouseState == 1)
			{
				return;
			}
		}
		foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
		{
			GameObject gme;

			// A real link snaps the object to the linked position plus its offset and makes any
			// Rigidbody kinematic so physics doesn't fight the snap.
			if (lt.linkType != Lab3D.LINK_NONE)             // 连接类型（半/全连接）
			{
				if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
					labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer("ObjSelectShow") || labObj.linkedTos.Count == 1)
			{
				if (Lab3D.FindLabObjectByGuid(lt.guid) == null)
				{
					continue;
				}
				else
				{
					gme = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;
				}

				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gme.transform.position.z);
			}
		}
	}
	/// <summary>
	/// gmePS was detached in Start, so it has to be destroyed here explicitly.
	/// </summary>
	void OnDestroy() { Lab3D.psWorlds.Remove(psSmoke_FeCl3); DestroyImmediate(gmePS); }
}
