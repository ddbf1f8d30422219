/*
 * Lets the player place two rods in turn. Each press aims the Pointer at the next child of Rods. A
 * drag that touches it shrinks the rod into place and calls ShowRod, which shows that child. The
 * first time, ShowRod brings the tool back for another go. The second time, it finishes in
 * onComplete, which hides holes and brings in the Screw. The isCollide flag locks input while a
 * placement animates, and count records how many rods are done.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragRod : MonoBehaviour {

    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject Pointer;
    public GameObject Rods;
    public GameObject holes;
    public GameObject Screw;
    public GameObject ToolParticle;
    private bool isDrag;
    private bool isCollide;
	/// <summary>
	/// Starts at 0 and goes up to 1 after the first rod. Because the code always uses
	/// GetChild(count + 1), only children 1 and 2 of Rods are targets.
	/// </summary>
	private int count;

    void OnMouseDown()
    {
		if (!isCollide)
		{
        ToolParticle.SetActive(false);
        // Clears the lock left by the previous placement so the second rod can be dragged.
        // OnMouseDown only gets this far once ShowRod has cleared isCollide.
        isDrag = false;
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

        iTween.ScaleTo(gameObject, iTween.Hash("x", 1f,"y",1f, "time", 0.5f));
        iTween.RotateTo(gameObject, iTween.Hash("z", 90f, "time", 0.5f));
        gameObject.GetComponent<Animator>().enabled = false;

        // The target is the Rods child that ShowRod will show. For example, with count 0 the
        // Pointer goes to child 1.
        Pointer.transform.position = Rods.transform.GetChild(count + 1).transform.position;
        Pointer.SetActive(true);
		}
    }
    void OnMouseUp()
    {
		if (!isCollide)
		{
        iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "y", -4.0211f, "time", 0.3f));
        gameObject.GetComponent<MeshRenderer>().enabled = true;
        gameObject.GetComponent<Animator>().enabled = true;
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1f,"y",1f, "time", 0.5f));
        iTween.RotateTo(gameObject, iTween.Hash("z", 0, "time", 0.5f));
        Pointer.SetActive(false);
		}
    }
    public void ShowRod()
    {
        // The tool is moved below the view at y -8.22 at its normal scale. In the first round it
        // then tweens back up to -4.
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        gameObject.transform.position = new Vector3(0f, -8.22f, 0f);
        // count has not been increased yet, so this shows the same child the Pointer was aimed at.
        Rods.transform.GetChild(count + 1).gameObject.SetActive(true);
        if (count == 0)
        {
            iTween.MoveTo(gameObject, iTween.Hash("y", -4f, "time",0.3f));
                        gameObject.GetComponent<Animator>().enabled = true;
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.5f));
            iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.5f));
            isCollide = false;
            // isCollide is cleared and count raised only in the first round, so a second hit goes
            // to onComplete.
            count = count + 1;
        }
        else
        {
            onComplete();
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
            // The tool moves onto the Pointer and shrinks to half size over 0.5 seconds. iTween
            // calls ShowRod when the move ends.
            iTween.MoveTo(gameObject, iTween.Hash("x", Pointer.transform.position.x, "y", Pointer.transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "ShowRod"));
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0.5f, "y", 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			isDrag = true;
			isCollide = true;
            Pointer.SetActive(false); 
        }
		}
    }
    void onComplete()
    {
		if(!GameManager.Instance.isMute)
        {
		SoundEffectHelper.Instance.ToolCompletionSound();
		}
		holes.SetActive(false);
        ToolParticle.SetActive(true);
        iTween.MoveTo(Screw, iTween.Hash("y", -4f, "time",0.3f));
        // Removing the component ends drag handling after the Screw starts moving to y -4.
        Destroy(gameObject.GetComponent<DragRod>());
    }
}
