/*
 * Builds a flat colour-wheel disk mesh on Awake and offers a lookup that blends the same hue cycle
 * by angle. Awake fills the static m_mainColors cycle of red, magenta, blue, cyan, green, yellow
 * and red again. It then lays 120 rim vertices around a white centre vertex, colours each rim
 * vertex by its angle, and assigns the mesh to the object's MeshFilter. GetColorByAngle reads the
 * same static list, so it depends on some ColorWheel's Awake having run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColorWheel : MonoBehaviour {

    /// <summary>
    /// Rim vertices are spaced 3 degrees apart; the centre vertex takes the index equal to this
    /// count, 120.
    /// </summary>
    private int numEdge = 120;
    private int radius = 3;

    private static List<Color> m_mainColors = new List<Color>();

    void Awake()
    {
        //red-> (255,0,0)
        //magenta-> (255, 0, 255)
        //blue -> (0, 0, 255)
        //cyan-> (0, 255, 255)
        //green-> (0, 255, 0)
        //yellow-> (255, 255, 0)
        m_mainColors.Add(Color.red);
        m_mainColors.Add(Color.magenta);
        m_mainColors.Add(Color.blue);
        m_mainColors.Add(Color.cyan);
        m_mainColors.Add(Color.green);
        m_mainColors.Add(Color.yellow);
        // Red repeats at the end so the sixth sector blends back to red and GetColorByAngle can
        // read index cicle for that sector.
        m_mainColors.Add(Color.red);

        // 顶点 
        Vector2[] vertices_2D = new Vector2[numEdge];
        // 三角形
        int[] triangles = new int[numEdge * 3];
        // 贴图坐标
        Vector2[] uvs = new Vector2[numEdge + 1];

        // 颜色
        Color[] colors = new Color[numEdge + 1];

        // 求中心坐标
        Vector2 center = new Vector2(UnityEngine.Random.Range(0.25f, 0.75f), UnityEngine.Random.Range(0.25f, 0.75f));
        center.x = 0.5f;
        center.y = 0.5f;

        // Uses the int overload of Random.Range, so the divisor is a whole number from 4 to 9. Rim
        // UVs span 0.5 ± 3/sizeWH, which is 0.5 ± 0.75 at 4 and reaches outside 0–1 whenever
        // sizeWH is below 6.
        float sizeWH = UnityEngine.Random.Range(4, 10);

        // 设置贴图的中心坐标。
        uvs[numEdge] = new Vector2(center.x, center.y);
        colors[numEdge] = new Color(1f, 1f, 1f);

        for (int i = 0; i < numEdge; i++)
        {
            vertices_2D[i] = new Vector2(radius * Mathf.Cos(i * 2 * Mathf.PI / numEdge),
                                      radius * Mathf.Sin(i * 2 * Mathf.PI / numEdge));
            // 三角形索引
            triangles[i * 3] = numEdge; // 中心点设为numEdge
            // Each triangle runs centre, next rim vertex, current rim vertex; the modulo joins the
            // last rim vertex back to vertex 0 to close the disk.
            triangles[i * 3 + 1] = (i + 1) % numEdge;
            triangles[i * 3 + 2] = i;


            // 求贴图坐标
            uvs[i] = new Vector2(center.x + vertices_2D[i].x / sizeWH,
                                 center.y + vertices_2D[i].y / sizeWH);
            
            // Each band of 20 vertices covers 60 degrees, with t stepping 0.05 per vertex, so rim
            // vertex i gets the colour GetColorByAngle returns for 3·i degrees. For example, i =
            // 30 is 90 degrees, halfway from magenta to blue. Indices stop at 119, so the last
            // band reaches t = 0.95.
            if (i <= 20)
            {
                colors[i] = Color.Lerp(m_mainColors[0], m_mainColors[1], 0.05f * i);
            }
            else if (i <= 40)
            {
                colors[i] = Color.Lerp(m_mainColors[1], m_mainColors[2], 0.05f * (i-20));
            }
            else if (i <= 60)
            {
                colors[i] = Color.Lerp(m_mainColors[2], m_mainColors[3], 0.05f *(i-40));
            }
            else if (i <= 80)
            {
                colors[i] = Color.Lerp(m_mainColors[3], m_mainColors[4], 0.05f * (i - 60));
            }
            else if (i <= 100)
            {
                colors[i] = Color.Lerp(m_mainColors[4], m_mainColors[5], 0.05f * (i - 80));
            }
            else if (i <= 120)
            {
                colors[i] = Color.Lerp(m_mainColors[5], m_mainColors[6], 0.05f * (i - 100));
            }
        }

        //-------------
        Mesh mesh = new Mesh();
        Vector3[] vertices_3D = new Vector3[numEdge + 1];
        // 添加中心点
        vertices_3D[numEdge] = new Vector3(0, 0, 0);
        for (int i = 0; i < vertices_2D.Length; i++)
        {
            vertices_3D[i] = new Vector3(vertices_2D[i].x, vertices_2D[i].y, 0);
        }

        mesh.vertices = vertices_3D;
        mesh.triangles = triangles;
        mesh.uv = uvs;
        mesh.colors = colors;

        MeshFilter mf = GetComponent<MeshFilter>();
        mf.mesh = mesh;
    }

    /// <summary>
    /// Finds the 60-degree sector that holds the angle, 1-based. An angle of 360 or more indexes
    /// past the seven colours and throws, and a negative angle gives index -1 and throws. The colour
    /// is blended from the sector's start to its end by the angle's place within the sector.
    /// </summary>
    public static Color GetColorByAngle(float _angle)
    {
        // For example, 90 runs the loop twice, leaving endAngle at 120 and cicle at 2, so the
        // blend is (90 - 60) / 60 = 0.5 between magenta and blue.
        int cicle = 0;
        int endAngle = 0;
        while (_angle >= endAngle)
        {  
            endAngle = endAngle + 60;
            cicle = cicle + 1;
        }

        return Color.Lerp(m_mainColors[cicle-1], m_mainColors[cicle], (_angle - (endAngle - 60)) / 60f);
    }
}
