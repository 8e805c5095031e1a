/*
 * Builds a flat disc of radius 5 in the XZ plane at startup, a triangle fan around a centre
 * vertex, and assigns it to the object's MeshFilter.
 */
using UnityEngine;

public class CreatCircle : MonoBehaviour {

    private int splitnum = 120;//点个数, 3 degrees a segment as the containers' meshes use
    private MeshFilter myMesh;


    void Start()
    {
        //加载组件
        myMesh = this.GetComponent<MeshFilter>();
        // Creat writes into myMesh, so the component has to be fetched first.
        Creat();
    }

    void Update() 
    {
    }

    void Creat()
    {
        Mesh mesh = new Mesh();
        mesh.Clear();

        int vertices_num = 1 + splitnum;//中点与终点
        Vector3[] vertices = new Vector3[vertices_num];

        int triangles_num = splitnum * 3;//线条数
        int[] triangles = new int[triangles_num];

        //点位置
        float sector_total = 360;
        float sector_now = 0;//当前角度
        // Step in radians: 2π/120 ≈ 0.0524, so 120 steps cover the full circle.
        float sector_diff = sector_total * Mathf.Deg2Rad / splitnum;//一次要避免的角度
        vertices[0] = Vector3.zero;
        for (int i = 1; i < vertices_num; i++)
        {
            float x = Mathf.Cos(sector_now);
            float z = Mathf.Sin(sector_now);
            vertices[i] = new Vector3(x * 5,  vertices[i].y, z * 5);
            // The angle decreases, so each fan triangle runs clockwise seen from +Y, which Unity
            // draws as the front face.
            sector_now -= sector_diff;
        }

        //线位置
        int num = 1;
        // Stops three slots early, giving triangles (0,1,2) through (0,119,120).
        for (int i=0;i<triangles_num-3;i+=3)
        {
            triangles[i] = 0;
            triangles[i+1] = num;
            triangles[i+2] = num+1;
            num++;
        }
        // The last triangle (0,120,1) closes the gap between the final rim vertex and the first.
        triangles[triangles_num-3] = 0;
        triangles[triangles_num-2] = vertices_num-1;
        triangles[triangles_num-1] = 1;


        mesh.vertices = vertices;
        mesh.triangles = triangles;
        myMesh.mesh = mesh;
        return;
    }


   
}
