using UnityEngine;

/// <summary>
/// One in each mini-game scene. Gives the sprites of a spawned object their texture, Resources
/// "textures/" plus the object's name without "(Clone)", e.g. "textures/Head-Cat Prefab".
/// </summary>
public class SM2TextureLoader : MonoBehaviour {

	public void AddLoad(GameObject obj) {
		Texture texture = Resources.Load("textures/" + obj.name.Replace("(Clone)", "")) as Texture;
		foreach (Renderer r in obj.GetComponentsInChildren<Renderer>()) {
			r.sharedMaterial.mainTexture = texture;
		}
	}
}
