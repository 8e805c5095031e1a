using UnityEngine;

/// <summary>
/// Awake needs a MeshFilter present to assign the mesh.
/// </summary>
[RequireComponent(typeof(MeshRenderer), typeof(MeshFilter))]
public class IsoscelesTriangle : MonoBehaviour
{

  MeshFilter meshFilter;

  [ExecuteInEditMode]
  void Awake()
  {
    meshFilter = GetComponent<MeshFilter>();
    // Runs on load so the shape exists before the first frame is drawn.
    meshFilter.mesh = CreateMesh();
  }

  // Use this for initialization
  void Start()
  {

  }

  // Update is called once per frame
  void Update()
  {
  }

  Mesh CreateMesh()
  {
    Mesh mesh = new Mesh();
    // The triangle is 2 units wide at the base and 1 unit high.
    Vector3[] vertices = new Vector3[6];
    // Every vertex gets zero uv, so textures sample one point.
    Vector2[] uvs = new Vector2[vertices.Length];
      vertices[0] = new Vector3( -1f, 0, 0 );
      vertices[1] = new Vector3( 1f, 0, 0 );
      vertices[2] = new Vector3( 0, 1f, 0 );
      int[] triangles = new int[3]
    {
            0,1,2
    };
    for (int i = 0; i < uvs.Length; i++)
    {
      uvs[i] = Vector2.zero;
    }
    mesh.vertices = vertices;
    mesh.triangles = triangles;
    mesh.uv = uvs;
    return mesh;
  }
}
