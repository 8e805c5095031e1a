/*
 * Produces drops from the currently selected lab object into whatever container lies below it, and
 * shows a hint when the aim is wrong. OnPointDown arms the `_InDianDi` flag, and Update then calls
 * OnDianDi every frame after a 0.5 s delay. OnPointUp clears the flag and fires one last OnDianDi.
 * Each drop casts a short ray downward to find the target and spawns a ShuiDi prefab. That prefab
 * is tinted with the source's liquid color and sent to the target's cut-plane height. Update also
 * plays the "JinShuNaReLiu" animation forward while held and backward after release, counts down
 * the hint timer, and hides the hint once the aim changes.
 */
using UnityEngine;
using DG.Tweening;

public class PMBDianDi_S : MonoBehaviour
{	
	/// <summary>
	/// Set only between OnPointDown and OnPointUp; Update produces drops only while it is true.
	/// </summary>
	bool _InDianDi = false;

	float fDianDiTime;
	/// <summary>
	/// Because this step is 0, any frame where Time.time has advanced passes the interval test, so
	/// drops come about once per frame.
	/// </summary>
	float fDianDiStep = 0;

	float startTime;
	/// <summary>
	/// Object last hit under the tip in OnDianDi; Update compares against it to hide a hint once
	/// the tip moves over something else.
	/// </summary>
	GameObject GmeTmpYiqi;
	GameObject Tishi;
	GameObject Canvas;

	GameObject lastSelectGmeObj;
	Animator ani;
	
	/// <summary>
	/// Seconds left on the hint; a positive value marks a hint as pending, and it is set to shiJian
	/// and zeroed whenever the hint is hidden.
	/// </summary>
	float time_TiShi;
	private int shiJian = 3;//修改提示所持续的时间
	private void Start()
	{
		Canvas = GameObject.Find("Canvas");
		
		lastSelectGmeObj = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName).gmeObj;
		
		if (lastSelectGmeObj != null)
			ani = lastSelectGmeObj.GetComponentInChildren<Animator>();

