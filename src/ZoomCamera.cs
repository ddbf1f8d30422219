/*
 * Eases a tk2dCamera's ZoomFactor by 0.005 per frame, toward maxZoom or back to 1 depending on
 * Zooming.
 */
using UnityEngine;

public class ZoomCamera : MonoBehaviour {
	
	public float maxZoom;
	
	private float zoomRate = 1f;
	
	public Zoom Zooming = Zoom.none;
	
	private void Start() {
	
	}
	
	private void Update() {
		if (Zooming == Zoom.zoomIn) {
			// The check happens before adding, so the factor can overshoot maxZoom by up to one
			// step; zooming out can likewise end up to one step below 1.
			if (zoomRate <= maxZoom) {
				zoomRate += 0.005f;
				gameObject.GetComponent<tk2dCamera>().ZoomFactor = zoomRate;
			}
		} else if (Zooming == Zoom.zoomOut && zoomRate > 1f) {
			zoomRate -= 0.005f;
			gameObject.GetComponent<tk2dCamera>().ZoomFactor = zoomRate;
		}
	}
}
