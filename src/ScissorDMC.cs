/*
 * Drives the draggable scissor tool in the heart scene. On press it calls targetFunctionOnClick on
 * targetObject and enlarges itself or swaps its look. While dragged it follows the mouse and cuts
 * each active vein in collisionObjects that collidingObject's box touches, counting cuts in
 * veinCut. The third cut plays the heart's tray animation and starts MoveHeartOnTray, which ends
 * by asking HeartReplaceScene for the next tool. A release with no cut snaps the scissor back and
 * stops its sound and image flipping.
 */
using UnityEngine; 
using System.Collections; 
using System.Collections.Generic; 
 
[RequireComponent(typeof(BoxCollider))] 
[RequireComponent(typeof(AudioSource))] 
public class ScissorDMC : MonoBehaviour 
{ 
    public HeartReplaceScene HeartReplaceScene_Objects;
    private Vector3 screenPoint; 
    private Vector3 offset; 
    private Quaternion startRotation;
    /// <summary>
    /// Counts cut veins; each vein can add only once, because it is deactivated when cut.
    /// </summary>
    private int veinCut = 0;

    public GameObject collidingObject; 
    public GameObject targetObject; 
    public string targetFunction; 
    public string targetFunctionOnClick; 
    public AudioClip Pressing; 
    public float XPos_moveOnActive = 0; 
    public float rotationDegree_OnClick; 
    public float delayTime; 
    public float time; 

    /// <summary>
    /// Set true after the third cut so that release and drag input are ignored from then on.
    /// </summary>
    public bool isDragging;
    public bool rotateFlag; 
    public bool sizeFlag; 
    public bool changeToolFlag; 
 
    private Vector3 startPosition; 
 
    public GameObject[] collisionObjects; 
    public bool isCollided = false; 
 
    void Start() 
    { 
        if (gameObject.GetComponent<AudioSource>() == null) 
        { 
            gameObject.AddComponent<AudioSource>(); 
        } 
        gameObject.GetComponent<AudioSource>().playOnAwake = false; 
        gameObject.GetComponent<AudioSource>().clip = Pressing; 

        startRotation = gameObject.transform.localRotation; 
        iTween.MoveTo(gameObject, iTween.Hash("x", XPos_moveOnActive, "y", gameObject.transform.position.y, "time", 1f, "easeType", iTween.EaseType.linear));
    } 

    void OnMouseDown() 
    { 
        gameObject.GetComponent<AudioSource>().Play(); 
        startPosition = gameObject.transform.position; 
        targetObject.SendMessage(targetFunctionOnClick); 
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position); 
        // Keeps the grip point between the scissor and the cursor, so dragging does not jump the
        // pivot to the mouse.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f)); 
        if (changeToolFlag) 
        { 
            gameObject.GetComponent<MeshRenderer>().enabled = false; 
            gameObject.transform.GetChild(0).gameObject.SetActive(true); 
        } 
        else 
        { 
            gameObject.transform.localScale = new Vector3(1.2f, 1.2f); 
        } 

        if (rotateFlag) 
        { 
            iTween.RotateTo(gameObject, iTween.Hash("x", gameObject.transform.localRotation.eulerAngles.x, "y", gameObject.transform.localRotation.eulerAngles.y, "z", rotationDegree_OnClick, "time", time, "easeType", iTween.EaseType.linear)); 
        } 

