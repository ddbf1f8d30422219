/// <summary>
/// Direction of ZoomCamera: none holds the zoom, zoomIn steps up to maxZoom, zoomOut back to 1.
/// </summary>
public enum Zoom {
	none,
	zoomIn,
	zoomOut
}
