/*
 * Sets up the recrystallization lab scene and handles its reset. Start sets the camera defaults on
 * Lab3D.labScene and finds the beaker's lab object by matching its GameObject, then fills it with
 * 50 ml of water. It then shows a safety message and sets the scene title and notes. CXSY restarts
 * the experiment by releasing unused assets, clearing links and Lab3D state, and then reloading
 * the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class chm_zenvano_122_S : MonoBehaviour
{
	
	public GameObject gmeShaoBei;//烧杯
	
	LabObjectChem labShaoBei;
	
	private int state = 0;//0-初始状态
	
	// Use this for initialization
	void Start ()
	{
		Lab3D.labScene.initfieldOfView1 = 60;//初始化摄像头的默认视野为60
		Lab3D.mouseState = 0;//左键旋转， 右键移动， 滑轮放大      0为左键旋转右键移动， 1相反
		Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);//初始化摄像头的位置
		Lab3D.currentSceneName = "chm_140";//与scene中的名称一样即可，如果在scenes文件夹中更改了scene名称，这里要相应更改
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);//初始化摄像头看的位置
		Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);//背景颜色
		Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);//初始化摄像头
		
		//-------------------------------------------------------
		//得到当前场景中的所有LabObject实验对象列表
		foreach (LabObject t_lab_obj in Lab3D.labObjs)
		{
             
			// Objects are matched by GameObject reference. If gmeShaoBei matches no entry in
			// Lab3D.labObjs, labShaoBei stays null and the beaker gets no water.
			if(t_lab_obj.gmeObj==gmeShaoBei)
			{
				// The cast throws InvalidCastException if the matched object is not a
				// LabObjectChem.
				labShaoBei=(LabObjectChem)t_lab_obj;
				//初始化
				labShaoBei.chemContainer.AddYP_By_ml("H2O",50);//加 50ml 蒸馏水
			}
		}
		//-------------------------------------------------------
	   //提示注意安全
		_MessageTiShi_S._instance.ShowMessage("实验警示：", "注意安全");
		
		Lab3D.currentSceneTitleName = "重结晶";//标题名字为： 重结晶
		Lab3D.currentSceneNotesName = "实验目的、原理、方法\r";//说明
		Lab3D.titleNamePY = "chong jie jing ";//标题拼音

    }

    private void Update()
	{
		
	}
	public void CXSY()
	{
		//释放不再使用的资源，否则在移动端重置场景后会闪退
		Resources.UnloadUnusedAssets();
		
		Lab3D.RemoveAllLinkeds();//移除连接的物体
		
		Lab3D.Init1();//初始化参数
		
		// The scene to reload is the name that Start stored, so Start must run before CXSY is
		// called.
		UnityEngine.SceneManagement.SceneManager.LoadScene(Lab3D.currentSceneName);
    }

}
