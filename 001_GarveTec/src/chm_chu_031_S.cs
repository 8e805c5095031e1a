/*
 * Sets up a lab scene and scripts one pouring step. Start configures the camera and scene names,
 * then finds the lab objects for the assigned game objects and fills the beaker and tube
 * containers. Each LateUpdate, if the tube's position lies inside a container whose name has a
 * given prefix, the tube is fixed into the beaker at a set pose. While isStartSend is true and the
 * tube holds liquid, a substance is sent between the two containers and the beaker tilts further
 * as the tube empties; at zero volume everything resets and isStartSend is cleared.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class chm_chu_031_S : MonoBehaviour
{
	public Vector3 overPos;
	public GameObject gmeShaoBei100;

	public GameObject gmeShiGuan;

	public GameObject gmeTuoPanTianPing;

	public GameObject gmeFaMaXiang;

	public GameObject gmeShiGuanZhiJia;

	private LabObjectChem labShaoBei100;

	private LabObjectChem labShiGuan;

	private LabObject labTuoPanTianPing;

	private LabObject labFaMaXiang;

	private LabObject labShiGuanZhiJia;

	private float waterDis;

	public bool isStartSend;

	private GameObject gmeLiuShui;

	// Start is called before the first frame update
	private void Start()
	{
		Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.13f, -0.65f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.1f, 0f);
		Lab3D.labScene.initfieldOfView1 = 60f;
		Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f);
		Lab3D.labScene.initCamrea(GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238)).GetComponent<Camera>(), 1);
		Lab3D.currentSceneName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(89508);
		Lab3D.currentSceneTitleName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(89534);
		Lab3D.currentSceneNotesName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(89572);
		Lab3D.titleNamePY = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(89658);
		// Each assigned object must appear in this list, or its field stays null and Update or
		// LateUpdate dereferences it without a check.
		foreach (LabObject labObj in Lab3D.labObjs)
		{
			if (labObj.gmeObj == gmeShaoBei100)
			{
				labShaoBei100 = labObj as LabObjectChem;
				labShaoBei100.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(83446), 0.05f);
				gmeLiuShui = Lab3D.GetChildGameObjectByName(gmeShaoBei100, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(89696));
			}
			if (labObj.gmeObj == gmeShiGuan)
			{
				labShiGuan = labObj as LabObjectChem;
				labShiGuan.isMenuEnable = false;
				labShiGuan.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82378), 15f);
				// These 30 ml are the full volume that the tilt formula in LateUpdate divides by.
				labShiGuan.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 30f);
			}
			if (labObj.gmeObj == gmeTuoPanTianPing)
			{
				labTuoPanTianPing = labObj;
			}
			if (labObj.gmeObj == gmeFaMaXiang)
			{
				labFaMaXiang = labObj;
			}
			if (labObj.gmeObj == gmeShiGuanZhiJia)
			{
				labShiGuanZhiJia = labObj;
			}
		}
		isStartSend = false;
	}

	private void LateUpdate()
	{
		// This check runs every frame, so the snap below is reapplied on each frame that the tube
		// sits inside a matching container.
		LabObjectChem labObject = LabRongQi.WorldPositionInWitchRongQi(gmeShiGuan.transform.position, out waterDis);
		if (labObject == null || !labObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28966)))
		{
			return;
		}
		gmeShiGuan.GetComponent<Collider>().enabled = false;
		gmeShiGuan.transform.SetParent(gmeShaoBei100.transform);
		gmeShiGuan.transform.localPosition = new Vector3(0.0219f, 0.01f, 0f);
		gmeShiGuan.transform.localRotation = Quaternion.Euler(0f, 0f, 43f);
		labShiGuan.isKinematic = true;
		labShiGuan.labRongQi.isForceDeg = true;
		// This is read after reparenting, so it is the world z angle of the fixed pose, which then
		// forces the tube's drawn tilt.
		labShiGuan.intDates[0] = (int)gmeShiGuan.transform.eulerAngles.z;
		labShiGuan.labRongQi.forceDeg = labShiGuan.intDates[0];
		labShiGuan.labRongQi.isReDrawAll = true;
		if (!isStartSend)
		{
			return;
		}
		if (labShiGuan.chemContainer.all_yeti_tiji > 0f)
		{
			Lab3D.RemoveLinkTos(labShaoBei100, false);
			gmeShaoBei100.transform.position = overPos;
			labShaoBei100.isKinematic = true;
			LabRongQi.SendYaoPin(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29132), labShiGuan.chemContainer, labShaoBei100.chemContainer, 0.1f);
			gmeLiuShui.SetActive(true);
			// The stream's y scale shrinks as the beaker's liquid rises: a liquidHeight of 0 gives
			// 1.31, and 0.01524579 gives 0.31.
			gmeLiuShui.transform.localScale = new Vector3(1f, 1f - labShaoBei100.labRongQi.liquidHeight / 0.01524579f + 0.31f, 1f);
			// The tilt grows as the tube empties: 30 ml left gives 0°, 15 ml gives 22.5°.
			gmeShaoBei100.transform.rotation = Quaternion.Euler(0f, 0f, 45f * (1f - labShiGuan.chemContainer.all_yeti_tiji / 30f));
			labShaoBei100.labRongQi.isForceDeg = true;
			// The int cast truncates, so 22.5° becomes 22.
			labShaoBei100.labRongQi.forceDeg = (int)gmeShaoBei100.transform.eulerAngles.z;
			labShaoBei100.labRongQi.isReDrawAll = true;
		}
		else
		{
			// This branch runs once the tube is empty: the beaker stands upright and is no longer
			// kinematic, and clearing isStartSend stops the transfer until something sets it
			// again.
			gmeLiuShui.SetActive(false);
			gmeShaoBei100.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			labShaoBei100.isKinematic = false;
			labShaoBei100.labRongQi.isForceDeg = true;
			labShaoBei100.labRongQi.forceDeg = (int)gmeShaoBei100.transform.eulerAngles.z;
			labShaoBei100.labRongQi.isReDrawAll = true;
			isStartSend = false;
		}
	}

	/// <summary>
	/// These values are reapplied every frame; equal min and max limits pin each of the two objects
	/// at a single x.
	/// </summary>
	private void Update()
	{
		labTuoPanTianPing.isMenuEnable = false;
		labShiGuanZhiJia.limitMinPosition = new Vector3(-0.38f, 0f, 0f);
		labShiGuanZhiJia.limitMaxPosition = new Vector3(-0.38f, 0f, 0f);
		labFaMaXiang.limitMinPosition = new Vector3(0.373f, 0f, 0f);
		labFaMaXiang.limitMaxPosition = new Vector3(0.373f, 0f, 0f);
	}

	public void CXSY()
	{
		// This uses the same looked-up name as currentSceneName in Start, so it reloads the
		// current scene after Lab3D.Init1.
		Lab3D.Init1();
		SceneManager.LoadScene(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(89508));
	}

	private void BiaoQian_Rotate(LabObjectChem Labobj, GameObject gmeobject)
	{
		// The child whose name starts with BiaoQian turns to 270° about y while isQingDao is true,
		// and back to 0 otherwise.
		if (Labobj.labRongQi.isQingDao)
		{
			Lab3D.GetChildGameObjectStartsWith(gmeobject, "BiaoQian").transform.localEulerAngles = new Vector3(0f, 270f, 0f);
		}
		else
		{
			Lab3D.GetChildGameObjectStartsWith(gmeobject, "BiaoQian").transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		}
	}
}
