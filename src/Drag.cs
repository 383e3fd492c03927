/*
 * Drags its object with the mouse, keeping the grab point under the cursor, and raises events on
 * press, on each drag frame and on release.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(BoxCollider))]
public class Drag : MonoBehaviour {
	private Vector3 screenPoint;
	private Vector3 offset;

	public event Action ActionDownEvent;
	public event Action ActionMoveEvent;
	public event Action ActionUpEvent;

	void OnMouseDown() {
		// Offset from the cursor's world point to the object at press time; OnMouseDrag adds it
		// back so the object doesn't snap to the cursor.
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,screenPoint.z));
		if (ActionDownEvent != null)
			ActionDownEvent ();
	}

	void OnMouseDrag() {
		Vector3 currentScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		Vector3 currentPosition = Camera.main.ScreenToWorldPoint(currentScreenPoint)+ offset;
		gameObject.transform.position = currentPosition;
		if (ActionMoveEvent != null)
			ActionMoveEvent ();
	}

	void OnMouseUp(){
		Cursor.visible = true;
		if (ActionUpEvent != null)
			ActionUpEvent ();
	}
}
