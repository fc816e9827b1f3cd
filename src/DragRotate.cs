/*
 * Rotates its object about the z axis while the pointer is dragged around it, and otherwise eases
 * it back toward a rest angle. OnTouch seeds currentAngle from the present rotation and starts
 * dragging. Update then adds each frame's signed pointer sweep to that angle and may clamp it. A
 * release, or StopDragging, ends the drag.
 */
using System;
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(UnityInputDetectorBehaviour))]
public class DragRotate : MonoBehaviour {
	
	public float minAngle;
	public bool limitAngle = true;
	public float maxAngle = 90.0f;
	
	public bool rollOnIdle = true;
	public float idleRollToAngle;
	public float rollBackSpeed = 3.0f;
	
	/// <summary>
	/// Degrees kept unwrapped, so the value can go below zero and compare directly with minAngle
	/// and maxAngle.
	/// </summary>
	private float currentAngle;
	private bool dragging = false;
	private Vector3 lastDragScreenPoint;
	
	private void Start () {
		
	}
	
	/// <summary>
	/// With minAngle 0 and maxAngle 90, an angle of 45 gives 0.5.
	/// </summary>
	public float GetPercentageRotated(){
		return (currentAngle - minAngle) / (maxAngle - minAngle);
	}
	
	private void Update () {
		if(dragging){
			Vector3 v1 = transform.position;
			Vector3 v2 = lastDragScreenPoint - v1;
			
			Vector3 newDragScreenPoint = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
			
			lastDragScreenPoint = newDragScreenPoint;
			
			Vector3 v3 = newDragScreenPoint - v1;
			
			v2.z = 0;
			v3.z = 0;
			
			v2.Normalize();
			v3.Normalize();
			
			// Example: relative to the pivot, the pointer moves from (1,0) to (0,1). That gives 90
			// degrees, and the positive cross z makes it +90.
			float angle = Vector3.Angle(v2, v3);
			
			bool pos = Vector3.Cross(v2, v3).z > 0;
			
			angle = (pos ? angle : -angle);
			
			Debug.Log("angle " + angle);
			Debug.Log("currentAngle " + currentAngle);
			
			currentAngle += angle;
			
			if(limitAngle){
				currentAngle = Mathf.Min(currentAngle, maxAngle);
				currentAngle = Mathf.Max(currentAngle, minAngle);	
			}
			
			transform.rotation = Quaternion.Euler(0, 0, currentAngle);
		}else if(rollOnIdle){
			// Moves at most rollBackSpeed degrees per second, so 3 covers 0.05 degrees in a 1/60 s
			// frame.
			currentAngle = Mathf.MoveTowards(currentAngle, idleRollToAngle, Time.deltaTime * rollBackSpeed);
			transform.rotation = Quaternion.Euler(0, 0, currentAngle);
		}
	}
	
	private void OnTouch(UnityInputDetectorTouch touch){
		// eulerAngles.z lies in 0..360. With a negative minAngle, 350 becomes -10; at 180 or
		// below, the previous currentAngle is kept.
		if(minAngle < 0 && transform.rotation.eulerAngles.z > 180){
			currentAngle = -360 + transform.rotation.eulerAngles.z;
		}else if(minAngle >= 0){
			currentAngle = transform.rotation.eulerAngles.z;
		}
		
		lastDragScreenPoint = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);

		dragging = true;
	}
	
	private void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch){
		dragging = false;
	}
	
	public void StopDragging(){
		dragging = false;
	}
}
