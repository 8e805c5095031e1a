/*
 * Sets up a lab scene when it starts. It places and configures the camera, records the scene's
 * names in shared Lab3D state, and fills two chemistry containers found among Lab3D.labObjs with
 * fixed gram amounts. CSXY resets Lab3D and reloads the scene by the same name that Start stored
 * in currentSceneName.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_chu_053_S : MonoBehaviour
{
	/// <summary>
	/// Start compares this reference against each labObj.gmeObj to find the matching LabObjectChem
	/// wrapper. If no entry matches, LabShaoBei stays null.
	/// </summary>
	public GameObject gmeShaoBei;

	public GameObject gmeTang;

	private LabObjectChem LabShaoBei;

	private LabObjectChem LabZheTang;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public chm_chu_053_S()
	{
		mVjiDBJbRPt2wl7USA.UNrqlvEiaD5r6WCLZt.Hi9OMtYz1wC8b();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.13f, -0.65f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.1f, 0f);
		Lab3D.labScene.initfieldOfView1 = 60f;
		Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
		Lab3D.labScene.initCamrea(GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238)).GetComponent<Camera>(), 1);
		Lab3D.currentSceneName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(100038);
		Lab3D.currentSceneTitleName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(100064);
		Lab3D.currentSceneNotesName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(100076);
		Lab3D.titleNamePY = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(100162);
		// A matching object must be a LabObjectChem, because the result of the `as` cast is used
		// on the very next line.
		foreach (LabObject labObj in Lab3D.labObjs)
		{
			if (labObj.gmeObj == gmeShaoBei)
			{
				LabShaoBei = labObj as LabObjectChem;
				LabShaoBei.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 20f);
				// Only this container gets dissolving switched on, with rongJieSpeed 0.0003. The
				// other container gets no dissolving settings.
				LabShaoBei.chemContainer.isDissolving = true;
				LabShaoBei.chemContainer.rongJieSpeed = 0.0003f;
				LabShaoBei.isMenuEnable = false;
			}
			if (labObj.gmeObj == gmeTang)
			{
				LabZheTang = labObj as LabObjectChem;
				LabZheTang.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(100174), 50f);
				LabZheTang.isMenuEnable = false;
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
	}

	/// <summary>
	/// Lab3D.Init1 runs before LoadScene, which reloads by the name that Start stored in
	/// currentSceneName.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void CSXY()
	{
		Lab3D.Init1();
		SceneManager.LoadScene(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(100038));
	}
}
