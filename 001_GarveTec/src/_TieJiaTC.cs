using UnityEngine;

public class _TieJiaTC : MonoBehaviour {
	public GameObject BoLiPian;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Comparison is by name, so any collider named like the plate triggers the snap.
	/// </summary>
	void OnTriggerStay(Collider other){
		if (other.name == BoLiPian.transform.name) {
			// The clamp's height is pinned to 0.1384 for as long as it touches the plate, while x
			// and z stay free.
			transform.position = new Vector3 (transform.position.x, 0.1384f, transform.position.z);
		}
	}
}
