using UnityEngine;

/// <summary>
/// On "Background". At Start spreads count bacteria (Resources "bacteria") over the background,
/// just in front of it; each blasted bacterium lowers count.
/// </summary>
public class CreateBacteriaScript : MonoBehaviour {

	public int count;

	void Start () {
		Object prefab = Resources.Load("bacteria");
		Bounds bounds = renderer.bounds;
		for (int i = 0; i < count; i++) {
			GameObject bacteria = Instantiate(prefab) as GameObject;
			bacteria.transform.position = new Vector3(
				Random.Range(bounds.min.x, bounds.max.x),
				Random.Range(bounds.min.y, bounds.max.y),
				transform.position.z - 0.1f);
		}
	}
}
