using UnityEngine;

/// <summary>
/// Tracks whether this object overlaps a collider named "Water" or "WaterLie".
/// </summary>
public class chm_chu_039_WaterSC : MonoBehaviour
{
	public bool isInWater=false;

	public chm_chu_039_WaterSC()
	{
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	#region 碰撞
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name=="Water" || other.gameObject.name=="WaterLie")
		{
			// Toggled rather than set, so overlapping both names at once, or a missed exit, leaves
			// the flag inverted.
			isInWater=!isInWater;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.name=="Water" || other.gameObject.name=="WaterLie")
		{
			isInWater=!isInWater;
		}
	}
	#endregion
}
