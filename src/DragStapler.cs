/*
 * Runs the stapler step. Pressing enlarges the stapler and turns it 90 degrees. Dragging moves it
 * with the cursor. When its box collider meets Rib's, it glides onto StaplerAnim, then
 * StartStaplerAnim hides it, reveals the pins and raises the animation for three seconds.
 * onComplete then ends the stage and slides in NextButton.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragStapler : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer;
	public GameObject StaplerAnim;
	public GameObject Rib;
	public GameObject pins;
	public GameObject NextButton;
	public GameObject ToolParticle;
	public GameObject BaloonParticle;
	bool isDrag;
	// Detecting the Mouse event of the tool click
	void OnMouseDown()
	{
		if(!isDrag)
		{
			ToolParticle.SetActive(false);
			BaloonParticle.SetActive(false);
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));


			iTween.ScaleTo(gameObject,iTween.Hash("x",1.2f,"y",1.2f,"time",0.3f));
			iTween.RotateTo(gameObject,iTween.Hash("z",90f,"time",0.3f));
			GetComponent<Animator>().enabled = false;
			Pointer.SetActive(true);
		}
	}


	//Detecting the Mouse event of the Click Up Detection
	void OnMouseUp()
	{
		if(!isDrag)
		{
			iTween.ScaleTo(gameObject,iTween.Hash("x",1f,"y",1f,"time",0.3f));
			iTween.MoveTo(gameObject,iTween.Hash("x",0,"y",-4.3,"time",0.3));
			iTween.RotateTo(gameObject,iTween.Hash("z",0f,"time",0.3f));
			GetComponent<Animator>().enabled = true;
			Pointer.SetActive(false);
		}
	}
	//Starting the animation of the Stapler when pins are appling with stapler
	public void 	StartStaplerAnim()
	{
		// Activating the Stapler Anim
		StaplerAnim.SetActive(true);
		// Deactivating the Stapler 
		GetComponent<MeshRenderer>().enabled = false;
		// Every child of pins is activated together with its descendants.
		for(int i=0;i<pins.transform.childCount;i++)
		{
			pins.transform.GetChild(i).gameObject.SetActiveRecursively(true);
		}
		// The callback targets this object, so this script's onComplete runs once the 0.7 rise
		// ends.
		iTween.MoveTo(StaplerAnim,iTween.Hash("y",StaplerAnim.transform.position.y+0.7f,"time",3f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));
	}
	// Code for the drag of the Stapler
	void OnMouseDrag()
	{
		if(isDrag)
		{
			return;
		}
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		// The target is Rib's collider; Pointer is only shown as a hint.
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(Rib.GetComponent<BoxCollider>().bounds))
		{
			iTween.MoveTo(gameObject,iTween.Hash("x",StaplerAnim.transform.position.x,"y",StaplerAnim.transform.position.y,"time",0.5, "easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","StartStaplerAnim"));
			//Deactivating the Point item.
			Pointer.SetActive(false);
			// isDrag is never cleared, so after the hit every mouse handler does nothing; this
			// keeps OnMouseUp's return tween from cancelling the glide.
			isDrag = true;
			return;
		}

	}

	//Code for the next button Activation and Removal of the tools and staplers.
	void onComplete()
	{
		if(!GameManager.Instance.isMute)
		{
			SoundEffectHelper.Instance.StageCompletionSound();
		}
		BaloonParticle.SetActive(true);
		ToolParticle.SetActive(true);
		// The animation's Animator is stopped before it is moved off screen.
		StaplerAnim.GetComponent<Animator>().enabled = false;
		iTween.MoveTo(gameObject,iTween.Hash ("x",-8.0f,"time",0.3f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(StaplerAnim,iTween.Hash ("x",-8.0f,"time",0.3f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(NextButton,iTween.Hash ("x",2.47f,"time",0.5f,"easetype",iTween.EaseType.linear));
		// Removing the script ends all input handling for the stapler.
		Destroy (gameObject.GetComponent<DragStapler> ());
	}

}
