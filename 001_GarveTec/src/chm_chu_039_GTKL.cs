/*
 * Drops a piece into a test tube and turns its arrival into a chemical addition. Start finds the
 * tube's crack effect, its GTKL_Gas anchor child and its LabObjectChem in Lab3D.labObjs. While the
 * piece is dragged (MovingGo) over the tube, it is reparented to the tube, and an upright tube
 * shows the crack effect and sets the scene state to 5. Update then waits until the piece falls to
 * the anchor's height.
 */
using UnityEngine;
using UnityEngine.UI;

public class chm_chu_039_GTKL : MonoBehaviour
{
	public GameObject gmeShiGuan;
	private GameObject ShiGuanLieWen;
	private LabObjectChem labShiGuan;
	private GameObject GTKL;
	public Text textTiShi;
	void Start()
	{
		ShiGuanLieWen = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "efx_shijianliewen");
		foreach(LabObject l in Lab3D.labObjs)
		{
			if(l.gmeObj == gmeShiGuan)
			{
				labShiGuan = l as LabObjectChem;
			}
		}
		GTKL = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "GTKL_Gas");
	}

	void Update()
	{
		if (transform.parent == gmeShiGuan.transform)//如果这个烧瓶的父类是试管
		{
			Vector3 GTKLrot = gameObject.transform.position;
			if (GTKLrot.y <= GTKL.transform.position.y)
			{
				transform.position = GTKL.transform.position;
				GetComponent<Rigidbody>().useGravity = false;
				GetComponent<BoxCollider>().isTrigger = true;
				GetComponent<Rigidbody>().isKinematic = true;
				// This runs once, because the piece is destroyed right after the N2O4 is added.
				labShiGuan.chemContainer.AddYP("N2O4", 0.009f);           //给试管加药
				Destroy(this.gameObject);
				return;
			}
		}
	}
	private void OnTriggerStay(Collider other)
	{
		if(other.name == gmeShiGuan.name)     
		{
			if (Lab3D.mouseState != Lab3D.MouseState.MovingGo)
			{
				return;
			}
			if(transform.parent.name == "shiguan(Clone)")
			{
				if (!ShiGuanLieWen.GetComponent<MeshRenderer>().enabled)
				{
					transform.SetParent(gmeShiGuan.transform);
					Vector3 GTKLrot = gmeShiGuan.transform.localEulerAngles;
					// When the tube is tilted (z angle not zero), the piece stops being a trigger
					// and falls under gravity as a solid body.
					if (GTKLrot.z != 0)
					{
						gameObject.GetComponent<BoxCollider>().isTrigger = false;
						gameObject.GetComponent<Rigidbody>().useGravity = true;
					}
				}
				Vector3 shiguanrot = gmeShiGuan.transform.localEulerAngles;
				if (shiguanrot.z != 0)
				{
					return;
				}
				ShiGuanLieWen.SetActive(true);
				textTiShi.text = "双氧水与土豆反应，生成气体";
				GameObject.Find("chm_chu_039_S").GetComponent<chm_chu_039_S>().State = 5;
			}
		}
	}
}
