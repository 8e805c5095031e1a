/*
 * Keeps a record, on the parent's _NieZi_S, of the root of the first other chemistry lab object
 * entering this child's trigger, and clears it when that root exits.
 */
using UnityEngine;

public class _NieZi_Child : MonoBehaviour
{
    private _NieZi_S niezi;

    void Start()
    {
        niezi = transform.parent.GetComponent<_NieZi_S>();
    }
    void Update()
    {

    }
    void OnTriggerEnter(Collider other)
    {
        // Only the first contact counts until it exits.
        if (niezi.CollideByNieZi == null)
        {
            var chem = Lab3D.FindLabObjectByGameObject(Lab3D.GetRootGameObjectFormChild(other.gameObject, 1)) as LabObjectChem;
            // Skips the parent's own object.
            if (chem != null && chem.gmeObj != this.transform.parent.gameObject)
            {
                niezi.CollideByNieZi = Lab3D.GetRootGameObjectFormChild(other.gameObject, 1);
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (niezi.CollideByNieZi != null)
        {
            // Exits by other objects keep the record.
            if (niezi.CollideByNieZi == Lab3D.GetRootGameObjectFormChild(other.gameObject, 1))
            {
                niezi.CollideByNieZi = null;
            }
        }
    }
}
