/*
 * Runs a repeated tightening step in which the wrench is dragged onto screws one at a time. count
 * selects the child of ScrewAfterPlacing to hit and the child of ScrewAfterTightening on which
 * WrenchAfterPick is shown. A hit sets iscollide and schedules GoBackToPosition after 1.5 seconds,
 * which returns the wrench to the tray. The tray move's completion calls OpenDrag, which clears
 * iscollide and advances count. When count is 4 at that point the wrench leaves instead, and
 * onComplete enables the retractor's pointer and button and removes this component.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragWrench : MonoBehaviour
{
	private  Vector3 screenPoint;

	private  Vector3 offset;

	public GameObject Pointer;

	public GameObject RetracterPointer;

	public GameObject WrenchAfterPick;

	public GameObject ScrewAfterPlacing;

	public GameObject ScrewAfterTightening;

	public GameObject Tray;

	public GameObject Retracter1;

	public GameObject ToolParticle;

	public GameObject UpperBone;

	public GameObject LowerBone;

	private bool isDrag;

	/// <summary>
	/// True from a hit until OpenDrag runs, so presses and releases are ignored while the wrench is
	/// tightening or moving back.
	/// </summary>
	private bool iscollide;

	/// <summary>
	/// Index of the current screw; indices 0 through 4 are used, so both screw parents need at
	/// least five children.
	/// </summary>
	private int count;

	private void OnMouseDown()
	{
		if (!iscollide)
		{
			ToolParticle.SetActive(false);
			// Clearing isDrag here is what lets a new drag start for the next screw after a hit.
			isDrag = false;
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			gameObject.GetComponent<Animator>().enabled = false;
			iTween.ScaleTo(gameObject, iTween.Hash("x", 1.2f, "y", 1.2f, "time", 0.3f));
			Pointer.transform.position = ScrewAfterPlacing.transform.GetChild(count).gameObject.transform.position;
			Pointer.SetActive(true);
		}
	}

	public void GoBackToPosition()
	{
		gameObject.GetComponent<MeshRenderer>().enabled = true;
		WrenchAfterPick.SetActive(false);
		// OpenDrag has not yet incremented count here, so the fifth screw arrives with count 4 and
		// sends the wrench off to onComplete instead of back to the tray.
		if (count < 4)
		{
			iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "y", -4.0211f, "time", 0.3f, "oncompletetarget", gameObject, "oncomplete", "OpenDrag"));
		}
		else
		{
			iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 0.3f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onComplete"));
		}
		gameObject.GetComponent<Animator>().enabled = true;
	}

	public void OpenDrag()
	{
		iscollide = false;
		count++;
	}

	private void OnMouseUp()
	{
		if (!iscollide)
		{
			iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "y", -4.0211f, "time", 0.3f));
			iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.3f));
			gameObject.GetComponent<MeshRenderer>().enabled = true;
			gameObject.GetComponent<Animator>().enabled = true;
			Pointer.SetActive(false);
		}
	}

	private void OnMouseDrag()
	{
		if (isDrag)
		{
			return;
		}
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(ScrewAfterPlacing.transform.GetChild(count).GetComponent<BoxCollider>().bounds))
		{
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			WrenchAfterPick.transform.position = ScrewAfterTightening.transform.GetChild(count).gameObject.transform.position;
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			WrenchAfterPick.SetActive(true);
			// The 1.5 s delay keeps WrenchAfterPick on the screw before the wrench returns.
			Invoke("GoBackToPosition", 1.5f);
			if (!GameManager.Instance.isMute)
			{
				SoundEffectHelper.Instance.ToolPickerSound();
			}
			Pointer.SetActive(false);
			isDrag = true;
			iscollide = true;
		}
	}

	private void onComplete()
	{
		if (!GameManager.Instance.isMute)
		{
			SoundEffectHelper.Instance.ToolCompletionSound();
		}
		ToolParticle.SetActive(true);
		RetracterPointer.SetActive(true);
		Retracter1.GetComponent<tk2dButton>().enabled = true;
		Destroy(gameObject.GetComponent<DragWrench>());
	}
}
