/*
 * Heats and cools the chemistry container on this object's parent. Start finds the LabObjectChem
 * whose gmeObj is the direct parent. While a heat source touches the trigger, OnTriggerStay sets
 * fHeart and isHeart. Update then warms or cools chemContainer.wendu and clears isHeart, so
 * heating lasts only while contacts keep being reported.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using static Lab3D;

public class chm_chu_040_canbefired : MonoBehaviour
{
	private LabObject labObj;

	private LabObjectChem labObjChem;
	private GameObject gmeParent;
	private GameObject gmeCanvasMain;
	/// <summary>
	/// Serves as both the heating cap and the rate numerator; it keeps its last value after contact
	/// ends, so cooling scales with the last source and stays zero if nothing ever heated.
	/// </summary>
	private float fHeart;
	private bool isHeart;
	private bool isLabObjectChem;
	private float fTimeStay;
	private bool isFirstUpdate = true;
	private _CanvasMain_TongBu_S _canvasMain_S;

	// Use this for initialization
	void Start()
	{
		//获取父级
		gmeParent = gameObject.transform.parent.gameObject;

		//遍历查找父级对应的化学器材
		foreach (var labObjTemp in Lab3D.labObjs)
		{
			if (labObjChem != null)
			{
				//退出
				break;
			}

			//判断直接父级是否相等
			if (labObjTemp.gmeObj == gmeParent)
			{
				//获取
				labObjChem = labObjTemp as LabObjectChem;

				//判断
				if (labObjChem != null)
				{
					//赋值
					labObj = labObjTemp;

					// Update only runs the temperature model when this flag is set.
					isLabObjectChem = true;
				}
				else
				{
					isLabObjectChem = false;
				}
			}
		}
	}

	// Update is called once per frame
	void Update()
	{
		//判断是否为第一帧
		if (isFirstUpdate)
		{
			//设置状态
			isFirstUpdate = false;

			//判断实验模式
			if (Lab3D.LabModel == "tongbu_gaojizhongxue_huaxue_2_1")
			{
				//查找CanvasMain
				gmeCanvasMain = GameObject.Find("CanvasMain");

				if (gmeCanvasMain != null)
				{
					_canvasMain_S = gmeCanvasMain.GetComponent<_CanvasMain_TongBu_S>();
				}

				if (_canvasMain_S == null)
				{
					//提示
					Debug.LogError("未找到_CanvasMain_TongBu_S");
				}
			}
		}

		//判断
		if (isLabObjectChem)
		{
			//计算单元量
			float fTemp = labObjChem.mass / 4f * 1000f;

			//判断
			if (fTemp <= 0f)
			{
				//提示
				Debug.LogError("单体量计算错误" + labObjChem.name);

				// Keeps fCharge positive so the divisions below stay finite; for example, mass
				// 0.02 gives 0.02 / 4 * 1000 = 5.
				fTemp = 0.1f;
			}

			//加热速度系数
			float fCharge = fTemp + labObjChem.chemContainer.all_zhi_liang;

			//判断是否在加热
			if (isHeart)
			{
				// Each second adds fHeart / fCharge degrees, capped at fHeart; with fHeart 80 and
				// fCharge 10 it gains 8 per second until it reaches 80.
				if (labObjChem != null)
				{
					//升温
					labObjChem.chemContainer.wendu += fHeart / fCharge * Time.deltaTime;

					//不超过加热温度
					if (labObjChem.chemContainer.wendu > fHeart)
					{
						labObjChem.chemContainer.wendu = fHeart;
					}

					labObjChem.chemContainer.wenduK = labObjChem.chemContainer.wendu + Lab3D.standardT;
				}
			}
			else
			{
				// Cooling is faster when the container is hotter relative to the environment, and
				// it stops at the ambient value expressed on wendu's scale.
				if (labObjChem != null)
				{
					//降温
					labObjChem.chemContainer.wendu -= (fHeart / fCharge * Time.deltaTime * (labObjChem.chemContainer.wenduK - Lab3D.environmentT + 50f)) * 0.002f;

					//不低于环境温度
					if (labObjChem.chemContainer.wendu < Lab3D.environmentT - Lab3D.standardT)
					{
						labObjChem.chemContainer.wendu = Lab3D.environmentT - Lab3D.standardT;
					}

					labObjChem.chemContainer.wenduK = labObjChem.chemContainer.wendu + Lab3D.standardT;
				}
			}
		}

		isHeart = false;
	}


	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.name.StartsWith("H125"))
		{
			fHeart = 500f;
			isHeart = true;
		}
		//判断放的是电热器
		else if (other.gameObject.name.StartsWith("DianReQi"))
		{
			fHeart = 1000f;
			isHeart = true;
		}
		else if (other.gameObject.name.StartsWith("stand"))
		{
			fHeart = 500f;
			isHeart = true;
		}
		else if (other.gameObject.name.StartsWith("fire"))
		{
			// Heating type 3 lets a flame reach 500; otherwise the flame is treated as an alcohol
			// lamp at 80.
			if (labObjChem.chemContainer.iHeatingType == 3)
			{
				fHeart = 500f;
			}
			else
			{
				//酒精灯加热
				fHeart = 80f;
			}

			isHeart = true;
		}
	}

	void OnTriggerExit(Collider other)
	{
		fTimeStay = 0f;
	}
}
