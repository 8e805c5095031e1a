using UnityEngine;

/// <summary>
/// Keeps this object at a fixed horizontal x distance from the target while copying its height; z
/// stays unchanged.
/// </summary>
public class FollowTarget : MonoBehaviour {

    public GameObject target;
    private float xOffset;

    // Use this for initialization
    private void Start () {
        // Offset is captured once, so the start positions fix the spacing; target must be assigned
        // before Start.
        this.xOffset = this.gameObject.transform.position.x - this.target.transform.position.x;
    }
	
	// Update is called once per frame
	private void Update () {
        this.gameObject.transform.position = new Vector3(this.target.transform.position.x + this.xOffset, this.target.transform.position.y, this.gameObject.transform.position.z);
    }
}
