/*
 * Drags a rigidbody toward the pointer under physics, keeping the offset of the grab point and
 * capping speed. A touch calls StartDragging. FixedUpdate then steps the body each physics tick
 * and dispatches OnDrag, until a release clears dragging. Events go to registered listener objects
 * and to this object itself.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UnityInputDetectorBehaviour))]
public class PhysicDrag : MonoBehaviour {
	public bool dragging = false;
	
	
	/// <summary>
	/// When set, the body stays kinematic except while being dragged.
	/// </summary>
	public bool lockOnRelease = false;
	
	public bool useOffset = true;
	private Vector3 offset;
	
	
	public float maxPower = 3;
	
	private List<GameObject> listeners;
	
	private void Awake () {
		listeners = new List<GameObject>();
	}
	
	private void Start () {
		
	}
		
	private void FixedUpdate () {
		if(dragging){
			Vector3 v1 = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition) + offset;
			v1.z = 0;
			Vector3 v2 = transform.position;
			v2.z = 0;
			Vector3 v3 = v1 - v2;
			
			// Turns the gap into the speed that would close it in one tick, then caps that speed.
			// A 0.5 gap at 0.02 s needs 25 units/s, which is capped to 3, so the body moves 0.06.
			v3 *= (1.0f / Time.fixedDeltaTime);
			
			float mag = v3.magnitude;
			v3.Normalize();
			v3 *= Mathf.Min(mag, maxPower);
			
			rigidbody.MovePosition(rigidbody.position + v3 * Time.fixedDeltaTime);	
			
			//Dispatch
			Dispatch("OnDrag");
		}
	}
	
	private void OnEnable(){
		dragging = false;
	}
	
	private void OnTouch(UnityInputDetectorTouch touch){
		if(enabled){
			StartDragging();	
		}
	}
	
	/// <summary>
	/// Unlike StopDragging, this sends no OnDragEnd.
	/// </summary>
	private void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch){
		dragging = false;
		if(lockOnRelease){
			rigidbody.isKinematic = true;
		}
	}
	
	public void StartDragging() {		
		Vector3 v1 = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		v1.z = transform.position.z;
		
		offset = transform.position - v1;
		
		dragging = true;
		
		if(lockOnRelease){
			rigidbody.isKinematic = false;
		}

		Dispatch("OnDragStart");
	}
	
	public void StopDragging(){
		if(dragging){
			if(lockOnRelease){
				rigidbody.isKinematic = true;
			}
			dragging = false;
			
			Dispatch("OnDragEnd");
		}
	}
	
	public void AddEventListener(GameObject go){
		listeners.Add(go);
	}
	
	public void RemoveEventListener(GameObject go){
		listeners.Remove(go);
	}
	
	private void Dispatch(string message){	
		// Walks backwards so that removing destroyed listeners skips no entries.
		for(int i = listeners.Count - 1;i >= 0; i--){
			GameObject l = listeners[i];
			if(l) {
				l.SendMessage(message, this, SendMessageOptions.DontRequireReceiver);
			} else {
				listeners.RemoveAt (i);
			}
		}
		gameObject.SendMessage(message, this, SendMessageOptions.DontRequireReceiver);
	}
}
