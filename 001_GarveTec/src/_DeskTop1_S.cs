using UnityEngine;

/// <summary>
/// Placeholder component with no behaviour; it only marks the desk object.
/// </summary>
public class _DeskTop1_S : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
