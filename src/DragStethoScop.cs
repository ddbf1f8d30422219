using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragStethoScop : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer;
	public GameObject StethoScop;
	public GameObject NextButton;
	public GameObject StethoScopAfterPick;
	bool isDrag;
	public GameObject ToolParticle;
	public GameObject BaloonParticle;
	// Detecting the Mouse event of the tool click
	void OnMouseDown()
	{
		// isDrag never resets after a drop, so the stethoscope works once.
		if(!isDrag)
		{
			ToolParticle.SetActive(false);
			BaloonParticle.SetActive(false);
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));


			// Moving the pointer to its position.
			Pointer.transform.position = new Vector3(-0.2248728f,0.6563935f,0f);
			// Deactivating the Old Stethoscope.
			GetComponent<MeshRenderer>().enabled = false;
			// Activating the picked Stethoscope when tool clicked.
			StethoScopAfterPick.SetActive(true);
			//Deactivating the animator of the Old Stethoscope when tap event.
			GetComponent<Animator>().enabled = false;
			// Activating the pointer.
			Pointer.SetActive(true);
		}
	}

	//Detecting the Mouse Click-Up Event detection
	void OnMouseUp()
	{
		if(!isDrag)
		{
			// A missed drop sends the tool back to x 1.05, its start slot beside the other tools.
			iTween.MoveTo(gameObject,iTween.Hash("x",1.05,"y",-4.0211,"time",0.3));
			//Activating the old Stethoscope the the click up Event caught.
			GetComponent<MeshRenderer>().enabled = true;
			// Deactivating the picked stethoscope
			StethoScopAfterPick.SetActive(false);
			// Activating the animator of the old stethoscope when the click-up event activated.
			GetComponent<Animator>().enabled = true;
			// Pointer Item is also deactivated.
			Pointer.SetActive(false);
		}
	}

	// Code for the drag of the Stethoscope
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
			//Deactivating the Point item.
			Pointer.SetActive(false);
			//Scaling and Activation of the appropriate Stethoscope 
			StethoScop.SetActive(true);
			isDrag = true;
			// The tool shrinks to nothing while StethoScop shows the placed version; onComplete
			// runs after the shrink.
			iTween.ScaleTo(gameObject,iTween.Hash("x",0,"y",0,"time",0.5,"oncompletetarget",gameObject,"oncomplete","onComplete"));

		}


	}


	//code for the next button activation and also the Deactivation of other Tools.
	void onComplete()
	{
		if(!GameManager.Instance.isMute)
		{
			SoundEffectHelper.Instance.StageCompletionSound();
		}
		BaloonParticle.SetActive(true);
		ToolParticle.SetActive(true);
		// NextButton slides in to x 2.47, as in the stapler stage.
		iTween.MoveTo(NextButton,iTween.Hash ("x",2.47,"time",0.5,"easetype",iTween.EaseType.linear));
		Destroy (gameObject.GetComponent<DragStethoScop> ());
	}



}
