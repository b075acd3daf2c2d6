/*
 * Builds a flat disc mesh in the XY plane at start and hands it to the object's mesh filter and
 * mesh collider.
 */
using UnityEngine;

[RequireComponent(typeof(MeshCollider))]
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class circleMesh : MonoBehaviour {
    int numEdge = 50;
    int radius = 1;
	// Use this for initialization
	void Start ()
	{
        BuildMesh();
    }

    void BuildMesh() {

        // Holds one vertex per rim point plus the centre, stored last at index numEdge. Each of
        // the numEdge triangles joins the centre with two neighbouring rim points, and the modulo
        // closes the last one back to vertex 0; with 50 edges, triangle 49 is (50, 0, 49).
        Vector3[] vertices = new Vector3[numEdge+1];
        int[] triangles = new int[numEdge * 3];
        Vector2[] uvs = new Vector2[numEdge+1];

        vertices[numEdge] = new Vector3(0,0,0);
        uvs[numEdge] = new Vector2(0.5f, 0.5f);
        for (int i = 0; i < numEdge; i++)
        {
            vertices[i] = new Vector3(radius*Mathf.Cos(i*2*Mathf.PI/numEdge), radius*Mathf.Sin(i*2*Mathf.PI/numEdge),0);
            triangles[i*3] = numEdge;
            triangles[i * 3+1] = (i+1)%numEdge;
            triangles[i*3+2]=i;
        }
        Mesh mesh = new Mesh();
        MeshFilter meshFilter = GetComponent<MeshFilter>();
        MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
        MeshCollider meshCollider = GetComponent<MeshCollider>();
        mesh.vertices = vertices;
        mesh.triangles = triangles;
        mesh.uv = uvs;
        meshFilter.mesh = mesh;
        meshCollider.sharedMesh = mesh;
    }
}
