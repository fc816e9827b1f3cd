using UnityEngine;

/// <summary>
/// A ward with one bed (child "bedMarker"). Floor n holds wards 2(n-1) and 2(n-1)+1.
/// </summary>
public class wardScript : MonoBehaviour {

	public int floor;
	public int wardId;
	public bool hasAnimal;
}
