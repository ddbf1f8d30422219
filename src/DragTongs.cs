/*
 * Lets the player drag the tongs onto BoneToExtract. A press hides the tray model, shows
 * TongsAfterPick and puts the Pointer on the bone, and a release before any hit sends the tongs
 * back to the tray. When the tongs' box collider overlaps the bone's, the bone is swapped for
 * TongsWithBone, the tongs start a back-and-forth tilt and Tray slides in. Tray's completion calls
 * GoBackToPosition, whose move off to x -8 calls onComplete, which plays the finish effects and
 * removes this component.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragTongs : MonoBehaviour
{
	private  Vector3 screenPoint;

	private  Vector3 offset;

	public GameObject Pointer;

	public GameObject TongsAfterPick;

	public GameObject TongsWithBone;

	public GameObject BoneToExtract;

	public GameObject Tray;

	public GameObject UpperClamp;

	public GameObject LowerClamp;

	public GameObject UpperBone;

	public GameObject LowerBone;

	public GameObject Clamp;

	public GameObject FusionBone;

	public GameObject Toolparticle;

	private bool isDrag;

	private void OnMouseDown()
	{
		if (!isDrag)
		{
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			Pointer.transform.position = BoneToExtract.transform.position;
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			TongsAfterPick.SetActive(true);
			gameObject.GetComponent<Animator>().enabled = false;
			Pointer.SetActive(true);
		}
	}

	private void OnMouseUp()
	{
		if (!isDrag)
		{
			iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "y", -4.0211f, "time", 0.3f));
			gameObject.GetComponent<MeshRenderer>().enabled = true;
			TongsAfterPick.SetActive(false);
			gameObject.GetComponent<Animator>().enabled = true;
			Pointer.SetActive(false);
		}
	}

	public void GoBackToPosition()
	{
		iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 0.3f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onComplete"));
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
		// The test uses the bone's own collider rather than the Pointer's, so the Pointer only
		// marks where to go.
		if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(BoneToExtract.GetComponent<BoxCollider>().bounds))
		{
			BoneToExtract.SetActive(false);
			TongsAfterPick.SetActive(false);
			TongsWithBone.SetActive(true);
			if (!GameManager.Instance.isMute)
			{
				SoundEffectHelper.Instance.ToolPickerSound();
			}
			// Ping-pong looping keeps the tongs tilting to z 5 and back for as long as this tween
			// runs.
			iTween.RotateTo(gameObject, iTween.Hash("z", 5, "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
			iTween.MoveTo(gameObject, iTween.Hash("x", 0.9231087f, "y", -0.5121162f, "time", 0.2f, "easetype", iTween.EaseType.linear));
			iTween.MoveTo(Tray, iTween.Hash("x", 0f, "y", -4.09f, "time", 2f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "GoBackToPosition"));
			Pointer.SetActive(false);
			// Blocks all later drags and releases, so the mouse cannot override the scripted moves
			// started above.
			isDrag = true;
		}
	}

	private void onComplete()
	{
		if (!GameManager.Instance.isMute)
		{
			SoundEffectHelper.Instance.ToolCompletionSound();
		}
		Toolparticle.SetActive(true);
		iTween.MoveTo(FusionBone, iTween.Hash("y", -4f, "time", 0.3f));
		Destroy(gameObject.GetComponent<DragTongs>());
	}
}
