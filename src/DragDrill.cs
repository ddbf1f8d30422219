/*
 * Runs a six-step drag exercise: the object is picked up, dragged onto one hole child of
 * DrillHoles at a time, and on contact it drops into place while the hole grows and Tray slides.
 * It then returns to its rest spot and the step counter advances. The counter count picks the
 * target child in OnMouseDown, OnMouseDrag and GoBackToPosition alike, so count 1 targets child 0
 * and count 6 targets child 5. After a hit, control runs through iTween completion callbacks:
 * Tray's tween calls GoBackToPosition, whose return tween calls OpenDrag on steps 1 to 5 or
 * onComplete on step 6. The flags isDrag and iscollide shut out mouse handling while that chain
 * runs.
 */
using UnityEngine;

[RequireComponent (typeof (BoxCollider))]
public class DragDrill : MonoBehaviour
{
		/// <summary>
		/// Shown in place of this object's own mesh while it is held. Its BoxCollider, not this
		/// object's, is what gets tested against the holes.
		/// </summary>
		public GameObject DrillAfterPick;
		/// <summary>
		/// Marker placed on the current target hole at pick-up, and hidden on release or on a hit.
		/// </summary>
		public GameObject Pointer;
		/// <summary>
		/// Needs at least six children, each with a BoxCollider. The child at index count - 1 is
		/// the current target.
		/// </summary>
		public GameObject DrillHoles;
		public GameObject Rod;
		public GameObject Tray;
		public GameObject ToolParticle;


		private Vector3 screenPoint;
		private Vector3 offset;
		/// <summary>
		/// Set on a hit so that OnMouseDrag stops moving the object with the cursor while the
		/// tweens run. Only the next OnMouseDown clears it.
		/// </summary>
		private bool isDrag;
		/// <summary>
		/// True from a hit until OpenDrag runs, so pick-up and release are ignored while the drill
		/// animates. On the sixth step this class does not clear it.
		/// </summary>
		private bool iscollide;
		/// <summary>
		/// Step number from 1 to 6, raised only by OpenDrag in this class. A value outside 1..6
		/// matches no branch, so no hole is pointed at or tested.
		/// </summary>
		int count=1;



		void OnMouseDown ()
		{
				if (!iscollide) {
						ToolParticle.SetActive (false);
						isDrag=false;
						// Audio is enabled only when not muted, but OnMouseUp and GoBackToPosition
						// disable it either way.
						if (!GameManager.Instance.isMute) {
								gameObject.GetComponent<AudioSource> ().enabled = true;
						}
						screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
						// The offset keeps the grab point under the cursor. It is the object
						// position minus the mouse's world point, and OnMouseDrag adds it back.
						offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0.0f));
			
						gameObject.GetComponent<MeshRenderer> ().enabled = false;
						DrillAfterPick.SetActive (true);
						gameObject.GetComponent<Animator> ().enabled = false;

