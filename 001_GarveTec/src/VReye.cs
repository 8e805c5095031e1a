/*
 * At start, hides two named layers from the VR camera. Each frame, it turns BiaoDian to match this
 * object's heading flattened onto the horizontal plane.
 */
using UnityEngine;

public class VReye : MonoBehaviour {
    public GameObject Vrcamera;

    public GameObject BiaoDian;
    // Use this for initialization
    private void Start() {
        FindEye();
    }


    // Update is called once per frame
    private void Update() {
        // Dropping y limits the marker's rotation to turning about the vertical axis.
        var Dir = new Vector3(transform.forward.x, 0, transform.forward.z);

        BiaoDian.transform.rotation =
            Quaternion.FromToRotation(Vector3.forward, Dir);
    }

    private void FindEye() {
        // The mask clears both layer bits and keeps every other layer visible.
        Vrcamera.GetComponent<Camera>().cullingMask = ~(1 << LayerMask.NameToLayer("InvisiableKuang") |
                                                        1 << LayerMask.NameToLayer("VR_Shoubinglobal"));
    }
}
