/*
 * Pushes this object along its local x axis, away from ShapesV's world x, by 0.015 on each trigger
 * call while a collider with ShapesV's name overlaps it. The limit is checked before each step, so
 * local x can reach ±0.074. For example, with ShapesV to the left, 0.05 becomes 0.065, and the
 * next call moves it to 0.08 is refused because 0.065 is still under 0.059? No: 0.065 exceeds
 * 0.059, so that push stops.
 */
using UnityEngine;

public class chm_chu_039_BoLiPian : MonoBehaviour
{
	public GameObject ShapesV;
	// Start is called before the first frame update
	void Start()
	{
	
	}

	// Update is called once per frame
	void Update()
	{
		
	}


	private void OnTriggerEnter(Collider other)
	{
		if(other.name == ShapesV.name)
		{
			if(ShapesV.transform.position.x < transform.position.x)
			{
				if (transform.localPosition.x <= 0.059f)
				{
					transform.localPosition += new Vector3(0.015f , 0 , 0);
					return;
				}

			}
			if(ShapesV.transform.position.x >= transform.position.x)
			{
				if(transform.localPosition.x >= -0.059f)
				{
					transform.localPosition -= new Vector3(0.015f , 0 , 0) ;
				}
			}
		}
	}
	private void OnTriggerStay(Collider other)
	{
		if(other.name == ShapesV.name)
		{
			if (ShapesV.transform.position.x < transform.position.x)
			{
				if (transform.localPosition.x <= 0.059f)
				{
					transform.localPosition += new Vector3(0.015f, 0, 0);
					return;
				}

			}
			if (ShapesV.transform.position.x >= transform.position.x)
			{
				if (transform.localPosition.x >= -0.059f)
				{
					transform.localPosition -= new Vector3(0.015f, 0, 0);
				}
			}
		}
	}
}
