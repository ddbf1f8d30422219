/*
 * Lets the player drag a clamp onto a bone, then animates the clamps and bones opening and brings
 * in the tongs. Pick-up hides the clamp's mesh, shows ClampAfterPick and places Pointer on
 * BoneToEXtract. A release before the drop restores the mesh and returns the clamp to (0,
 * -4.0211). Overlap with BoneToEXtract's collider starts a 1 s move to a fixed spot, and its
 * completion calls OpenBones, which starts the clamp and bone tweens and calls onComplete
 * directly.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragClamp : MonoBehaviour 
{

	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer;

	public GameObject ClampAfterPick;

	public GameObject BoneToEXtract;
	public GameObject UpperBone;
	public GameObject LowerBone;
	public GameObject UpperClamp;
	public GameObject LowerClamp;

	public GameObject Tongs;

	public GameObject Toolparticle;
	private bool isDrag;




	void OnMouseDown()
	{
		if (!isDrag) 
		{
			Toolparticle.SetActive (false);
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			Pointer.transform.position = BoneToEXtract.transform.position;
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			ClampAfterPick.SetActive (true);
			gameObject.GetComponent<Animator> ().enabled = false;
			Pointer.SetActive (true);

		}
	}

	void OnMouseUp()
	{
		if (!isDrag) 
		{
			iTween.MoveTo (gameObject, iTween.Hash ("x", 0f, "y", -4.0211f, "time", 0.3f));
			gameObject.GetComponent<MeshRenderer> ().enabled = true;
			ClampAfterPick.SetActive (false);
			gameObject.GetComponent<Animator> ().enabled = true;
			Pointer.SetActive (false);

		}
	}

	public void OpenBones()
	{
		iTween.RotateTo (UpperClamp, iTween.Hash ("z", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
		// An angle of 355 degrees is 5 degrees short of a full turn, so the lower clamp ends 5
		// degrees below the upper clamp's 0.
		iTween.RotateTo (LowerClamp, iTween.Hash ("z", 355f, "time", 1f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(UpperBone,iTween.Hash("y", -0.6f,"time",1f,"easetype", iTween.EaseType.linear));
		iTween.MoveTo (LowerBone, iTween.Hash ("y",-1.197302f, "time", 1f, "easetype", iTween.EaseType.linear));
		onComplete ();
	}

	void OnMouseDrag()
	{
		if (isDrag)
			return;
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (BoneToEXtract.GetComponent<BoxCollider> ().bounds))
		{
			iTween.MoveTo (gameObject, iTween.Hash ("x",-0.682143f,"y",-1.024047f, "time", 1f, "easetype", iTween.EaseType.linear,"oncompletetarget", gameObject, "oncomplete", "OpenBones"));
			Pointer.SetActive (false);
			// Set with the tween so that releasing the mouse during the 1 s move does not send the
			// clamp back to its tray spot.
			isDrag = true;
		}
	}


	//This function will be called when the bones have been opened...the tongs will tween in for the next action
	void onComplete()
	{
		// Brings the tongs up to y -4 as soon as the bone tweens start.
		iTween.MoveTo (Tongs, iTween.Hash ("y",-4f, "time", 0.3f));
		Destroy (gameObject.GetComponent<DragClamp> ());
	}
}
