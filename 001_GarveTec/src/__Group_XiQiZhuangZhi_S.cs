/*
 * Unpacks a group: Start detaches its children and calls Lab3D.UpdatePlayerAndPlayerControl, and
 * the first Update destroys the empty holder.
 */
using UnityEngine;

public class __Group_XiQiZhuangZhi_S : MonoBehaviour {

    void Start() {
        this.transform.DetachChildren();
        Lab3D.UpdatePlayerAndPlayerControl();
    }

    // Update is called once per frame
    void Update () {
        Destroy(this.gameObject);
    }

    public void UpdateLinkByPropertys() {
    }  
    
    public void UpdateLinkToPropertys() {
    }
}
