using UnityEngine;

/// <summary>
/// A seat in the hall where a patient waits for a ward.
/// </summary>
public class sitScript : MonoBehaviour {

	public int sitId;
	public bool hasAnimalOn;
}
