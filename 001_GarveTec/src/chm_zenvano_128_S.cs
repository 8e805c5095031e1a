/*
 * Sets up the aluminium hydroxide amphoterism lab scene. Two reagent bottles, their bottom tubes
 * and two test tubes are given NaOH or AlCl3 in water, matched to their lab objects by GameObject.
 * Each test tube starts with a single reaction equation. Update checks the tubes every frame and
 * appends follow-up equations once a tube's starting reagent is used up. After that, it shows a
 * completion message when the Al(OH)3 in tube 1 is gone. CXSY reloads the scene in the same way as
 * the other lab scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class chm_zenvano_128_S : MonoBehaviour
{
	public GameObject gmeShiJiPing1;//试剂瓶1
	public GameObject gmeShiJiPingDiGuan1;//试剂瓶底管1
	
	public GameObject gmeShiJiPing2;//试剂瓶2
	public GameObject gmeShiJiPingDiGuan2;//试剂瓶底管2
	
	public GameObject gmeShiGuan1;//试管1
	public GameObject gmeShiGuan2;//试管2
	
	LabObjectChem labShiJiPing1;
	LabObjectChem labShiJiPingDiGuan1;
	LabObjectChem labShiJiPing2;
	LabObjectChem labShiJiPingDiGuan2;
	LabObjectChem labShiGuan1;
	LabObjectChem labShiGuan2;
	
	/// <summary>
	/// A value of -1 means the reagent's index has not been found yet. Update keeps calling
	/// GetYPIndex every frame until it gets another value.
	/// </summary>
	int index_NaOH=-1;
	int index_AlCl3=-1;
	
	/// <summary>
	/// These flags make each tube's set of follow-up equations get added only once.
	/// </summary>
	bool isAddFCS_ShiGuan1=false;
	bool isAddFCS_ShiGuan2=false;
	
	/// <summary>
	/// The state moves to 1 after the completion message, so the message is shown only once.
	/// </summary>
	private int state = 0;//0-初始状态
	/// <summary>
	/// Awake runs before Start, so the surrounding gas is set before any container is filled.
	/// </summary>
	private void Awake()
	{
		Lab3D.environmentQiTi = "air";//00-恒定为空气：氧气
	}
	// Use this for initialization
	void Start ()
	{
		Lab3D.labScene.initfieldOfView1 = 60;//初始化摄像头的默认视野为60
		Lab3D.mouseState = 0;//左键旋转， 右键移动， 滑轮放大      0为左键旋转右键移动， 1相反
		Lab3D.labScene.initCameraPosition1 = new Vector3(-0.01f, 0.21f , -0.53f);//初始化摄像头的位置

		Lab3D.currentSceneName = "chm_143";//与scene中的名称一样即可，如果在scenes文件夹中更改了scene名称，这里要相应更改
		Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.01f, 0.18f, 0);//初始化摄像头看的位置
		Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);//背景颜色
		Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);//初始化摄像头

		//-------------------------------------------------------
		//得到当前场景中的所有LabObject实验对象列表
		foreach (LabObject t_lab_obj in Lab3D.labObjs)
		{
             
			// Each lab object takes at most one branch of this else-if chain, and any field that
			// is never matched stays null.
			if(t_lab_obj.gmeObj==gmeShiGuan2)
			{
				labShiGuan2=(LabObjectChem)t_lab_obj;
				//初始化
				labShiGuan2.chemContainer.AddYP("NaOH",0.001f);//加 NaOH
				labShiGuan2.chemContainer.AddYP_By_ml("H2O",2);//加 2 ml蒸馏水
			}
			else if(t_lab_obj.gmeObj==gmeShiJiPing1)
			{
				labShiJiPing1=(LabObjectChem)t_lab_obj;
				//初始化
				labShiJiPing1.chemContainer.AddYP_By_ml("H2O",50);//加 蒸馏水
				labShiJiPing1.chemContainer.AddYP("NaOH",0.15f);//加 NaOH
				// Bottle 1 gets a speed factor of 5 and bottle 2 gets 2.
				labShiJiPing1.labRongQi.speedXiShuQD = 5f;//速度系数为5

			}
			else if(t_lab_obj.gmeObj==gmeShiGuan1)
			{
				labShiGuan1=(LabObjectChem)t_lab_obj;
				//初始化
				labShiGuan1.chemContainer.AddYP("AlCl3",0.001f);//加 AlCl3
				labShiGuan1.chemContainer.AddYP_By_ml("H2O",2);//加 2 ml蒸馏水
			}

			else if(t_lab_obj.gmeObj==gmeShiJiPing2)
			{
				labShiJiPing2=(LabObjectChem)t_lab_obj;
				//初始化
				labShiJiPing2.chemContainer.AddYP_By_ml("H2O",50);//加 蒸馏水
				labShiJiPing2.chemContainer.AddYP("AlCl3",0.025f);//加 AlCl3
				labShiJiPing2.labRongQi.speedXiShuQD = 2f;//速度系数为2

			}
			else if(t_lab_obj.gmeObj==gmeShiJiPingDiGuan2)
			{
				labShiJiPingDiGuan2=(LabObjectChem)t_lab_obj;
				//初始化
				labShiJiPingDiGuan2.chemContainer.AddYP("AlCl3",0.001f);//加 AlCl3
				labShiJiPingDiGuan2.chemContainer.AddYP_By_ml("H2O",2);//试剂瓶底管2中加入2 ml蒸馏水

			}
			else if(t_lab_obj.gmeObj==gmeShiJiPingDiGuan1)
			{
				labShiJiPingDiGuan1=(LabObjectChem)t_lab_obj;
				//初始化
				labShiJiPingDiGuan1.chemContainer.AddYP_By_ml("H2O",2);//试剂瓶底管1中加入2 ml蒸馏水
				labShiJiPingDiGuan1.chemContainer.AddYP("NaOH",0.006f);//加 NaOH

			}
		}
		//1,不能做自动反映，只能手动点击试管 2,不能移动试管

		labShiGuan1.chemContainer.isAutoFanYing=false;
		// These lines use labShiGuan1 and labShiGuan2 directly, so the loop above must have found
		// both tubes, or a NullReferenceException is thrown.
		labShiGuan1.isMenuEnable=false;
		// The equation is looked up by name through NameToIndexALLFCS and added to the tube's fcs
		// list. Update adds more equations later.
		labShiGuan1.chemContainer.fcs.Add(ChemCommon.all_fcs [ChemCommon.NameToIndexALLFCS ("HCl")]);

		labShiGuan2.chemContainer.isAutoFanYing=false;
		labShiGuan2.isMenuEnable=false;
		labShiGuan2.chemContainer.fcs.Add(ChemCommon.all_fcs [ChemCommon.NameToIndexALLFCS ("NaAlO2")]);

		//-------------------------------------------------------
	   //提示注意安全
		_MessageTiShi_S._instance.ShowMessage("实验警示：", "小心管内NaOH 溶液喷出");
		
		
		Lab3D.currentSceneTitleName = "氢氧化铝的两性";//标题名字为： 氢氧化铝的两性
		Lab3D.titleNamePY = "qing yang hua lv de liang xing ";//标题拼音
		Lab3D.currentSceneNotesName = "实验目的、原理、方法、现象\r";//说明

    }
    private void Update()
	{
			//试管2：NaOH 反应完后添加后续方程式
			if(index_NaOH == -1)
			{
				index_NaOH = labShiGuan2.chemContainer.GetYPIndex ("NaOH");
			}
			else if(!isAddFCS_ShiGuan2)
			{
				// yp_mol is read at the cached index. When tube 2's NaOH drops to 0, the NaCl, HCl
				// and Al(OH)3+NaOH equations are appended in that order, and the flag is set so
				// this block does not run again.
				if(labShiGuan2.chemContainer.yp_mol[index_NaOH] <= 0)
				{
					isAddFCS_ShiGuan2 = true;
					labShiGuan2.chemContainer.fcs.Add(ChemCommon.all_fcs [ChemCommon.NameToIndexALLFCS ("NaCl")]);
					labShiGuan2.chemContainer.fcs.Add(ChemCommon.all_fcs [ChemCommon.NameToIndexALLFCS ("HCl")]);
					labShiGuan2.chemContainer.fcs.Add(ChemCommon.all_fcs [ChemCommon.NameToIndexALLFCS ("Al(OH)3+NaOH")]);
				}
			}

			//试管1：AlCl3 反应完后添加后续方程式
			if(index_AlCl3 == -1)
			{
				// Tube 1 follows the same lazy lookup as tube 2, but keyed on AlCl3.
				index_AlCl3 = labShiGuan1.chemContainer.GetYPIndex ("AlCl3");
			}
			else if(!isAddFCS_ShiGuan1)
			{
				if(labShiGuan1.chemContainer.yp_mol[index_AlCl3] <= 0)
				{
					isAddFCS_ShiGuan1 = true;
					labShiGuan1.chemContainer.fcs.Add(ChemCommon.all_fcs [ChemCommon.NameToIndexALLFCS ("Al(OH)3+NaOH")]);
					labShiGuan1.chemContainer.fcs.Add(ChemCommon.all_fcs [ChemCommon.NameToIndexALLFCS ("NaAlO2")]);
					labShiGuan1.chemContainer.fcs.Add(ChemCommon.all_fcs [ChemCommon.NameToIndexALLFCS ("NaCl")]);
				}
			}

			//试管1中 Al(OH)3 完全溶解后提示
			if(state == 0 && isAddFCS_ShiGuan1)
			{
				// The index is looked up again every frame, because Al(OH)3 may not exist yet. The
				// -1 check stops yp_mol from being indexed before the entry appears.
				int index_AlOH3 = labShiGuan1.chemContainer.GetYPIndex ("Al(OH)3");
				if(index_AlOH3 != -1 && labShiGuan1.chemContainer.yp_mol[index_AlOH3] <= 0)
				{
					_MessageTiShi_S._instance.ShowMessage("实验提示：", "实验完成");
					state = 1;
				}
			}
	}
			
    public void CXSY()
	{
		//释放不再使用的资源，否则在移动端重置场景后会闪退
		Resources.UnloadUnusedAssets();

		Lab3D.RemoveAllLinkeds();//移除连接的物体

		Lab3D.Init1();//初始化参数
		
		// The scene name comes from the value that Start stored.
		UnityEngine.SceneManagement.SceneManager.LoadScene(Lab3D.currentSceneName);
	}
}
