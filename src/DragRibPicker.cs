/*
 * Lets the player drag a picker onto the Rib. While it is held, its mesh is swapped for
 * RetracterAfterPick. Touching the Rib's collider tweens the tool into place and calls closeBone.
 * closeBone moves and turns the Rib over one second, then calls onComplete, which swaps Riobs for
 * Ribs, hides the Rib, brings in the Stapler and sends the tool off the screen. The isDrag flag,
 * set on the hit, stops further input.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragRibPicker : MonoBehaviour {

    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject Pointer;
    public GameObject RetracterAfterPick;
    public GameObject Rib;
    public GameObject Stapler;
    public GameObject ToolParticle;
	public GameObject Riobs;
	public GameObject Ribs;
	private bool isDrag;
	
    void OnMouseDown()
    {
		if (!isDrag)
		{
        ToolParticle.SetActive(false);
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        // The grab offset between the object and the cursor. OnMouseDrag adds it back so the tool
        // keeps its grip point under the mouse.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

        gameObject.GetComponent<MeshRenderer>().enabled = false;
        RetracterAfterPick.SetActive(true);
        gameObject.GetComponent<Animator>().enabled = false;
        Pointer.SetActive(true);
		}
    }
    void OnMouseUp()
    {
 		if (!isDrag)
		{
            iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "y", -4.3f, "time", 0.3f));
            gameObject.GetComponent<MeshRenderer>().enabled = true;
            RetracterAfterPick.SetActive(false);
            gameObject.GetComponent<Animator>().enabled = true;
            Pointer.SetActive(false);
		}
    }
    /// <summary>
    /// iTween calls this after the 0.5-second move to (0.11, -0.73). The held mesh swap is undone
    /// here, because OnMouseUp is skipped once isDrag is set.
    /// </summary>
    public void closeBone()
    {
        if (!GameManager.Instance.isMute)
        {
            SoundEffectHelper.Instance.ToolPickerSound();
        }
        RetracterAfterPick.SetActive(false);
        gameObject.GetComponent<MeshRenderer>().enabled = true;
        // Only the Rib's move has a callback. Its rotation runs for the same one second, so
        // onComplete comes after both end.
        iTween.MoveTo(Rib, iTween.Hash("x", -2.444111f, "y", 0.2257838f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onComplete"));
        iTween.RotateTo(Rib, iTween.Hash("z", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
    }
    void OnMouseDrag()
    {
		if (!isDrag)
		{
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;

        // The hit test uses the Rib's own collider, not the Pointer's. The Pointer is only turned
        // on and off here and never moved.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Rib.GetComponent<BoxCollider>().bounds))
        {
            iTween.MoveTo(gameObject, iTween.Hash("x", 0.11f, "y", -0.73f, "time", 0.5f,"oncompletetarget", gameObject, "oncomplete", "closeBone"));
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
		Ribs.SetActive(true);
		Riobs.SetActive(false);
		
		// The Rib's renderer is turned off but the object stays active, with Ribs now shown in its
		// place.
		Rib.GetComponent<MeshRenderer>().enabled = false;
        ToolParticle.SetActive(true);
        iTween.MoveTo(Stapler, iTween.Hash("y", -4.3f, "time", 0.3f));
        // The tool moves off the screen to x -8, and only its component is destroyed.
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "easetype", iTween.EaseType.linear, "time",0.3f));
        Destroy(gameObject.GetComponent<DragRibPicker>());
    	
    }
}
