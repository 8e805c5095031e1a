using UnityEngine;

public class PMBDaQi_S : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
	
	/// <summary>
	/// Left empty: pressing this button does nothing, not even hide its menu.
	/// </summary>
	public void OnPointDown ()
	{
	}
}
