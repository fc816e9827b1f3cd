using UnityEngine;

/// <summary>
/// The hall elevator ("hall/elevator" under the main object). A new patient rides down inside it as
/// its child; moveUp sends it back up empty.
/// </summary>
public class elevatorBehaviour : MonoBehaviour {

	private const float moveTime = 1.5f;

	/// <summary>
	/// How far below its upper (scene) position the elevator stops in the hall, in local units.
	/// </summary>
	public float travelDistance = 1.0f;

	private Vector3 topPosition;
	private GameObject animal;
	private bool moving;
	private Vector3 target;

	/// <summary>
	/// Awake, not Start: DataPersistence.LoadData can call addAnimal before this object's Start.
	/// </summary>
	void Awake () {
		topPosition = transform.localPosition;
	}

	/// <summary>
	/// The animal becomes the elevator's child at its x and y, keeping its own depth.
	/// </summary>
	public void addAnimal(GameObject newAnimal) {
		animal = newAnimal;
		Vector3 pos = transform.position;
		pos.z = animal.transform.position.z;
		animal.transform.parent = transform;
		animal.transform.position = pos;
		MoveTo(topPosition - new Vector3(0, travelDistance, 0));
	}

	public GameObject getAnimal() {
		return animal;
	}

	/// <summary>
	/// The caller takes the animal out first; the elevator only forgets it.
	/// </summary>
	public void moveUp() {
		animal = null;
		MoveTo(topPosition);
	}

	public bool isElevatorMoving() {
		return moving;
	}

	/// <summary>
	/// The elevator moves itself rather than by a tween, so stopping every tween (a scroll does)
	/// cannot leave it halfway and moving for good.
	/// </summary>
	void Update () {
		if (!moving) {
			return;
		}
		transform.localPosition = Vector3.MoveTowards(transform.localPosition, target, travelDistance / moveTime * Time.deltaTime);
		moving = transform.localPosition != target;
	}

	private void MoveTo(Vector3 localPosition) {
		target = localPosition;
		moving = true;
	}
}
