/*
 * Lets the player drag the cap onto the patient. Pressing enlarges it and shows the Pointer
 * target, and dragging makes it follow the mouse. Touching the Pointer's collider swaps Head for
 * Cap and shrinks the object away, then finishes in onComplete. Letting go before that sends it
 * back to its rest spot. The isDrag flag is set on the hit, and from then on every mouse handler
 * does nothing.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragPatientCap : MonoBehaviour {

    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject Pointer;
    public GameObject Head;
    public GameObject Cap;
	public GameObject Shirt;
    public GameObject Stethoscope;
    public GameObject ToolParticle;
	private bool isDrag;

    void OnMouseDown()
    {
		if (!isDrag)
		{
        ToolParticle.SetActive(false);
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        // The gap between the object and the cursor's world point at the moment of the grab.
        // OnMouseDrag adds it back so the cap keeps the spot where it was grabbed instead of
        // jumping its center onto the cursor.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

        Pointer.transform.position = new Vector3(0, 2.4f, -0.85f);
        iTween.ScaleTo(gameObject, iTween.Hash("x",1.3f, "y", 1.3f, "time", 0.3f));
        gameObject.GetComponent<Animator>().enabled = false;
        Pointer.SetActive(true);
		}
    }
    void OnMouseUp()
    {
		if (!isDrag)
		{
            iTween.MoveTo(gameObject, iTween.Hash("x", -1.285869f, "y", -4.050487f, "time", 0.3f));
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.3f));
        // The Animator is stopped while the cap is held and turned back on here, on release.
        gameObject.GetComponent<Animator>().enabled = true;
        Pointer.SetActive(false);
		}
    }
    void OnMouseDrag()
    {
		if (!isDrag)
		{
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;

        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            Cap.SetActive(true);
            Head.SetActive(false);
            Pointer.SetActive(false);
            // iTween calls onComplete on this object only after the 0.5-second shrink to zero
            // ends.
            iTween.ScaleTo(gameObject, iTween.Hash("x",0f, "y", 0f, "time", 0.5f,"oncompletetarget", gameObject, "oncomplete", "onComplete"));
				isDrag = true;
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
        // DragPatientShirt makes the same check on Cap, so whichever step ends second moves the
        // Stethoscope in, if both scripts point at the same objects.
        if(Shirt.activeSelf)
        {
            iTween.MoveTo(Stethoscope, iTween.Hash("x",0f, "time",0.3f, "easetype", iTween.EaseType.linear));
        }
        // Only this component is removed, so mouse handling stops but the object stays in the
        // scene.
        Destroy(gameObject.GetComponent<DragPatientCap>());
    }
}
