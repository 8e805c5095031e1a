/*
 * Snaps the parent chm_zenvano_027_MuTiao_S object onto any object whose name starts with 试管 when
 * this collider enters or touches it, and stands the shapes child upright while there. Leaving
 * such a trigger tilts shapes back by 15 degrees. All handlers use the parent reference that Start
 * looks up once.
 */
using UnityEngine;

public class chm_zenvano_027_MuTiaoMove : MonoBehaviour
{
    chm_zenvano_027_MuTiao_S mutiao;
    public GameObject shapes;

    // Use this for initialization
    void Start()
    {
        mutiao = GetComponentInParent<chm_zenvano_027_MuTiao_S>();

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name.StartsWith("试管"))
        {
            // Places the parent 0.4 units above the tube's origin in world space, keeping the
            // tube's x and z.
            mutiao.gameObject.transform.position = new Vector3(other.transform.position.x, other.transform.position.y + 0.4f, other.transform.position.z);
            iTween.MoveTo(mutiao.gameObject, mutiao.gameObject.transform.position, 1);
            // Zero local rotation stands shapes upright; OnTriggerExit restores the -15 degree z
            // tilt.
            shapes.transform.localEulerAngles = Vector3.zero;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name.StartsWith("试管"))
        {
            // Same placement as the trigger path, for non-trigger colliders, so either kind of
            // tube collider works.
            mutiao.gameObject.transform.position = new Vector3(collision.transform.position.x, collision.transform.position.y + 0.4f, collision.transform.position.z);
            iTween.MoveTo(mutiao.gameObject, mutiao.gameObject.transform.position, 1);
            shapes.transform.localEulerAngles = Vector3.zero;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.name.StartsWith("试管"))
        {
            shapes.transform.localEulerAngles = new Vector3(0, 0, -15);
        }
    }
}
