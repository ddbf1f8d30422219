/*
 * Drags the object with the mouse while keeping the offset taken at press, and drops any frame
 * whose new position lies outside x in (-5, 5) and y in (-3, 3).
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragObject : MonoBehaviour {
	
	private Vector3 screenPoint;
	private Vector3 offset;
	
	private void OnMouseDown() {
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
	
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
	}

	private void OnMouseDrag() {
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		// Bounds are exclusive and out-of-range moves are skipped, not clamped, so the object
		// stops at its last accepted position short of the edge.
		if (curPosition.x < 5 && curPosition.x > -5 && curPosition.y < 3 && curPosition.y > -3) {
			transform.position = curPosition;
		}
	}
}
