/*
 * Lets the player drag a bandage onto the wound and then animates it being applied. OnMouseDown
 * picks it up and records the grab offset, and OnMouseDrag follows the cursor until its collider
 * overlaps WoundPart. From there iTween chains the callbacks: the snap to BandageApply calls
 * ApplyBandage, whose slide calls onComplete, which reveals NextButton and destroys this
 * component. The isDrag flag, set on that overlap, stops the mouse handlers from acting once
 * placement has started.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragBandage : MonoBehaviour 
{

	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer;

	public GameObject BandageAfterPick;

	public GameObject WoundPart;
	public GameObject BandageApply;

	public GameObject NextButton;

	public GameObject ToolParticle;
	public GameObject BaloonParticle;

	private bool isDrag;

	void OnMouseDown()
	{
		if (!isDrag) 
		{
			ToolParticle.SetActive (false);
			BaloonParticle.SetActive (false);
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			// Offset between the object and the cursor's world point, added back in OnMouseDrag so
			// the bandage keeps the spot where it was grabbed instead of its pivot jumping to the
			// cursor.
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			Pointer.transform.position = WoundPart.transform.position;
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			BandageAfterPick.SetActive (true);
			gameObject.GetComponent<Animator> ().enabled = false;
			Pointer.transform.position = new Vector3 (0.03f, 2.06f, 0f);
			Pointer.SetActive (true);
		}
	}

	void OnMouseUp()
	{
		if (!isDrag) 
		{
			// Released before reaching the wound: the bandage slides back to its tray spot at (0,
			// -4.0211) and gets its mesh and idle animation back.
			iTween.MoveTo (gameObject, iTween.Hash ("x", 0f, "y", -4.0211f, "time", 0.3f));
			gameObject.GetComponent<MeshRenderer> ().enabled = true;
			BandageAfterPick.SetActive (false);
			gameObject.GetComponent<Animator> ().enabled = true;
			Pointer.SetActive (false);


		}
	}

	public void ApplyBandage()
	{
		// The two branches differ only in distance, time and final BandageApply height: 5 units
		// over 1.5 s with y scale 1, or 4 units over 2 s with y scale 0.9.
		if (GameManager.Instance.isScene == true) 
		{
			iTween.MoveTo (gameObject, iTween.Hash("y", gameObject.transform.position.y - 5f, "time", 1.5f, "easetype", iTween.EaseType.linear,"oncompletetarget", gameObject, "oncomplete", "onComplete"));
			iTween.ScaleTo (BandageApply, iTween.Hash("y",1f , "time", 1.5f, "easetype", iTween.EaseType.linear));
		}
		else if(GameManager.Instance.isScene == false)
		{
			iTween.MoveTo (gameObject, iTween.Hash("y", gameObject.transform.position.y -4f, "time", 2f, "easetype", iTween.EaseType.linear,"oncompletetarget", gameObject, "oncomplete", "onComplete"));
			iTween.ScaleTo (BandageApply, iTween.Hash("y",0.9f , "time", 2f, "easetype", iTween.EaseType.linear));
		}

	}

	void OnMouseDrag()
	{
		if (isDrag)
			return;
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (WoundPart.GetComponent<BoxCollider> ().bounds)) 
		{
			iTween.MoveTo (gameObject, iTween.Hash("x", BandageApply.transform.position.x, "y", BandageApply.transform.position.y,"time", 0.5f,"oncompletetarget", gameObject, "oncomplete", "ApplyBandage"));
			Pointer.SetActive (false);
			// Set at the first overlap so later drag frames and the mouse release neither fight
			// the snap tween nor send the bandage back.
			isDrag = true;
		}
	}


	//This function will be called when the bandage has been applied...Next button will tween to show the next action
	void onComplete()
	{
		if (!GameManager.Instance.isMute) 
		{
			SoundEffectHelper.Instance.StageCompletionSound ();
		}
		BaloonParticle.SetActive (true);
		ToolParticle.SetActive (true);
		iTween.MoveTo (NextButton, iTween.Hash ("x", 2.47f, "time", 0.5f,"easetype", iTween.EaseType.linear));
		iTween.MoveTo (gameObject, iTween.Hash ("x", 0f, "y", -8f, "time", 0.3f));
		Destroy (gameObject.GetComponent<DragBandage> ());
	}
}
