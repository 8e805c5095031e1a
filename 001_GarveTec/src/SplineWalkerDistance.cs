using UnityEngine;

/// <summary>
/// Walks its object along a path at a steady distance per second, as the electrons and the current
/// of a circuit overlay do; Forward sets the direction and the walk starts over at the far end.
/// The path is given by its points in the parent's space.
/// </summary>
public class SplineWalkerDistance : MonoBehaviour
{
    public Vector3[] points = new Vector3[0];
    public float speed = 0.05f;
    public bool Forward = true;

    float distance;

    void Update()
    {
        if (points.Length < 2)
            return;
        float length = 0f;
        for (int i = 1; i < points.Length; i++)
            length += Vector3.Distance(points[i - 1], points[i]);
        if (length <= 0f)
            return;
        distance = Mathf.Repeat(distance + (Forward ? 1f : -1f) * speed * Time.deltaTime, length);
        float d = distance;
        for (int i = 1; i < points.Length; i++)
        {
            float step = Vector3.Distance(points[i - 1], points[i]);
            if (d <= step)
            {
                transform.localPosition = Vector3.Lerp(points[i - 1], points[i], step > 0f ? d / step : 0f);
                return;
            }
            d -= step;
        }
    }
}
