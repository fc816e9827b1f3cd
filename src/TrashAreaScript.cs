using UnityEngine;

/// <summary>
/// A floor's trash area; its id is the floor number.
/// </summary>
public class TrashAreaScript : MonoBehaviour {

	public int id;
}
