using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(AudioSource))]
public class DragAndColide : MonoBehaviour {
	
	private Vector3 screenPoint;
	
	/// <summary>
	/// World-space gap between the object and the pointer at press time, so a drag keeps the grab
	/// point instead of jumping the object's centre to the cursor.
	/// </summary>
	private Vector3 offset;
	
	private Quaternion startRotation;
	
	/// <summary>
	/// Optional collider tested against the goal instead of this object's own box; when null, this
	/// object's BoxCollider is used and delayTime is ignored.
	/// </summary>
	public GameObject collidingObject;
	
	/// <summary>
	/// Goal object; it must be assigned, because the drag test reads activeSelf before any null
	/// check, and it must be active with an enabled BoxCollider for a test to run.
	/// </summary>
	public GameObject collisionObject;
	
	public GameObject targetObject;
	
	/// <summary>
	/// Method names delivered to targetObject with SendMessage: the first on overlap, the second on
	/// every press that is not latched.
	/// </summary>
	public string targetFunction;
	
	public string targetFunctionOnClick;
	
	public AudioClip Pressing;
	
	/// <summary>
	/// Pose restored on release; the z position is always reset to 0 and the rotation is rebuilt
	/// from startrotz alone.
	/// </summary>
	public float startposx;
	
	public float startposy;
	
	public float startrotz;
	
	/// <summary>
	/// World x the object slides to over one second at Start, keeping its current y.
	/// </summary>
	public float XPos_moveOnActive;
	
	public float rotationDegree_OnClick;
	
	/// <summary>
	/// Seconds to wait before the overlap message on the collidingObject path only; 0 sends it in
	/// the same frame, 0.5 sends it half a second later via Invoke.
	/// </summary>
	public float delayTime;
	
	public float time;
	
	private Vector3 startPosition;
	
	/// <summary>
	/// Latched true by the first overlap; while set, press, drag and release return early, so the
	/// tool stays where the overlap happened.
	/// </summary>
	public bool isDragging;
	
	public bool rotateFlag;
	
	public bool sizeFlag;
	
	/// <summary>
	/// When set, a press hides this MeshRenderer and activates child 0 instead of scaling up, so a
	/// first child must exist.
	/// </summary>
	public bool changeToolFlag;
	
	private void Start() {
		if (gameObject.GetComponent<AudioSource>() == null) {
			gameObject.AddComponent<AudioSource>();
		}
		gameObject.GetComponent<AudioSource>().playOnAwake = false;
		gameObject.GetComponent<AudioSource>().clip = Pressing;
		iTween.MoveTo(gameObject, iTween.Hash("x", XPos_moveOnActive, "y", gameObject.transform.position.y, "time", 1f, "easeType", iTween.EaseType.linear));
		startRotation = gameObject.transform.localRotation;
	}
	
	private void OnMouseDown() {
		gameObject.GetComponent<AudioSource>().Play();
		startRotation = gameObject.transform.localRotation;
		startPosition = gameObject.transform.position;
		if (isDragging) {
			return;
		}
		targetObject.SendMessage(targetFunctionOnClick);
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
		if (changeToolFlag) {
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			gameObject.transform.GetChild(0).gameObject.SetActive(true);
		} else {
			gameObject.transform.localScale = new Vector3(1.2f, 1.2f);
		}
		if (rotateFlag) {
			iTween.RotateTo(gameObject, iTween.Hash("x", gameObject.transform.localRotation.eulerAngles.x, "y", gameObject.transform.localRotation.eulerAngles.y, "z", rotationDegree_OnClick, "time", time, "easeType", iTween.EaseType.linear));
		}
		// Pauses any ScaleTo tween on this object so it does not overwrite the press scale;
		// OnMouseUp resumes it.
		iTween.Pause(gameObject, "ScaleTo");
	}
	
	private void OnMouseUp() {
		if (isDragging) {
			return;
		}
		// Snap-back only happens for unlatched releases; after an overlap the object is left in
		// place.
		gameObject.transform.position = new Vector3(startposx, startposy, 0f);
		gameObject.transform.localScale = new Vector3(1f, 1f);
		gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, startrotz);
		iTween.Resume(gameObject, "ScaleTo");
	}
	
	private void OnMouseDrag() {
		if (isDragging) {
			return;
		}
		// Paused again on every drag frame in case a release in between resumed it.
		iTween.Pause(gameObject, "ScaleTo");
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		if (collidingObject == null && collisionObject.activeSelf && collisionObject.GetComponent<BoxCollider>() != null && collisionObject.GetComponent<BoxCollider>().enabled) {
			if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(collisionObject.GetComponent<BoxCollider>().bounds)) {
				// Latching here stops further drag frames, so targetFunction is sent once, not
				// every frame the boxes overlap.
				isDragging = true;
				Debug.Log("colliding");
				gameObject.transform.localScale = new Vector3(1f, 1f);
				targetObject.SendMessage(targetFunction);
			}
		} else if (collidingObject != null && collisionObject.activeSelf && collisionObject.GetComponent<BoxCollider>() != null && collisionObject.GetComponent<BoxCollider>().enabled) {
			if (collidingObject.GetComponent<BoxCollider>().bounds.Intersects(collisionObject.GetComponent<BoxCollider>().bounds)) {
				isDragging = true;
				Debug.Log("colliding");
				// Zero delay resets the scale and sends now; any other value defers the same work
				// to CallTargetFunction.
				if (delayTime == 0f) {
					gameObject.transform.localScale = new Vector3(1f, 1f);
					targetObject.SendMessage(targetFunction);
				} else {
					Invoke("CallTargetFunction", delayTime);
				}
			}
		}
	}
	
	/// <summary>
	/// Deferred overlap action reached through Invoke from OnMouseDrag; it resets scale to 1 before
	/// sending targetFunction, like the immediate path.
	/// </summary>
	public void CallTargetFunction() {
		gameObject.transform.localScale = new Vector3(1f, 1f);
		targetObject.SendMessage(targetFunction);
	}
}
