/*
 * Fogs a glass plate while steam from the linked test tube touches it. Trigger callbacks raise a
 * flag, and Update combines that flag with the tube's temperature to raise or lower the plate's
 * alpha.
 */
using UnityEngine;

public class chm_chu_001_BoLiPian : MonoBehaviour {
	public GameObject gmeShiGuan;									//试管物体
	public LabObjectChem labShiGuan;							//试管接口

	private bool isShuiQi;
	public float alpha;										//设置实体白玻璃透明度，方便显示水。

	// Use this for initialization
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void Start () {											//Start()只运行一遍
		// Picks the lab object whose gmeObj is gmeShiGuan; with no match, labShiGuan keeps its
		// Inspector value.
		foreach(LabObject labObj in Lab3D.labObjs){
			if(labObj.gmeObj == gmeShiGuan){				//找到对应的试管gmeShiGuan
				labShiGuan = labObj as LabObjectChem;		//找到试管的标签传递给labShiGuan
			}
		}
		this.gameObject.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1,alpha);			//初识化玻璃片的透明度
	}
	
	// Update is called once per frame
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void Update () {
		if (isShuiQi && labShiGuan.chemContainer.wendu > 99f) {	//水汽接触且温度超过99度时，玻璃片逐渐变浓
			// Fogging grows at 0.03 per second, so a clear plate reaches the cap in about 5.9
			// seconds (0.1764706 / 0.03).
			alpha += 0.03f * Time.deltaTime;
			if (alpha > 0.1764706f) {
				alpha = 0.1764706f;
			}
		} else {												//否则逐渐变淡
			// Clearing runs ten times slower, at 0.003 per second, so it takes about 59 seconds to
			// go from the cap to fully clear.
			alpha -= 0.003f * Time.deltaTime;
			if (alpha < 0.0f) {
				alpha = 0;										//该片变为透明的不显示
			}
		}
		this.gameObject.GetComponent<MeshRenderer>().material.color = new Color (1,1,1,alpha);
		// Cleared after use, so the plate keeps fogging only while OnTriggerStay reports contact
		// again before the next Update.
		isShuiQi = false;										//重复执行

		if (gameObject.layer == LayerMask.NameToLayer("stretch") && Lab3D.mouseState == 1) {
			this.transform.localEulerAngles = new Vector3(0, 0, 314.2393f);			//设置角度不变
		}
	}

	//OntriggerStay检测碰撞函数，触发器碰撞器
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void OnTriggerStay(Collider other)						//other传递给其他碰撞体的信息
	{
		if(other.gameObject.name.StartsWith("SM_chm_chu_001_well_S") == true){ //水汽与玻璃片接触
			isShuiQi = true;
		}
	}

	//OnTriggerExit检测碰撞函数触发器碰撞器，表示与玻璃片离开之后的情况
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.name.StartsWith("SM_chm_chu_001_well_S") == true){ //水汽离开玻璃片
			isShuiQi = false;
		}
	}
}
