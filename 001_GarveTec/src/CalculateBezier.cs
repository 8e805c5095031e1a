/*
 * Samples a quadratic Bezier curve through three control points and writes the samples into a
 * LineRenderer as its vertex positions.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CalculateBezier
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public CalculateBezier()
	{
		mVjiDBJbRPt2wl7USA.UNrqlvEiaD5r6WCLZt.Hi9OMtYz1wC8b();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static LineRenderer JiaoDu(LineRenderer lineRenderer, int LineSize, Vector3 v1, Vector3 v2, Vector3 v3)
	{
		lineRenderer.SetVertexCount(LineSize + 1);
		// With LineSize 4, t runs 0, 0.25, 0.5, 0.75, 1, so five vertices are set and the ends
		// land exactly on v1 and v3.
		for (int i = 0; i <= LineSize; i++)
		{
			float t = (float)i / LineSize;
			Vector3 point = CalculateBezier.CalculateCubicBezierPoint(t, v1, v2, v3);
			lineRenderer.SetPosition(i, point);
		}
		return lineRenderer;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static Vector3 CalculateCubicBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2)
	{
		// Weights are (1-t)², 2(1-t)t and t²; at t=0.5 they give 0.25, 0.5 and 0.25.
		float u = 1f - t;
		float tt = t * t;
		float uu = u * u;
		Vector3 result = uu * p0;
		result += 2f * u * t * p1;
		result += tt * p2;
		return result;
	}
}
