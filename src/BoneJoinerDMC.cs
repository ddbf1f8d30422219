/*
 * Drives a draggable bone-picker tool in the ribs-joining scene. On Start it slides to
 * XPos_moveOnActive. On press it saves its position, calls targetFunctionOnClick on targetObject
 * and enlarges itself or swaps its look. While dragged it follows the mouse and tests
 * collidingObject's box against the slots in collisionObjects and against the scene's tray. Slots
 * are tested when the picker's first child is active and the tray when it is not; each tray pick
 * raises bonesPicked and opens the next slot. Once bonesPicked is 2, the next slot hit locks the
 * tool and calls CallTargetFunction.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(AudioSource))]
public class BoneJoinerDMC : MonoBehaviour
{
    public RibsJoiningScene RibsJoiningScene_Objects;
    
    private Vector3 screenPoint;
    /// <summary>
    /// Gap between the tool and the mouse's world point at press. OnMouseDrag adds it back so the
    /// tool keeps its grip point instead of jumping to the cursor.
    /// </summary>
    private Vector3 offset;
    /// <summary>
    /// Captured once in Start and restored on every release that isDragging does not block.
    /// </summary>
    private Quaternion startRotation;

    /// <summary>
    /// The object whose BoxCollider bounds are tested against slots and tray, which need not be
    /// this dragged object.
    /// </summary>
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
    /// Set true to finish the sequence. OnMouseUp and OnMouseDrag then return at once, so the tool
    /// ignores further input.
    /// </summary>
    public bool isDragging;
    public bool rotateFlag;
    public bool sizeFlag;
    public bool changeToolFlag;

    private Vector3 startPosition;
    /// <summary>
    /// Number of tray pickups so far, used as the index into bonesInTray and collisionObjects.
    /// </summary>
    private int bonesPicked = 0;
    private int BonesInTrayCounter = 0;

    /// <summary>
    /// Indexed in step with Ribs: a hit on slot i reveals Ribs[i].
    /// </summary>
    public GameObject[] collisionObjects;
    public GameObject BoneInBP;
    public GameObject[] Ribs;
    public GameObject[] bonesInTray;

    /// <summary>
    /// Once true it is never reset here, so every later release leaves the tool where it was
    /// dropped.
    /// </summary>
    public bool isCollided = false;
    
    void Start()
    {
        if (gameObject.GetComponent<AudioSource>() == null)
        {
            gameObject.AddComponent<AudioSource>();
        }
        // With playOnAwake off, the Pressing clip plays only from OnMouseDown.
        gameObject.GetComponent<AudioSource>().playOnAwake = false;
        gameObject.GetComponent<AudioSource>().clip = Pressing;

        startRotation = gameObject.transform.localRotation;
        // Slides the tool horizontally to XPos_moveOnActive over one second, keeping its current
        // y.
        iTween.MoveTo(gameObject, iTween.Hash("x", XPos_moveOnActive, "y", gameObject.transform.position.y, "time", 1f, "easeType", iTween.EaseType.linear));
    }
    
    void OnMouseDown()
    {
        gameObject.GetComponent<AudioSource>().Play();
        // Saved on every press so that a release without a hit can snap the tool back here.
        startPosition = gameObject.transform.position;
        // targetFunctionOnClick must name a method on targetObject, because SendMessage matches it
        // by string.
        targetObject.SendMessage(targetFunctionOnClick);
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
        // Either hide the mesh and show the first child as the in-use look, or enlarge the tool to
        // 1.2.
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

        // Pauses any ScaleTo pulse so it does not fight the press scale.
        iTween.Pause(gameObject, "ScaleTo");
    }

    void OnMouseUp()
    {
        if (isDragging)
            return;
        
        // Rotation and scale always reset on release; position reverts only when nothing was hit.
        gameObject.transform.rotation = startRotation;
        gameObject.transform.localScale = new Vector3(1.0f, 1.0f);
        if (!isCollided)
        {
            gameObject.transform.position = startPosition;
            iTween.Resume(gameObject, "ScaleTo");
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
        // A slot is tested only if collidingObject is set, the slot is active and has an enabled
        // BoxCollider, and the picker's first child is active.
        for (int i = 0; i <= collisionObjects.Length - 1; i++)
        {
            if (collidingObject != null  && collisionObjects[i].GetComponent<BoxCollider>() != null && collisionObjects[i].GetComponent<BoxCollider>().enabled && RibsJoiningScene_Objects.BonePicker.transform.GetChild(0).gameObject.activeSelf && collisionObjects[i].activeSelf)
            {
                if (collidingObject.GetComponent<BoxCollider>().bounds.Intersects(collisionObjects[i].GetComponent<BoxCollider>().bounds))
                {
                    Debug.Log("colliding pointer  ==  " + i);
                    isCollided = true;
                    // Deactivating the slot stops the same slot from matching again on later drag
                    // frames.
                    collisionObjects[i].SetActive(false);
                    Ribs[i].GetComponent<MeshRenderer>().enabled = true;
                    Ribs[i].GetComponent<AudioSource>().Play();
                    RibsJoiningScene_Objects.BonePicker.GetComponent<tk2dSprite>().SetSprite("2 2");
                    BoneInBP.SetActive(false);

                    // Example: with bonesPicked at 1, the hit shows bonesInTray[1]; with
                    // bonesPicked at 2, it locks the tool and ends the scene a second later.
                    if (bonesPicked < 2)
                    {
                        bonesInTray[bonesPicked].SetActive(true);
                    }
                    else if (bonesPicked >= 2)
                    {
                        isDragging = true;
                        Invoke("CallTargetFunction", 1f);
                    }
                }
            }
        }

        // Runs on every drag frame while the picker's first child is inactive.
        if (!RibsJoiningScene_Objects.BonePicker.transform.GetChild(0).gameObject.activeSelf)
        {
            if (collidingObject.GetComponent<BoxCollider>().bounds.Intersects(RibsJoiningScene_Objects.tray.GetComponent<BoxCollider>().bounds))
            {
                isCollided = true;
                // Example: with bonesPicked at 1, this hides bonesInTray[1], raises the count to 2
                // and activates collisionObjects[2] as the next slot.
                bonesInTray[bonesPicked].SetActive(false);
                BoneInBP.SetActive(true);
                RibsJoiningScene_Objects.BonePicker.GetComponent<tk2dSprite>().SetSprite("3 2");
                bonesPicked += 1;
                Debug.Log("colliding Tray  ==  " + bonesPicked);
                collisionObjects[bonesPicked].SetActive(true);
            }
        }
    }
    /// <summary>
    /// Called by name through Invoke, so renaming it means changing that string too. It sends the
    /// picker off screen with moveTo and shows the Balloons and the next button.
    /// </summary>
    public void CallTargetFunction()
    {
        gameObject.GetComponent<moveTo>().MoveOutOfScreen = true;
        gameObject.GetComponent<moveTo>().enabled = true;
        RibsJoiningScene_Objects.Balloons.SetActive(true);
        RibsJoiningScene_Objects.nextButton.SetActive(true);
    }


    /// <summary>
    /// Timeline: after 1 s, lock and move out; after 2.5 s more, drop the tray to y -4.12 over 1 s;
    /// 1 s later, enable ZoomCamera; 2 s later, load the next scene.
    /// </summary>
    IEnumerator MoveBonePickerOut()
    {
        yield return new WaitForSeconds(1f);
        isDragging = true;
        gameObject.GetComponent<moveTo>().MoveOutOfScreen = true;
        gameObject.GetComponent<moveTo>().enabled = true;
        yield return new WaitForSeconds(1f);
        yield return new WaitForSeconds(1.5f);
        iTween.MoveTo(RibsJoiningScene_Objects.tray, iTween.Hash("x", RibsJoiningScene_Objects.tray.transform.position.x, "y", -4.12f, "time", 1f, "easeType", iTween.EaseType.linear));
        yield return new WaitForSeconds(1f);
        RibsJoiningScene_Objects.MyCamera.GetComponent<ZoomCamera>().enabled = true;
        yield return new WaitForSeconds(2f);
        RibsJoiningScene_Objects.NextScene();
    }
}
