using UnityEngine;

/// <summary>
/// Unity drag drops one screw at a time; count indexes the slot child of ScrewAfterPlacing the
/// pointer marks, advanced only in OpenDrag after each placement animation.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class DragScrew : MonoBehaviour
{

	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject ScrewAfterPlacing;
	public GameObject Pointer;
	public GameObject ScrewAfterPick;
	public GameObject ScrewDriver;
	bool isDrag;
	bool iscollide;
	int count = 0;

	public GameObject ToolParticle;
	//Detecting the Mouse Event of the tool clicked state and making the boolean values false
	void OnMouseDown()
	{
		// iscollide stays true from a successful drop until OpenDrag, so clicks during the snap
		// and slide-in animations are ignored.
		if(!iscollide)
		{
			ToolParticle.SetActive(false);
			isDrag = false;
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			// The offset keeps the grab point under the cursor, so the screw does not jump its
			// centre to the mouse on the first drag frame.
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));

			// Move the pointer to its position under the inactive area.
			Pointer.transform.position = new Vector3(-0.31f,-0.28f,0f);;
			// Deactivating the Screw when clicked.
			GetComponent<MeshRenderer>().enabled = false;
			// Activating the Screw with bolt and sun glass when clicked and the screw is dragged.
			ScrewAfterPick.SetActive(true);
			//Deactivating the animator
			GetComponent<Animator>().enabled = false;
			// Moving the pointer to its position.
			Pointer.transform.position = ScrewAfterPlacing.transform.GetChild(count).gameObject.transform.position;
			// Activation of the pointer when tool clicked.
			Pointer.SetActive(true);
		}
	}
	//Detecting the Mouse Event of Click Up
	void OnMouseUp()
	{
		// Releasing before reaching the pointer sends the screw back to its start; after a hit
		// iscollide blocks this so the snap animation is not overridden.
		if(!iscollide)
		{
			// Moving the Gameobject to the starting point
			iTween.MoveTo(gameObject,iTween.Hash("x",0,"y",-4.0211,"time",0.3));
			//Activating the screw when click-up event caught.
			GetComponent<MeshRenderer>().enabled = true;
			// Deactivating the Screw with bolt and sun glass .
			ScrewAfterPick.SetActive(false);
			//enabling the the animator below the tool when the click up event is detected
			GetComponent<Animator>().enabled = true;
			Pointer.SetActive(false);
		}
	}
	//Setting the position under the white glass image after last screw is placed
	public void setGameobjectScale()
	{
		//The following has been done because the third and second screw backside image is opposite to first and fourth
		if(count <= 2)
		{
			// The screws for slots 1 and 2 come mirrored, the one for slot 3 as the first.
			float side = count < 2 ? -1f : 1f;
			gameObject.GetComponent<tk2dSprite>().scale = new Vector3(side,1f,1f);
			ScrewAfterPick.GetComponent<tk2dSprite>().scale = new Vector3(side,1f,1f);
		}
		// Undoes the 0.5 scale from the drop so the next screw enters at full size from below the
		// screen.
		gameObject.transform.localScale = new Vector3(1f,1f,1f);
		gameObject.transform.position = new Vector3(0,-8f,0f);
		// With four slot children, slots 0 to 2 bring a fresh screw back, and slot 3 ends the tool
		// without calling OpenDrag.
		if(count < ScrewAfterPlacing.transform.childCount-1)
		{
			iTween.MoveTo(gameObject,iTween.Hash("x",0,"y",-4,"time",0.5,"oncompletetarget",gameObject,"oncomplete","OpenDrag"));
			ScrewAfterPlacing.transform.GetChild(count).gameObject.SetActive(true);

		}else 
		{
			ScrewAfterPlacing.transform.GetChild(count).gameObject.SetActive(true);
			onComplete();
		}
	}

	//Opening drag when the animation is completed.
	public void OpenDrag()
	{
		iscollide = false;
		GetComponent<Animator>().enabled = true;
		// Advancing count here, after the slide-in, keeps OnMouseDown pointing at the next empty
		// slot; advancing earlier would skip slots.
		count = count+1;
	}

	// Code is for the drag of the tool
	void OnMouseDrag()
	{
		if(isDrag)
		{
			return;
		}
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		// The first frame the collider touches the pointer, the screw is handed to iTween, and
		// isDrag stops further drag moves fighting the tween.
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
		{
			iTween.ScaleTo(gameObject,iTween.Hash("x",0.5,"y",0.5,"time",0.5,"easetype",iTween.EaseType.linear));
			iTween.MoveTo(gameObject,iTween.Hash("x",Pointer.transform.position.x,"y",Pointer.transform.position.y,"time",0.5, "easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","setGameobjectScale"));
			Pointer.SetActive(false);
			if(!GameManager.Instance.isMute)
			{
				SoundEffectHelper.Instance.ScrewPlacingSound();
			}
			iscollide = true;
			isDrag = true;
			return;
		}

	}

	//Enableling the next tool
	void onComplete()
	{
		if(!GameManager.Instance.isMute)
		{
			SoundEffectHelper.Instance.ToolCompletionSound();
		}
		ToolParticle.SetActive(true);
		iTween.MoveTo(ScrewDriver,iTween.Hash ("x",0,"y",-4.0f,"time",0.3));
		iTween.MoveTo(gameObject,iTween.Hash ("x",-1.110303,"y",-8,"time",0.3));
		// Removing this component ends all mouse handling for the screw while its object stays on
		// screen.
		Destroy (gameObject.GetComponent<DragScrew> ());
	}

}