						// Puts the pointer on the current step's hole; for example, count 4 uses
						// child 3.
						if (count == 1) {
								Pointer.transform.position = DrillHoles.transform.GetChild (0).gameObject.transform.position;
								Pointer.SetActive (true);
						}
						if (count == 2) {
								Pointer.transform.position = DrillHoles.transform.GetChild (1).gameObject.transform.position;
								Pointer.SetActive (true);
						}
						if (count == 3) {
								Pointer.transform.position = DrillHoles.transform.GetChild (2).gameObject.transform.position;
								Pointer.SetActive (true);
						}
						if (count == 4) {
								Pointer.transform.position = DrillHoles.transform.GetChild (3).gameObject.transform.position;
								Pointer.SetActive (true);
						}
						if (count == 5) {
								Pointer.transform.position = DrillHoles.transform.GetChild (4).gameObject.transform.position;
								Pointer.SetActive (true);
						}
						if (count == 6) {
								Pointer.transform.position = DrillHoles.transform.GetChild (5).gameObject.transform.position;
								Pointer.SetActive (true);
						}
				}

		}

		void OnMouseUp ()
		{
				// Skipped after a hit, so letting go of the mouse does not cancel the snap-to-hole
				// and return tweens.
				if (!iscollide) {
						// Snaps back to the rest spot (0, -4.0211), the same spot GoBackToPosition
						// returns to, and undoes the pick-up visuals.
						iTween.MoveTo (gameObject, iTween.Hash ("x", 0.0f, "y", -4.0211f, "time", 0.3f));
						gameObject.GetComponent<AudioSource> ().enabled = false;
						gameObject.GetComponent<MeshRenderer> ().enabled = true;
						DrillAfterPick.SetActive (false);
						gameObject.GetComponent<Animator> ().enabled = true;
						Pointer.SetActive (false);
				}
		}
		/// <summary>
		/// Runs when the Tray tween started by a hit completes. On steps 1 to 5 it returns the
		/// drill to rest, and only after that does OpenDrag unlock input and advance count. Step 6
		/// instead sends the drill to x -8 and finishes through onComplete. Example: a hit on step
		/// 2 waits 2 s for Tray, then 0.3 s for the return, and then count becomes 3.
		/// </summary>
		public void GoBackToPosition ()
		{
				
				gameObject.GetComponent<AudioSource> ().enabled = false;

				if (count == 1) {
						DrillHoles.transform.GetChild (0).gameObject.SetActive (true);
						// iTween calls OpenDrag by its string name when the move ends, so renaming
						// that method breaks the step chain.
						iTween.MoveTo (gameObject, iTween.Hash ("x", 0.0f, "y", -4.0211f, "time", 0.3f, "oncompletetarget", gameObject, "oncomplete", "OpenDrag"));
						gameObject.GetComponent<MeshRenderer> ().enabled = true;
						DrillAfterPick.SetActive (false);
						gameObject.GetComponent<Animator> ().enabled = true; 
				}
				if (count == 2) {
						DrillHoles.transform.GetChild (1).gameObject.SetActive (true);
						iTween.MoveTo (gameObject, iTween.Hash ("x", 0.0f, "y", -4.0211f, "time", 0.3f, "oncompletetarget", gameObject, "oncomplete", "OpenDrag"));
						gameObject.GetComponent<MeshRenderer> ().enabled = true;
						DrillAfterPick.SetActive (false);
						gameObject.GetComponent<Animator> ().enabled = true; 
				}
				if (count == 3) {
						DrillHoles.transform.GetChild (2).gameObject.SetActive (true);
						iTween.MoveTo (gameObject, iTween.Hash ("x", 0.0f, "y", -4.0211f, "time", 0.3f, "oncompletetarget", gameObject, "oncomplete", "OpenDrag"));
						gameObject.GetComponent<MeshRenderer> ().enabled = true;
						DrillAfterPick.SetActive (false);
						gameObject.GetComponent<Animator> ().enabled = true; 
				}
				if (count == 4) {
						DrillHoles.transform.GetChild (3).gameObject.SetActive (true);
						iTween.MoveTo (gameObject, iTween.Hash ("x", 0.0f, "y", -4.0211f, "time", 0.3f, "oncompletetarget", gameObject, "oncomplete", "OpenDrag"));
						gameObject.GetComponent<MeshRenderer> ().enabled = true;
						DrillAfterPick.SetActive (false);
						gameObject.GetComponent<Animator> ().enabled = true; 
				}
				if (count == 5) {
						DrillHoles.transform.GetChild (4).gameObject.SetActive (true);
						iTween.MoveTo (gameObject, iTween.Hash ("x", 0.0f, "y", -4.0211f, "time", 0.3f, "oncompletetarget", gameObject, "oncomplete", "OpenDrag"));
						gameObject.GetComponent<MeshRenderer> ().enabled = true;
						DrillAfterPick.SetActive (false);
						gameObject.GetComponent<Animator> ().enabled = true; 
				}
				if (count == 6) {
					DrillHoles.transform.GetChild (5).gameObject.SetActive (true);
						// On the last step OpenDrag is not called, so count stays 6 and iscollide
						// stays true while onComplete ends the exercise.
						iTween.MoveTo (gameObject, iTween.Hash ("x", -8.0f, "time", 0.3f, "easetype", iTween.EaseType.linear, "oncompletetarget",gameObject, "oncomplete", "onComplete"));
						gameObject.GetComponent<MeshRenderer> ().enabled = true;
						DrillAfterPick.SetActive (false);
						gameObject.GetComponent<Animator> ().enabled = true; 
				}
		}
		/// <summary>
		/// Runs at the end of the return tween. count must advance here, after the drill is back,
		/// because OnMouseDown and OnMouseDrag read it to pick the next hole.
		/// </summary>
		public  void OpenDrag()
		{
				iscollide=false;
				count=count+1;
		}

		void OnMouseDrag ()
		{
				if (isDrag) {
						return;
				}
		
				Vector3 currentScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0.0f);
				// Moves the object with the cursor, using the grab offset from OnMouseDown.
				Vector3 currentPosition = Camera.main.ScreenToWorldPoint (currentScreenPoint) + offset;
				transform.position = currentPosition;
				// Tests the world-space bounding boxes of DrillAfterPick and the current hole. On
				// a hit, the hole is shown and grows from scale 0 to 1 in x and y over 2 s. The
				// drill snaps beside it at hole x + 0.85 and y - 0.3, and Tray's 2 s move leads to
				// GoBackToPosition.
				if (count == 1) {
						if (DrillAfterPick.GetComponent<BoxCollider> ().bounds.Intersects (DrillHoles.transform.GetChild (0).GetComponent<BoxCollider> ().bounds)) {
								Pointer.SetActive (false);
								DrillHoles.transform.GetChild (0).gameObject.SetActive (true);
								DrillHoles.transform.GetChild (0).gameObject.transform.localScale=new Vector3 (0, 0, 0); 
								iTween.MoveTo (gameObject, iTween.Hash ("x", DrillHoles.transform.GetChild (0).gameObject.transform.position.x+ 0.85f, "y", DrillHoles.transform.GetChild (0).gameObject.transform.position.y - 0.3f, "time", 0.3f)); 
								iTween.ScaleTo (DrillHoles.transform.GetChild (0).gameObject, iTween.Hash ("x", 1.0f, "y", 1.0f, "time", 2, "easetype", iTween.EaseType.linear)); 
								iTween.MoveTo (Tray, iTween.Hash ("x", 0.0f, "y",-4.09f , "time", 2, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "GoBackToPosition"));
								// Both flags lock input: isDrag stops this handler from moving the
								// object, and iscollide blocks pick-up and release until OpenDrag
								// runs.
								isDrag = true;
								iscollide = true;
						}
				}
				// Steps 2 to 6 repeat step 1 with the next child index. The statements come in a
				// different order, but all run in the same frame.
				if (count == 2) {
						if (DrillAfterPick.GetComponent<BoxCollider> ().bounds.Intersects (DrillHoles.transform.GetChild (1).GetComponent<BoxCollider> ().bounds)) {
								DrillHoles.transform.GetChild (1).gameObject.SetActive (true);
								DrillHoles.transform.GetChild (1).gameObject.transform.localScale=new Vector3 (0, 0, 0); 
								iTween.MoveTo (gameObject, iTween.Hash ("x", DrillHoles.transform.GetChild (1).gameObject.transform.position.x+ 0.85f, "y", DrillHoles.transform.GetChild (1).gameObject.transform.position.y - 0.3f, "time", 0.3f)); 
								iTween.ScaleTo (DrillHoles.transform.GetChild (1).gameObject, iTween.Hash ("x", 1.0f, "y", 1.0f, "time", 2, "easetype", iTween.EaseType.linear)); 
								Pointer.SetActive (false);
								iTween.MoveTo (Tray, iTween.Hash ("x", 0.0f, "y", -4.09f, "time", 2, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "GoBackToPosition"));
								isDrag = true;
								iscollide = true;
						
						}
				}
				if (count == 3) {
						if (DrillAfterPick.GetComponent<BoxCollider> ().bounds.Intersects (DrillHoles.transform.GetChild (2).GetComponent<BoxCollider> ().bounds)) {
								iTween.MoveTo (gameObject, iTween.Hash ("x", DrillHoles.transform.GetChild (2).gameObject.transform.position.x+ 0.85f, "y", DrillHoles.transform.GetChild (2).gameObject.transform.position.y - 0.3f, "time", 0.3f)); 
								DrillHoles.transform.GetChild (2).gameObject.SetActive (true);
								DrillHoles.transform.GetChild (2).gameObject.transform.localScale=new Vector3 (0, 0, 0); 
								iTween.ScaleTo (DrillHoles.transform.GetChild (2).gameObject, iTween.Hash ("x", 1.0f, "y", 1.0f, "time", 2, "easetype", iTween.EaseType.linear)); 
								Pointer.SetActive (false);
								iTween.MoveTo (Tray, iTween.Hash ("x", 0.0f, "y", -4.09f, "time", 2, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "GoBackToPosition"));
								isDrag = true;
								iscollide = true;

						}
				}
				if (count == 4) {
						if (DrillAfterPick.GetComponent<BoxCollider> ().bounds.Intersects (DrillHoles.transform.GetChild (3).GetComponent<BoxCollider> ().bounds)) {
								iTween.MoveTo (gameObject, iTween.Hash ("x", DrillHoles.transform.GetChild (3).gameObject.transform.position.x+ 0.85f, "y", DrillHoles.transform.GetChild (3).gameObject.transform.position.y - 0.3f, "time", 0.3f)); 
								DrillHoles.transform.GetChild (3).gameObject.SetActive (true);
								DrillHoles.transform.GetChild (3).gameObject.transform.localScale=new Vector3 (0, 0, 0);  
								iTween.ScaleTo (DrillHoles.transform.GetChild (3).gameObject, iTween.Hash ("x", 1.0f, "y", 1.0f, "time", 2, "easetype", iTween.EaseType.linear)); 
								Pointer.SetActive (false);
								iTween.MoveTo (Tray, iTween.Hash ("x", 0.0f, "y", -4.09f, "time", 2, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "GoBackToPosition"));
								isDrag = true;
								iscollide = true;

						}
				}
				if (count == 5) {
						if (DrillAfterPick.GetComponent<BoxCollider> ().bounds.Intersects (DrillHoles.transform.GetChild (4).GetComponent<BoxCollider> ().bounds)) {
								iTween.MoveTo (gameObject, iTween.Hash ("x", DrillHoles.transform.GetChild (4).gameObject.transform.position.x+ 0.85f, "y", DrillHoles.transform.GetChild (4).gameObject.transform.position.y - 0.3f, "time", 0.3f));
								DrillHoles.transform.GetChild (4).gameObject.SetActive (true);
								DrillHoles.transform.GetChild (4).gameObject.transform.localScale=new Vector3 (0, 0, 0); 
								iTween.ScaleTo (DrillHoles.transform.GetChild (4).gameObject, iTween.Hash ("x", 1.0f, "y", 1.0f, "time", 2, "easetype", iTween.EaseType.linear));
								Pointer.SetActive (false);
								iTween.MoveTo (Tray, iTween.Hash ("x", 0.0f, "y", -4.09f, "time", 2, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "GoBackToPosition"));
								isDrag = true;
								iscollide = true;
						}
				}
				if (count == 6) {
						if (DrillAfterPick.GetComponent<BoxCollider> ().bounds.Intersects (DrillHoles.transform.GetChild (5).GetComponent<BoxCollider> ().bounds)) {
								iTween.MoveTo (gameObject, iTween.Hash ("x", DrillHoles.transform.GetChild (5).gameObject.transform.position.x+ 0.85f, "y", DrillHoles.transform.GetChild (5).gameObject.transform.position.y - 0.3f, "time", 0.3f)); 
								DrillHoles.transform.GetChild (5).gameObject.SetActive (true);
								DrillHoles.transform.GetChild (5).gameObject.transform.localScale=new Vector3 (0, 0, 0); 
								iTween.ScaleTo (DrillHoles.transform.GetChild (5).gameObject, iTween.Hash ("x", 1.0f, "y", 1.0f, "time", 2, "easetype", iTween.EaseType.linear)); 
								Pointer.SetActive (false);
								iTween.MoveTo (Tray, iTween.Hash ("x", 0.0f, "y", -4.09f, "time", 2, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "GoBackToPosition"));
								isDrag = true;
								iscollide = true;
								
						}
				}
		
		}

		/// <summary>
		/// Called by name when the step-6 exit tween ends. Destroy removes only this script and
		/// leaves the GameObject in place, so no further drag steps can start.
		/// </summary>
		void onComplete ()
		{
				if (!GameManager.Instance.isMute) {
						SoundEffectHelper.Instance.ToolCompletionSound ();
				}
				ToolParticle.SetActive (true);
				iTween.MoveTo(Rod,iTween.Hash("y",-4.0f,"time",0.3f));
				Destroy (gameObject.GetComponent<DragDrill> ());
		}
}
