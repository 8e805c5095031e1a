/*
 * Registers a draggable thermometer with the shared Lab3D object list in Awake, then simulates its
 * reading every frame. Each frame, Update finds the container the bulb is in and moves the reading
 * toward a target: room temperature outside any container, the liquid temperature when submerged,
 * or a height-blended value above the liquid. The reading sets the height of the column object and
 * of a camera whose texture fills a display panel. For certain contents it writes readings to
 * three Text fields, advances state on chm_zenvano_043_S._instance and adds heat to the container.
 * Update then refreshes link positions, applies Lab3D linking and clamping, and refreshes the link
 * positions again.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class chm_zenvano_043_WenDuJi_S : MonoBehaviour
{
	// Prefab中每个Gme需要的变量
	//当前位置及状态
	public GameObject gmeLinkToCenter;
	public GameObject gmeKeDu;

	public GameObject gmeCamera; //Camera
	public GameObject gmeShow; //显示面板

	/// <summary>
	/// Each instance renders into its own copy of the camera's target texture, so copies of the
	/// prefab do not share one image.
	/// </summary>
	private RenderTexture renderTexture;
	private GameObject gmeTextNoraml; //温度display
	private GameObject gmePointText; //感测点
	private LabObject labObj;
	private float halfR;
	/// <summary>
	/// Simulated reading. It starts at environmentT minus standardT, and each frame it moves toward
	/// a target at a rate multiplied by Time.deltaTime.
	/// </summary>
	private float fWenDu = Lab3D.environmentT - Lab3D.standardT;
	public Text textZhongHe; //终和
	public Text textNaOH; //NaOH温度
	public Text textHCl; //HCl温度
	/// <summary>
	/// Highest reading seen in the branch that tracks the peak. It only ever increases.
	/// </summary>
	private float zhongHeWenDu = 0;
	private int index;
	/// <summary>
	/// Largest mole amount seen so far for the tracked substance. Heat is added only for the amount
	/// above this value.
	/// </summary>
	private float maxNaCl;
	/// <summary>
	/// Seconds since maxNaCl last increased.
	/// </summary>
	private float timer;

	#region 重载函数

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		if (gmeCamera != null)
		{
			// Copies the target texture and assigns the copy back to the camera, so this
			// instance's camera and panel share the copy.
			renderTexture = Instantiate(gmeCamera.GetComponent<Camera>().targetTexture);
			gmeCamera.GetComponent<Camera>().targetTexture = renderTexture;
		}
		if (gmeShow != null)
		{
			if (renderTexture != null)
			{
				Lab3D.GetChildGameObjectStartsWith(gmeShow, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20222)).GetComponent<RawImage>().texture = renderTexture;
			}
			gmeShow.SetActive(false);
		}
		gmeLinkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242));

		//1.实例化prefab，并添加到List
		gameObject.name = "WenDuJi_S" + Lab3D.ObjNameNO++; //实例化prefab的名称，自动添加此语句
		labObj = new LabObject();
		labObj.gmeObj = gameObject;
		labObj.name = gameObject.name;
		labObj.showName = "温度计" + (Lab3D.ObjNameNO - 1); //自定义的代码
		labObj.parentName = string.Empty;
		labObj.prefabName = "chm_zenvano_043_WenDuJi"; //自定义的代码
		labObj.type = "WenDuJi_S"; //自定义的代码
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;

		//3.初始化参数
		labObj.isCastShadows = true;
		labObj.isSeparateXZ = false;

		// The Rigidbody settings are recorded so Start and Update can restore them after dragging
		// ends.
		Rigidbody rigidT = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rigidT != null)
		{
			labObj.isRigidbody = true;
			labObj.isUseGravity = rigidT.useGravity;
			labObj.isKinematic = rigidT.isKinematic;
			labObj.mass = rigidT.mass;
		}
		else
		{
			labObj.isRigidbody = false;
			labObj.isUseGravity = false;
			labObj.isKinematic = false;
			labObj.mass = 0.03f;
		}

		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The X and Z limits are inset from the desktop bounds by halfR on each side.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

		labObj.limitEXType = 0;
		labObj.limitEYType = 0;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

		labObj.limitVXType = 1;
		labObj.limitVYType = 2;
		labObj.limitVZType = 1;
		// Together with the type codes, this allows only downward Y velocity, down to -10.
		labObj.limitMinVelocity = new Vector3(0, -10, 0);
		labObj.limitMaxVelocity = new Vector3(0, 0, 0);

		//4.添加关联及关联到的物体
		Lab3D.LinkToProperty linkT;

		// Link property at index 0. UpdateLinkToPropertys moves it to gmeLinkToCenter every frame,
		// so this Add must stay first.
		linkT = new Lab3D.LinkToProperty();
		linkT.linkType = "sw1101";
		linkT.linkNameSW = "WenDuJi_S";
		linkT.position = new Vector3(0, 0, 0);
		linkT.xRevType = 1;
		linkT.yRevType = 2;
		linkT.zRevType = 1;
		linkT.rangeMin.x = 0;
		linkT.rangeMin.y = -0.13f;
		linkT.rangeMax.y = 0.13f;
		linkT._rangeMin.y = -0.13f;
		linkT._rangeMax.y = 0.13f;
		linkT.rangeMin.z = 0;
		labObj.linkToPropertys.Add(linkT);

		// Link property at index 1. It follows the object's own position every frame.
		linkT = new Lab3D.LinkToProperty();
		linkT.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30800);
		linkT.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30832);
		linkT.position = gameObject.transform.position;
		linkT.xRevType = 1;
		linkT.yRevType = 1;
		linkT.zRevType = 1;
		linkT.rangeMin = new Vector3(0, 0, 0);
		linkT.isCheckByColliderTrigger = false;
		labObj.linkToPropertys.Add(linkT);

		//2.查找prefab里所有名称以BV开始的GameObject，并设置其BV入口
		Lab3D.AddTCBoxA(labObj, "WenDuJi_S"); //自定义的代码

		labObj.isMenuEnable = true;

		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
		labObj.labMenu.iCount = 1;
		labObj.labMenu.strMenu = new string[1];
		labObj.labMenu.iMenuState = new int[1];
		labObj.labMenu.strMenu[0] = "显示读数"; //自定义的代码
		labObj.labMenu.iMenuState[0] = 2;

		labObj.settingDialogName = string.Empty;

		// From here on, the object can be found by LateUpdate loops and Lab3D helpers.
		Lab3D.labObjs.Add(labObj);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		//重置物体的位置,旋转,缩放
		labObj.gmeObj.transform.position = labObj.position0;
		// The rotation is reset to identity before Rotate, so eulerAngles0 is applied absolutely
		// rather than added to the current rotation.
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;

		//重置刚体
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);

		UpdateLinkByPropertys();
		UpdateLinkToPropertys();

		// A direct call computes the reading, the column and the links before the first frame
		// renders.
		Update();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void LateUpdate()
	{
		// The bulb is snapped into a container only on layer 8 with mouseState 0.
		if (gameObject.layer != 8 || Lab3D.mouseState != 0)
		{
			return;
		}
		foreach (LabObject obj in Lab3D.labObjs)
		{
			if (!obj.name.Contains("ChemPrefab_Glass"))
			{
				LabObjectChem tmpThermostat = obj as LabObjectChem;
				if (tmpThermostat != null)
				{
					if (!tmpThermostat.chemContainer.isMiFeng)
					{
						if (tmpThermostat.labRongQi.isQingDao)
						{
							continue;
						}
						// Container-local coordinates let height and radius be tested against the
						// container's own axis.
						Vector3 localPosition = tmpThermostat.gmeObj.transform.InverseTransformPoint(gameObject.transform.position);
						if (localPosition.y > tmpThermostat.labRongQi.maxHeightQD)
						{
							continue;
						}
						// Squared distances are compared, which avoids a square root. For example,
						// with daoGuanAxisR 0.02 the threshold is 0.025² = 0.000625.
						float fDX = localPosition.x * localPosition.x + localPosition.z * localPosition.z;
						if (fDX > (tmpThermostat.labRongQi.daoGuanAxisR + 0.005f) * (tmpThermostat.labRongQi.daoGuanAxisR + 0.005f))
						{
							continue;
						}
						// Moves the thermometer onto the container's world X/Z, at the container's
						// Y plus daoGuanAxisMin.y plus 0.002.
						gameObject.transform.position = new Vector3(tmpThermostat.gmeObj.transform.position.x, tmpThermostat.gmeObj.transform.position.y + tmpThermostat.labRongQi.daoGuanAxisMin.y + 0.002f, tmpThermostat.gmeObj.transform.position.z);
					}
				}
			}
		}
	}

	LabObjectChem tmpLabObj;
	private float fWaterDistance;
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// Runs once, on the first frame in the drag layer. limitEXType becomes 1, so the rotation
		// is zeroed only that one time.
		if (labObj.limitEXType == 0 && gameObject.layer == LayerMask.NameToLayer("chm_DragItem"))
		{
			labObj.limitEXType = 1;
			gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
		}

		tmpLabObj = LabRongQi.WorldPositionInWitchRongQi(gameObject.transform.position, out fWaterDistance);
		if (tmpLabObj == null)
		{
			// Out of any container, the reading closes 1/7 of the gap to the room offset per
			// second. From 0 toward 20 at a dt of 0.02, it rises by about 0.057.
			fWenDu += ((Lab3D.environmentT - Lab3D.standardT) - fWenDu) / 7 * Time.deltaTime;
			if (gmeShow.activeSelf)
			{
				gmeShow.SetActive(false);
			}
		}
		else
		{
			// A water distance below -0.005 counts as submerged.
			if (fWaterDistance < -0.005f)
			{
				// Warming has a floor of 3 per second so it does not crawl near the target, while
				// cooling is left unscaled. For example, a container at 25 and a reading of 24
				// give 0.5, which is raised to 3, so the reading gains 0.06 at a dt of 0.02.
				float rate = (tmpLabObj.chemContainer.wendu - fWenDu) / 2;
				if (rate < 3 && rate > 0)
				{
					rate = 3;
				}
				fWenDu += rate * Time.deltaTime;

				// Writes to the HCl text. The first time the text is empty and the table is up,
				// this calls Click_TableMove, and it moves istate from 0 to 1.
				if (tmpLabObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(95454)) == -1
					&& tmpLabObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82378)) != -1
					&& (tmpLabObj.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28966)) || tmpLabObj.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28918))))
				{
					if (chm_zenvano_043_S._instance.tableState == chm_zenvano_043_S.TableState.up && textHCl.GetComponent<Text>().text == string.Empty)
					{
						chm_zenvano_043_S._instance.Click_TableMove();
					}
					textHCl.GetComponent<Text>().text = fWenDu.ToString("#000.0");
					if (chm_zenvano_043_S._instance.istate == 0)
					{
						chm_zenvano_043_S._instance.istate = 1;
					}
				}
				else if (tmpLabObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(95454)) == -1
					&& tmpLabObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81728)) != -1
					&& (tmpLabObj.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28966)) || tmpLabObj.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28918))))
				{
					if (chm_zenvano_043_S._instance.tableState == chm_zenvano_043_S.TableState.up && textNaOH.GetComponent<Text>().text == string.Empty)
					{
						chm_zenvano_043_S._instance.Click_TableMove();
					}
					textNaOH.GetComponent<Text>().text = fWenDu.ToString("#000.0");
					if (chm_zenvano_043_S._instance.istate == 1)
					{
						chm_zenvano_043_S._instance.istate = 2;
					}
				}
				else if (tmpLabObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(95454)) != -1)
				{
					index = tmpLabObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(95454));
					float molNaCl = tmpLabObj.chemContainer.yp_mol[tmpLabObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(95454))];
					// Heat is 57.3 times the new moles, divided by 4.18 and by the liquid volume,
					// times 1000. For example, 0.01 new mol in 50 gives about +2.74. If nothing
					// new was added within 10 s, the added heat is zero. After 10 s, the container
					// cools by 0.3 per second while it is above 20.
					if (timer < 10 || molNaCl > maxNaCl)
					{
						tmpLabObj.chemContainer.wendu += 57.3f * (molNaCl - maxNaCl) / 4.18f / tmpLabObj.chemContainer.all_yeti_tiji * 1000;
					}
					else if (tmpLabObj.chemContainer.wendu > 20)
					{
						tmpLabObj.chemContainer.wendu -= 0.3f * Time.deltaTime;
					}

					// This runs after the heating step, so the next frame's increase is measured
					// against the new maximum.
					if (maxNaCl < tmpLabObj.chemContainer.yp_mol[index])
					{
						maxNaCl = tmpLabObj.chemContainer.yp_mol[index];
						timer = 0;
					}
					else
					{
						timer += Time.deltaTime;
					}

					// Only the first name prefix tracks and shows the peak reading.
					if (tmpLabObj.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28966)))
					{
						if (zhongHeWenDu < fWenDu)
						{
							zhongHeWenDu = fWenDu;
						}
						if (chm_zenvano_043_S._instance.tableState == chm_zenvano_043_S.TableState.up && textZhongHe.GetComponent<Text>().text == string.Empty)
						{
							chm_zenvano_043_S._instance.Click_TableMove();
						}
						textZhongHe.GetComponent<Text>().text = zhongHeWenDu.ToString("#000.0");
					}
				}
			}
			else if (!tmpLabObj.chemContainer.isMiFeng)
			{
				// The target blends linearly from the liquid temperature at the surface toward
				// environmentT minus 273.15 as the bulb nears 1.2 times the top HVStep height. The
				// rate is a fifth of the gap, with a warming floor of 2 per second.
				float maxHeight = tmpLabObj.labRongQi.HVStep[tmpLabObj.labRongQi.HVCount - 1, 0] * 1.2f;
				float targetWenDu = tmpLabObj.chemContainer.wendu - (fWaterDistance + 0.005f) / (maxHeight - tmpLabObj.labRongQi.cutPlanePosition.y) * (tmpLabObj.chemContainer.wendu - (Lab3D.environmentT - 273.15f));
				float rate = (targetWenDu - fWenDu) / 5;
				if (rate < 2 && rate > 0)
				{
					rate = 2;
				}
				fWenDu += rate * Time.deltaTime;
			}

			if (!gmeShow.activeSelf && !tmpLabObj.chemContainer.isMiFeng)
			{
				gmeShow.SetActive(true);
			}
		}

		// The column height is 4.25 plus the reading times 0.05958, capped at 10.2028. A reading
		// of 25 gives 5.7395, and the cap is reached at about 99.9.
		if (4.25f + fWenDu * 5.958f / 100 < 10.2028f)
		{
			gmeKeDu.transform.localScale = new Vector3(1, 4.25f + fWenDu * 5.958f / 100, 1);
		}
		else
		{
			gmeKeDu.transform.localScale = new Vector3(1, 10.2028f, 1);
		}
		// The camera height follows the column's world scale, so the panel tracks the top of the
		// column.
		gmeCamera.transform.localPosition = new Vector3(0, 0.01116f + 0.20416f * (gmeKeDu.transform.lossyScale.y / 10.208f), -0.0247f);
		if (gmeShow != null)
		{
			gmeShow.transform.position = new Vector3(gmeShow.transform.position.x, gmeCamera.transform.position.y, gameObject.transform.position.z);
		}
		if (gmeTextNoraml != null)
		{
			gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
		}

		// While dragging, the body is frozen and weightless. Otherwise the saved gravity and
		// kinematic settings come back and horizontal velocity is zeroed.
		if (gameObject.layer == LayerMask.NameToLayer("chm_DragItem") && Lab3D.mouseState == 1)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			}
			if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
			{
				Destroy(gmeTextNoraml);
			}
		}
		else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
		}

		// Links are refreshed before and after linking and clamping, so other objects read link
		// positions from this frame's final transform.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	#endregion

	#region 关联

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		// Depends on the order of the two link properties added in Awake.
		labObj.linkToPropertys[0].position = gmeLinkToCenter.transform.position;
		labObj.linkToPropertys[1].position = labObj.gmeObj.transform.position;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// While dragging, linking does not override the mouse-driven position.
		if (gameObject.layer == LayerMask.NameToLayer("chm_DragItem") && Lab3D.mouseState == 1)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType != "0")
			{
				if (linkedTo.linkToProperty.linkType == "sw1101")
				{
					// For the sw1101 link, subtracting the local offset of gmeLinkToCenter puts
					// that child, not the pivot, on the linked point.
					labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - gmeLinkToCenter.transform.localPosition;
				}
				else
				{
					labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				}
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer("chm_DragItem") || labObj.linkedTos.Count == 1)
			{
				GameObject linkedGame = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedGame.transform.position.z);
			}
		}
	}

	#endregion
}
