/*
 * Lets an object follow the pointer while it is held. Touching starts a drag, and a release
 * anywhere or re-enabling the component ends it. Start, per-frame move and end events go to
 * registered listeners and then to the object itself.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(UnityInputDetectorBehaviour))]
public class Drag : MonoBehaviour
{	
	private bool dragging;
	private Vector3 offset;
	/// <summary>
	/// Destroyed listeners are pruned during Dispatch, not when they are destroyed.
	/// </summary>
	private List<GameObject> listeners;

	public bool useOffset = true;

	void Awake()
	{
		listeners = new List<GameObject>();
	}

	void Start()
	{	
		
	}

	// Update is called once per frame
	void Update ()
	{
		if (dragging)
		{	
			// Only x and y follow the pointer, and the object keeps its own z.
			Vector3 newPosition = UnityEngine.Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
			newPosition.z = 0;	
			
			Vector3 position = transform.position;
			position.x = newPosition.x;
			position.y = newPosition.y;
			// Offset keeps the grab point under the pointer. For example, an object at (2,1)
			// grabbed at (1.5,1) gets offset (0.5,0), so with the pointer at (3,2) it sits at
			// (3.5,2).
			if (useOffset)
			{
				position += offset;
			}
			transform.position = position;

			Dispatch("OnDrag");
		}
	}
	
	void OnEnable()
	{
		StopDragging();
	}

	void OnTouch(UnityInputDetectorTouch touch)
	{
		if (enabled)
		{
			StartDragging();
		}
	}

	void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch)
	{
		StopDragging();
	}

	public void StartDragging()
	{		
		Vector3 worldPosition = UnityEngine.Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		// Setting z from the transform makes offset.z zero, so adding the offset never changes
		// depth.
		worldPosition.z = transform.position.z;

		offset = transform.position - worldPosition;

		dragging = true;

		Dispatch("OnDragStart");
	}
	
	public void StopDragging()
	{	
		if (dragging)
		{
			dragging = false;
			Dispatch("OnDragEnd");
		}
	}

	public void AddEventListener(GameObject go)
	{
		listeners.Add(go);
	}

	public void RemoveEventListener(GameObject go)
	{
		listeners.Remove(go);
	}

	void Dispatch(string message)
	{
		GameObject listener;	
		// Walking backwards lets RemoveAt drop destroyed listeners without skipping the next
		// entry.
		for (int i = listeners.Count - 1; i >= 0; --i)
		{
			listener = listeners[i];
			if (listener)
			{
				listener.SendMessage(message, this, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				listeners.RemoveAt(i);
			}
		}
		gameObject.SendMessage(message, this, SendMessageOptions.DontRequireReceiver);
	}

}
