/*
 * Lets the player drag a cap to a target and then makes the stethoscope usable. Pick-up enlarges
 * the cap and places Pointer as the drop target, and a release before the drop returns it to
 * (-1.110303, -4.0211) at scale 1. When the cap's collider overlaps Pointer's, the worn Cap
 * appears in place of Hairs and the dragged cap shrinks to zero. The end of that shrink calls
 * onComplete.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragCap : MonoBehaviour 
{
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer;

	public GameObject StethoScop;
	public GameObject Hairs;
	public GameObject Cap;

	public GameObject ToolParticle;
	private bool isDrag;

	void OnMouseDown()
	{
		if(!isDrag)
		{
			ToolParticle.SetActive (false);
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			Pointer.transform.position = new Vector3 (-0.4462021f, 3.346397f, 0f);
			iTween.ScaleTo (gameObject, iTween.Hash ("x", 1.3f, "y", 1.3f, "time", 0.3f));
			gameObject.GetComponent<Animator> ().enabled = false;
			Pointer.SetActive (true);


		}
	}

	void OnMouseUp()
	{
		if(!isDrag)
		{
			
			iTween.MoveTo(gameObject,iTween.Hash("x",-1.110303f,"y",-4.0211f,"time",0.3f));
			iTween.ScaleTo (gameObject, iTween.Hash ("x", 1f, "y", 1f, "time", 0.3f));
			gameObject.GetComponent<Animator> ().enabled = true;
			Pointer.SetActive (false);
		}
	}


	void OnMouseDrag()
	{
		if(isDrag)
			return;
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds))
		{
			Cap.SetActive (true);
			Hairs.SetActive (false);
			Pointer.SetActive (false);
			iTween.ScaleTo(gameObject,iTween.Hash("x",0f,"y",0f,"time",0.5f,"oncompletetarget", gameObject, "oncomplete", "onComplete"));
			// Set with the shrink so the mouse release does not tween the vanishing cap back to
			// its tray spot.
			isDrag = true;
		}
	}

	//This function will be called when the cap has been placed...the stethoscope becomes usable for the next action
	void onComplete()
	{
		if (!GameManager.Instance.isMute) 
		{
			SoundEffectHelper.Instance.ToolCompletionSound ();
		}
		ToolParticle.SetActive (true);
		// Enabling the stethoscope's Animator and BoxCollider here lets the next tool react once
		// the cap is placed. The component is then destroyed, so this cap stops handling clicks.
		StethoScop.GetComponent<Animator> ().enabled = true;
		StethoScop.GetComponent<BoxCollider> ().enabled = true;
		Destroy (gameObject.GetComponent<DragCap> ());
	}
}
