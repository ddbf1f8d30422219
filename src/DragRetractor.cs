/*
 * Runs a two-step retractor tool. The first drag onto the Pointer shows Retracter1, and the tool
 * floats back to be used again. The second drag shows Retracter2, hides the tool and starts a
 * camera zoom-in in Update. After the zoom, OpenSkin moves both retractors apart and plays
 * SkinOpening. When Retracter2 finishes moving, ZoomOut starts a zoom-out, and that ends in
 * onComplete, which brings in NextButton. The count field chooses the step, and iscollide locks
 * input while a step animates.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragRetractor : MonoBehaviour {

    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject Pointer;
    public GameObject Cut;
    public GameObject Retracter1;
    public GameObject Retracter2;
    public GameObject NextButton;
    public GameObject SkinOpening;
    public GameObject ToolParticle;
    public GameObject BaloonParticle;
    public GameObject tk2dCam;
    
    private bool isDrag;
    /// <summary>
    /// The current step: 1 for the first retractor and 2 for the second. OpenDrag moves it from 1
    /// to 2.
    /// </summary>
    private int count = 1;
    private bool iscollide;
    private bool IsZoom;
    private int Zoom = 1;
    private bool IsZoomOut;

    void Update()
    {
        if (IsZoom)
        {
            // The zoom grows by 0.005 per frame, so its speed depends on frame rate. It stops only
            // when OnZoom runs about 2.5 seconds later.
            tk2dCam.GetComponent<tk2dCamera>().ZoomFactor = tk2dCam.GetComponent<tk2dCamera>().ZoomFactor + 0.005f;
            // Called each frame while zooming, so several OnZoom calls are queued; the first
            // cancels the others.
            Invoke("OnZoom", 2.5f);
        }
        if (IsZoomOut)
        {
            tk2dCam.GetComponent<tk2dCamera>().ZoomFactor = tk2dCam.GetComponent<tk2dCamera>().ZoomFactor - 0.005f ;
            // Zoom-out stops once ZoomFactor minus 0.005 rounds up to 1. For example, at 1.005 the
            // value 1.0 rounds up to 1 and ends it, while at 1.01 the value 1.005 rounds up to 2
            // and the zoom-out keeps going.
            if (Mathf.CeilToInt(tk2dCam.GetComponent<tk2dCamera>().ZoomFactor - 0.005f) == 1)
            {
                IsZoomOut = false;
                onComplete();
            }
        }
    }
    public void OnZoom()
    {
        IsZoom = false;
        // With no arguments, CancelInvoke drops every OnZoom still queued by Update, so OpenSkin
        // runs only once.
        CancelInvoke();
        OpenSkin();
    }

    void OnMouseDown()
    {
        if (!iscollide)
        {
            ToolParticle.SetActive(false);
			this.BaloonParticle.SetActive(false);
            // isDrag stays true after the first hit. Clearing it here lets the second step drag
            // again once OpenDrag has cleared iscollide.
            isDrag = false;
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            gameObject.GetComponent<Animator>().enabled = false;
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1.1f, "y", 1.1f, "time", 0.3f));
            if (count == 1)
            {
                // GameManager.Instance.isScene chooses between two sets of coordinates for the
                // Pointer. Each step has its own target spot and its own tool rotation.
                if (GameManager.Instance.isScene)
                {
                    Pointer.transform.position = new Vector3(0.3283055f, -0.6902257f, 0f);
                }
                else
                {
                    Pointer.transform.position = new Vector3(0.2414095f, 0.2950552f, 0f);
                }
                iTween.RotateTo(gameObject, iTween.Hash("z", 20f, "time", 0.3f));
                Pointer.SetActive(true);
            }
            if (count == 2)
            {
                if (GameManager.Instance.isScene)
                {
                    Pointer.transform.position = new Vector3(-0.4214596f, -0.6639183f, 0f);
                }
                else
                {
                    Pointer.transform.position = new Vector3(-0.2279964f, 0.2548204f, 0f);
                }
                
                iTween.RotateTo(gameObject, iTween.Hash("z", 200f, "time", 0.3f));
                Pointer.SetActive(true);
            }
        }
    }
    void OnMouseUp()
    {
        if (!iscollide)
        {

            if (count == 1)
            {
                iTween.RotateTo(gameObject, iTween.Hash("z", 0, "time", 0.3f));
            }
            if (count == 2)
            {
                iTween.RotateTo(gameObject, iTween.Hash("z", 220f, "time", 0.01f));
            }
            iTween.MoveTo(gameObject, iTween.Hash("x", 0.0f, "y", -4f, "time", 0.3f));

            iTween.ScaleTo(gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.3f));
            gameObject.GetComponent<Animator>().enabled = true;
            Pointer.SetActive(false);
        }
    }
    /// <summary>
    /// iTween calls this when the tool's return move ends after step 1. It unlocks input and moves
    /// count to 2.
    /// </summary>
    public void OpenDrag()
    {
        gameObject.GetComponent<Animator>().enabled = true;
        iscollide = false;
        count = count + 1;
    }
    public void ZoomOut()
    {
        Cut.SetActive(false);
        IsZoomOut = true;
    }
    public void OpenSkin()
    {
        if (GameManager.Instance.isScene)
        {
            iTween.MoveTo(Retracter1, iTween.Hash("x", 1.761038f, "time", 1.1616f, "easetype", iTween.EaseType.linear));
            // Only Retracter2's move has a callback, so ZoomOut runs after both 1.1616-second
            // moves, which start together.
            iTween.MoveTo(Retracter2, iTween.Hash("x", -1.946984f, "time", 1.1616f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "ZoomOut"));
        }
        else
        {
            iTween.MoveTo(Retracter1, iTween.Hash("x", 1.65f, "time", 1.1616f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(Retracter2, iTween.Hash("x", -1.65f, "time", 1.1616f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "ZoomOut"));
        }
        SkinOpening.GetComponent<Animator>().enabled = true;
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
            // Each hit first snaps the tool to (0, -6.7) and turns it to 220 degrees, whatever the
            // step.
            gameObject.transform.position = new Vector3(0, -6.7f, 0);
            iTween.RotateTo(gameObject, iTween.Hash("z", 220f, "time", 0.01f));
            if (count == 1)
            {
                iscollide = true;
				isDrag = true;
                Pointer.SetActive(false);
                Retracter1.SetActive(true);
                // In step 1 the tool tweens up to y -4.2 and calls OpenDrag, ready for the second
                // drag.
                iTween.MoveTo(gameObject, iTween.Hash("x", 0.0f, "y", -4.2f, "time", 1f, "oncompletetarget", gameObject, "oncomplete", "OpenDrag"));
            }
            if (count == 2)
            {
                iscollide = true;
				isDrag = true;
                Pointer.SetActive(false);
                Retracter2.SetActive(true);
               
                gameObject.GetComponent<MeshRenderer>().enabled = false;
                // In step 2 the tool is hidden but not moved back, and the rest of the sequence
                // runs from Update.
                IsZoom = true;
            }
        }
		}
    }
    void onComplete()
    {
		if(!GameManager.Instance.isMute)
        {
		SoundEffectHelper.Instance.StageCompletionSound();
			}
				            BaloonParticle.SetActive(true);

        ToolParticle.SetActive(true);        
        // The NextButton slides to x 2.47. Then this component is removed, which ends all input
        // and stops Update.
        iTween.MoveTo(NextButton, iTween.Hash("x",2.47f, "time",0.5f, "easetype", iTween.EaseType.linear));
        Destroy(gameObject.GetComponent<DragRetractor>());
    }
}
