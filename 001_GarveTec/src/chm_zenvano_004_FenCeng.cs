/*
 * Turns its game object into a lab chemistry container and drives its contents, dripping and gas
 * bubbles each frame. Awake creates a LabObjectChem and adds it to Lab3D.labObjs. Start fills the
 * vessel tables in labRongQi, hooks up the particle systems and then runs Update once. Update
 * redraws the contents and either pours or drips into a container found below by raycast,
 * depending on fSwitch2. LateUpdate turns the gas amount in floatDates[0] into bubbles whenever
 * the object sits in another container's liquid, and QiPaoXiuZhengDG keeps those bubbles inside
 * that container's shape.
 */
using UnityEngine;

public class chm_zenvano_004_FenCeng : MonoBehaviour
{
	private GameObject gmeObjMain;

	private GameObject gmeBody;

	private GameObject linkToCenter;

	/// <summary>
	/// Bubble system driven only by LateUpdate. It must be assigned before Awake runs, because
	/// Awake reads its emission module.
	/// </summary>
	public ParticleSystem psQiPaoTypeC1;

	/// <summary>
	/// Cached in Awake. LateUpdate sets its rate to zero so that only explicit Emit calls produce
	/// bubbles.
	/// </summary>
	private ParticleSystem.EmissionModule emQiPaoTypeC1;

	private GameObject gmeLiquidMesh;

	/// <summary>
	/// Both scale factors are set to 1 in Awake, so the HRStep and QDSolidStep tables in Start are
	/// used exactly as written.
	/// </summary>
	private float initMeshScale;

	private float initOtherScale;

	private GameObject gmeGasMesh;

	private GameObject gmeSolidMesh;

	private GameObject gmeSolidMeshFenMo;

	/// <summary>
	/// Ten slots, filled from children whose names are a fixed prefix followed by a digit from 0 to
	/// 9.
	/// </summary>
	private GameObject[] gmeSolidMeshKeLi;

	private GameObject gmePSQiPaoTypeA;

	private GameObject gmePSQiPaoTypeB;

	private GameObject gmePSFennerelDianTypeA;

	private GameObject gmePSFennerelDianTypeB;

	private LabObjectChem labObj;

	/// <summary>
	/// Time of the last drip attempt. It is set in Start and after every attempt, and Update
	/// measures the drip interval from it.
	/// </summary>
	private float dropTime;

