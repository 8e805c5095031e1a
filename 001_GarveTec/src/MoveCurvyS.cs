/*
 * Each frame, centers this object's height midway between two points, leaving x and z unchanged.
 */
using UnityEngine;

public class MoveCurvyS : MonoBehaviour
{
    public GameObject pointUp;
    public GameObject pointDown;

    void Update()
    {
        transform.position = new Vector3(transform.position.x, (pointUp.transform.position.y + pointDown.transform.position.y) / 2, transform.position.z);
    }
}