		// Reuses an existing Tishi under Canvas; if there is none, Update instantiates one.
		if (Canvas.transform.Find("Tishi")!= null)
			Tishi = Canvas.transform.Find("Tishi").gameObject;
	}

	void Update()
	{
		if (_InDianDi)
		{
			// Pressing at t = 10 s gives the first drop on the first frame after 10.5 s, then
			// roughly one per frame.
			if (Time.time - startTime > 0.5f && Time.time - fDianDiTime > fDianDiStep)
			{
				OnDianDi();
				fDianDiTime = Time.time;
			}

			// In non-VR mode, a paused animator on DiGuan or AiQiPing restarts the clip from 2% of
			// its length at forward speed.
			if (!CameraMain_S.IsVR && lastSelectGmeObj != null)
			{
				if (lastSelectGmeObj.name.StartsWith("DiGuan") || lastSelectGmeObj.name.StartsWith("AiQiPing"))
				{
					if (ani.speed == 0)
					{
						ani.speed = 1;
						ani.Play("JinShuNaReLiu", 0, 0.02f);
						ani.SetFloat("speed", 1);
					}
				}
			}
		}
		else if (ani != null && ani.speed != 0 && ani.GetFloat("speed") < 0f && ani.GetCurrentAnimatorStateInfo(0).normalizedTime <= 0.05f)
		{
			// Once the reverse playback started by OnPointUp reaches 5% or less of the clip, the
			// parameter is reset to 1 and the animator is paused, ready for the next press.
			ani.SetFloat("speed", 1);
			ani.speed = 0;
		}

		// The countdown only clamps to zero; the message itself is cleared elsewhere, by checks
		// that require time_TiShi > 0.
		if (time_TiShi > 0f)
		{
			time_TiShi -= Time.deltaTime;
			
			if (time_TiShi <= 0f)
			{
				time_TiShi = 0;
			}
		}
		
		if (Tishi == null)
		{
			// Recreates the hint panel from Resources under Canvas, anchored at y 38.9 with z
			// zeroed and unit scale, and starts it empty.
			Tishi = Instantiate(Resources.Load("PExperiment/Scenes/Mercury/Prefab/Tishi"), new Vector3(0, 38.9f, 0), Quaternion.identity) as GameObject;
			Tishi.name = "Tishi";
			Tishi.transform.parent = Canvas.transform;

			Tishi.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 38.9f, 0);
			Tishi.transform.localPosition = new Vector3(Tishi.transform.localPosition.x, Tishi.transform.localPosition.y, 0);
			Tishi.transform.localScale = new Vector3(1f, 1f, 1f);
			Tishi.GetComponent<_Message_S>().ShowMessage(null, 0);
		}

		// Repeats OnDianDi's downward probe each frame, but only to decide whether a shown hint
		// should be withdrawn.
		if (Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) == null)
			return;
		
		LabObjectChem labMoveToObj = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;

		if (labMoveToObj == null)
			return;

		Vector3 vHRPoint = labMoveToObj.gmeObj.transform.position;
		Ray ray = new Ray(vHRPoint, Vector3.down);

		RaycastHit hit;

		// Only the "Top" and "Ignore Raycast" layers are hit, within 0.5 units below the tip.
		int layerFilter = 1 << LayerMask.NameToLayer("Top");
		layerFilter |= 1 << LayerMask.NameToLayer("Ignore Raycast");

		if (!Physics.Raycast(ray, out hit, 0.5f, layerFilter))
			return;

		GameObject tmpObj = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
		LabObjectChem moveToObj = Lab3D.FindLabObjectByGameObject(tmpObj) as LabObjectChem;

		if (moveToObj == null)
			return;

		float temp = 0f;
		LabObjectChem gmeThisLabRQ = LabRongQi.WorldPositionInWitchRongQiByHRStep(labMoveToObj, vHRPoint, out temp);

		// The object under the tip differs from the last drop target, so any pending hint is
		// hidden.
		if (GmeTmpYiqi != null && tmpObj != GmeTmpYiqi && Tishi != null && time_TiShi > 0f)
		{
			Tishi.GetComponent<_Message_S>().ShowMessage(null, 0);
			time_TiShi = 0;
		}

		if (gmeThisLabRQ == null)
			return;

		GameObject gmeTop = Lab3D.GetChildGameObjectByName(gmeThisLabRQ.gmeObj, "Top");

		// Continuing means the tip is inside some other container whose Top child is active. In
		// that case, a source holding liquid clears the hint below.
		if (gmeThisLabRQ == moveToObj || !gmeTop.activeSelf)
			return;

		if (labMoveToObj.chemContainer.all_yeti_tiji > 0.01f && Tishi != null && time_TiShi > 0f)
		{
			Tishi.GetComponent<_Message_S>().ShowMessage(null, 0);
			time_TiShi = 0;
		}
	}

	public void OnPointDown()
	{

		// Start of the 0.5 s delay that Update waits before the first drop.
		startTime = Time.time;

		Lab3D.isMouseCtrlButton = true;

		_InDianDi = true;

	}

	public void OnPointUp()
	{
		// The flag is cleared before the final OnDianDi, so even a short tap attempts one drop.
		_InDianDi = false;

		OnDianDi();

		if (CameraMain_S.IsVR)
		{
			return;
		}

		if (ani != null)
		{
			// An already paused animator has nothing to reverse.
			if (ani.speed == 0)
			{
				return;
			}

			// While the clip is running forward, it jumps to the end and the speed parameter is
			// set to -2 to run it back. Update pauses it at 5%, or the check below does so at
			// once.
			if (ani.GetFloat("speed") > 0f)
			{
				ani.Play("JinShuNaReLiu", 0, 1);
				ani.SetFloat("speed", -2);
			}

			AnimatorStateInfo stateInfo = ani.GetCurrentAnimatorStateInfo(0);

			if (stateInfo.normalizedTime <= 0.05f)
			{
				ani.SetFloat("speed", 1);
				ani.speed = 0;
			}
		}
	}

	void OnDianDi()
	{
		// No drops while a dialog is showing.
		if (Lab3D.isShowingDialog)
			return;

		Lab3D.isMouseCtrlButton = true;

		LabObjectChem nanOutLabObj = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;

		if (nanOutLabObj == null)
			return;

		Vector3 vHRPoint = nanOutLabObj.gmeObj.transform.position;
		Ray ray = new Ray(vHRPoint, Vector3.down);
		
		RaycastHit hit;
		
		int layerFilter = 1 << LayerMask.NameToLayer("Top");
		layerFilter |= 1 << LayerMask.NameToLayer("Ignore Raycast");
		
		if (!Physics.Raycast(ray, out hit, 0.5f, layerFilter))
			return;

		GameObject tmpObj = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
		LabObjectChem moveToObj = Lab3D.FindLabObjectByGameObject(tmpObj) as LabObjectChem;

		if (moveToObj == null)
			return;

		// Remembered for Update's hint-clearing comparison.
		GmeTmpYiqi = tmpObj;

		float temp = 0f;
		LabObjectChem labObj = LabRongQi.WorldPositionInWitchRongQiByHRStep(nanOutLabObj, vHRPoint, out temp);

		GameObject top = null;

		if (labObj != null)
			top = Lab3D.GetChildGameObjectByName(labObj.gmeObj, "Top");

		// Taken when the tip is inside the hit container itself or in a container whose Top is
		// inactive. A hint is shown instead of the normal drop. An AiQiPing source in scene
		// "HuaXue-QL" skips this branch and drops normally.
		if (labObj != null && (labObj == moveToObj || !top.activeSelf))
		{
			if (Lab3D.currentSceneName != "HuaXue-QL" || !nanOutLabObj.name.StartsWith("AiQiPing"))
			{
				time_TiShi = shiJian;
				Tishi.GetComponent<_Message_S>().ShowMessage("请将滴管移到容器口上方", 0);

				string hitName = hit.transform.name;

				// Length must exceed the prefix length, so a name exactly "YuanDiShaoPing" does
				// not match. For these flask names, the hint is withdrawn at once and a drop is
				// still spawned.
				if (hitName.Length > 14)
				{
					string name14 = hitName.Substring(0, 14);

					if (name14 == "YuanDiShaoPing" || name14 == "PingDiShaoPing")
					{
						if (Tishi != null && time_TiShi > 0f)
						{
							Tishi.GetComponent<_Message_S>().ShowMessage(null, 0);
							time_TiShi = 0;
						}

						if (nanOutLabObj.chemContainer.all_yeti_tiji > 0.01f)
						{
							GameObject shuiDi = Instantiate(Resources.Load("PExperiment/Scenes/Mercury/Prefab/ShuiDi"), vHRPoint, Quaternion.identity) as GameObject;
							shuiDi.GetComponent<MeshRenderer>().material.color = new Color(nanOutLabObj.labRongQi.liquidColor.r, nanOutLabObj.labRongQi.liquidColor.g, nanOutLabObj.labRongQi.liquidColor.b, 0.5f);

							_ShuiDi_S shuiDiS = shuiDi.GetComponent<_ShuiDi_S>();
							shuiDiS.startPosition = vHRPoint;
							// The end point keeps the hit's x and z; its height is the target's
							// cut plane converted to world space.
							shuiDiS.endPosition = new Vector3(hit.point.x, moveToObj.gmeObj.transform.TransformPoint(moveToObj.labRongQi.cutPlanePosition).y, hit.point.z);
							shuiDiS.from = nanOutLabObj;
							shuiDiS.to = moveToObj;
						}
					}
				}

				// Each later matching check overwrites the message and restarts the timer.
				if (hitName.Length > 12 && hitName.Substring(0, 12) == "ZhuiXingPing")
				{
					time_TiShi = shiJian;
					Tishi.GetComponent<_Message_S>().ShowMessage("请对准锥形瓶口滴加", 0);
				}

				if (hitName.Length > 9 && hitName.Substring(0, 9) == "LiangTong")
				{
					time_TiShi = shiJian;
					Tishi.GetComponent<_Message_S>().ShowMessage("请对准量筒口滴加", 0);
				}

				if (hitName.Length > 7)
				{
					string name7 = hitName.Substring(0, 7);

					if (name7 == "ShiGuan")
					{
						time_TiShi = shiJian;
						Tishi.GetComponent<_Message_S>().ShowMessage("请对准试管口滴加", 0);
					}
					else if (name7 == "ShaoBei")
					{
						time_TiShi = shiJian;
						Tishi.GetComponent<_Message_S>().ShowMessage("请对准烧杯口滴加", 0);
					}
				}

				// This branch always returns, so the generic drop below never runs for it.
				return;
			}
		}

		// Targets flagged isQingDao or isDaoZhi receive no drops.
		if (moveToObj.labRongQi.isQingDao || moveToObj.labRongQi.isDaoZhi)
			return;

		if (moveToObj.name.StartsWith("ShaoBei") && Mathf.Abs(moveToObj.intDates[0]) > 2f)
			return;

		// The source must hold more than 0.01 of liquid volume.
		if (nanOutLabObj.chemContainer.all_yeti_tiji > 0.01f)
		{
			GameObject shuiDi = Instantiate(Resources.Load("PExperiment/Scenes/Mercury/Prefab/ShuiDi"), vHRPoint, Quaternion.identity) as GameObject;
			shuiDi.GetComponent<MeshRenderer>().material.color = new Color(nanOutLabObj.labRongQi.liquidColor.r, nanOutLabObj.labRongQi.liquidColor.g, nanOutLabObj.labRongQi.liquidColor.b, 0.5f);

			_ShuiDi_S shuiDiS = shuiDi.GetComponent<_ShuiDi_S>();
			shuiDiS.startPosition = vHRPoint;
			shuiDiS.endPosition = new Vector3(hit.point.x, moveToObj.gmeObj.transform.TransformPoint(moveToObj.labRongQi.cutPlanePosition).y, hit.point.z);
			shuiDiS.from = nanOutLabObj;
			shuiDiS.to = moveToObj;

			if (tmpObj.name.StartsWith("QiXiGuan"))
			{
				// This is the horizontal x offset from the QiXiGuan's center minus a 0.002
				// tolerance. For an offset of 0.0433, waiZuanDis = 0.0413, giving a local landing
				// height of 0.083 + 0.063 = 0.146.
				float waiZuanDis = Mathf.Abs(vHRPoint.x - tmpObj.transform.position.x) - 0.002f;

				if (waiZuanDis > 0f)
				{
					float startHeight = 0.083f + waiZuanDis / 0.0413f * 0.063f;

					shuiDiS.endPosition = new Vector3(hit.point.x, moveToObj.gmeObj.transform.TransformPoint(new Vector3(moveToObj.labRongQi.cutPlanePosition.x, startHeight, moveToObj.labRongQi.cutPlanePosition.z)).y, hit.point.z);
				}
				else
				{
					shuiDiS.endPosition = new Vector3(hit.point.x, moveToObj.gmeObj.transform.TransformPoint(moveToObj.labRongQi.cutPlanePosition).y, hit.point.z);
				}
			}
			else if (tmpObj.name.StartsWith("ShuiCao") && Lab3D.currentSceneName == "HuaXue-PexperimentLQM")
			{
				// For ShuiCao in this scene, the drop lands exactly at the ray's hit point.
				shuiDiS.endPosition = hit.point;
			}

			// A successful drop hides any pending aiming hint.
			if (Tishi != null && time_TiShi > 0f)
			{
				Tishi.GetComponent<_Message_S>().ShowMessage(null, 0);
				time_TiShi = 0;
			}
		}
	}
}
