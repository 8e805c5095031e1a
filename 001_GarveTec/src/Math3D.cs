/*
 * Static 3D geometry helpers that work on vector components directly. They find the foot of a
 * perpendicular from a point to a plane or to a line, the point where a line meets a plane, and
 * the angle of a 2D point measured from +X. The line and angle helpers test their degenerate cases
 * against small tolerances before dividing.
 */
using UnityEngine;



public static class Math3D
{
    public static int intVar1 = 0;
    // Names chm_zenvano_033_WanDaoGuan uses; no file names a hidden-strings key for them, so each is
    // its own name.
    public const string stringVar1 = nameof(stringVar1);
    public const string stringVar2 = nameof(stringVar2);
    public const string stringVar4 = nameof(stringVar4);
    public const string stringVar5 = nameof(stringVar5);
    public const string stringVar7 = nameof(stringVar7);
    public const string stringVar8 = nameof(stringVar8);
    public const string stringVar11 = nameof(stringVar11);
    /// <summary>
    /// 点到平面的垂线的足点
    /// </summary>
    /// <param name="point">该点的三维坐标</param>
    /// <param name="vp">该平面的方向向量</param>
    /// <param name="pp">该平面上的一点的坐标</param>
    public static Vector3 GetFootOfPlane3D(Vector3 point, Vector3 vp, Vector3 pp)
    {
        // The plane is written as ax+by+cz+d=0, with d chosen so that pp satisfies it. t is the
        // point's plane value divided by the squared normal length, and stepping back t normals
        // lands on the plane. Example: point (0,0,5), vp (0,0,1) and pp (0,0,2) give t 3 and foot
        // (0,0,2). vp must be nonzero.
        float a = vp.x;//平面方程 a（x-x0）+b（y-y0）+c（z-z0）=0
        float b = vp.y;
        float c = vp.z;
        float d = -a * pp.x - b * pp.y - c * pp.z;
        float t = (a * point.x + b * point.y + c * point.z + d) / (a * a + b * b + c * c);//t=（a*xp+b*yp+c*zp+d）/（a*a+b*b+ c*c）
        return new Vector3(point.x - a * t, point.y - b * t, point.z - c * t);

    }
    /// <summary>
    /// 交点：直线到平面
    /// </summary>
    /// <param name="m">直线上一点:M</param>
    /// <param name="vl">直线的方向向量:L(L1,L2,L3)</param>
    /// <param name="n">平面上一点:N</param>
    /// <param name="vp">平面的法向量:p(A,B,C)</param>
    public static Vector3 CrossPointOfLineAndPlane(Vector3 m, Vector3 vl, Vector3 n, Vector3 vp)
    {
        float t;
        Vector3 p = new Vector3();
        float vpvl = vp.x * vl.x + vp.y * vl.y + vp.z * vl.z;
        // A near-zero vl·vp means the line is parallel to the plane or lies in it, so 1e20 on
        // every axis is returned instead of dividing. Example: m (0,0,0), vl (0,0,1), n (0,0,4)
        // and vp (0,0,2) give t 8/2 = 4 and p (0,0,4).
        if (Mathf.Abs(vpvl) < 0.0000000001f) // 直线与平面不相交
        {
            p = new Vector3(100000000000000000000.0f, 100000000000000000000.0f, 100000000000000000000.0f);
            return p;
        }
        float vpnm = (n.x - m.x) * vp.x + (n.y - m.y) * vp.y + (n.z - m.z) * vp.z;
        t = vpnm / vpvl;
        p.x = m.x + vl.x * t;
        p.y = m.y + vl.y * t;
        p.z = m.z + vl.z * t;
        return p;
    }


    /// <summary>
    /// 点到直线的垂足
    /// </summary>
    /// <param name="point">点的三维坐标</param>
    /// <param name="begin">直线上一点的三维坐标</param>
    /// <param name="end">直线上另外一点的三维坐标</param>
    /// <param name="IsIn">线是线段时写true，线是射线时写false</param>
    public static Vector3 GetFootOfLine3D(Vector3 point, Vector3 begin, Vector3 end, bool IsIn)
    {
        Vector3 footOfPoint = Vector3.zero;
        float mult = (point.x - begin.x) * (begin.x - end.x) + (point.y - begin.y) * (begin.y - end.y) + (point.z - begin.z) * (begin.z - end.z);

        float d1 = begin.x - end.x;
        float d2 = begin.y - end.y;
        float d3 = begin.z - end.z;
        // If begin and end coincide within 1e-6 on every axis, the direction is zero and cannot be
        // divided by, so begin is returned.
        if (Mathf.Abs(d3) < 0.000001f)
        {
            if (Mathf.Abs(d2) < 0.000001f)
            {
                if (Mathf.Abs(d1) < 0.000001f)
                {
                    return begin;
                }
            }
        }
        // Example: point (1,1,0), begin (0,0,0) and end (2,0,0) give mult -2/4 = -0.5 and foot
        // (1,0,0). The sign cancels because both factors use begin-end.
        mult /= d1 * d1 + d2 * d2 + d3 * d3;
        footOfPoint.x = begin.x + mult * d1;
        footOfPoint.y = begin.y + mult * d2;
        footOfPoint.z = begin.z + mult * d3;
        if (IsIn)
        {

            float distance1 = Vector3.Distance(footOfPoint, begin);
            float distance2 = Vector3.Distance(begin, end);

            float distance3 = Vector3.Distance(footOfPoint, end);
            // A foot inside the segment makes distance1 + distance3 equal distance2, so a larger
            // sum means the foot is outside and the nearer end is returned. With IsIn false, no
            // clamping happens.
            if (distance1 + distance3 - distance2 > distance2 * 0.000001f)
            {

                if (distance1 < distance3)
                    return begin;
                else
                    return end;
            }
        }
        return footOfPoint;
    }


    /// <summary>
    /// 根据坐标获取角度（弧度制）
    /// </summary>
    public static float XYToRad(float x, float y)
    {
        // The result is in [0, 2π). Example: (1,-1) gives -π/4 + 2π = 7π/4 and (-1,-1) gives π/4 +
        // π = 5π/4, while x near 0 maps to π/2 or 3π/2 and the origin maps to 0.
        float rad;
        if (Mathf.Abs(x) < 0.000001f)
        {
            if (Mathf.Abs(y) < 0.000001f)
            {
                rad = 0;
            }
            else if (y > 0)
                rad = Mathf.PI / 2;
            else
                rad = Mathf.PI * 3 / 2;
        }
        else
        {
            rad = Mathf.Atan(y / x);
            if (x < 0)
                rad += Mathf.PI;
            else if (rad < 0)
                rad += Mathf.PI * 2;
        }
        return (rad);
    }
}
