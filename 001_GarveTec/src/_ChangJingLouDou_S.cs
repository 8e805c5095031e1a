/*
 * Sets up and runs a lab container object in a 3D chemistry scene. Awake builds a LabObjectChem
 * with its name, desktop limits, four-entry menu and one link point, and registers it with Lab3D.
 * Start, which needs those fields, fills the container's radius, volume and pouring tables and
 * stops its four particle systems. Each frame Update redraws the contents, handles pouring or
 * outflow and overflow, recomputes mass and syncs the rigidbody, shadows and links. LateUpdate
 * corrects particles and, when the object sits in another container's liquid, turns floatDates[0]
 * into bubbles that QiPaoXiuZhengDG keeps inside that container.
 */
using UnityEngine;

public class _ChangJingLouDou_S : MonoBehaviour
{
	GameObject gmeObjMain;
	GameObject gmeBody;
	public ParticleSystem psQiPaoTypeC1;
	/// <summary>
	/// Cached from psQiPaoTypeC1 in Awake. LateUpdate sets its rate to zero so bubbles appear only
	/// through explicit Emit calls.
	/// </summary>
	ParticleSystem.EmissionModule emQiPaoTypeC1;
	GameObject gmeLiquidMesh;

	/// <summary>
	/// Both scales stay 1.0. They multiply the profile radii, the menu position and the solid pour
	/// offsets.
	/// </summary>
	float initMeshScale;
	float initOtherScale;
	GameObject gmeGasMesh;
	GameObject gmeSolidMesh;
	GameObject gmeSolidMeshFenMo;
	/// <summary>
	/// Ten children whose names start with KeLi0 to KeLi9, passed by ref to DrawAll every frame.
	/// </summary>
	GameObject[] gmeSolidMeshKeLi;
	GameObject gmePSQiPaoTypeA, gmePSQiPaoTypeB, gmePSFennerelDianTypeA, gmePSFennerelDianTypeB;

