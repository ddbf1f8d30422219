/*
 * Runs the same drag-and-x-ray flow as DragElectrode1, for a second spot. The electrode is dropped
 * on Pointer and locks; if ElectrodeAfterPick2 is active, it then runs Machine → ShowXrayAnim →
 * ShowXrayPointer → RemoveMachine → onComplete, while Update fades the background in. Unlike
 * DragElectrode1, the pulse always leads to RemoveMachine, the rest x on release depends on
 * isScene, and onComplete clears the scene to x -8 in both modes.
 */
using UnityEngine;

[RequireComponent (typeof (BoxCollider))]
public class DragElectrode2 : MonoBehaviour
{
		public GameObject Pointer;
		public GameObject ElectrodeAfterPick;
		public GameObject Background;
		public GameObject ElectrodeAfterPick2;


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
							Pointer.transform.position=new Vector3(0.6686892f,-0.7871631f,0.0f);
							}
						else
							{
							Pointer.transform.position=new Vector3(0.6686892f,-0.7871631f,-0.85f);
							}
						gameObject.GetComponent<MeshRenderer> ().enabled = false;
						ElectrodeAfterPick.SetActive (true);
						gameObject.GetComponent<Animator> ().enabled = false;
						Pointer.SetActive (true);
				}
		}

		void OnMouseUp ()
		{
				// Skipped once the electrode has dropped, so a release then does not pull it back.
				if (!isDrag) {
						// The rest x is 1.5 with isScene and 1.1 without, both at y -4.4.
						if(GameManager.Instance.isScene)
								{
								iTween.MoveTo (gameObject, iTween.Hash ("x", 1.5f, "y", -4.4f, "time", 0.3f));
								}
						else
								{
								iTween.MoveTo (gameObject, iTween.Hash ("x", 1.1f, "y", -4.4f, "time", 0.3f));
								}
						gameObject.GetComponent<MeshRenderer> ().enabled = true;
						ElectrodeAfterPick.SetActive (false);
						gameObject.GetComponent<Animator> ().enabled = true;
						Pointer.SetActive (false);
				}
		}


		public void ShowXrayPointer ()
		{
				// Both modes go on to RemoveMachine; only the pulse scale differs, 1.2 against
				// 0.7.
				XrayPointer.SetActive (true);
				if (GameManager.Instance.isScene) {
						iTween.ScaleTo (XrayPointer, iTween.Hash ("x", 1.2f, "y",1.2f, "time", 0.3f, "easetype", iTween.EaseType.linear, "looptype",iTween.LoopType.pingPong,"oncompleteTarget",gameObject,"oncomplete","RemoveMachine"));
				} else {
						iTween.ScaleTo (XrayPointer, iTween.Hash ("x", 0.7f, "y",0.7f,"time", 0.3f, "easetype", iTween.EaseType.linear, "looptype",iTween.LoopType.pingPong,"oncompleteTarget",gameObject,"oncomplete","RemoveMachine"));
				}
		}

		public void RemoveMachine ()
		{
				// Machine is normally already at x -0.3 from the earlier moves, so this mainly
				// delays onComplete by 2 s.
				iTween.MoveTo (Machine, iTween.Hash ("x", -0.3f, "time", 2.0f, "easetype", iTween.EaseType.linear, "oncompleteTarget",gameObject, "oncomplete", "onComplete"));
		}

		public void ShowXrayAnim ()
		{
				if (!GameManager.Instance.isMute) {
						SoundEffectHelper.Instance.PlayXraySound ();
				}
				Xray.SetActive (true);
				// Same as the earlier moves: a 0.5 s move to x -0.3, after which iTween calls
				// ShowXrayPointer by its string name, so renaming that method breaks the chain.
				iTween.MoveTo (Machine, iTween.Hash ("x", -0.3f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompleteTarget", gameObject, "oncomplete", "ShowXrayPointer"));
		}



		void OnMouseDrag ()
		{ 
				if (isDrag) {
						return;
				}
		
				Vector3 currentScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0.0f);
				Vector3 currentPosition = Camera.main.ScreenToWorldPoint (currentScreenPoint) + offset;
				transform.position = currentPosition;
				// The drop test compares this object's own bounds with the pointer's. On a hit the
				// electrode snaps to (1.0, -1) and isDrag locks it.
				if (GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds)) {
						Pointer.SetActive (false);
						iTween.MoveTo (gameObject, iTween.Hash ("x", 1.0f, "y", -1f, "time", 0.3f ));
						// The x-ray sequence starts only if ElectrodeAfterPick2 is already active;
						// otherwise this script starts nothing more.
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
				// The particles are switched on before the mode branch, so they show in both
				// modes.
				this.BaloonParticle.SetActive(true);
				ToolParticle.SetActive (true);
						// Both branches hide Background and send Machine, this object and
						// ElectrodeAfterPick2 to x -8. Only the branch without isScene sets
						// isXrayDone.
						if(GameManager.Instance.isScene)
						{
							Background.SetActive(false);
							iTween.MoveTo(Machine,iTween.Hash("x",-8.0f,"time",1f,"easetype",iTween.EaseType.linear));
							iTween.MoveTo(gameObject,iTween.Hash("x",-8.0f,"time",1f,"easetype",iTween.EaseType.linear));
							iTween.MoveTo(ElectrodeAfterPick2,iTween.Hash("x",-8.0f,"time",1f,"easetype",iTween.EaseType.linear));
							iTween.MoveTo(NextButton,iTween.Hash("x",2.47f,"time",0.5f,"easetype",iTween.EaseType.linear));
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

				// Removes only this script, which also stops Update's fade; the tweens already
				// started keep running.
				Destroy (gameObject.GetComponent<DragElectrode2> ());
		}
}
