/*
 * Lets the player drag the shirt onto the patient. While it is held, its own mesh is hidden and
 * ShirtAfterPick is shown in its place. When it touches the Pointer's collider, Shirt is shown,
 * the dragged object shrinks to zero, and onComplete plays the sound and particle. Letting go
 * early puts everything back at the rest position. The isDrag flag, set on the hit, stops every
 * later mouse handler.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragPatientShirt : MonoBehaviour {

    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject Shirt;
    public GameObject Pointer;
    public GameObject ShirtAfterPick;
    public GameObject Stethoscope;
    public GameObject ToolParticle;
	public GameObject Cap;
	private bool isDrag;

    void OnMouseDown()
    {
	if (!isDrag)
		{
        ToolParticle.SetActive(false);
        
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        // The grab offset between the object and the mouse's world point. OnMouseDrag adds it back
        // to the cursor position so the shirt does not snap its center onto the mouse.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

        Pointer.transform.position = new Vector3(0, -0.12f, -0.85f);
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        // The held look swaps meshes: this renderer goes off and ShirtAfterPick comes on.
        // OnMouseUp reverses both.
        ShirtAfterPick.SetActive(true);
        gameObject.GetComponent<Animator>().enabled = false;
        Pointer.SetActive(true);
		}
    }
    void OnMouseUp()
    {
	if (!isDrag)
		{
            iTween.MoveTo(gameObject, iTween.Hash("x", 1.076915f, "y", -4.06656f, "time", 0.3f));
            gameObject.GetComponent<MeshRenderer>().enabled = true;
            ShirtAfterPick.SetActive(false);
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
            // Shirt is turned on at once, during this same frame. The shrink only calls onComplete
            // when it ends half a second later.
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0f, "y", 0f, "time", 0.5f,"oncompletetarget", gameObject, "oncomplete", "onComplete"));
            Shirt.SetActive(true);
            Pointer.SetActive(false);
			isDrag = true;
        }
		}
    }
    void onComplete()
    {
		if (!GameManager.Instance.isMute)
		{
			SoundEffectHelper.Instance.ToolCompletionSound();
		}
        ToolParticle.SetActive(true);
		// The Stethoscope slides in only if the Cap step has already finished. DragPatientCap
		// makes the mirror check on Shirt.
		if (Cap.activeSelf)
		{
		     iTween.MoveTo(Stethoscope, iTween.Hash("x", 0f, "time", 0.3f, "easetype", iTween.EaseType.linear));
		}
        // Destroying just this component ends all mouse handling for the object.
        Destroy(gameObject.GetComponent<DragPatientShirt>());
    }
}
