/*
 * Sets up a chemistry lab scene and runs its reaction display each frame. Start sets the Lab3D
 * camera and scene labels, then walks Lab3D.labObjs to match each entry against the
 * inspector-assigned GameObjects. It caches their lab wrappers, the two bubble particle systems
 * and the gmeZn mesh, and fills three containers with starting contents. Update then plays
 * bubbles, shrinks gmeZn and swings the zhiZhenV needle while gmeZn and gmeFe are both immersed
 * and singly linked; otherwise it pauses bubbles and settles the needle. Start must match gmeZn
 * and gmeFe before Update runs.
 */
using DG.Tweening;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class chm_zenvano_096_S : MonoBehaviour
{
    /// <summary>
    /// Buffer reused by ZnChangeMesh; it is refilled from mesh.vertices on every call.
    /// </summary>
    Vector3[] vertices;
	public GameObject gmeShaoBei;

	public GameObject gmeFe;

	public GameObject gmeZn;

	public GameObject gmeZhengJi;

	public GameObject gmeFuJi;

	public GameObject gmeShiJiPing;

	public GameObject gmeShiJiPingDiGuan;

	private LabObjectChem labShaoBei;

	private LabObjectChem labFe;

	private LabObjectChem labZn;

	private LabObject labZhengji;

	private LabObject labFuJi;

	private LabObjectChem labShiJiPing;

	private LabObjectChem labShiJiPingDiGuan;

	public GameObject zhiZhenV;

	private ParticleSystem psQiPaoFe;

	private ParticleSystem psQiPaoZn;

	private Mesh mesh;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.13f, -0.35f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.125f, 0f);
		Lab3D.labScene.initfieldOfView1 = 60f;
		Lab3D.labScene.backGroundColor1 = new Color(16f / 51f, 16f / 51f, 16f / 51f, 1f);
		Lab3D.labScene.initCamrea(GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238)).GetComponent<Camera>(), 1);
		Lab3D.currentSceneName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(140042);
		Lab3D.currentSceneTitleName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(140068);
		Lab3D.currentSceneNotesName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(140090);
		Lab3D.titleNamePY = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(140176);
		// Each entry matches at most one branch, so a field whose GameObject never appears in
		// labObjs stays null.
		foreach (LabObject current in Lab3D.labObjs)
		{
			if (current.gmeObj == gmeShaoBei)
			{
				labShaoBei = current as LabObjectChem;
				labShaoBei.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 8f);
				labShaoBei.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(95454), 0.3f);
				labShaoBei.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82378), 0.003f);
				labShaoBei.isMenuEnable = false;
			}
			else if (current.gmeObj == gmeShiJiPing)
			{
				labShiJiPing = current as LabObjectChem;
				// The first entry goes in with AddYP_By_g here and in the next container, while
				// the remaining entries use AddYP.
				labShiJiPing.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 50f);
				labShiJiPing.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(140198), 0.05f);
			}
			else if (current.gmeObj == gmeShiJiPingDiGuan)
			{
				labShiJiPingDiGuan = current as LabObjectChem;
				labShiJiPingDiGuan.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 2f);
				labShiJiPingDiGuan.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(140198), 0.002f);
			}
			else if (current.gmeObj == gmeFe)
			{
				labFe = current as LabObjectChem;
				psQiPaoFe = gmeFe.GetComponentInChildren<ParticleSystem>();
			}
			else if (current.gmeObj == gmeZn)
			{
				labZn = current as LabObjectChem;
				psQiPaoZn = gmeZn.GetComponentInChildren<ParticleSystem>();
				// MeshFilter.mesh gives this renderer its own mesh instance, so ZnChangeMesh's
				// edits do not touch the shared asset.
				mesh = gmeZn.GetComponentInChildren<MeshFilter>().mesh;
			}
			else if (current.gmeObj == gmeFuJi)
			{
				labFuJi = current;
			}
			else if (current.gmeObj == gmeZhengJi)
			{
				labZhengji = current;
			}
		}
		_MessageTiShi_S._instance.ShowMessage(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(107238), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(140232));
		// Update moves the needle only while mouseState is 0.
		Lab3D.mouseState = 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// Both objects need a parent container, must be in its liquid and must have exactly one
		// link each; failing any check sends control to the rest branch.
		if (labZn.chemContainer.parentLabObj != null && labFe.chemContainer.parentLabObj != null && labZn.chemContainer.isInParentLiquid && labFe.chemContainer.isInParentLiquid && labFe.linkedBys.Count == 1 && labZn.linkedBys.Count == 1)
		{
			_MessageTiShi_S._instance.ShowMessage(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(107308), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(140286));
			if (!psQiPaoZn.isPlaying)
			{
				psQiPaoZn.Play();
			}
			ZnChangeMesh();
			// The link count was checked as 1, so index 0 exists; its target decides the needle's
			// direction.
			LabObject linkedObj = Lab3D.FindLabObjectByGuid(labFe.linkedBys[0].linkByGuid);
			// While mouseState is nonzero, bubbles and mesh shrinking continue but the needle
			// freezes.
			if (Lab3D.mouseState != 0)
			{
				return;
			}
			Vector3 localEulerAngles = zhiZhenV.transform.localEulerAngles;
			// Unlinked from labFuJi the needle turns forward at 30 degrees per second until z
			// passes 38. Linked to labFuJi it turns back while z is within 0 to 20, and stops once
			// z wraps near 360.
			if (linkedObj != labFuJi)
			{
				if (localEulerAngles.z <= 38f)
				{
					zhiZhenV.transform.Rotate(Vector3.forward * 30f * Time.deltaTime);
				}
			}
			else if (localEulerAngles.z >= 0f && localEulerAngles.z <= 20f)
			{
				zhiZhenV.transform.Rotate(Vector3.forward * -30f * Time.deltaTime);
			}
		}
		else
		{
			if (psQiPaoZn.isPlaying)
			{
				psQiPaoZn.Pause();
			}
			Vector3 localEulerAngles = zhiZhenV.transform.localEulerAngles;
			// This holds the needle near 19: at z=25 it turns back until z≤19.3, and at z=359 it
			// turns forward through 0 up to 18.8. Angles between 40 and 350 are left alone.
			if (localEulerAngles.z > 19.3f && localEulerAngles.z <= 40f)
			{
				zhiZhenV.transform.Rotate(Vector3.forward * -30f * Time.deltaTime);
			}
			else if (localEulerAngles.z < 18.8f || localEulerAngles.z > 350f)
			{
				zhiZhenV.transform.Rotate(Vector3.forward * 30f * Time.deltaTime);
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void ZnChangeMesh()
	{
		vertices = mesh.vertices;
		for (int i = 0; i < mesh.vertexCount; i++)
		{
			Vector3 worldVertex = gmeZn.transform.TransformPoint(vertices[i]);
			// Vertices whose world x is below the container's cutPlanePosition.y have local y
			// pulled 1E-05 per second toward 0, flattening that part.
			if (worldVertex.x < labZn.chemContainer.parentLabObj.labRongQi.cutPlanePosition.y)
			{
				if (vertices[i].y < 0f)
				{
					vertices[i].y += 1E-05f * Time.deltaTime;
				}
				else if (vertices[i].y > 0f)
				{
					vertices[i].y -= 1E-05f * Time.deltaTime;
				}
			}
		}
		// The vertex array is a copy, so edits only take effect once it is assigned back.
		mesh.vertices = vertices;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void CXSY()
	{
		// Clears links and resets Lab3D, then reloads the current scene by the name Start stored.
		Lab3D.RemoveAllLinkeds();
		Lab3D.Init1();
		SceneManager.LoadScene(Lab3D.currentSceneName);
	}
}