	private void Awake()
	{
		gmeObjMain = base.gameObject;
		// The name takes the current counter value and then increments it. With ObjNameNO = 3 the
		// name ends in 3 and the counter becomes 4, so showName below uses 4 - 1 to repeat the
		// same number.
		gmeObjMain.name = "化学容器" + Lab3D.ObjNameNO++;
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "原4营养液.增强");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "原4营养液.气泡");
		gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "原4营养液.沉淀");
		gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "原4营养液.粉末部分沉淀");
		emQiPaoTypeC1 = psQiPaoTypeC1.emission;
		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "液态");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "气态");
		initMeshScale = 1f;
		initOtherScale = 1f;
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "固态");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "固态粉末");
		// Fixed at ten entries; a missing child leaves whatever GetChildGameObjectStartsWith
		// returns in its slot.
		gmeSolidMeshKeLi = new GameObject[10];
		for (int num = 0; num < 10; num++)
		{
			gmeSolidMeshKeLi[num] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "固态颗粒" + num);
		}
		labObj = new LabObjectChem();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		labObj.showName = "化学容器" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;
		labObj.prefabName = "PREFAB_NAME";
		labObj.type = "OBJECT_TYPE";
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.mass = 0.75f;
		labObj.limitVXType = 1;
		labObj.limitVYType = 1;
		labObj.limitVZType = 1;
		labObj.limitMinVelocity = Vector3.zero;
		// floatDates[0] starts at 0 and holds the gas amount that LateUpdate converts into
		// bubbles.
		labObj.floatDates.Add(0f);
		// Registering here, in Awake, makes the object findable by Lab3D lookups before any Start
		// runs.
		Lab3D.labObjs.Add(labObj);
	}

	private void Start()
	{
		// HRStep rows are (height, radius) pairs with heights rising row by row, because the
		// bubble clamp searches consecutive rows for the interval that holds a height. Subtracting
		// 0.0628 puts row 0 at height 0 and row 1 at 0.1 - 0.0628 = 0.0372.
		labObj.labRongQi.HRCount = 23;
		labObj.labRongQi.degStep = 6f;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		labObj.labRongQi.HRStep[0, 0] = 0.0628f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[0, 1] = 0.001f * initMeshScale;
		labObj.labRongQi.HRStep[1, 0] = 0.1f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[1, 1] = 0.0119f * initMeshScale;
		labObj.labRongQi.HRStep[2, 0] = 0.14f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[2, 1] = 0.023f * initMeshScale;
		labObj.labRongQi.HRStep[3, 0] = 0.158f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[3, 1] = 0.0276f * initMeshScale;
		labObj.labRongQi.HRStep[4, 0] = 0.1731f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[4, 1] = 0.0303f * initMeshScale;
		labObj.labRongQi.HRStep[5, 0] = 0.1763f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[5, 1] = 0.0304f * initMeshScale;
		labObj.labRongQi.HRStep[6, 0] = 0.1806f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[6, 1] = 0.0296f * initMeshScale;
		labObj.labRongQi.HRStep[7, 0] = 0.182f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[7, 1] = 0.0291f * initMeshScale;
		labObj.labRongQi.HRStep[8, 0] = 0.183f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[8, 1] = 0.0285f * initMeshScale;
		labObj.labRongQi.HRStep[9, 0] = 0.184f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[9, 1] = 0.0279f * initMeshScale;
		labObj.labRongQi.HRStep[10, 0] = 0.185f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[10, 1] = 0.0272f * initMeshScale;
		labObj.labRongQi.HRStep[11, 0] = 0.186f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[11, 1] = 0.0263f * initMeshScale;
		labObj.labRongQi.HRStep[12, 0] = 0.187f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[12, 1] = 0.0253f * initMeshScale;
		labObj.labRongQi.HRStep[13, 0] = 0.188f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[13, 1] = 0.0241f * initMeshScale;
		labObj.labRongQi.HRStep[14, 0] = 0.189f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[14, 1] = 0.0228f * initMeshScale;
		labObj.labRongQi.HRStep[15, 0] = 0.19f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[15, 1] = 0.021f * initMeshScale;
		labObj.labRongQi.HRStep[16, 0] = 0.191f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[16, 1] = 0.019f * initMeshScale;
		labObj.labRongQi.HRStep[17, 0] = 0.192f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[17, 1] = 0.0168f * initMeshScale;
		labObj.labRongQi.HRStep[18, 0] = 0.193f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[18, 1] = 0.014f * initMeshScale;
		labObj.labRongQi.HRStep[19, 0] = 0.194f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[19, 1] = 0.0105f * initMeshScale;
		labObj.labRongQi.HRStep[20, 0] = 0.195f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[20, 1] = 0.006f * initMeshScale;
		labObj.labRongQi.HRStep[21, 0] = 0.2056f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[21, 1] = 0.007f * initMeshScale;
		labObj.labRongQi.HRStep[22, 0] = 0.2153f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[22, 1] = 0.0077f * initMeshScale;
		// Called only once the full height-radius profile is filled in.
		labObj.labRongQi.CreatInitMesh(true, true, true);
		// HVStep pairs a height with a volume. The last volume, 252, also sets the maximum volume
		// below.
		labObj.labRongQi.HVCount = 7;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		labObj.labRongQi.HVStep[0, 0] = 0f;
		labObj.labRongQi.HVStep[0, 1] = 0f;
		labObj.labRongQi.HVStep[1, 0] = 0.030100003f;
		labObj.labRongQi.HVStep[1, 1] = 10f;
		labObj.labRongQi.HVStep[2, 0] = 0.052200004f;
		labObj.labRongQi.HVStep[2, 1] = 50f;
		labObj.labRongQi.HVStep[3, 0] = 0.0699f;
		labObj.labRongQi.HVStep[3, 1] = 100f;
		labObj.labRongQi.HVStep[4, 0] = 0.10650001f;
		labObj.labRongQi.HVStep[4, 1] = 200f;
		labObj.labRongQi.HVStep[5, 0] = 0.1327f;
		labObj.labRongQi.HVStep[5, 1] = 250f;
		labObj.labRongQi.HVStep[6, 0] = 0.15150002f;
		labObj.labRongQi.HVStep[6, 1] = 252f;
		labObj.labRongQi.QDCount = 2;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		labObj.labRongQi.QDStep[0, 0] = 135f;
		labObj.labRongQi.QDStep[0, 1] = 0f;
		labObj.labRongQi.QDStep[0, 2] = 0f;
		labObj.labRongQi.QDStep[1, 0] = 30f;
		labObj.labRongQi.QDStep[1, 1] = 252f;
		labObj.labRongQi.QDStep[1, 2] = 0f;
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		labObj.labRongQi.QDSolidStep[0, 0] = -90f;
		labObj.labRongQi.QDSolidStep[0, 1] = 0f * initOtherScale;
		labObj.labRongQi.QDSolidStep[1, 0] = 0f;
		labObj.labRongQi.QDSolidStep[1, 1] = 0f;
		labObj.labRongQi.QDSolidStep[2, 0] = 90f;
		labObj.labRongQi.QDSolidStep[2, 1] = 0f * initOtherScale;
		labObj.labRongQi.qingDaoPoint = new Vector2(-0.00988f, 0.21308f);
		labObj.labRongQi.speedXiShuQD = 10f;
		labObj.labRongQi.isFaMenOpen = true;
		labObj.labRongQi.yBottomQD = 0.0628f;
		labObj.labRongQi.yRongQi = 0.0628f;
		labObj.labRongQi.maxHeightQD = 0.2653f;
		labObj.labRongQi.fRongQi_y = 0.0628f;
		labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0f, 0f);
		labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0f, 0f);
		labObj.labRongQi.daoGuanAxisR = 0f;
		// Must run after HVStep is filled: 252 * 1E-06 gives fMaxV = 0.000252.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1E-06f;
		LabRongQi.initGasDX(labObj.chemContainer);
		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
		labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0f, 0.05f, 0f);
		labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
		labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
		labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
		// Each system is stopped after being hooked up, so nothing plays until the Draw methods in
		// Update act on it.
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
		// Starting the clock here makes the first drip wait one full interval.
		dropTime = Time.time;
		// Re-applies the transform captured in Awake. Rotation is rebuilt from identity with the
		// stored Euler angles.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		// Called directly so the contents are drawn before the first frame.
		Update();
	}

	/// <summary>
	/// Pushes every live particle of ps outward in the other container's local XZ plane, at 0.01
	/// units per second from the system's origin. It then clamps the particle into that container's
	/// height-radius profile. Particles past the liquid surface are removed, particles beyond the
	/// end row are pinned onto it, and particles outside the interpolated radius are moved onto the
	/// wall. Upright (isDaoZhi) and tilted containers use separate surface tests.
	/// </summary>
	private void QiPaoXiuZhengDG(ParticleSystem ps, LabObjectChem otherLabobj)
	{
		// The system's position in the other container's local space, used as the centre of the
		// outward drift.
		Vector3 origin = otherLabobj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
		ParticleSystem.Particle[] array = new ParticleSystem.Particle[ps.particleCount];
		// Only the count actually read is processed and written back.
		int particles = ps.GetParticles(array);
		// Keeps corrected particles 0.0025 units off the walls, the end row and the surface.
		float margin = 0.0025f;
		if (otherLabobj.labRongQi.isDaoZhi)
		{
			for (int index = 0; index < particles; index++)
			{
				Vector3 local = otherLabobj.gmeObj.transform.InverseTransformPoint(array[index].position);
				float y = local.y;
				float x = local.x;
				float z = local.z;
				float dx = x - origin.x;
				float dz = z - origin.z;
				float dist = Mathf.Sqrt(dx * dx + dz * dz);
				float angle = Math3D.XYToRad(dx, dz);
				// Outward drift per frame; at 60 frames per second this adds about 0.000167 to the
				// distance.
				dist += 0.01f * Time.deltaTime;
				x = origin.x + dist * Mathf.Cos(angle);
				z = origin.z + dist * Mathf.Sin(angle);
				bool done = false;
				// Compares height against the cut plane, with the margin applied.
				if (y - margin < otherLabobj.labRongQi.cutPlanePosition.y)
				{
					// A particle is removed by moving it far away and zeroing its remaining
					// lifetime.
					array[index].position = new Vector3(0f, 1E+30f, 0f);
					array[index].remainingLifetime = 0f;
					done = true;
				}
				else if (y + margin > otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0])
				{
					float r = Mathf.Sqrt(x * x + z * z);
					float rad = Math3D.XYToRad(x, z);
					// The radius comes from row 0 of HRStep, while the height is taken from the
					// last row.
					float radius = otherLabobj.labRongQi.HRStep[0, 1] - margin;
					float top = otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0] - margin;
					Vector3 pos = (r > radius) ? new Vector3(radius * Mathf.Cos(rad), top, radius * Mathf.Sin(rad)) : new Vector3(x, top, z);
					array[index].position = otherLabobj.gmeObj.transform.TransformPoint(pos);
					done = true;
					// Zeroing vertical velocity stops the particle from pushing further past the
					// pinned height.
					array[index].velocity = new Vector3(array[index].velocity.x, 0f, array[index].velocity.z);
				}
				else
				{
					float r = Mathf.Sqrt(x * x + z * z);
					float rad = Math3D.XYToRad(x, z);
					for (int step = 0; step < otherLabobj.labRongQi.HRCount - 1; step++)
					{
						// If the height lies in no interval, no wall clamp happens and the drifted
						// position is kept.
						if (y >= otherLabobj.labRongQi.HRStep[step, 0] && y < otherLabobj.labRongQi.HRStep[step + 1, 0])
						{
							// The fraction equals (y - h0) / (h1 - h0). For rows (0, 0.001) and
							// (0.0372, 0.0119) with y = 0.0186, the fraction is 0.5 and the radius
							// is 0.001 + 0.5 * 0.0109 - 0.0025 = 0.00395.
							float radius = otherLabobj.labRongQi.HRStep[step, 1] + (1f - (otherLabobj.labRongQi.HRStep[step + 1, 0] - y) / (otherLabobj.labRongQi.HRStep[step + 1, 0] - otherLabobj.labRongQi.HRStep[step, 0])) * (otherLabobj.labRongQi.HRStep[step + 1, 1] - otherLabobj.labRongQi.HRStep[step, 1]) - margin;
							if (r > radius)
							{
								array[index].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(radius * Mathf.Cos(rad), y, radius * Mathf.Sin(rad)));
								done = true;
							}
							// Heights rise row by row, so only the first matching interval is
							// used.
							break;
						}
					}
				}
				// Particles that were not clamped or removed keep their drifted position,
				// converted back to world space.
				if (!done)
				{
					array[index].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
				}
			}
		}
		else
		{
			// The tilt angle drives the surface test below.
			float tiltRad = otherLabobj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;
			for (int index = 0; index < particles; index++)
			{
				Vector3 local = otherLabobj.gmeObj.transform.InverseTransformPoint(array[index].position);
				float y = local.y;
				float x = local.x;
				float z = local.z;
				float dx = x - origin.x;
				float dz = z - origin.z;
				float dist = Mathf.Sqrt(dx * dx + dz * dz);
				float angle = Math3D.XYToRad(dx, dz);
				dist += 0.01f * Time.deltaTime;
				x = origin.x + dist * Mathf.Cos(angle);
				z = origin.z + dist * Mathf.Sin(angle);
				bool done = false;
				// Projects the point onto the tilted up direction and compares it with the cut
				// plane projected the same way. At tilt 0 this reduces to y > cutPlanePosition.y -
				// margin.
				if (x * Mathf.Sin(tiltRad) + y * Mathf.Cos(tiltRad) > (0f - margin) + otherLabobj.labRongQi.cutPlanePosition.y * Mathf.Cos(tiltRad) + otherLabobj.labRongQi.cutPlanePosition.x * Mathf.Sin(tiltRad))
				{
					array[index].position = new Vector3(0f, 1E+30f, 0f);
					array[index].remainingLifetime = 0f;
					done = true;
				}
				else if (y < otherLabobj.labRongQi.HRStep[0, 0] + margin)
				{
					float r = Mathf.Sqrt(x * x + z * z);
					float rad = Math3D.XYToRad(x, z);
					float radius = otherLabobj.labRongQi.HRStep[0, 1] - margin;
					float bottom = otherLabobj.labRongQi.HRStep[0, 0] + margin;
					Vector3 pos = (r > radius) ? new Vector3(radius * Mathf.Cos(rad), bottom, radius * Mathf.Sin(rad)) : new Vector3(x, bottom, z);
					array[index].position = otherLabobj.gmeObj.transform.TransformPoint(pos);
					done = true;
					// Vertical velocity is dropped so the particle rests on the bottom.
					array[index].velocity = new Vector3(array[index].velocity.x, 0f, array[index].velocity.z);
				}
				else
				{
					float r = Mathf.Sqrt(x * x + z * z);
					float rad = Math3D.XYToRad(x, z);
					for (int step = 0; step < otherLabobj.labRongQi.HRCount - 1; step++)
					{
						if (y >= otherLabobj.labRongQi.HRStep[step, 0] && y < otherLabobj.labRongQi.HRStep[step + 1, 0])
						{
							float radius = otherLabobj.labRongQi.HRStep[step, 1] + (1f - (otherLabobj.labRongQi.HRStep[step + 1, 0] - y) / (otherLabobj.labRongQi.HRStep[step + 1, 0] - otherLabobj.labRongQi.HRStep[step, 0])) * (otherLabobj.labRongQi.HRStep[step + 1, 1] - otherLabobj.labRongQi.HRStep[step, 1]) - margin;
							if (r > radius)
							{
								array[index].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(radius * Mathf.Cos(rad), y, radius * Mathf.Sin(rad)));
								done = true;
							}
							break;
						}
					}
				}
				if (!done)
				{
					array[index].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
				}
			}
		}
		// Writes back the same number of particles that was read.
		ps.SetParticles(array, particles);
	}

	private void LateUpdate()
	{
		// These three corrections run every frame, before any early return below.
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
		// Finds the container whose liquid holds this object's position. Without one, bubbles are
		// stopped and cleared.
		LabObjectChem waterLabObj = LabRongQi.WorldPositionInWitchRongQiInWater(base.transform.position);
		ParticleSystem s = psQiPaoTypeC1;
		if (waterLabObj == null)
		{
			s.Stop();
			s.Clear();
			return;
		}
		// Outside edit station 1 the bubbles are paused, which keeps the live particles in place.
		if (Lab3D.iEditStation != 1)
		{
			s.Pause();
			return;
		}
		// The negated test also stops the bubbles when the volume is NaN.
		if (!(waterLabObj.chemContainer.all_yeti_tiji > 0.1f))
		{
			s.Stop();
			s.Clear();
			return;
		}
		float volume = labObj.floatDates[0];
		// Scales the gas amount by temperature over standard temperature and by standard pressure
		// over pressure. At twice the standard temperature and standard pressure, the amount
		// doubles.
		volume = volume * (waterLabObj.chemContainer.wenduK / Lab3D.standardT) / (waterLabObj.chemContainer.fPa / Lab3D.standardAP);
		// Gas amount per single bubble; the whole count emitCount is emitted, so 2.5 bubbles' worth
		// emits 2.
		float bubbleVolume = 0.06544985f;
		float bubbles = volume / bubbleVolume;
		int emitCount = (int)bubbles;
		// At one bubble's worth or less, nothing is emitted and the gas keeps building up across
		// frames.
		if (bubbles > 1f)
		{
			// The gas spent on the emitted bubbles is removed and the fraction is kept: with bubbles
			// = 2.5, floatDates[0] is scaled by 0.5 / 2.5 = 0.2.
			labObj.floatDates[0] = labObj.floatDates[0] * (bubbles - emitCount) / bubbles;
			// At most six bubbles are emitted per frame.
			if (emitCount > 6)
			{
				emitCount = 6;
			}
			// Adds the emitted bubbles to the shared counter Math3D.intVar1.
			Math3D.intVar1 += emitCount;
			s.Emit(emitCount);
		}
		emQiPaoTypeC1.rate = new ParticleSystem.MinMaxCurve(0f);
		s.Play();
		// Runs after Play, so newly emitted bubbles are clamped in the same frame.
		QiPaoXiuZhengDG(s, waterLabObj);
	}

	private void Update()
	{
		// Pins the object to its parent's origin every frame.
		base.transform.localPosition = Vector3.zero;
		labObj.chemContainer.isMiFeng = false;
		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
		if (!(labObj.fSwitch2 < 0.5f))
		{
			// Continuous pour speed. fSwitch2 = 0.5 gives (0.5 + 0) * 2 = 1, and fSwitch2 = 1
			// gives (0.5 + 4.5) * 2 = 10. The negated test above also sends NaN down this path.
			labObj.labRongQi.speedXiShuQD = 0.5f + (labObj.fSwitch2 - 0.5f) * 9f;
			labObj.labRongQi.speedXiShuQD *= 2f;
			labObj.labRongQi.DealLouDouShuChu(labObj, 0f, 1);
			return;
		}
		// Hides the stream object when the drip path is used instead of pouring.
		if (labObj.gmeLiuShui != null && labObj.gmeLiuShui.activeSelf)
		{
			labObj.gmeLiuShui.SetActive(value: false);
		}
		// The drip interval shrinks as fSwitch2 rises: 0.3 gives 1.15 seconds and 0.45 gives 0.4
		// seconds. At 0.1 or below, no drip happens at all.
		float v = (0.53f - labObj.fSwitch2) * 5f;
		if (labObj.fSwitch2 > 0.1f && Time.time - dropTime > v)
		{
			// Mode 0 is checked for a result of 1 before a receiving container is looked up.
			if (labObj.labRongQi.DealLouDouShuChu(labObj, 0f, 0) == 1)
			{
				Vector3 position = labObj.gmeObj.transform.position;
				Ray ray = new Ray(position, Vector3.down);
				// Looks only at objects on the named layer, at most 0.5 units straight down.
				int layerMask = 1 << LayerMask.NameToLayer("水滴");
				RaycastHit hitInfo;
				if (Physics.Raycast(ray, out hitInfo, 0.5f, layerMask))
				{
					// Maps the hit collider to its root object and that object's registered chem
					// entry.
					GameObject targetObj = Lab3D.GetRootGameObjectFormChild(hitInfo.transform.gameObject, 1);
					LabObjectChem labObjectChem = Lab3D.FindLabObjectByGameObject(targetObj) as LabObjectChem;
					float bottomY = targetObj.transform.TransformPoint(0f, labObjectChem.labRongQi.yBottomQD, 0f).y;
					float surfaceY = labObjectChem.gmeObj.transform.TransformPoint(labObjectChem.labRongQi.cutPlanePosition).y;
					// A drop is spawned only if this object is above the target's surface, within
					// maxHeightQD of its bottom, and holds more than 0.001 of liquid.
					if (position.y > surfaceY && position.y - bottomY < labObjectChem.labRongQi.maxHeightQD && labObj.chemContainer.all_yeti_tiji > 0.001f)
					{
						GameObject drop = Object.Instantiate(Resources.Load("CHM1参考化学源码/流束"), position, Quaternion.identity) as GameObject;
						// The drop takes the liquid's colour at half opacity.
						drop.GetComponent<MeshRenderer>().material.color = new Color(labObj.labRongQi.liquidColor.r, labObj.labRongQi.liquidColor.g, labObj.labRongQi.liquidColor.b, 0.5f);
						_ShuiDi_S shuiDi = drop.GetComponent<_ShuiDi_S>();
						shuiDi.startPosition = position;
						// The drop lands at the surface height, directly under the ray hit.
						shuiDi.endPosition = new Vector3(hitInfo.point.x, surfaceY, hitInfo.point.z);
						shuiDi.from = labObj;
						// Source and target are handed to the drop component.
						shuiDi.to = labObjectChem;
					}
				}
			}
			// Reset after every attempt, so the interval restarts even when no drop was spawned.
			dropTime = Time.time;
		}
	}

	/// <summary>
	/// Has an empty body, so calling it changes nothing.
	/// </summary>
	public void UpdateLinkToPropertys()
	{
	}

	public void UpdateTransFormForLink()
	{
	}
}