	LabObjectChem labObj;
	void Awake()
	{
		gmeObjMain = gameObject;
		gmeBody = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "Body");
		gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31014) + Lab3D.ObjNameNO++;
		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LiquidMesh");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasMesh");
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "FenMo");
		gmeSolidMeshKeLi = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "KeLi" + i);
		}

		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSQiPaoTypeA");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSQiPaoTypeB");
		gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSFennerelDianTypeA");
		gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSFennerelDianTypeB");
		// psQiPaoTypeC1 is a public inspector reference and is read this early, so it must be
		// assigned before Awake runs.
		emQiPaoTypeC1 = psQiPaoTypeC1.emission;

		labObj = new LabObjectChem();

		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		labObj.showName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31058) + (Lab3D.ObjNameNO - 1);
		labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31164);
		labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31070);
		labObj.parentName = string.Empty;
		labObj.scale0 = transform.localScale;
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The x and z limits sit 0.04 inside the desktop edges, while y uses the desktop range
		// unchanged.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.04f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.04f);
		labObj.limitEXType = labObj.limitEYType = labObj.limitEZType = 1;
		labObj.limitVXType = labObj.limitVYType = labObj.limitVZType = 1;
		labObj.limitMinVelocity = Vector3.zero;
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
		// Base mass. Update resets mass to this value every frame before adding contents and
		// linked objects.
		labObj.mass = 0.05f;

		initMeshScale = 1.0f;
		// The menu has four entries, all with state 1, and iCount matches the array length.
		initOtherScale = 1.0f; labObj.labMenu = new LabMenu();
		labObj.labMenu.iMenuState = new int[4];
		labObj.labMenu.strMenu = new string[4];
		labObj.labMenu.strMenu[0] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19292);
		labObj.labMenu.strMenu[1] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30232);
		labObj.labMenu.strMenu[2] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30336);
		labObj.labMenu.strMenu[3] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17342);
		labObj.labMenu.iCount = 4;
		labObj.labMenu.menuPosition = new Vector3(initMeshScale * 30, initMeshScale * 30, 0);
		labObj.labMenu.iMenuState[0] = 1;
		labObj.labMenu.iMenuState[1] = 1;
		labObj.labMenu.iMenuState[2] = 1;
		labObj.labMenu.iMenuState[3] = 1;
		labObj.isMenuEnable = true;

		labObj.settingDialogName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30550);
		// floatDates[0] starts at 0. LateUpdate treats it as an accumulated gas amount, converts
		// whole bubbles out of it and keeps the remainder.
		labObj.floatDates.Add(0);

		// This is the only link point. Start and UpdateLinkToPropertys keep its position equal to
		// this object's world position, and the same name is passed to AddTCBoxA.
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20354);
		linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31206);

		linkToProperty.xRevType = 1;
		linkToProperty.yRevType = 2;
		linkToProperty.zRevType = 1;

		linkToProperty.rangeMin.x = 0; linkToProperty._rangeMax.y = 0; linkToProperty.rangeMin.z = 0;
		linkToProperty.rangeMin.y = -0.19f;
		linkToProperty._rangeMin.y = -0.19f;
		linkToProperty.rangeMax.y = 0;

		linkToProperty.position = new Vector3(0, 0, 0);
		labObj.linkToPropertys.Add(linkToProperty);
		Lab3D.AddTCBoxA(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31206));

		Lab3D.labObjs.Add(labObj);


	}

	void Start()
	{
		// Each row is a (height, radius) pair with heights ascending from 0.003 to 0.2426.
		// Interpolation between neighbouring rows relies on that order. For example, height 0.204
		// lies halfway between rows 3 and 4, giving radius 0.0065 + 0.5 × 0.0035 = 0.00825.
		labObj.labRongQi.HRCount = 20;
		labObj.labRongQi.degStep = 6f;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		labObj.labRongQi.HRStep[0, 0] = 0.003f; labObj.labRongQi.HRStep[0, 1] = 0.0025f * initMeshScale;
		labObj.labRongQi.HRStep[1, 0] = 0.201f; labObj.labRongQi.HRStep[1, 1] = 0.0025f * initMeshScale;
		labObj.labRongQi.HRStep[2, 0] = 0.202f; labObj.labRongQi.HRStep[2, 1] = 0.0023f * initMeshScale;
		labObj.labRongQi.HRStep[3, 0] = 0.203f; labObj.labRongQi.HRStep[3, 1] = 0.0065f * initMeshScale;
		labObj.labRongQi.HRStep[4, 0] = 0.205f; labObj.labRongQi.HRStep[4, 1] = 0.01f * initMeshScale;
		labObj.labRongQi.HRStep[5, 0] = 0.207f; labObj.labRongQi.HRStep[5, 1] = 0.013f * initMeshScale;
		labObj.labRongQi.HRStep[6, 0] = 0.2085f; labObj.labRongQi.HRStep[6, 1] = 0.0147f * initMeshScale;
		labObj.labRongQi.HRStep[7, 0] = 0.21f; labObj.labRongQi.HRStep[7, 1] = 0.0159f * initMeshScale;
		labObj.labRongQi.HRStep[8, 0] = 0.211f; labObj.labRongQi.HRStep[8, 1] = 0.0165f * initMeshScale;
		labObj.labRongQi.HRStep[9, 0] = 0.212f; labObj.labRongQi.HRStep[9, 1] = 0.017f * initMeshScale;
		labObj.labRongQi.HRStep[10, 0] = 0.2135f; labObj.labRongQi.HRStep[10, 1] = 0.0177f * initMeshScale;
		labObj.labRongQi.HRStep[11, 0] = 0.215f; labObj.labRongQi.HRStep[11, 1] = 0.0183f * initMeshScale;
		labObj.labRongQi.HRStep[12, 0] = 0.217f; labObj.labRongQi.HRStep[12, 1] = 0.0188f * initMeshScale;
		labObj.labRongQi.HRStep[13, 0] = 0.22f; labObj.labRongQi.HRStep[13, 1] = 0.0191f * initMeshScale;
		labObj.labRongQi.HRStep[14, 0] = 0.223f; labObj.labRongQi.HRStep[14, 1] = 0.0188f * initMeshScale;
		labObj.labRongQi.HRStep[15, 0] = 0.225f; labObj.labRongQi.HRStep[15, 1] = 0.0183f * initMeshScale;
		labObj.labRongQi.HRStep[16, 0] = 0.23f; labObj.labRongQi.HRStep[16, 1] = 0.0156f * initMeshScale;
		labObj.labRongQi.HRStep[17, 0] = 0.234f; labObj.labRongQi.HRStep[17, 1] = 0.0127f * initMeshScale;
		labObj.labRongQi.HRStep[18, 0] = 0.2381f; labObj.labRongQi.HRStep[18, 1] = 0.0091f * initMeshScale;
		labObj.labRongQi.HRStep[19, 0] = 0.2426f; labObj.labRongQi.HRStep[19, 1] = 0.0135f * initMeshScale;

		// Called only after HRStep is fully filled.
		labObj.labRongQi.CreatInitMesh(true, true, true);

		labObj.labRongQi.HVCount = 5;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		labObj.labRongQi.HVStep[0, 0] = 0.003f; labObj.labRongQi.HVStep[0, 1] = 0;
		labObj.labRongQi.HVStep[1, 0] = 0.2f; labObj.labRongQi.HVStep[1, 1] = 4.9f;
		labObj.labRongQi.HVStep[2, 0] = 0.202f; labObj.labRongQi.HVStep[2, 1] = 5;
		labObj.labRongQi.HVStep[3, 0] = 0.238f; labObj.labRongQi.HVStep[3, 1] = 50;
		labObj.labRongQi.HVStep[4, 0] = 0.2423f; labObj.labRongQi.HVStep[4, 1] = 55;

		labObj.labRongQi.QDCount = 2;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		labObj.labRongQi.QDStep[0, 0] = 90; labObj.labRongQi.QDStep[0, 1] = 0; labObj.labRongQi.QDStep[0, 2] = 0;
		labObj.labRongQi.QDStep[1, 0] = 30; labObj.labRongQi.QDStep[1, 1] = 55; labObj.labRongQi.QDStep[1, 2] = 0;

		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		labObj.labRongQi.QDSolidStep[0, 0] = -90; labObj.labRongQi.QDSolidStep[0, 1] = 0.01f * initOtherScale;
		labObj.labRongQi.QDSolidStep[1, 0] = 0; labObj.labRongQi.QDSolidStep[1, 1] = 0;
		labObj.labRongQi.QDSolidStep[2, 0] = 90; labObj.labRongQi.QDSolidStep[2, 1] = -0.01f * initOtherScale;

		// The y of 0.2423 equals the last HVStep height. maxHeightQD is that height plus 0.05.
		labObj.labRongQi.qingDaoPoint = new Vector2(-0.01356f, 0.2423f);
		labObj.labRongQi.speedXiShuQD = 10f;
		labObj.labRongQi.isFaMenOpen = true;
		labObj.labRongQi.yBottomQD = 0;
		labObj.labRongQi.yRongQi = 0f;
		labObj.labRongQi.maxHeightQD = 0.29230002f;
		labObj.labRongQi.fRongQi_y = 0f;

		labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0, 0);
		labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0, 0);
		labObj.labRongQi.daoGuanAxisR = 0f;

		// Capacity comes from the last HVStep volume: 55 × 1e-06 = 5.5e-05. It is set before
		// initGasDX receives the container.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
		LabRongQi.initGasDX(labObj.chemContainer);

		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
		labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.05f, 0);

		// Each of the four particle systems has its emission and shape modules cached and is
		// stopped, so none plays at startup.
		labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
		labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
		labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
		labObj.labRongQi.psSolidQiPao.Stop();

		labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
		labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
		labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
		labObj.labRongQi.psLiquidQiPao.Stop();

		labObj.labRongQi.psFennerelDianTypeA = gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();
		labObj.labRongQi.emFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.emission;
		labObj.labRongQi.shapeFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.shape;
		labObj.labRongQi.psFennerelDianTypeA.Stop();

		labObj.labRongQi.psFennerelDianTypeB = gmePSFennerelDianTypeB.GetComponent<ParticleSystem>();
		labObj.labRongQi.emFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.emission;
		labObj.labRongQi.shapeFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.shape;
		labObj.labRongQi.psFennerelDianTypeB.Stop();

		// Rebuilds the transform from the values captured in Awake: rotation starts from identity
		// and then applies the stored Euler angles.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;

		// isRigidbody is false from Awake, so this block is skipped unless something changes it in
		// between.
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		// Clamps the object to the desktop limits before the link point copies its position.
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);

		labObj.linkToPropertys[0].position = labObj.gmeObj.transform.position;

		// Runs one Update right away so contents, mass and links are settled before the first
		// frame.
		Update();
	}

	/// <summary>
	/// Moves ps's particles in otherLabobj's local space. Each particle drifts outward from the
	/// emitter's vertical axis at 0.01 units per second. Particles past the liquid cut plane are
	/// removed, and the rest are clamped inside the wall profile with margin A0 = 0.0025.
	/// </summary>
	void QiPaoXiuZhengDG(ParticleSystem ps, LabObjectChem otherLabobj)
	{
		// Emitter position in the other container's space. The radial drift is measured from its x
		// and z.
		Vector3 A = otherLabobj.gmeObj.transform.InverseTransformPoint(ps.transform.position);

		ParticleSystem.Particle[] p = new ParticleSystem.Particle[ps.particleCount];
		// a0 is the number of particles actually copied. Only that many are processed and written
		// back.
		int a0 = ps.GetParticles(p);

		float[,] hr = otherLabobj.labRongQi.HRStep;
		int hrCount = otherLabobj.labRongQi.HRCount;
		float A0 = 0.0025f;

		// With isDaoZhi set, the cut test uses cutPlanePosition.y alone. Particles lower than the
		// cut plane plus the margin are removed, and those above the top profile height are pinned
		// below it.
		if (otherLabobj.labRongQi.isDaoZhi)
		{
			for (int a = 0; a < a0; a++)
			{
				Vector3 pos0 = otherLabobj.gmeObj.transform.InverseTransformPoint(p[a].position);

				float f2 = pos0.y;
				float dx = pos0.x - A.x;
				float dz = pos0.z - A.z;
				float r = Mathf.Sqrt(dx * dx + dz * dz);
				float rad = Math3D.XYToRad(dx, dz);
				// At 60 frames per second this adds about 0.000167 to the radius each frame.
				r += 0.01f * Time.deltaTime;
				float f1 = A.x + r * Mathf.Cos(rad);
				float f3 = A.z + r * Mathf.Sin(rad);

				bool done = false;

				if (f2 - A0 < otherLabobj.labRongQi.cutPlanePosition.y)
				{
					// A removed particle is moved far away and given zero lifetime, so it
					// disappears on the next simulation step.
					p[a].position = new Vector3(0, 1e+30f, 0);
					p[a].remainingLifetime = 0f;
					done = true;
				}
				else if (f2 + A0 > hr[hrCount - 1, 0])
				{
					float f4 = Mathf.Sqrt(f1 * f1 + f3 * f3);
					float f5 = Math3D.XYToRad(f1, f3);
					// The radius limit here comes from the first profile row, not the top row.
					// Vertical velocity is zeroed so the particle stays pinned.
					float k = hr[0, 1] - A0;

					Vector3 vector3;
					if (f4 > k) vector3 = new Vector3(k * Mathf.Cos(f5), hr[hrCount - 1, 0] - A0, k * Mathf.Sin(f5));
					else vector3 = new Vector3(f1, hr[hrCount - 1, 0] - A0, f3);

					p[a].position = otherLabobj.gmeObj.transform.TransformPoint(vector3);
					p[a].velocity = new Vector3(p[a].velocity.x, 0, p[a].velocity.z);
					done = true;
				}
				else
				{
					float f4 = Mathf.Sqrt(f1 * f1 + f3 * f3);
					float f5 = Math3D.XYToRad(f1, f3);

					for (int j = 0; j < hrCount - 1; j++)
					{
						if (f2 >= hr[j, 0] && f2 < hr[j + 1, 0])
						{
							// Linear interpolation of the wall radius at height f2, minus the
							// margin. With rows (0.203, 0.0065) and (0.205, 0.01) and f2 = 0.204,
							// k = 0.00825 - 0.0025 = 0.00575. A particle farther out is pulled
							// back to k along its angle.
							float k = hr[j, 1] + (1 - (hr[j + 1, 0] - f2) / (hr[j + 1, 0] - hr[j, 0])) * (hr[j + 1, 1] - hr[j, 1]) - A0;
							if (f4 > k)
							{
								p[a].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(k * Mathf.Cos(f5), f2, k * Mathf.Sin(f5)));
								done = true;
							}
							break;
						}
					}
				}

				// Particles not removed, pinned or wall-clamped keep their drifted position.
				if (!done) p[a].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(f1, f2, f3));
			}
		}
		else
		{
			// Otherwise the surface is a plane tilted by oldQingDaoDeg. A particle is removed when
			// its projection on the plane normal exceeds the cut point's projection minus the
			// margin. At 0 degrees this reduces to f2 > cutPlanePosition.y - A0.
			float f = otherLabobj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;

			for (int a = 0; a < a0; a++)
			{
				Vector3 pos0 = otherLabobj.gmeObj.transform.InverseTransformPoint(p[a].position);

				float f2 = pos0.y;
				float dx = pos0.x - A.x;
				float dz = pos0.z - A.z;
				float r = Mathf.Sqrt(dx * dx + dz * dz);
				float rad = Math3D.XYToRad(dx, dz);
				r += 0.01f * Time.deltaTime;
				float f1 = A.x + r * Mathf.Cos(rad);
				float f3 = A.z + r * Mathf.Sin(rad);

				bool done = false;

				if (f1 * Mathf.Sin(f) + f2 * Mathf.Cos(f) > -A0 + otherLabobj.labRongQi.cutPlanePosition.y * Mathf.Cos(f) + otherLabobj.labRongQi.cutPlanePosition.x * Mathf.Sin(f))
				{
					p[a].position = new Vector3(0, 1e+30f, 0);
					p[a].remainingLifetime = 0f;
					done = true;
				}
				else if (f2 < hr[0, 0] + A0)
				{
					float f4 = Mathf.Sqrt(f1 * f1 + f3 * f3);
					float f5 = Math3D.XYToRad(f1, f3);
					float k = hr[0, 1] - A0;

					Vector3 vector3;
					if (f4 > k) vector3 = new Vector3(k * Mathf.Cos(f5), hr[0, 0] + A0, k * Mathf.Sin(f5));
					else vector3 = new Vector3(f1, hr[0, 0] + A0, f3);

					p[a].position = otherLabobj.gmeObj.transform.TransformPoint(vector3);
					p[a].velocity = new Vector3(p[a].velocity.x, 0, p[a].velocity.z);
					done = true;
				}
				else
				{
					float f4 = Mathf.Sqrt(f1 * f1 + f3 * f3);
					float f5 = Math3D.XYToRad(f1, f3);

					for (int j = 0; j < hrCount - 1; j++)
					{
						if (f2 >= hr[j, 0] && f2 < hr[j + 1, 0])
						{
							float k = hr[j, 1] + (1 - (hr[j + 1, 0] - f2) / (hr[j + 1, 0] - hr[j, 0])) * (hr[j + 1, 1] - hr[j, 1]) - A0;
							if (f4 > k)
							{
								p[a].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(k * Mathf.Cos(f5), f2, k * Mathf.Sin(f5)));
								done = true;
							}
							break;
						}
					}
				}

				if (!done) p[a].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(f1, f2, f3));
			}
		}

		// Writes back only the a0 processed particles.
		ps.SetParticles(p, a0);
	}

	private void LateUpdate()
	{
		// The last argument is 0 for the two bubble systems and 1 for the FennerelDianTypeA
		// system.
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);

		// Finds the container whose liquid holds this object's position. If there is none, the
		// bubble system is stopped and emptied.
		LabObjectChem a = LabRongQi.WorldPositionInWitchRongQiInWater(transform.position);

		if (a == null)
		{
			psQiPaoTypeC1.Stop();
			psQiPaoTypeC1.Clear();
			return;
		}

		// Outside edit station 1, existing bubbles are paused and frozen rather than cleared.
		if (Lab3D.iEditStation != 1)
		{
			psQiPaoTypeC1.Pause();
			return;
		}

		// Bubbles are made only when that container holds more than 0.1 liquid volume.
		if (a.chemContainer.all_yeti_tiji > 0.1f)
		{
			float f0 = labObj.floatDates[0];
			// Scales the stored amount by temperature over standard temperature, divided by
			// pressure over standard pressure. f1 is the amount counted as one bubble.
			f0 = f0 * (a.chemContainer.wenduK / Lab3D.standardT) / (a.chemContainer.fPa / Lab3D.standardAP); float f1 = 0.06544985f;
			float f2 = f0 / f1;
			int i = (int)f2;

			if (f2 > 1f)
			{
				// Keeps only the fractional remainder. For f2 = 3.4, three bubbles are emitted and
				// floatDates[0] keeps 0.4/3.4 of its value. The remainder is computed before the
				// cap of six, so anything beyond six bubbles is not carried over. When f2 is not
				// above 1, nothing is emitted and the whole amount is kept.
				labObj.floatDates[0] = labObj.floatDates[0] * (f2 - i) / f2;
				if (i > 6) i = 6;
				// Shared counter of emitted bubbles across objects.
				Math3D.intVar1 += i;
				psQiPaoTypeC1.Emit(i);
			}

			emQiPaoTypeC1.rate = new ParticleSystem.MinMaxCurve(0f);
			psQiPaoTypeC1.Play();
			QiPaoXiuZhengDG(psQiPaoTypeC1, a);
		}
		else
		{
			psQiPaoTypeC1.Stop();
			psQiPaoTypeC1.Clear();
		}
	}
	/// <summary>
	/// Mesh drawing runs first, then pouring or outflow, then the overflow check, then mass,
	/// physics, shadows and links.
	/// </summary>
	void Update()
	{
		labObj.chemContainer.isMiFeng = false;
		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

		if (labObj.labRongQi.isQingDao) labObj.labRongQi.DealQingDao(labObj, 0);
		// isQingDao is checked again after DealQingDao, so if that call clears the flag, outflow
		// also runs in the same frame.
		if (!labObj.labRongQi.isQingDao) labObj.labRongQi.DealLouDouShuChu(labObj, 0.005f, 1);
		labObj.labRongQi.DealYiChu(labObj);

		labObj.mass = 0.05f;
		// For example, all_zhi_liang = 20 adds 0.02 before all_fuli is subtracted.
		labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

		foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
		{
			LabObject labobj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
			// A linked object's mass is skipped only while mouseState is 1 and that object is on
			// the Default(MeshCollider) layer.
			if (Lab3D.mouseState != 1 || labobj.gmeObj.layer != LayerMask.NameToLayer("Default(MeshCollider)"))
			{
				labObj.mass += labobj.mass;
			}
		}

		// While this object is on that layer with mouseState 1, gravity is turned off and velocity
		// cleared. Otherwise the stored gravity and kinematic flags are restored and only vertical
		// velocity is kept.
		if (gmeObjMain.layer == LayerMask.NameToLayer("Default(MeshCollider)") && Lab3D.mouseState == 1)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			}
		}
		else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
		}

		// Shadows are cast when the global setting forces them, or when the object is on the
		// Default(MeshCollider) layer.
		if (Lab3D.isAlwaysShowShadow)
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
		else if (gmeObjMain.layer != LayerMask.NameToLayer("Default(MeshCollider)"))
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}
		else
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}

		// The link updates run both before and after the clamping steps, so the link points end
		// the frame at the clamped position.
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
	/// Every link point follows this object's world position.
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
		// Links are not applied while this object is on that layer with mouseState 1.
		if (gmeObjMain.layer == LayerMask.NameToLayer("Default(MeshCollider)") && Lab3D.mouseState == 1)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType != "AssignPosition")
			{
				// Any link type other than AssignPosition snaps the whole position to the linked
				// property plus the stored offset.
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Default(MeshCollider)") || labObj.linkedTos.Count == 1)
			{
				GameObject gmeObj1;
				// If the guid lookup returns null, the position is left unchanged.
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
				{
					gmeObj1 = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
					labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj1.transform.position.z);
				}
			}
		}

	}

}
