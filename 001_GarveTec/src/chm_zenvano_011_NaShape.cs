/*
 * Each frame, when this object is on the CanMove layer and Lab3D.mouseState is 1, it shows a
 * warning if it has no parent and resets the layer to LabObject.
 */
using UnityEngine;

public class chm_zenvano_011_NaShape : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        if (this.gameObject.layer == LayerMask.NameToLayer("CanMove") && Lab3D.mouseState == 1)
        {
            if (this.gameObject.transform.parent == null)
            {
                WaringMessage._instance.ShowMessageTiShi("必须放入容器!");
            }
            this.gameObject.layer = LayerMask.NameToLayer("LabObject");
        }
    }
}
