/*
 * Sets up a chemistry scene and, every frame, keeps two pairs of containers in step. When liquid
 * reaches the funnel object or the beaker, the part held under the looked-up substance names is
 * booked into a companion container (labFenCeng or labShaoBeiFC). That companion's liquid is drawn
 * by a duplicated mesh that LabMesh.CreatCutMesh rebuilds. Start must run first, since Update and
 * LateUpdate read the LabObjectChem references it fills from Lab3D.labObjs. YaoHuang starts a
 * shakeStep sequence that Update plays out and LateUpdate pauses and resumes, and CXSY reloads the
 * scene.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public partial class chm_zenvano_004_S : MonoBehaviour
{
	public GameObject gmeFenYeLD;

	public GameObject gmeXikouPing_1;

	public GameObject gmeXikouPing_2;

	public GameObject gmeLiangTong;

	public GameObject gmeShaoBei;

	public GameObject gmeTieJiaTai;

	private LabObjectChem labFenYeLD;

	private LabObjectChem labXiKouPing_1;

	private LabObjectChem labXiKouPing_2;

	private LabObjectChem labShaoBei;

	private LabObject labTieJiaTai;

	public GameObject gmeFenCeng;

	private LabObjectChem labFenCeng;

	private Mesh LiquidMesh_FC;

	public GameObject gmeShaoBeiFC;

	private LabObjectChem labShaoBeiFC;

	/// <summary>
	/// Funnel position at the end of the tilt. Step 1 overwrites it every frame, so the rocking is
	/// centred on where the tilt stopped.
	/// </summary>
	private Vector3 startPos;

	/// <summary>
	/// Lerp parameter of the rocking motion, stepped from 0 past 1 and back. Vector3.Lerp and
	/// Mathf.Lerp clamp it to 0..1, so overshoot does not move the funnel further.
	/// </summary>
	private float pos;

	public GameObject buttonCXSY;

	/// <summary>
	/// Index into the funnel's yp list, or -1 until Update looks it up. num_I2 and num_H2O are
	/// reset to -1 after their entries are moved out, so their lookup runs again.
	/// </summary>
	private int num_CCl4 = -1;

	private int num_I2 = -1;

	private int num_H2O = -1;

	/// <summary>
	/// Funnel volume recorded after the last transfer. Update compares liquidV against it to tell
	/// whether liquid was added or drained.
	/// </summary>
	private float old_LiquidV;

	/// <summary>
	/// Copy of labFenCeng's liquid child that draws the moved layer while the original is shifted
	/// 100 units away. It is null until the first split, and Update tests for that.
	/// </summary>
	private GameObject newLiquidMesh;

	private GameObject oldLiquidMesh;

	private GameObject newLiquidMesh_SB;

	private GameObject oldLiquidMesh_SB;

	/// <summary>
	/// Baseline volume for the beaker pair, used the same way as old_LiquidV.
	/// </summary>
	private float old_LiquidV_SB;

	public GameObject buttonYH;

	public GameObject rotateAround;

	private bool isYaoHuang;

	public GameObject gmeShou;

	/// <summary>
	/// True while LateUpdate raises fSwitch2 during the pause at step 10.
	/// </summary>
	private bool isCanFangQi;

	private float yeTi;

	private GameObject InnerMeshGuan;

	private int isZheng;

	private int shakeStep = -1;

	/// <summary>
	/// Description:初始化
	/// Function:    private void Start(){}
	/// Input:
	/// Output:
	/// Return:      
	/// Others:       
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		//初始化摄影机位置和角度
		//初始化相机距离场景中点的距离
		Lab3D.labScene.initCameraPosition1 = new Vector3(-0.01f, 0.24f, -0.52f);
		//初始中心视角点
		Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.01f, 0.22f, 0.01f);
		Lab3D.labScene.initfieldOfView1 = 60;
		Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
		//初始化摄影机类型
		Lab3D.labScene.initCamrea(GameObject.Find(DESUtil.DecryptDES("7kALLzVS/yU=")).GetComponent<Camera>(), 1);
		Lab3D.currentSceneName = DESUtil.DecryptDES("4uI9+QTqcec=");
		Lab3D.currentSceneTitleName = DESUtil.DecryptDES("Ljo4JzWE750=");
		Lab3D.currentSceneNotesName = DESUtil.DecryptDES("LH1DJ0hgBkU=");
		Lab3D.titleNamePY = DESUtil.DecryptDES("LjolJ0hgBkU=");
		// Both buttons share x -46.6, with the shake button 40 units above the restart button.
		buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);
		buttonYH.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 40f);
		foreach (LabObject labObj in Lab3D.labObjs)
		{
			if (labObj.gmeObj == gmeFenYeLD)
			{ //禁用弹出菜单栏
				labFenYeLD = labObj as LabObjectChem; //强制父类对象转子类
				labFenYeLD.isMenuEnable = false;
			}
			else if (labObj.gmeObj == gmeXikouPing_1)
			{
				labXiKouPing_1 = labObj as LabObjectChem;
				// The first dropper bottle gets 0.05 of one substance through AddYP plus 40 ml
				// through AddYP_By_ml, and the second gets 40 ml of another. Both then drip at
				// 0.15 of their previous speedXiShuQD.
				labXiKouPing_1.chemContainer.AddYP(DESUtil.DecryptDES("4uI9+QTqcec="), 0.05f);
				labXiKouPing_1.chemContainer.AddYP_By_ml("STRING_29556", 40f);
				labXiKouPing_1.labRongQi.speedXiShuQD *= 0.15f;
			}
			else if (labObj.gmeObj == gmeXikouPing_2)
			{
				labXiKouPing_2 = labObj as LabObjectChem;
				labXiKouPing_2.chemContainer.AddYP_By_ml(DESUtil.DecryptDES("1GQcW7t3xZb1GNkfA+94UQ=="), 40f);
				labXiKouPing_2.labRongQi.speedXiShuQD *= 0.15f;
			}
			else if (labObj.gmeObj == gmeShaoBei)
			{
				labShaoBei = labObj as LabObjectChem;
				labShaoBei.isMenuEnable = false;
			}
			else if (labObj.gmeObj == gmeTieJiaTai)
			{
				labTieJiaTai = labObj;
				labObj.intDates[1] = 1;
				labObj.intDates[0] = 0;
				labObj.intDates[2] = 0;
				labObj.isMenuEnable = false;
			}
			else if (labObj.gmeObj == gmeFenCeng)
			{
				labFenCeng = labObj as LabObjectChem;
			}
			else if (labObj.gmeObj == gmeShaoBeiFC)
			{
				labShaoBeiFC = labObj as LabObjectChem;
			}
		}
		Lab3D.mouseState = 0;
		// The shake button stays hidden until Update sees a split layer and liquid in the funnel.
		buttonYH.SetActive(false);
		_MessageTiShi_S._instance.ShowMessage("STRING_107238", "STRING_108560");
	}

	/// <summary>
	/// Description:每帧更新
	/// Function:    private void Update(){}
	/// Input:
	/// Output:
	/// Return:      
	/// Others:       
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// Indices are cached only while the funnel holds liquid. num_I2 and num_H2O are looked up
		// together, so they are set or cleared as a pair.
		if (labFenYeLD.chemContainer.liquidV > 0f)
		{
			if (num_CCl4 == -1)
			{
				num_CCl4 = labFenYeLD.chemContainer.GetYPIndex(DESUtil.DecryptDES("1GQcW7t3xZb1GNkfA+94UQ=="));
			}

			if (num_I2 == -1)
			{
				num_I2 = labFenYeLD.chemContainer.GetYPIndex(DESUtil.DecryptDES("4uI9+QTqcec="));
				num_H2O = labFenYeLD.chemContainer.GetYPIndex("STRING_29556");
			}
		}

		// After a split, a rise in funnel volume is new liquid. The cut mesh is rebuilt at the
		// funnel's tilt and cut plane, and the increase is credited to labFenCeng under the name
		// num_H2O looks up. For example, a baseline of 10 and a liquidV of 25 add 15 ml.
		if (newLiquidMesh != null && labFenYeLD.chemContainer.liquidV > old_LiquidV)
		{
			LabMesh.CreatCutMesh(-1, labFenYeLD.labRongQi.forceDeg, labFenYeLD.labRongQi.cutPlanePosition, oldLiquidMesh.GetComponent<MeshFilter>().mesh, newLiquidMesh.GetComponent<MeshFilter>().mesh);
			newLiquidMesh.GetComponent<MeshRenderer>().material.color = oldLiquidMesh.GetComponent<MeshRenderer>().material.color;
			yeTi += labFenYeLD.chemContainer.liquidV - old_LiquidV;
			labFenCeng.chemContainer.AddYP_By_ml("STRING_29556", labFenYeLD.chemContainer.liquidV - old_LiquidV);
			if (num_I2 != -1)
			{
				labFenCeng.chemContainer.AddYP(DESUtil.DecryptDES("4uI9+QTqcec="), labFenYeLD.chemContainer.yp_mol[num_I2]);
				// The num_H2O entry is removed first and the second index is looked up afresh,
				// because RemoveAt shifts later entries and a cached index could point past its
				// entry.
				labFenYeLD.chemContainer.yp.RemoveAt(num_H2O);
				labFenYeLD.chemContainer.yp.RemoveAt(labFenYeLD.chemContainer.GetYPIndex(DESUtil.DecryptDES("4uI9+QTqcec=")));
				num_H2O = -1;
				num_I2 = -1;
				LabRongQi.UpdateChemContainer(labFenYeLD.chemContainer, 0f);
			}

			// The new baseline is the volume of the num_CCl4 substance alone, since that is what
			// stays listed in the funnel.
			old_LiquidV = labFenYeLD.chemContainer.yp_tiji[labFenYeLD.chemContainer.GetYPIndex(DESUtil.DecryptDES("1GQcW7t3xZb1GNkfA+94UQ=="))];
		}
		else if (newLiquidMesh != null && labFenYeLD.chemContainer.liquidV < old_LiquidV)
		{
			// When the funnel drains, the same volume leaves labFenCeng through SendYaoPin with no
			// target. For example, a baseline of 10 and a liquidV of 6 send 4 ml out.
			LabRongQi.SendYaoPin("STRING_29132", labFenCeng.chemContainer, null, old_LiquidV - labFenYeLD.chemContainer.liquidV);
			LabMesh.CreatCutMesh(-1, labFenYeLD.labRongQi.forceDeg, labFenYeLD.labRongQi.cutPlanePosition, oldLiquidMesh.GetComponent<MeshFilter>().mesh, newLiquidMesh.GetComponent<MeshFilter>().mesh);
			old_LiquidV = labFenYeLD.chemContainer.liquidV;
			// If the funnel empties while labFenCeng still holds liquid, the duplicate is
			// destroyed and all of labFenCeng's liquid is sent into the funnel. Unity's null
			// comparison treats the destroyed copy as null from then on, so both branches above
			// stop.
			if (labFenYeLD.chemContainer.liquidV == 0f && labFenCeng.chemContainer.liquidV != 0f)
			{
				Destroy(newLiquidMesh);
				LabRongQi.SendYaoPin("STRING_29132", labFenCeng.chemContainer, labFenYeLD.chemContainer, labFenCeng.chemContainer.all_yeti_tiji);
				old_LiquidV = labFenCeng.chemContainer.all_yeti_tiji;
			}
		}

		// The first split needs all three names listed and the num_CCl4 substance to have volume.
		// The funnel's whole liquidV is booked into labFenCeng along with the num_I2 moles, and
		// those two funnel entries are zeroed and removed.
		if (num_CCl4 != -1 && num_I2 != -1 && num_H2O != -1)
		{
			old_LiquidV = labFenYeLD.chemContainer.yp_tiji[labFenYeLD.chemContainer.GetYPIndex(DESUtil.DecryptDES("1GQcW7t3xZb1GNkfA+94UQ=="))];
			if (old_LiquidV > 0f)
			{
				labFenCeng.chemContainer.AddYP_By_ml("STRING_29556", labFenYeLD.chemContainer.liquidV);
				labFenCeng.chemContainer.AddYP(DESUtil.DecryptDES("4uI9+QTqcec="), labFenYeLD.chemContainer.yp_mol[num_I2]);
				labFenYeLD.chemContainer.yp_zhiliang[num_H2O] = 0f;
				labFenYeLD.chemContainer.yp_zhiliang[num_I2] = 0f;
				labFenYeLD.chemContainer.yp.RemoveAt(num_H2O);
				labFenYeLD.chemContainer.yp.RemoveAt(labFenYeLD.chemContainer.GetYPIndex(DESUtil.DecryptDES("4uI9+QTqcec=")));
				num_H2O = -1;
				num_I2 = -1;
				// Only the first split makes the duplicate. It sits beside the original at local
				// zero with the same rotation, and the original is pushed 100 units along x.
				if (newLiquidMesh == null)
				{
					oldLiquidMesh = Lab3D.GetChildGameObjectByName(gmeFenCeng, DESUtil.DecryptDES("LjolJyN53wk="));
					newLiquidMesh = Instantiate(oldLiquidMesh);
					newLiquidMesh.transform.SetParent(oldLiquidMesh.transform.parent);
					newLiquidMesh.transform.localPosition = new Vector3(0f, 0f, 0f);
					newLiquidMesh.transform.rotation = oldLiquidMesh.transform.rotation;
					oldLiquidMesh.transform.position += new Vector3(100f, 0f, 0f);
				}

				LabRongQi.UpdateChemContainer(labFenYeLD.chemContainer, 0f);
				LabRongQi.UpdateChemContainer(labFenCeng.chemContainer, 0f);
			}
		}

		// Mirrors the beaker's isQingDao onto labShaoBeiFC and forces a full redraw only when the
		// value changes.
		if (labShaoBeiFC.labRongQi.isQingDao != labShaoBei.labRongQi.isQingDao)
		{
			labShaoBeiFC.labRongQi.isReDrawAll = true;
		}

		labShaoBeiFC.labRongQi.isQingDao = labShaoBei.labRongQi.isQingDao;

		// Same bookkeeping as the funnel branch, applied to the beaker pair. Entries are removed
		// only while the beaker still lists the num_H2O name.
		if (newLiquidMesh_SB != null && labShaoBei.chemContainer.liquidV > old_LiquidV_SB)
		{
			LabMesh.CreatCutMesh(-1, labShaoBei.labRongQi.forceDeg, labShaoBei.labRongQi.cutPlanePosition, oldLiquidMesh_SB.GetComponent<MeshFilter>().mesh, newLiquidMesh_SB.GetComponent<MeshFilter>().mesh);
			newLiquidMesh_SB.GetComponent<MeshRenderer>().material.color = oldLiquidMesh_SB.GetComponent<MeshRenderer>().material.color;
			labShaoBeiFC.chemContainer.AddYP_By_ml("STRING_29556", labShaoBei.chemContainer.liquidV - old_LiquidV_SB);
			if (labShaoBei.chemContainer.GetYPIndex("STRING_29556") != -1)
			{
				labShaoBeiFC.chemContainer.AddYP(DESUtil.DecryptDES("4uI9+QTqcec="), labShaoBei.chemContainer.yp_mol[labShaoBei.chemContainer.GetYPIndex(DESUtil.DecryptDES("4uI9+QTqcec="))]);
				labShaoBei.chemContainer.yp.RemoveAt(labShaoBei.chemContainer.GetYPIndex("STRING_29556"));
				labShaoBei.chemContainer.yp.RemoveAt(labShaoBei.chemContainer.GetYPIndex(DESUtil.DecryptDES("4uI9+QTqcec=")));
			}

			old_LiquidV_SB = labShaoBei.chemContainer.yp_tiji[labShaoBei.chemContainer.GetYPIndex(DESUtil.DecryptDES("1GQcW7t3xZb1GNkfA+94UQ=="))];
		}

		// When the num_H2O and num_CCl4 names both have moles above zero, the beaker's
		// all_yeti_tiji is booked into labShaoBeiFC with the num_I2-name moles. Here the beaker
		// entries are zeroed rather than removed, so their indices stay valid.
		if (labShaoBei.chemContainer.liquidV > 0f)
		{
			int index_CCl4 = labShaoBei.chemContainer.GetYPIndex(DESUtil.DecryptDES("1GQcW7t3xZb1GNkfA+94UQ=="));
			int index_H2O = labShaoBei.chemContainer.GetYPIndex("STRING_29556");
			if (index_H2O != -1 && index_CCl4 != -1 && labShaoBei.chemContainer.yp_mol[index_H2O] > 0f && labShaoBei.chemContainer.yp_mol[index_CCl4] > 0f)
			{
				int index_I2 = labShaoBei.chemContainer.GetYPIndex(DESUtil.DecryptDES("4uI9+QTqcec="));
				labShaoBeiFC.chemContainer.AddYP_By_ml("STRING_29556", labShaoBei.chemContainer.all_yeti_tiji);
				labShaoBeiFC.chemContainer.AddYP(DESUtil.DecryptDES("4uI9+QTqcec="), labShaoBei.chemContainer.yp_mol[index_I2]);
				labShaoBei.chemContainer.yp_mol[index_H2O] = 0f;
				labShaoBei.chemContainer.yp_zhiliang[index_H2O] = 0f;
				labShaoBei.chemContainer.yp_mol[index_I2] = 0f;
				labShaoBei.chemContainer.yp_zhiliang[index_I2] = 0f;
				LabRongQi.UpdateChemContainer(labShaoBei.chemContainer, 0f);
				old_LiquidV_SB = labShaoBei.chemContainer.yp_tiji[labShaoBei.chemContainer.GetYPIndex(DESUtil.DecryptDES("1GQcW7t3xZb1GNkfA+94UQ=="))];
				if (newLiquidMesh_SB == null)
				{
					oldLiquidMesh_SB = Lab3D.GetChildGameObjectByName(gmeShaoBeiFC, DESUtil.DecryptDES("LjolJyN53wk="));
					newLiquidMesh_SB = Instantiate(oldLiquidMesh_SB);
					newLiquidMesh_SB.transform.SetParent(oldLiquidMesh_SB.transform.parent);
					newLiquidMesh_SB.transform.localPosition = new Vector3(0f, 0f, 0f);
					newLiquidMesh_SB.transform.rotation = oldLiquidMesh_SB.transform.rotation;
					oldLiquidMesh_SB.transform.position += new Vector3(100f, 0f, 0f);
				}
			}
		}

		// The shake button and its message are shown each frame while a split layer exists, the
		// funnel has liquid and no shake has started. Otherwise the button is hidden.
		if (!isYaoHuang && newLiquidMesh != null && labFenYeLD.chemContainer.liquidV > 0f)
		{
			buttonYH.SetActive(true);
			_MessageTiShi_S._instance.ShowMessage(DESUtil.DecryptDES("LH1/K0a1/rWGnLIChs1n7yY+GpywJI9HZ8xNxGQaXoGU="), DESUtil.DecryptDES("LjomI33q6woguyNqXaC9YcIvJJeO4RqSB1jr1diD6mJwF+3fkhsY8qmanZWdFKSGzWQ3PELbMbmO6Kusksejb11b/uaVOSV2IP0yF1hXu1M="));
		}
		else
		{
			buttonYH.SetActive(false);
		}

		if (isYaoHuang)
		{
			_MessageTiShi_S._instance.ShowMessage("STRING_107412", "STRING_108726");
		}

		if (newLiquidMesh != null)
		{
			newLiquidMesh.GetComponent<MeshRenderer>().material.color = oldLiquidMesh.GetComponent<MeshRenderer>().material.color;
		}

		// shakeStep is a step counter for the shaking sequence. 0 sets up, 1 tilts, and 2 to 20 move
		// back and forth, even steps out and odd steps back. 21 restores the scene and then
		// becomes 22, which is idle.
		if (shakeStep >= 0 && shakeStep < 21)
		{
			// Step 0 runs once and falls into step 1 in the same frame. It places the funnel 0.3
			// right of and 0.2 above the stand, and the pivot 0.09 above the funnel. It halves
			// labFenCeng's num_I2-name moles and swaps the two liquid meshes, moving the funnel's
			// own liquid child aside.
			if (shakeStep == 0)
			{
				gmeFenYeLD.transform.GetChild(9).gameObject.SetActive(true);
				gmeFenYeLD.transform.position = gmeTieJiaTai.transform.position + new Vector3(0.3f, 0.2f, 0f);
				rotateAround.transform.position = gmeFenYeLD.transform.position + new Vector3(0f, 0.09f, 0f);
				labFenYeLD.isKinematic = true;
				labFenCeng.chemContainer.yp_mol[labFenCeng.chemContainer.GetYPIndex(DESUtil.DecryptDES("4uI9+QTqcec="))] *= 0.5f;
				oldLiquidMesh.transform.localPosition = Vector3.zero;
				newLiquidMesh.transform.position = new Vector3(100f, 0f, 0f);
				Lab3D.GetChildGameObjectByName(labFenYeLD.gmeObj, DESUtil.DecryptDES("LjolJyN53wk=")).transform.localPosition = new Vector3(100f, 0f, 0f);
				shakeStep = 1;
			}

			gmeFenYeLD.layer = LayerMask.NameToLayer("STRING_540");
			if (shakeStep == 1)
			{
				// Tilts at 180 degrees per second about the pivot's forward axis until z reaches
				// 135, about 0.75 s from upright. labFenCeng is drawn at the same angle.
				if (gmeFenYeLD.transform.eulerAngles.z < 135f)
				{
					gmeFenYeLD.transform.RotateAround(rotateAround.transform.position, Vector3.forward, 180f * Time.deltaTime);
				}
				else
				{
					shakeStep = 2;
				}

				labFenCeng.labRongQi.forceDeg = gmeFenYeLD.transform.eulerAngles.z;
				labFenCeng.labRongQi.isReDrawAll = true;
				labFenCeng.labRongQi.isForceDeg = true;
				startPos = gmeFenYeLD.transform.position;
			}
			else if (shakeStep > 1)
			{
				// Even steps raise pos at 10 per second and odd steps lower it at 8 per second.
				// Each step ends once pos passes its bound, so one out-and-back takes about 0.1 s
				// plus 0.125 s.
				if (shakeStep % 2 == 0)
				{
					if (pos <= 1f)
					{
						pos += Time.deltaTime * 10f;
					}
					else
					{
						shakeStep++;
					}
				}
				else
				{
					if (pos > 0f)
					{
						pos -= Time.deltaTime * 8f;
					}
					else
					{
						shakeStep++;
					}
				}

				// The funnel slides up to 0.05 along its negative right axis from startPos, and
				// the liquid angle swings from z toward -z. At z 135 and pos 0.5 the angle is 0.
				gmeFenYeLD.transform.position = Vector3.Lerp(startPos, startPos - gmeFenYeLD.transform.right * 0.05f, pos);
				labFenCeng.labRongQi.forceDeg = Mathf.Lerp(gmeFenYeLD.transform.eulerAngles.z, -gmeFenYeLD.transform.eulerAngles.z, pos);
				labFenCeng.labRongQi.isReDrawAll = true;
				labFenCeng.labRongQi.isForceDeg = true;
			}

			if (newLiquidMesh != null)
			{
				// This runs once per frame, so the loss is frame-rate dependent: after 10 frames
				// about 0.35 of the moles remain. Meanwhile STRING_108814 grows by 0.007 per
				// second in both containers.
				labFenCeng.chemContainer.yp_mol[labFenCeng.chemContainer.GetYPIndex(DESUtil.DecryptDES("4uI9+QTqcec="))] *= 0.9f;
				newLiquidMesh.GetComponent<MeshRenderer>().material.color = oldLiquidMesh.GetComponent<MeshRenderer>().material.color;
				labFenYeLD.chemContainer.AddYP("STRING_108814", 0.007f * Time.deltaTime);
				labFenCeng.chemContainer.AddYP("STRING_108814", 0.007f * Time.deltaTime);
			}
		}
		else if (shakeStep == 21)
		{
			// Step 21 undoes step 0. It clears labFenCeng's two tracked moles, swaps the meshes
			// back and lets the stand's link slot 1 take one link again. The funnel returns
			// upright beside the stand with isKinematic off.
			labFenCeng.chemContainer.yp_mol[labFenCeng.chemContainer.GetYPIndex(DESUtil.DecryptDES("4uI9+QTqcec="))] = 0f;
			labFenCeng.chemContainer.yp_mol[labFenCeng.chemContainer.GetYPIndex("STRING_108814")] = 0f;
			oldLiquidMesh.transform.localPosition = new Vector3(100f, 0f, 0f);
			newLiquidMesh.transform.localPosition = new Vector3(0f, 0f, 0f);
			labFenCeng.labRongQi.forceDeg = 0f;
			labFenCeng.labRongQi.isReDrawAll = true;
			labFenCeng.labRongQi.isForceDeg = true;
			Lab3D.GetChildGameObjectByName(labFenYeLD.gmeObj, DESUtil.DecryptDES("LjolJyN53wk=")).transform.localPosition = new Vector3(0f, 0f, 0f);
			labTieJiaTai.linkByPropertys[1].maxLinkCount = 1;
			labFenYeLD.isKinematic = false;
			gmeFenYeLD.transform.position = gmeTieJiaTai.transform.position + new Vector3(0.3f, 0.2f, 0f);
			gmeFenYeLD.transform.eulerAngles = Vector3.zero;
			gmeFenYeLD.transform.GetChild(9).gameObject.SetActive(false);
			shakeStep++;
		}

		// At step 10 the shaking pauses. LateUpdate raises fSwitch2 and then lowers it, and shakeStep is
		// parked at 23 so the step code above does nothing.
		if (shakeStep == 10)
		{
			// shakeStep goes from 9 to 10 inside the step block and is caught here in the same
			// frame, so step 10's motion never runs. LateUpdate later resumes at 12.
			isCanFangQi = true;
			labFenYeLD.fSwitch2 = 0f;
			labFenCeng.labRongQi.forceDeg = gmeFenYeLD.transform.eulerAngles.z;
			labFenCeng.labRongQi.isReDrawAll = true;
			labFenCeng.labRongQi.isForceDeg = true;
			shakeStep = 23;
			gmeShou.SetActive(false);
			WaringMessage._instance.ShowWarningMesssage("STRING_108836", 0, 4f);
			InnerMeshGuan = Lab3D.GetChildGameObjectByName(gmeFenYeLD, "STRING_32530");
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void CXSY()
	{
		// Clears links and resets Lab3D, then loads the scene by the name Start stored, which
		// reloads this scene.
		Lab3D.RemoveAllLinkeds();
		Lab3D.Init1();
		SceneManager.LoadScene(Lab3D.currentSceneName);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void YaoHuang()
	{
		// Shaking needs isMiFeng on the funnel's container. The funnel is then unlinked, and the
		// stand's link slot 1 takes no links until step 21 restores it.
		if (labFenYeLD.chemContainer.isMiFeng)
		{
			Lab3D.RemoveLinkTos(labFenYeLD, true);
			labTieJiaTai.linkByPropertys[1].maxLinkCount = 0;
			Lab3D.isMouseCtrlButton = true;
			// The sequence starts only from a negative shakeStep, so repeated presses during a run do
			// nothing.
			if (shakeStep <= -1)
			{
				shakeStep = 0;
				isYaoHuang = true;
				buttonYH.SetActive(false);
			}
		}
		else
		{
			WaringMessage._instance.ShowWarningMesssage(DESUtil.DecryptDES("LH1/K0a1/rXqcfKNUOHIdBhIhwjyefRXl7bqi1C1qbjCczqWRyeK/XxQbg5Gnnsg=="), 0, 4f);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void LateUpdate()
	{
		// Ramps fSwitch2 up at 0.5 per second until it passes 0.8, about 1.6 s from 0, hiding
		// InnerMeshGuan each frame. Because this branch is checked first, the downward ramp starts
		// on the next frame.
		if (isCanFangQi)
		{
			labFenYeLD.fSwitch2 += Time.deltaTime * 0.5f;
			if (labFenYeLD.fSwitch2 > 0.8f)
			{
				isCanFangQi = false;
			}

			InnerMeshGuan.SetActive(false);
		}
		else if (shakeStep == 23)
		{
			labFenYeLD.fSwitch2 -= Time.deltaTime * 0.5f;
			InnerMeshGuan.SetActive(false);
			// At zero the hand is shown again and shakeStep jumps to 12. Rocking then resumes with
			// pos at or below 0, as the last odd step left it.
			if (labFenYeLD.fSwitch2 <= 0f)
			{
				labFenYeLD.fSwitch2 = 0f;
				gmeShou.SetActive(true);
				shakeStep = 12;
			}
		}
	}
}
