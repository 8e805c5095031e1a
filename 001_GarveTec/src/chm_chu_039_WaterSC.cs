using UnityEngine;

/// <summary>
/// Tracks whether this object overlaps a collider named "Water" or "WaterLie".
/// </summary>
public class chm_chu_039_WaterSC : MonoBehaviour
{
	public bool isInWater=false;
	private int waterCount=0;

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
			// Counts overlapping water colliders so the flag stays set until the last one is left.
			waterCount++;
			isInWater=true;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.name=="Water" || other.gameObject.name=="WaterLie")
		{
			waterCount--;
			isInWater=waterCount>0;
		}
	}
	#endregion
}
