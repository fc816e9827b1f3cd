/*
 * Builds a quad mesh sized so the material's main texture shows one texel per screen pixel under
 * an orthographic camera. It runs in edit mode too. Update rebuilds the mesh whenever the texture
 * size or the color changes. Resize swaps in a mesh with vertex-colored corners and full UVs.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TexturePlane : MonoBehaviour {

	public float orthoCameraHeight = 1.0f;
	public int screenHeight = 768;
	
	public Color color = Color.white;
	private Color prevColor;
	
	private float pixelSize;
	
	private Vector2 prevTextureSize;
	
	private Mesh mesh;
	
	private void Start () {
		Resize(0,0);
		UpdateNow();
	}
	
	public float GetPixelSize(){
		return pixelSize;
	}
	
	private void Update () {
		if(prevColor != color){
			prevColor = color;
			// Clearing the stored size forces the size check below to rebuild the mesh, so the new
			// vertex color is applied.
			prevTextureSize = Vector2.zero;
		}
		
		Texture t = renderer.sharedMaterial.mainTexture;
		// With no texture the mesh keeps its last size, which is zero right after Start.
		if(t == null){
			return;
		}
		//compare the sizes
		Vector2 newSize = new Vector2(t.width, t.height);
		if(newSize != prevTextureSize){
			prevTextureSize = newSize;
			
			// Orthographic size is half the view height, so the view spans twice
			// orthoCameraHeight. With 1 and 768, a pixel is 2/768 units, and a 512-texel texture
			// becomes about 1.33 units.
			pixelSize = orthoCameraHeight / screenHeight;
			pixelSize *= 2.0f;
			Debug.Log("resize");
			float width = t.width * pixelSize;
			float height = t.height * pixelSize;
			Resize(width, height);
		}
	}
	
	private void Resize(float worldWidth, float worldHeight){
		// Every resize replaces the mesh with a new one whose origin is its bottom-left corner.
		if(mesh != null) DestroyImmediate(mesh);
		mesh = new Mesh();
		
		//mesh vertices
		Vector3[] vertices = new Vector3[4];
		vertices[0] = new Vector3(0,0,0);
		vertices[1] = new Vector3(worldWidth,0,0);
		vertices[2] = new Vector3(worldWidth, worldHeight,0);
		vertices[3] = new Vector3(0, worldHeight,0);
		
		
		//mesh colors
		Color[] colors = new Color[4];
		colors[0] = color;
		colors[1] = color;
		colors[2] = color;
		colors[3] = color;			
			
		//mesh triangles
		int[] triangles = new int[6];
 		// Triangles 0-1-2 and 0-2-3 cover the quad counterclockwise from the bottom-left corner.
 		triangles[0] = 0;
		triangles[1] = 1;
		triangles[2] = 2;
		triangles[3] = 0;
		triangles[4] = 2;
		triangles[5] = 3;
			
		//mesh uvs
		Vector2[] uvs = new Vector2[4];	
		uvs[0] = new Vector2(0,0);
		uvs[1] = new Vector2(1,0);
		uvs[2] = new Vector2(1,1);
		uvs[3] = new Vector2(0,1);
		
		mesh.vertices = vertices;
		mesh.colors = colors;
		mesh.triangles = triangles;
		mesh.uv = uvs;
		
		//recalculate normals & bound
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		
		//update the mesh reference
		GetComponent<MeshFilter>().mesh = mesh;
		
		// hack to update texture /mesh
		GetComponent<MeshRenderer>().enabled = false;
		GetComponent<MeshRenderer>().enabled = true;			
	}
	
	public void UpdateNow(){
		Update();
	}
	
	private void OnApplicationPause(bool pauseStatus) {
		// On resume in the Crosspromotion scene, the loading scene is added on top.
		if(!pauseStatus && Application.loadedLevelName == "Crosspromotion") {
			Application.LoadLevelAdditive("loading");
		}
	}
}
