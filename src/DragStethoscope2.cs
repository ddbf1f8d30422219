/*
 * Drives a drag-and-drop step for the stethoscope. A press hides the tray model, shows
 * StethoscopeAfterPick and places the Pointer at a fixed spot. Dragging moves the object with the
 * mouse until its box collider overlaps the Pointer's, and a release before that sends it back to
 * the tray. A hit snaps it beside the Pointer and sets isDrag, which shuts off every mouse handler
 * here. When StethoscopeAfterPick2 is active, iTween completion callbacks then run Machine in,
 * ShowCurrentAnim, RemoveEcgMachine and onComplete in that order, and the last one removes this
 * component.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragStethoscope2 : MonoBehaviour
{
	private  Vector3 screenPoint;

	private  Vector3 offset;

	public GameObject Pointer;

	public GameObject StethoscopeAfterPick;

	public GameObject StethoscopeAfterPick2;

	public GameObject Stethoscope2;

	public GameObject Machine;

	public GameObject Current;

	public GameObject Electrode;

	public GameObject ToolParticle;

	/// <summary>
	/// Set once the tool reaches the Pointer and never cleared, so later presses, releases and
	/// drags do nothing.
	/// </summary>
	private bool isDrag;

	private void OnMouseDown()
	{
		if (!isDrag)
		{
			ToolParticle.SetActive(false);
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			Pointer.transform.position = new Vector3(0.6686892f, -0.7871631f, -0.85f);
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			StethoscopeAfterPick.SetActive(true);
			gameObject.GetComponent<Animator>().enabled = false;
			iTween.ScaleTo(gameObject, iTween.Hash("x", 1.2f, "y", 1.2f, "time", 0.3f));
			Pointer.SetActive(true);
		}
	}

	private void OnMouseUp()
	{
		if (!isDrag)
		{
			iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "y", -4.4f, "time", 0.3f));
			// Scales back to 1 on release while the tool returns to the tray at y -4.4.
			iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.3f));
			gameObject.GetComponent<MeshRenderer>().enabled = true;
			StethoscopeAfterPick.SetActive(false);
			gameObject.GetComponent<Animator>().enabled = true;
			Pointer.SetActive(false);
		}
	}

	public void ShowCurrentAnim()
	{
		if (!GameManager.Instance.isMute)
		{
			gameObject.GetComponent<AudioSource>().enabled = true;
		}
		// Only this move's completion calls RemoveEcgMachine; the audio source enabled above stays
		// on until onComplete turns it off.
		iTween.MoveTo(Current, iTween.Hash("x", 7.13f, "time", 2f, "easetype", iTween.EaseType.linear, "oncompleteTarget", gameObject, "oncomplete", "RemoveEcgMachine"));
	}

	public void RemoveEcgMachine()
	{
		// Only Machine's move carries the onComplete callback, while the tool and Stethoscope2
		// slide off to x -8 over the same second.
		iTween.MoveTo(Machine, iTween.Hash("x", -4.85f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompleteTarget", gameObject, "oncomplete", "onComplete"));
		iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(Stethoscope2, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));
	}

	private void OnMouseDrag()
	{
		if (isDrag)
		{
			return;
		}
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		// Mouse z is 0 and offset restores the grab point: an object at (1, 2) with the mouse at
		// world (0.5, 1.5) gives offset (0.5, 0.5), so a mouse at (2, 2) puts the object at (2.5,
		// 2.5).
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
		{
			Pointer.SetActive(false);
			iTween.MoveTo(gameObject, iTween.Hash("x", Pointer.transform.position.x - 0.4f, "y", Pointer.transform.position.y - 0.4f, "time", 0.3f));
			// Without StethoscopeAfterPick2 active, the hit still locks the tool beside the
			// Pointer but starts no further sequence from here.
			if (StethoscopeAfterPick2.activeSelf)
			{
				iTween.MoveTo(Machine, iTween.Hash("x", -1.929748f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompleteTarget", gameObject, "oncomplete", "ShowCurrentAnim"));
			}
			isDrag = true;
		}
	}

	private void Update()
	{
	}

	private void onComplete()
	{
		if (!GameManager.Instance.isMute)
		{
			SoundEffectHelper.Instance.ToolCompletionSound();
		}
		gameObject.GetComponent<AudioSource>().enabled = false;
		ToolParticle.SetActive(true);
		iTween.MoveTo(Electrode, iTween.Hash("x", 0f, "time", 0.3f, "easetype", iTween.EaseType.linear));
		// Removing the component, not the object, leaves the stethoscope visible while ending all
		// of its mouse handling.
		Destroy(gameObject.GetComponent<DragStethoscope2>());
	}
}
