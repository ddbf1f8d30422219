using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragShirt : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Shirt;
	public GameObject Pointer;
	public GameObject Mask;
	public GameObject ShirtAfterPick;
	bool isDrag;
	public GameObject ToolParticle;
	// Detecting the Mouse event of the tool click
	void OnMouseDown()
	{
		// isDrag turns true on a drop and never resets, so the shirt works once.
		if(!isDrag)
		{
			ToolParticle.SetActive(false);
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));

			// Moving the pointer to its position.
			Pointer.transform.position = new Vector3(-0.31f,-0.28f,0f);;
			// Deactivating the Shirt under the click.
			GetComponent<MeshRenderer>().enabled = false;
			// Shirt tool with under glass white mask.
			ShirtAfterPick.SetActive(true);
			// Making the animator deactivated.
			GetComponent<Animator>().enabled = false;
			// Activating the pointer
			Pointer.SetActive(true);
		}
	}

	//Detecting the Mouse event of the Click Up Detection
	void OnMouseUp()
	{
		if(!isDrag)
		{
			// Moving the tool back to its starting point.
			iTween.MoveTo(gameObject,iTween.Hash("x",-1.110303,"y",-4.0211,"time",0.3));
			//Activating the shirt when click-up event is recognized.
			GetComponent<MeshRenderer>().enabled = true;
			// Removing the Shirt tool with white glass mask.
			ShirtAfterPick.SetActive(false);
			// Activating the animator for the sake of animation under the click-up event.
			GetComponent<Animator>().enabled = true;
			// Pointer Item is also deactivated when the click-up event is caught.
			Pointer.SetActive(false);
		}
	}

	// Code for the shirt drag
	void OnMouseDrag()
	{
		if(isDrag)
		{
			return;
		}
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
		{
			// Scaling to zero hides the tool while Shirt appears on the patient; onComplete runs
			// when the shrink ends.
			iTween.ScaleTo(gameObject,iTween.Hash("x",0f,"y",0f,"time",0.5f,"oncompletetarget",gameObject,"oncomplete","onComplete"));
			Shirt.SetActive(true);
			Pointer.SetActive(false);
			isDrag = true;
		}


	}

	// Code to activate the animator of the old children below the mask 
	void onComplete()
	{
		if(!GameManager.Instance.isMute)
		{
			SoundEffectHelper.Instance.ToolCompletionSound();
		}
		ToolParticle.SetActive(true);
		// Mask's animator and collider are turned on only now, so the next stage cannot start
		// before the shirt is on.
		Mask.GetComponent<Animator>().enabled = true;
		Mask.GetComponent<BoxCollider>().enabled = true;
		Destroy (gameObject.GetComponent<DragShirt> ());
	}
}
