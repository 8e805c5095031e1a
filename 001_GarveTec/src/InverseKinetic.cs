/*
 * Drags a chain of links toward a point each frame and draws it with the attached LineRenderer.
 * Update pulls the tip toward this object's position plus offSet, then re-pins the base at dot,
 * and LateUpdate afterwards keeps this object within 0.05 units of dot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
[RequireComponent(typeof(LineRenderer))]
public partial class InverseKinetic : MonoBehaviour
{
    Vector3 mousPosition, offSet;
    public List<Segment> segments;
    public Segment segment;
    public Transform dot;
    public Transform stand;

    LineRenderer line;
    float distance;
    float angle;
    // Use this for initialization
    void Start()
    {
        line = GetComponent<LineRenderer>();
    }


    // Update is called once per frame
    void Update()
    {
        // Target for the free end.
        mousPosition = transform.position + offSet;
        // The chain is built once, on the first Update: 50 links of length 0.001, each starting at
        // the previous link's end.
        if (segments == null)
        {
            segments = new List<Segment>();
            for (int i = 0; i < 50; i++)
            {
                if (i == 0)
                {
                    Vector3 position = transform.position;
                    Segment segment1 = new Segment(position.x, transform.position.y, 0.001f, 30f);
                    segments.Add(segment1);
                }
                else
                {
                    Segment segment_ = new Segment(segments[i - 1], 0.001f, 30f);
                    segments.Add(segment_);
                }
            }
        }
        // Backward pass from the tip: each link is turned and moved so its end touches the next
        // link's start, which lets the base drift off dot.
        for (int i = segments.Count - 1; i >= 0; i--)
        {
            if (i == segments.Count - 1)
                segments[i].Follow(mousPosition);
            else
                segments[i].Follow(segments[i + 1].a);
            segments[i].update();
        }
        // Forward pass pins the base to dot and starts each link at the previous link's end,
        // reconnecting the chain.
        segments[0].SetA(dot.position);
        segments[0].update();
        for (int i = 1; i < segments.Count; i++)
        {
            segments[i].SetA(segments[i - 1].b);
            segments[i].update();
        }
        if (segments == null)
            return;
        // One point for each link start, then stand as the last point instead of the chain's tip.
        line.positionCount = segments.Count + 1;
        for (int i = 0; i < line.positionCount; i++)
        {
            if (i < line.positionCount - 1)
                line.SetPosition(i, segments[i].a);
            else
                line.SetPosition(i, stand.position);
        }
    }
    private void LateUpdate()
    {
        Angle();
        if (distance > 0.05f)
        {
            // Atan only returns angles between -pi/2 and pi/2, so this x test picks the side of
            // dot; for example, this object at (-1,0) with dot at the origin gives angle 0 and
            // moves it to (-0.05,0).
            if(transform.position.x < dot.position.x)
            {
                transform.position = new Vector3(dot.position.x - 0.05f * Mathf.Cos(angle), dot.position.y - 0.05f * Mathf.Sin(angle), 0);
            }
            else
            {
                transform.position = new Vector3(dot.position.x + 0.05f * Mathf.Cos(angle), dot.position.y + 0.05f * Mathf.Sin(angle), 0);
            }
        }
    }
    void Angle()
    {
        distance = (Vector3.Distance(transform.position, dot.transform.position));
        angle = Mathf.Atan((transform.position.y - dot.position.y)/(transform.position.x - dot.position.x));
    }
}
