/*
 * Lets the player drag a scalpel to the Cut mark. Pressing tilts the scalpel 40 degrees and puts
 * the pointer on Cut. Touching the pointer snaps the blade next to it, and DrawCut grows the Cut
 * while the scalpel slides down. When that ends, onComplete sends the scalpel off the screen,
 * brings in the Retractor and hides every child of Marker. The isDrag flag, set on the hit, stops
 * further input.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragScalpel : MonoBehaviour {

    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject Cut;
    public GameObject pointer;
	public GameObject Marker;
    public GameObject ScalpelinWound;
    public GameObject Retractor;
    public GameObject ToolParticle;
    private bool isDrag;

    void OnMouseDown()
    {
		if (!isDrag)
		{
		ToolParticle.SetActive(false);
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        // The offset between the scalpel and the cursor's world point at the grab. OnMouseDrag
        // adds it back so the scalpel does not jump its center onto the mouse.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

        gameObject.GetComponent<Animator>().enabled = false;
        gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 40.0f);
        // The pointer sits exactly on Cut, so touching it means the blade has reached the cut
        // line.
        pointer.transform.position = Cut.transform.position;
        pointer.SetActive(true);
		}
    }
    void OnMouseUp()
    {
		if (!isDrag)
		{
            iTween.MoveTo(gameObject, iTween.Hash("x", 0, "y", -4.2f, "time", 0.3f));
            gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 0.0f);
            gameObject.GetComponent<Animator>().enabled = true;
            pointer.SetActive(false);
		}
    }
    public void DrawCut()
    {
        // The Cut grows to 0.6 while the scalpel moves 2.5 units down. Both take 2 seconds with
        // linear easing, so the blade seems to draw the line. Only the scalpel's move calls
        // onComplete.
        iTween.ScaleTo(Cut, iTween.Hash("x", 0.6f, "y", 0.6f, "time", 2f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(gameObject, iTween.Hash("y", gameObject.transform.position.y - 2.5f, "time", 2f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onComplete"));
    }
    void OnMouseDrag()
    {
		if (!isDrag)
		{
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(pointer.GetComponent<BoxCollider>().bounds))
        {
			pointer.SetActive(false);
			isDrag = true;
		    // The blade is placed 1.15 left of and 0.84 below the pointer. The two-argument
		    // Vector3 also sets z to 0.
		    gameObject.transform.position = new Vector3(pointer.transform.position.x - 1.15f, pointer.transform.position.y - 0.84f);
            DrawCut();
        }
		}
    }

    void onComplete()
    {
		if(!GameManager.Instance.isMute)
        {
		SoundEffectHelper.Instance.ToolCompletionSound();
		}
        ToolParticle.SetActive(true);
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time",0.3f, "easetype", iTween.EaseType.linear));
         iTween.MoveTo(Retractor, iTween.Hash("x", 0f, "y", -4f, "time",0.3f));
         for (int i = 0; i < Marker.transform.childCount; i++)
        {
            // All of Marker's children are hidden one by one. Marker itself stays active.
            Marker.transform.GetChild(i).gameObject.SetActive(false);
        }
        Destroy(gameObject.GetComponent<DragScalpel>());
    }
}
