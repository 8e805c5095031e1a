/*
 * Keeps its object parented under a named scene object. Start builds the target name from
 * Lab3D.ObjNameNO, and Update searches for that object each frame until it is found, then
 * reparents this transform under it.
 */
using UnityEngine;

public class BiaoQian : MonoBehaviour
{
	private GameObject gmeObjMain;
	private string name;
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public BiaoQian ()
	{
	}
	// Use this for initialization
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void Start ()
	{
		name = "defaultCanvasElement_" + Lab3D.ObjNameNO;
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void Update ()
	{
		if (gmeObjMain == null) {
			gmeObjMain = GameObject.Find (name);
		}
		if (gmeObjMain != null) {
			this.transform.parent = gmeObjMain.transform;
		}
	}
}
