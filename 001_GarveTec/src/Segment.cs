/*
 * One rigid chain link: start a, length len and angle in radians give the end b, which changes
 * only when CaculateB runs.
 */
using UnityEngine;
[System.Serializable]
public partial class Segment
{

    public Vector2 a, b;
    public float len;
    public float angle;

    /// <summary>The first link: starts at (x, y) and points along angle (radians).</summary>
    public Segment(float x, float y, float len_, float angle_)
    {
        a = new Vector2(x, y);
        len = len_;
        angle = angle_;
        CaculateB();
    }
    /// <summary>A link that starts where the parent link ends.</summary>
    public Segment(Segment parent, float len_, float angle_)
    {
        a = parent.b;
        len = len_;
        angle = angle_;
        CaculateB();
    }
  
    public void SetA(Vector2 a_)
    {
        a = a_;
        CaculateB();
    }
    public void Follow(Vector2 pos)
    {
        // Aims the link at pos and puts a len back from it, so b lands on pos after the next
        // CaculateB.
        Vector3 dir = Vector3.Normalize(pos - a);
        angle = Mathf.Atan2(dir.y, dir.x);
        dir *= len * -1;
        a = pos + new Vector2(dir.x,dir.y);
    }
    public void Show()
    {
        Gizmos.DrawLine(a, b);
        Gizmos.DrawSphere(a, len*0.1f);
    }
    public void CaculateB()
    {
        float dx, dy;
        // For example, len 2 and angle 0 with a at (1,1) give b at (3,1).
        dx = len * Mathf.Cos(angle);
        dy = len * Mathf.Sin(angle);
        b = new Vector2(a.x + dx, a.y + dy);
    }
    public void update()
    {
        CaculateB();
    }
}
