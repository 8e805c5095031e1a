/*
 * After each frame's movement, lifts this object onto the reference object whenever it lies inside
 * a box around it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LimitLiangTong : MonoBehaviour
{
	public GameObject gmeShiGuanZhiJia;

	public LimitLiangTong()
	{
	}

	private void LateUpdate()
	{
		// The box spans x from reference minus 0.19 to plus 0.175, below reference y plus 0.09.
		if (base.gameObject.transform.position.x < gmeShiGuanZhiJia.transform.position.x + 0.175f
			&& base.gameObject.transform.position.x > gmeShiGuanZhiJia.transform.position.x - 0.19f
			&& base.gameObject.transform.position.y < gmeShiGuanZhiJia.transform.position.y + 0.09f)
		{
			// The object is set 0.1 above the reference and nudged 0.02 right.
			base.gameObject.transform.position = new Vector3(base.gameObject.transform.position.x + 0.02f, gmeShiGuanZhiJia.transform.position.y + 0.1f, base.gameObject.transform.position.z);
		}
	}
}
