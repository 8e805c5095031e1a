/*
 * Keeps the object from sinking below a floor height: 0 within 0.5 units of the world origin,
 * -0.94 beyond that. Releasing the mouse over a raised object adds a Rigidbody so it falls. Update
 * or any collision then removes that body once the object lands. Nothing here runs while
 * _ChaiFen.isFen is set.
 */
using UnityEngine;

public class ControlPos : MonoBehaviour
{
    public bool isAtOrigin = false;

    private float MinGroundPlane;

    void Start()
    {
        MinGroundPlane = 0;
    }
    void Update()
    {
        if (_ChaiFen.isFen)
        {
            return;
        }

        // For example, at (1, 2, 0) the floor is -0.94, and at (0.3, 2, 0) it is 0.
        if (Vector3.Distance(transform.position, Vector3.zero) > 0.5f)
        {
            MinGroundPlane = -0.94f;
        }
        else {
            MinGroundPlane = 0;
        }

        //判断Y方向位置是否小于MinGroundPlane
        Vector3 posNew = transform.position;

        if (posNew.y <= MinGroundPlane)
        {
            transform.position = new Vector3(transform.position.x, MinGroundPlane, transform.position.z);
        }

        // This is read after the clamp, so an object that reached the floor stops falling in the
        // same frame.
        Vector3 posMin = transform.position;

        if (posMin.y <= MinGroundPlane)
        {
            if (GetComponent<Rigidbody>() != null)
            {
                Destroy(GetComponent<Rigidbody>());
            }
        }
    }

    void OnMouseUp()
    {
        Vector3 posNew = transform.position;

        if (posNew.y > MinGroundPlane)
        {
            if (Input.GetMouseButton(0))
            {
                return;
            }

            if (ShowLine.UseObj != null)
            {
                return;
            }

            if (_ChaiFen.isFen)
            {
                return;
            }

            if (transform.GetComponent<Rigidbody>() == null)
            {
                gameObject.AddComponent<Rigidbody>();
            }
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
            // This overwrites the line above: every constraint flag except FreezePositionY is set,
            // so only vertical motion stays free.
            GetComponent<Rigidbody>().constraints = ~RigidbodyConstraints.FreezePositionY;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if(GetComponent<Rigidbody>()!=null)
        {
            Destroy(GetComponent<Rigidbody>());
        }
    }
}
