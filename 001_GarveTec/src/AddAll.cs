using UnityEngine;
/// <summary>
/// Runs in the editor as well as in play mode, but Start does nothing.
/// </summary>
[ExecuteInEditMode]
public class AddAll : MonoBehaviour {

	// Use this for initialization
	void Start(){
	}   
}
