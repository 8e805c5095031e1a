/*
 * Keeps a loose object on the z = 0 plane and at y of 0 or above. On touching a collider whose
 * name starts with "P", it attaches to that object and registers with its chm_zenvano_SuiYe.
 */
using UnityEngine;

public class LvYe_S : MonoBehaviour
{

    void LateUpdate()
    {
        if (transform.parent == null)
            transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 0);
        // This check also runs while the object is parented, and it then forces world z to 0 as
        // well.
        if (gameObject.transform.position.y < 0)
            transform.position = new Vector3(gameObject.transform.position.x, 0, 0);
    }
    private void OnTriggerEnter(Collider other)
    {
        if (transform.parent != null)
            return;
        if (other.name.StartsWith("P"))
        {
            transform.SetParent(other.transform);
            transform.localPosition = Vector3.zero;
            // The target needs a Rigidbody and a chm_zenvano_SuiYe component, or these calls fail.
            other.GetComponent<Rigidbody>().mass = 0.006f;
            other.GetComponent<chm_zenvano_SuiYe>().suiYe = gameObject;
        }
    }


}
