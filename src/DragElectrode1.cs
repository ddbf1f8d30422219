/*
 * Handles dragging one electrode onto a marked spot, where it locks. If ElectrodeAfterPick2 is
 * already showing, it then runs an x-ray sequence through chained iTween callbacks: Machine moves,
 * ShowXrayAnim shows the x-ray, ShowXrayPointer pulses a pointer, and onComplete ends the stage.
 * isDrag locks the electrode once it lands, and isMachine makes Update fade the background in.
 * GameManager.Instance.isScene changes the pointer depth, the pulse size, which callback follows
 * the pulse, and how the stage ends.
 */
using UnityEngine;

[RequireComponent (typeof (BoxCollider))]
public class DragElectrode1 : MonoBehaviour
{
		public GameObject Pointer;
		public GameObject ElectrodeAfterPick;
		public GameObject ElectrodeAfterPick2;
		public GameObject Background;


		public GameObject Machine;
		public GameObject Xray;
		public GameObject XrayPointer;

		public GameObject NextButton;
		public GameObject ToolParticle;
		public GameObject BaloonParticle;

		private Vector3 screenPoint;
		private Vector3 offset;
		private bool isDrag;
		/// <summary>
		/// Set when the x-ray sequence starts. While it is true, Update raises the background's
		/// alpha.
		/// </summary>
		private bool isMachine;




		void OnMouseDown ()
		{
				if (!isDrag) {
						this.BaloonParticle.SetActive(false);
						ToolParticle.SetActive (false);
						screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
						offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0.0f));
			
						// The pointer's x and y are the same in both modes; its depth is 0 with
						// isScene and -0.85 without.
						if(GameManager.Instance.isScene)
							{
							Pointer.transform.position=new Vector3(-0.187768f,-0.8681761f,0.0f);
							}
						else
							{
							Pointer.transform.position=new Vector3(-0.187768f,-0.8681761f,-0.85f);
							}
						gameObject.GetComponent<MeshRenderer> ().enabled = false;
						ElectrodeAfterPick.SetActive (true);
						gameObject.GetComponent<Animator> ().enabled = false;
						Pointer.SetActive (true);
				}
		}

		void OnMouseUp ()
		{
				if (!isDrag) {
						// Returns the electrode to its rest spot (-0.7, -4.2). This is not reached
						// after a drop, because isDrag is then true.
						iTween.MoveTo (gameObject, iTween.Hash ("x", -0.7f, "y", -4.2f, "time", 0.3f));
						gameObject.GetComponent<MeshRenderer> ().enabled = true;
						ElectrodeAfterPick.SetActive (false);
						gameObject.GetComponent<Animator> ().enabled = true;
						Pointer.SetActive (false);
				}
		}
		public void ShowXrayAnim ()
		{
				Xray.SetActive (true);
				if (!GameManager.Instance.isMute) {
						SoundEffectHelper.Instance.PlayXraySound ();
				}
				// The tween that called this already ends with Machine at x -0.3, so unless
				// something else has moved it, this move acts as a 0.5 s pause before
				// ShowXrayPointer.
				iTween.MoveTo (Machine, iTween.Hash ("x", -0.3f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompleteTarget", gameObject, "oncomplete", "ShowXrayPointer"));
		}

		public void ShowXrayPointer ()
		{
				XrayPointer.SetActive (true);
				if (GameManager.Instance.isScene) {
						// With isScene the pulse names onComplete directly; otherwise it names
						// RemoveMachine, which adds a further 2 s step first.
						iTween.ScaleTo (XrayPointer, iTween.Hash ("x", 1.2f, "y",1.2f, "time", 0.3f, "easetype", iTween.EaseType.linear, "looptype",iTween.LoopType.pingPong,"oncompleteTarget",gameObject,"oncomplete","onComplete"));
				} else {
						iTween.ScaleTo (XrayPointer, iTween.Hash ("x", 0.7f, "y",0.7f,"time", 0.3f, "easetype", iTween.EaseType.linear, "looptype",iTween.LoopType.pingPong,"oncompleteTarget",gameObject,"oncomplete","RemoveMachine"));
				}
		}

		public void RemoveMachine ()
		{
				// Machine is normally already at x -0.3 here, so this mainly delays onComplete by
				// 2 s.
				iTween.MoveTo (Machine, iTween.Hash ("x", -0.3f, "time", 2.0f, "easetype", iTween.EaseType.linear, "oncompleteTarget",gameObject, "oncomplete", "onComplete"));
		}

		void OnMouseDrag ()
		{ 
				if (isDrag) {
						return;
				}
		
				Vector3 currentScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0.0f);
				Vector3 currentPosition = Camera.main.ScreenToWorldPoint (currentScreenPoint) + offset;
				transform.position = currentPosition;
				// The drop test compares this object's own bounds with the pointer's. If
				// ElectrodeAfterPick2 is inactive, the electrode just locks in place and this
				// script starts nothing more.
				if (GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds)) {
						Pointer.SetActive (false);
						iTween.MoveTo (gameObject, iTween.Hash ("x", -0.7f, "y", -1.2f, "time", 0.3f));
						if (ElectrodeAfterPick2.activeSelf) {
								iTween.MoveTo (Machine, iTween.Hash ("x", -0.3f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompleteTarget", gameObject, "oncomplete", "ShowXrayAnim"));
								isMachine = true;
						}
						isDrag = true;
				}
		}

		void Update ()
		{
				if(isMachine)
				{
						// Adds 0.01 alpha per frame, so going from 0 to 1 takes 100 frames, and
						// the time in seconds depends on the frame rate. RGB is forced to white.
						if (Background.GetComponent<tk2dSprite> ().color.a < 1.0f) {
								Background.GetComponent<tk2dSprite> ().color = new Color (1.0f, 1.0f, 1.0f, Background.GetComponent<tk2dSprite>().color.a + 0.01f);
						}
				}

		}
		void onComplete ()
		{
				if (!GameManager.Instance.isMute) {
						SoundEffectHelper.Instance.StageCompletionSound ();
				}
				// With isScene only NextButton slides in. Otherwise Background is hidden, the
				// machine and both electrodes are sent to x -8, and isXrayDone is set.
				if(GameManager.Instance.isScene)
						{
						iTween.MoveTo (NextButton, iTween.Hash ("x", 2.47f, "time", 0.5f, "easetype", iTween.EaseType.linear));
						}
				else
						{
						Background.SetActive(false);
						iTween.MoveTo(Machine,iTween.Hash("x",-8.0f,"time",1f,"easetype",iTween.EaseType.linear));
						iTween.MoveTo(gameObject,iTween.Hash("x",-8.0f,"time",1f,"easetype",iTween.EaseType.linear));
						iTween.MoveTo(ElectrodeAfterPick2,iTween.Hash("x",-8.0f,"time",1f,"easetype",iTween.EaseType.linear));
						GameManager.Instance.isXrayDone=true;
						iTween.MoveTo (NextButton, iTween.Hash ("x", 2.47f, "time", 0.5f, "easetype", iTween.EaseType.linear));
						}
				this.BaloonParticle.SetActive(true);
				ToolParticle.SetActive (true);
				// Removes only this script; tweens already started on the GameObject keep running.
				Destroy (gameObject.GetComponent<DragElectrode1> ());
		}
}
