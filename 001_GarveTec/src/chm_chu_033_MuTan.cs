/*
 * Moves the attached object while its parent has a given name. Once the parent's local z angle
 * reaches 10°, the object drifts along local x each frame. If it touches gmeZhuXinPing at 18° or
 * more, it is retagged and reparented 0.01 above that object, after which the parent-name checks
 * fail.
 */
using UnityEngine;
using UnityEngine.UI;

public class chm_chu_033_MuTan : MonoBehaviour
{
	public GameObject gmeZhuXinPing;

	// Start is called before the first frame update
	private void Start()
	{
	}

	private void Update()
	{
		if (base.transform.parent.gameObject.transform.localEulerAngles.z >= 10f && base.transform.parent.name == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(39540))
		{
			// The object moves 0.0005 per frame, so the rate depends on frame rate: about 0.03 per
			// second at 60 fps.
			float x = base.transform.localPosition.x - 0.0005f;
			Vector3 localPosition = base.transform.localPosition;
			base.transform.localPosition = new Vector3(x, localPosition.y, localPosition.z);
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.name == gmeZhuXinPing.name && base.transform.parent.name == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(39540))
		{
			if (base.transform.parent.gameObject.transform.localEulerAngles.z >= 18f)
			{
				base.transform.parent = null;
				base.transform.position = gmeZhuXinPing.transform.position + new Vector3(0f, 0.01f, 0f);
				base.gameObject.tag = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(86016);
				base.transform.SetParent(gmeZhuXinPing.transform);
			}
		}
	}

	private void OnTriggerStay(Collider other)
	{
		// This repeats the placement, so a contact that began below 18° still counts once the tilt
		// reaches it.
		if (other.name == gmeZhuXinPing.name && base.transform.parent.name == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(39540))
		{
			if (base.transform.parent.gameObject.transform.localEulerAngles.z >= 18f)
			{
				base.transform.position = gmeZhuXinPing.transform.position + new Vector3(0f, 0.01f, 0f);
				base.gameObject.tag = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(86016);
				base.transform.SetParent(gmeZhuXinPing.transform);
			}
		}
	}
}