        // Pauses any ScaleTo pulse while the tool is held.
        iTween.Pause(gameObject, "ScaleTo"); 
    } 

    void OnMouseUp() 
    {      
        if(isDragging)
            return;
         
        // Stops the cutting sound that ScissorBtnPressed started on gpTools[1].
        HeartReplaceScene_Objects.gpTools[1].GetComponent<AudioSource>().Stop();
        gameObject.transform.rotation = startRotation;
        gameObject.transform.localScale = new Vector3(1.0f, 1.0f);
        if (!isCollided)
        { 
            gameObject.transform.position = startPosition; 
            iTween.Resume(gameObject, "ScaleTo");
            // Disabling ImageChanging cancels its pending flip, so the scissor stops alternating
            // meshes.
            HeartReplaceScene_Objects.Scissor.GetComponent<ImageChanging>().enabled = false;
        } 
    } 

    void OnMouseDrag() 
    {         
        if(isDragging)
            return;

        iTween.Pause(gameObject, "ScaleTo"); 
        Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f); 
        Vector3 objPos = Camera.main.ScreenToWorldPoint(mousePos) + offset; 
        transform.position = objPos; 
        for (int i = 0; i <= collisionObjects.Length - 1; i++) 
        { 
            // A vein counts only if collidingObject is set and the vein is active with an enabled
            // BoxCollider.
            if (collidingObject != null && collisionObjects[i].activeSelf && collisionObjects[i].GetComponent<BoxCollider>() != null && collisionObjects[i].GetComponent<BoxCollider>().enabled) 
            { 
                if (collidingObject.GetComponent<BoxCollider>().bounds.Intersects(collisionObjects[i].GetComponent<BoxCollider>().bounds)) 
                { 
                    Debug.Log("colliding" + i); 
                    // Deactivating the cut vein keeps later drag frames from counting it again.
                    collisionObjects[i].SetActive (false);
                    isCollided = true;
                    veinCut++;
                    // Uses >= 3, so the finish runs when the third vein is cut.
                    if(veinCut >= 3)
                    {
                        HeartReplaceScene_Objects.Heart.GetComponent<Animator>().Play("HeartGoingInTray");
                        isDragging = true;
                        StartCoroutine(MoveHeartOnTray());
                    }
                    // A delayTime of 0 skips the targetFunction call entirely.
                    if (delayTime != 0)
                    {
                        Invoke("CallTargetFunction", delayTime);
                    }
                } 
            } 
        } 
    } 

    /// <summary>
    /// Resets the scale and calls targetFunction on targetObject by name.
    /// </summary>
    public void CallTargetFunction() 
    { 
        gameObject.transform.localScale = new Vector3(1.0f, 1.0f); 
        targetObject.SendMessage(targetFunction); 
    }


    /// <summary>
    /// Timeline: after 0.5 s, stop the sound and send the scissor out; after 1.5 s, swap the heart
    /// for heartInTray; after 1 s, drop the tray to y -6; after 1.5 s, raise it to -4.12; after 1.5
    /// s, show the next tool.
    /// </summary>
    IEnumerator MoveHeartOnTray()
    {
        yield return new WaitForSeconds(0.5f);
        HeartReplaceScene_Objects.gpTools[1].GetComponent<AudioSource>().Stop();
        gameObject.GetComponent<moveTo>().MoveOutOfScreen = true;
        gameObject.GetComponent<moveTo>().enabled = true;
        yield return new WaitForSeconds(1.5f);
        isDragging = true;
        HeartReplaceScene_Objects.Heart.SetActive(false);
        HeartReplaceScene_Objects.heartInTray.SetActive(true);
        yield return new WaitForSeconds(1f);
        // When the drop finishes, iTween calls DisableHeartInTray on this object, so that method
        // must stay on this component.
        iTween.MoveTo(HeartReplaceScene_Objects.tray, iTween.Hash("x", HeartReplaceScene_Objects.tray.transform.position.x, "y", -6f, "time", 1f, "easeType", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "DisableHeartInTray"));
        yield return new WaitForSeconds(1.5f);
        iTween.MoveTo(HeartReplaceScene_Objects.tray, iTween.Hash("x", HeartReplaceScene_Objects.tray.transform.position.x, "y", -4.12f, "time", 1f, "easeType", iTween.EaseType.linear));
        yield return new WaitForSeconds(1.5f);
        HeartReplaceScene_Objects.callShowNextTool();
    }

    public void DisableHeartInTray()
    {
        HeartReplaceScene_Objects.heartInTray.SetActive(false);
    }
}
