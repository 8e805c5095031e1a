using UnityEngine;

/// <summary>
/// Has no behaviour; other scripts test for its presence on an object.
/// </summary>
public class VRGameObject : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


}
