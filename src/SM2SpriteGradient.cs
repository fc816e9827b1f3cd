/*
 * Recolours a sprite mesh as a vertical gradient, in edit mode too: when a colour differs from its
 * stored previous value, Update writes topColor to vertices 0 and 3 and bottomColor to 1 and 2.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SM2SpriteGradient : MonoBehaviour {
	

	private Color prevTopColor;
	private Color prevBottomColor;

	public Color topColor;
	public Color bottomColor;

	bool needUpdate = true;

	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(prevTopColor != topColor || prevBottomColor != bottomColor){
			MeshFilter meshFilter = GetComponent<MeshFilter>();
			// Edits the sharedMesh, so every renderer using that mesh changes too.
			Mesh mesh = meshFilter.sharedMesh;
			Color[] colors = mesh.colors;

			colors[0] = topColor;
			colors[3] = topColor;
			colors[1] = bottomColor;
			colors[2] = bottomColor;

			mesh.colors = colors;
			meshFilter.sharedMesh = mesh;
		}
	}
	
	
	
}
