/*
 * Hides this object's mesh and clears chemContainer.isMiFeng while its trigger touches objects
 * whose names start with "Guan_Zhong" or "Di_Zuo", and restores both on exit; contact with
 * "Guan_Zhong" also sets or clears labRongQi.isDaoZhiAndInWater.
 */
using UnityEngine;

public class BoLiPianInJiQiPing_S : MonoBehaviour
{
	public LabObjectChem labObjParent;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnTriggerEnter(Collider other)
	{
		// Entry acts only while isDaoZhi is set.
		if (labObjParent.labRongQi.isDaoZhi)
		{
			if (other.gameObject.name.StartsWith("Guan_Zhong"))
			{
				base.gameObject.GetComponent<MeshRenderer>().enabled = false;
				// Local x becomes 0 while y and z are kept, so (0.3, 1, 2) becomes (0, 1, 2).
				base.gameObject.transform.localPosition = new Vector3(0f, base.gameObject.transform.localPosition.y, base.gameObject.transform.localPosition.z);
				labObjParent.chemContainer.isMiFeng = false;
				labObjParent.labRongQi.isDaoZhiAndInWater = true;
			}
			if (other.gameObject.name.StartsWith("Di_Zuo"))
			{
				base.gameObject.GetComponent<MeshRenderer>().enabled = false;
				labObjParent.chemContainer.isMiFeng = false;
			}
		}
	}

	private void OnTriggerExit(Collider other)
	{
		// Exit has no isDaoZhi check, so it restores the mesh and isMiFeng even when entry did
		// nothing.
		if (other.gameObject.name.StartsWith("Guan_Zhong"))
		{
			base.gameObject.GetComponent<MeshRenderer>().enabled = true;
			base.gameObject.transform.localPosition = new Vector3(0f, base.gameObject.transform.localPosition.y, base.gameObject.transform.localPosition.z);
			labObjParent.chemContainer.isMiFeng = true;
			labObjParent.labRongQi.isDaoZhiAndInWater = false;
		}
		if (other.gameObject.name.StartsWith("Di_Zuo"))
		{
			base.gameObject.GetComponent<MeshRenderer>().enabled = true;
			base.gameObject.transform.localPosition = new Vector3(0f, base.gameObject.transform.localPosition.y, base.gameObject.transform.localPosition.z);
			labObjParent.chemContainer.isMiFeng = true;
		}
	}
}
