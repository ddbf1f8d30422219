using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragStethoscope1 : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer;
	public GameObject StethoscopeAfterPick;
	public GameObject StethoscopeAfterPick2;
	public GameObject Stethoscope2;
	public GameObject Machine;
	public GameObject Current;
	public GameObject Electrode;
	bool isDrag;
	public GameObject ToolParticle;
	// Detecting the Mouse event of the tool click
	void OnMouseDown()
	{
		if(!isDrag)
		{
			ToolParticle.SetActive(false);
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));


			// moving the Pointer to its position.
			Pointer.transform.position = new Vector3(-0.187768f,-0.868176f,-0.85f);
			// Deactivating the Sethoscope under the click.
			GetComponent<MeshRenderer>().enabled = false;
			// Activating the appeopriate Stethoscope when the clicked Event detected.
			StethoscopeAfterPick.SetActive(true);
			// Scaling the Stethoscope up while it is held.
			iTween.ScaleTo(gameObject,iTween.Hash("x",1.2f,"y",1.2f,"time",0.3f));
			//Deactivating the animator for the stethoscope.
			GetComponent<Animator>().enabled = false;
			Pointer.SetActive(true);
		}
	}

	//Detecting the Mouse event of the Click Up Detection
	void OnMouseUp()
	{
		if(!isDrag)
		{
			iTween.MoveTo(gameObject,iTween.Hash("x",0f,"y",-4.4,"time",0.3));
			iTween.ScaleTo(gameObject,iTween.Hash("x",1f,"y",1f,"time",0.3f));
			//Activating the  Sethoscope under the click.
			GetComponent<MeshRenderer>().enabled = true;
			StethoscopeAfterPick.SetActive(false);
			// Making the stethoscope animator active.
			GetComponent<Animator>().enabled = true;
		
			Pointer.SetActive(false);
		}
	}
	//Showing the animation of the electro cardio current
	public void ShowCurrentAnim()
	{
		//code for the playing the audio when electro cardiogram animator animated.
		if(!GameManager.Instance.isMute)
		{
			GetComponent<AudioSource>().enabled = true;
		}
		// The current trace sweeps to x 7.13 over 2 seconds; the machine leaves only after it
		// finishes.
		iTween.MoveTo(Current,iTween.Hash ("x",7.13f,"time",2.0f,"easetype",iTween.EaseType.linear,"oncompleteTarget",gameObject,"oncomplete","RemoveEcgMachine"));
	}

	//Code for the activation of the movement of the cardio machine when the animation of the cardio machine is end.
	public void RemoveEcgMachine()
	{
		// Only the machine tween calls onComplete, so the stage ends once the machine is off
		// screen.
		iTween.MoveTo(Machine,iTween.Hash ("x",-4.85f,"time",1.0f,"easetype",iTween.EaseType.linear,"oncompleteTarget",gameObject,"oncomplete","onComplete"));
		iTween.MoveTo(gameObject,iTween.Hash ("x",-8.0f,"time",1.0f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(Stethoscope2,iTween.Hash ("x",-8.0f,"time",1.0f,"easetype",iTween.EaseType.linear));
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
		// A drop always snaps the tool near the target, but the machine sequence starts only if
		// StethoscopeAfterPick2 is active then.
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
		{
					Pointer.SetActive(false);
				//Moving the Stethoscope to Electrode.
				iTween.MoveTo(gameObject,iTween.Hash("x",Pointer.transform.position.x+0.4f,"y",Pointer.transform.position.y-0.4f,"time",0.3));
			// The condition is just checking if the StethoscopeAfterPick2 is active or not while drag.
				if(StethoscopeAfterPick2.activeSelf)
				{
					// The machine slides in first and ShowCurrentAnim runs when it arrives,
					// chaining current, removal and completion.
					iTween.MoveTo(Machine,iTween.Hash ("x",-1.929748f,"time",1.0f,"easetype",iTween.EaseType.linear,"oncompleteTarget",gameObject,"oncomplete","ShowCurrentAnim"));
				}
				isDrag = true;
		}
	}
	// Update is called once per frame
	void Update ()
	{

	}

	//The code to be done on complete of every stages
	void onComplete()
	{
		if(!GameManager.Instance.isMute)
		{
			SoundEffectHelper.Instance.ToolCompletionSound();
		}
		// Disabling the AudioSource stops the sound ShowCurrentAnim started, whether or not mute
		// changed since.
		GetComponent<AudioSource>().enabled = false;
		ToolParticle.SetActive(true);
		iTween.MoveTo(Electrode,iTween.Hash ("x",0,"time",0.3,"easetype",iTween.EaseType.linear));
		Destroy (gameObject.GetComponent<DragStethoscope1> ());
	}
}
