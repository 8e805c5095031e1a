/*
 * Shows a picture only while this object is on a looked-up layer and Lab3D.mouseState is 1, and
 * moves the picture along with this object every frame.
 */
using UnityEngine;

public partial class chm_chu_059_YouMa_S : MonoBehaviour
{
	Vector3 ys;

	//Picture.
	public GameObject imag;


	Vector2 _gobjys;

	bool _m = false;

	float _OffsetY;

	float offest;

	void Start()
	{
		ys = imag.transform.position;
		_gobjys = transform.position;
		// Captured once, so that Update keeps the picture at this same vertical gap.
		_OffsetY = gameObject.transform.position.y - imag.transform.position.y;
		imag.SetActive(false);
	}

	void Update()
	{
		if (gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
		{
			imag.SetActive(true);
			_m = true;
		}
		else
		{
			imag.SetActive(false);
			_m = false;
		}

		// Runs while the picture is hidden too, and z stays at its start value.
		imag.transform.position = new Vector3(transform.position.x - 0.0042115f, gameObject.transform.position.y - _OffsetY, ys.z);//Pos update.
	}

}
