/*
 * Sets up the evaporation scene. Start fills Lab3D's camera slot 1 and scene titles, finds the
 * test tube and iron stand among Lab3D.labObjs to set their state and add water to the tube, and
 * records the transforms of canvas3d-tagged objects. Update then drives the steam particles from
 * the tube's temperature and liquid volume. CXSY resets Lab3D and reloads the scene, which runs
 * Start again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class chm_chu_001_S : MonoBehaviour {
	public GameObject gmeShiGuan;									//指定的试管
	public GameObject gmeTieJiaTaiV;								//指定的铁架台
	public GameObject gmeSteam;										//蒸汽物体
	public GameObject gmeBoLiPian;									//玻璃片绑定的物体
	public LabObjectChem labShiGuan;
	public LabObject labTieJiaTaiV;
	public GameObject gmeJiuJingDengGai;							//酒精灯盖子
    private List<GameObject> allgameobject=new List<GameObject>();//相机位置改变：定义变量记录初始位置
	private List<Vector3> _V3 = new List<Vector3>();
	private List<Quaternion> _Quaternion=new List<Quaternion>();  //记录物体初始旋转
	int i;									//需要记录位置的模型的个数
	private GameObject gmeCanvas;

	// Use this for initialization
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void Start () {									//start只运行一次

		//相机位置改变
		Lab3D.labScene.initCameraPosition1 = new Vector3(0f,0.35f,-0.65f);				//记录赋值：将相机初始的position赋值于1
		Lab3D.labScene.initLookAtPosition1 = Lab3D.labScene.initLookAtPosition1Value;			//相机看向物体的坐标1
		Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;				//视点校正1
		Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);		//背景颜色1
		// The slot 1 fields are filled first, and then the Main Camera's Camera component is
		// passed to initCamrea with index 1.
		Lab3D.labScene.initCamrea (GameObject.Find ("Main Camera").GetComponent<Camera> (), 1);		//调用经常函数，得到Main Camera的相机组件

		//实验场景数据
		Lab3D.currentSceneName = "场景";
		Lab3D.currentSceneTitleName = "画出碘蒸气的符号"; //添加场景的标题
		Lab3D.currentSceneNotesName = "蒸发-视频";//添加场景的副标题
		Lab3D.titleNamePY = "ZF";							//开始界面写首字母大写;

		foreach(LabObject labObj in Lab3D.labObjs){
			if(labObj.gmeObj == gmeShiGuan){
				labShiGuan = labObj as LabObjectChem;  //实验器材标签传给labShiGuan
				labShiGuan.intDates[0] = -45;
				labShiGuan.isMenuEnable = false;	//允许菜单操作类型开关
				labShiGuan.chemContainer.AddYP("水",1.5f);    //给试管添加水
			}
			if(labObj.gmeObj == gmeTieJiaTaiV){			//游戏物体为铁架台
				labTieJiaTaiV = labObj;					//实验器材标签传交给铁架台
				labTieJiaTaiV.intDates[0] = 1;
				labTieJiaTaiV.intDates[1] = 0;
				labTieJiaTaiV.intDates[2] = 0;
			}
		}

		//相机位置改变：记录物体位置
		foreach(LabObject labObj in Lab3D.labObjs){
			if(labObj.gmeObj.tag == "canvas3d"){
				allgameobject.Add(labObj.gmeObj);		//需要记录位置的游戏物体
				i++;									//个数
			}
		}
		for (int x = 0; x < allgameobject.Count; x++){
			_V3.Add (allgameobject [x].transform.position);              //记录物体初始位置
			_Quaternion.Add (allgameobject [x].transform.rotation);       //记录物体初始旋转
		}
	}
	
	// Update is called once per frame
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void Update () {
		// Steam needs both a temperature above 99 and more than 0.01 of liquid, so boiling the
		// tube dry stops it even while it is still hot.
		if (labShiGuan.chemContainer.wendu > 99f && labShiGuan.chemContainer.all_yeti_tiji > 0.01f) {
			// isPlaying is checked so Play is called only when the system is not already running;
			// otherwise Stop is called every frame.
			if (!gmeSteam.GetComponent<ParticleSystem>().isPlaying) {
				gmeSteam.GetComponent<ParticleSystem>().Play();		//温度超过99度且有液体时冒蒸汽
			}
		} else {
			gmeSteam.GetComponent<ParticleSystem>().Stop();		//否则不见蒸汽
		}
	}

	//重新实验，恢复初始化
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void CXSY()
	{
		// Lab3D.Init1 runs before the reload, and the reloaded scene's Start then applies this
		// setup again.
		Lab3D.Init1 ();
		SceneManager.LoadScene ("场景");
	}
}
