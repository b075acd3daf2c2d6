/*
 * Builds a flat disc mesh at Awake as a fan of triangles around a centre vertex and assigns it to
 * the MeshFilter. The UVs cover a shrunken square centred in the texture.
 */
using UnityEngine;

public class planetMesh : MonoBehaviour {

	int numEdge = 50;
	int radius=1;
	void Awake () {
		Vector2[] verticesArray = new Vector2[numEdge];
		int[] trianglesArray = new int[numEdge*3];
		Vector2[] UvArray=new Vector2[numEdge+1];
		Color[] colorArray = new Color[numEdge+1];
		Vector2 billowPos= new Vector2(Random.Range(0.25f,0.75f), Random.Range(0.25f,0.75f));
		billowPos.x = 0.5f;
		billowPos.y = 0.5f;
		// Int arguments give a whole number from 4 to 9. Rim UVs are 0.5 plus or minus 1/Mnozh, so
		// a value of 4 maps the rim to 0.25 to 0.75.
		float Mnozh = Random.Range(4,10);

		// The centre is white and the rim is black, so the vertex colour fades toward the edge.
		UvArray[numEdge] = new Vector2(billowPos.x, billowPos.y);
		colorArray[numEdge] = new Color(1,1,1);
		for (int i = 0; i < numEdge; i++) {
		  verticesArray[i]= new Vector2(radius*Mathf.Cos(i*2*Mathf.PI/numEdge), radius*Mathf.Sin(i*2*Mathf.PI/numEdge));
		  // Each triangle joins the centre vertex at index numEdge with two neighbouring rim
		  // vertices. The modulo closes the fan, so i = 49 gives (50, 0, 49).
		  trianglesArray[i*3+0]=numEdge;
			trianglesArray[i*3+1]=(i+1)%numEdge;
			trianglesArray[i*3+2]=i;
			UvArray[i]= new Vector2(billowPos.x+verticesArray[i].x/Mnozh, billowPos.y+verticesArray[i].y/Mnozh);
			colorArray[i]=new Color(0,0,0);
		}
		Mesh mesh = new Mesh();
		Vector3[] vertices3=new Vector3[numEdge+1];
		vertices3[numEdge]=new Vector3(0,0,0);
		for(int i=0; i<verticesArray.Length; i++){
			vertices3[i]=new Vector3(verticesArray[i].x, verticesArray[i].y, 0);
		}
		mesh.vertices=vertices3;
		mesh.triangles=trianglesArray;
		mesh.uv = UvArray;
	    mesh.colors = colorArray;
		
		var filter = GetComponent<MeshFilter>(); 
		mesh.Optimize();
		filter.mesh = mesh; 
	}
	void Update () {
	}
}
