using UnityEngine;

/// <summary>
/// Injection: dropping it on the pointer injects once and sets isInjection; 1.5 s later the
/// injection is complete and the component removes itself.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class DragInjection : MonoBehaviour {

	private Vector3 screenPoint;
	private Vector3 offset;
	private Vector3 startPosition;
	public GameObject Pointer;
	public GameObject ToolParticle;
	private bool isDrag;

	void OnMouseDown()
	{
		if (!isDrag)
		{
			ToolParticle.SetActive(false);
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			startPosition = gameObject.transform.position;
			gameObject.GetComponent<Animator>().enabled = false;
			Pointer.SetActive(true);
		}
	}

	void OnMouseUp()
	{
		if (!isDrag)
		{
			// Releasing short of the pointer sends the injection back to where it was picked up.
			iTween.MoveTo(gameObject, iTween.Hash("x", startPosition.x, "y", startPosition.y, "time", 0.3f));
			gameObject.GetComponent<Animator>().enabled = true;
			Pointer.SetActive(false);
		}
	}

	void OnMouseDrag()
	{
		if (isDrag)
			return;
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
		{
			Pointer.SetActive(false);
			// Set at once so later drag frames skip the overlap test and the injection runs once.
			isDrag = true;
			GameManager.Instance.isInjection = true;
			// Gives the injection 1.5 s, as the wrench waits for its tightening.
			Invoke("onComplete", 1.5f);
		}
	}

	void onComplete()
	{
		GameManager.Instance.isInjection = false;
		GameManager.Instance.isInjectionComplete = true;
		ToolParticle.SetActive(true);
		Destroy(gameObject.GetComponent<DragInjection>());
	}
}
