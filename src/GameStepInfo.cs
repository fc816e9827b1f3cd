/*
 * Per-step data: an ordering id, a camera whose transform marks the step's view, and whether to
 * tween there.
 */
using UnityEngine;

public class GameStepInfo : MonoBehaviour {

	public int id;
	public new Camera camera;
	public bool doTransition = true;
	
	private void Start () {
		
	}
	
}
