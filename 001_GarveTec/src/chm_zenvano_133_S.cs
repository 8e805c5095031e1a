/*
 * Sets up a chemistry lab scene and tracks the learner's progress through it. Start configures the
 * camera and scene names, fills four reagent bottles, and collects four beakers into shaoBeis.
 * Update then passes each beaker to CheckShaoBei every frame. CheckShaoBei advances the shared
 * state counter from 0 to 4 when a beaker's contents meet that step's condition, and shows a
 * message for the first three steps. CXSY resets the shared Lab3D data and reloads the scene named
 * in Start.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_zenvano_133_S : MonoBehaviour
{
	public GameObject gmeShiJiPing1;

	public GameObject gmeShiJiPing2;

	public GameObject gmeShiJiPing3;

	public GameObject gmeShiJiPing4;

	public GameObject gmeShaoBei1;

	public GameObject gmeShaoBei2;

	public GameObject gmeShaoBei3;

	public GameObject gmeShaoBei4;

	public GameObject gmeYaSuoQiPing;

	private LabObjectChem labShiJiPing1;

	private LabObjectChem labShiJiPing2;

	private LabObjectChem labShiJiPing3;

	private LabObjectChem labShiJiPing4;

	private LabObjectChem labShaoBei1;

	private LabObjectChem labShaoBei2;

	private LabObjectChem labShaoBei3;

	private LabObjectChem labShaoBei4;

	private LabObjectChem labYaSuoQiPing;

	/// <summary>
	/// Beakers in slot order 0 to 3, filled in Start by matching each beaker GameObject field to
	/// its lab object.
	/// </summary>
	private LabObjectChem[] shaoBeis = new LabObjectChem[4];

	private bool isHaveFe = false;

	private bool isHaveAl = false;

	private bool isHaveAg = false;

	private bool isHaveBa = false;

	/// <summary>
	/// Progress step from 0 to 4; Update stops checking once it reaches 4.
	/// </summary>
	private int state = 0;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		// Awake runs before every Start in the scene, so this environment value is already set
		// when the lab objects are set up.
		Lab3D.environmentQiTi = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62276);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.13f, -0.65f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.1f, 0f);
		Lab3D.labScene.initfieldOfView1 = 60f;
		// 80/255 is about 0.31 on each channel, giving an opaque mid grey.
		Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1f);
		Lab3D.labScene.initCamrea(GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238)).GetComponent<Camera>(), 1);
		Lab3D.currentSceneName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(150824);
		Lab3D.currentSceneTitleName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(150850);
		Lab3D.currentSceneNotesName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(150872);
		Lab3D.titleNamePY = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(150958);
		// Each lab object is matched by GameObject reference and cast to LabObjectChem; continue
		// skips the remaining comparisons once a match is found.
		using (List<LabObject>.Enumerator enumerator = Lab3D.labObjs.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				LabObject current = enumerator.Current;
				if (current.gmeObj == gmeShiJiPing1)
				{
					labShiJiPing1 = current as LabObjectChem;
					// Bottle 1 gets 50 ml of one liquid plus four solutes at 0.005 each. Bottles 2
					// to 4 each get the same liquid plus a single solute at 0.05.
					labShiJiPing1.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 50f);
					labShiJiPing1.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(150980), 0.005f);
					labShiJiPing1.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(151008), 0.005f);
					labShiJiPing1.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(98780), 0.005f);
					labShiJiPing1.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(151036), 0.005f);
					labShiJiPing1.labRongQi.speedXiShuQD = 1f;
					continue;
				}
				if (current.gmeObj == gmeShiJiPing2)
				{
					labShiJiPing2 = current as LabObjectChem;
					labShiJiPing2.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 50f);
					labShiJiPing2.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(95454), 0.05f);
					labShiJiPing2.labRongQi.speedXiShuQD = 1f;
					continue;
				}
				if (current.gmeObj == gmeShiJiPing3)
				{
					labShiJiPing3 = current as LabObjectChem;
					labShiJiPing3.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 50f);
					labShiJiPing3.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(110938), 0.05f);
					labShiJiPing3.labRongQi.speedXiShuQD = 1f;
					continue;
				}
				if (current.gmeObj == gmeShiJiPing4)
				{
					labShiJiPing4 = current as LabObjectChem;
					labShiJiPing4.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 50f);
					labShiJiPing4.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81728), 0.05f);
					labShiJiPing4.labRongQi.speedXiShuQD = 1f;
					continue;
				}
				if (current.gmeObj == gmeShaoBei1)
				{
					labShaoBei1 = current as LabObjectChem;
					// All four beaker fields must match an entry in Lab3D.labObjs, because Update
					// passes every slot to CheckShaoBei without a null check.
					shaoBeis[0] = labShaoBei1;
					continue;
				}
				if (current.gmeObj == gmeShaoBei2)
				{
					labShaoBei2 = current as LabObjectChem;
					shaoBeis[1] = labShaoBei2;
					continue;
				}
				if (current.gmeObj == gmeShaoBei3)
				{
					labShaoBei3 = current as LabObjectChem;
					shaoBeis[2] = labShaoBei3;
					continue;
				}
				if (current.gmeObj == gmeShaoBei4)
				{
					labShaoBei4 = current as LabObjectChem;
					shaoBeis[3] = labShaoBei4;
					continue;
				}
				if (current.gmeObj == gmeYaSuoQiPing)
				{
					labYaSuoQiPing = current as LabObjectChem;
					labYaSuoQiPing.isMenuEnable = false;
				}
			}
		}
		// Runs a method, found by its name, once after one second.
		Invoke(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(118354), 1f);
		_MessageTiShi_S._instance.ShowMessage(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(107238), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(151064));
		Lab3D.mouseState = 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		if (state >= 4)
		{
			return;
		}
		// The beakers are checked in order within one frame, so a change to state made by one
		// beaker applies to the beakers checked after it. If beaker 0 moves state from 0 to 1,
		// beakers 1 to 3 are tested against step 1 in that same frame.
		LabObjectChem[] array = shaoBeis;
		for (int i = 0; i < array.Length; i++)
		{
			LabObjectChem labObject = array[i];
			CheckShaoBei(labObject);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void TianChongYP()
	{
		// Clearing first leaves the container holding only the one substance added next, at amount
		// 1.
		labYaSuoQiPing.chemContainer.ClearYP();
		labYaSuoQiPing.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71504), 1f);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void CheckShaoBei(LabObjectChem labObject)
	{
		if (state == 0)
		{
			// GetYPIndex returns -1 when a substance is absent. Step 0 passes when the first
			// substance is present but its moles have dropped to zero or below, and the second
			// substance is present.
			int firstIndex = labObject.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(98780));
			int secondIndex = labObject.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71224));
			// The && checks short-circuit, so yp_mol is read only after its index is known not to
			// be -1.
			if (firstIndex != -1 && secondIndex != -1 && labObject.chemContainer.yp_mol[firstIndex] <= 0f)
			{
				state = 1;
				_MessageTiShi_S._instance.ShowMessage(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(107308), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(151130));
			}
		}
		else if (state == 1)
		{
			int firstIndex = labObject.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(151196));
			int secondIndex = labObject.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71244));
			// Step 1 passes when the first substance is gone from the beaker and the second is
			// present.
			if (firstIndex == -1 && secondIndex != -1)
			{
				state = 2;
				_MessageTiShi_S._instance.ShowMessage(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(107412), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(151220));
			}
		}
		else if (state == 2)
		{
			int firstIndex = labObject.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(110586));
			int secondIndex = labObject.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(115016));
			int thirdIndex = labObject.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(151008));
			// Step 2 needs all three substances present, with the second and third at zero moles
			// or less. The index checks come before each yp_mol read.
			if (firstIndex != -1 && secondIndex != -1 && labObject.chemContainer.yp_mol[secondIndex] <= 0f && thirdIndex != -1 && labObject.chemContainer.yp_mol[thirdIndex] <= 0f)
			{
				state = 3;
				_MessageTiShi_S._instance.ShowMessage(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(107452), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(151292));
			}
		}
		else if (state == 3)
		{
			int firstIndex = labObject.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(110586));
			int secondIndex = labObject.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(115016));
			// Step 3 uses the same two substances as step 2. It passes when the first has left the
			// beaker and the second remains. It shows no message, and reaching 4 ends all
			// checking.
			if (secondIndex != -1 && firstIndex == -1)
			{
				state = 4;
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void CXSY()
	{
		// Unloading assets and clearing the Lab3D links and data comes before LoadScene, so the
		// reloaded scene starts from a reset state. The scene name is the one stored in Start.
		Resources.UnloadUnusedAssets();
		Lab3D.RemoveAllLinkeds();
		Lab3D.Init1();
		SceneManager.LoadScene(Lab3D.currentSceneName);
	}
}
