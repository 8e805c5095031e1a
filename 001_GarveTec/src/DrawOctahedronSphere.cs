using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds its object's mesh as a sphere made from an octahedron whose faces are split
/// `subdivisions` times, every vertex pushed out to the radius. Once startChange is set, it rounds
/// the shape one subdivision further every changeOneTime seconds until it is smooth (a piece of
/// metal melting into a ball).
/// </summary>
public class DrawOctahedronSphere : MonoBehaviour
{
    public int subdivisions = 0;
    public float radius = 0.5f;
    public bool startChange = false;
    public float changeOneTime = 0.1f;

    const int MaxSubdivisions = 6;
    float timer;

    void Awake()
    {
        Build();
    }

    void Update()
    {
        if (!startChange || subdivisions >= MaxSubdivisions)
            return;
        timer += Time.deltaTime;
        if (timer < changeOneTime)
            return;
        timer = 0f;
        subdivisions++;
        Build();
    }

    void Build()
    {
        MeshFilter filter = GetComponent<MeshFilter>();
        if (filter == null)
            return;
        var vertices = new List<Vector3> { Vector3.up, Vector3.forward, Vector3.left, Vector3.back, Vector3.right, Vector3.down };
        var triangles = new List<int> { 0, 1, 2, 0, 2, 3, 0, 3, 4, 0, 4, 1, 5, 2, 1, 5, 3, 2, 5, 4, 3, 5, 1, 4 };
        for (int s = 0; s < subdivisions; s++)
        {
            var split = new List<int>();
            var middles = new Dictionary<long, int>();
            for (int t = 0; t < triangles.Count; t += 3)
            {
                int a = triangles[t], b = triangles[t + 1], c = triangles[t + 2];
                int ab = Middle(vertices, middles, a, b), bc = Middle(vertices, middles, b, c), ca = Middle(vertices, middles, c, a);
                split.AddRange(new[] { a, ab, ca, ab, b, bc, ca, bc, c, ab, bc, ca });
            }
            triangles = split;
        }
        for (int i = 0; i < vertices.Count; i++)
            vertices[i] = vertices[i].normalized * radius;
        Mesh mesh = filter.mesh;
        mesh.Clear();
        mesh.vertices = vertices.ToArray();
        mesh.triangles = triangles.ToArray();
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
    }

    static int Middle(List<Vector3> vertices, Dictionary<long, int> middles, int a, int b)
    {
        long key = a < b ? ((long)a << 32) | (uint)b : ((long)b << 32) | (uint)a;
        if (!middles.TryGetValue(key, out int i))
        {
            vertices.Add(((vertices[a] + vertices[b]) * 0.5f).normalized);
            i = vertices.Count - 1;
            middles[key] = i;
        }
        return i;
    }
}
