/*
 * Runs the heart-replacement scene. Button handlers show pointers that mark where a tool should be
 * dragged, and collision callbacks move the steps forward. Clamps are placed green, then purple,
 * then brown, and after the last one callShowNextTool brings up the next tool from gpTools. That
 * tool is chosen by the shared GameManager.Instance.ToolCounter. veinWiresCounter counts up to 3
 * as wires attach, which starts the scan coroutine, and back down to 0 as joints attach, which
 * shows the Balloons and the next button. NextScene and PreviousScene reset ToolCounter before
 * loading.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HeartReplaceScene : MonoBehaviour
{       
    //ClampButtons
    public GameObject greenClamp;
    public GameObject purpleClamp;
    public GameObject brownClamp;

    //ClampPointers
    public GameObject greenCPointer;
    public GameObject purpleCPointer;
    public GameObject brownCPointer;
    
    public GameObject Scissor;
    public GameObject VeinPointers;
    public GameObject Heart;
    public GameObject heartInTray;
    public GameObject tray;

    //Wires
    public GameObject greenWire;
    public GameObject purpleWire;
    public GameObject brownWire;

    public GameObject greenVPointer;
    public GameObject brownVPointer;
    public GameObject purpleVPointer;

    public GameObject ScanMachine;
    public GameObject current;
    public GameObject wires;

    /// <summary>
    /// Each wire callback adds one and each joint callback removes one. Each callback also disables
    /// its object's BoxCollider, so the same piece is not counted twice.
    /// </summary>
    private int veinWiresCounter = 0;

    //NewHeart
    public GameObject newHeart;

    //IceBox
    public GameObject IceBox;

    //Joints
    public GameObject leftJoint;
    public GameObject rightJoint;
    public GameObject middleJoint;

    //NextScene
    public GameObject nextButton;
    public GameObject Balloons;

    public GameObject ToolParticles;

    public GameObject LoadingScreen;
    /// <summary>
    /// Indexed by ToolCounter in callShowNextTool. Index 1 holds the scissor sound, 2 is moved off
    /// after the new heart, and 4 plays the joint sound.
    /// </summary>
    public GameObject[] gpTools;

    public tk2dCamera MyCamera;

    void Start()
    {
        DMAD.Instance.LogEvent ("Scene_14");
        // Starts the beating animation on the heart being replaced.
        Heart.GetComponent<Animator>().Play("HeartBeatingAni");
    }

    public void GreenClampBtnPressed()
    {
        greenCPointer.SetActive(true);
    }
    public void PurpleClampBtnPressed()
    {
        purpleCPointer.SetActive(true);
    }
    public void BrownClampBtnPressed()
    {
        brownCPointer.SetActive(true);
    }

    public void ScissorBtnPressed()
    {
        VeinPointers.SetActive(true);
        // Enabling ImageChanging starts its half-second flip between the two scissor meshes.
        // ScissorDMC disables it again when a release cuts nothing.
        Scissor.GetComponent<ImageChanging>().enabled = true;
        // This cutting sound keeps playing until ScissorDMC stops it on release or after the third
        // cut.
        gpTools[1].GetComponent<AudioSource>().Play();
    }

    
    /// <summary>
    /// Each wire button shows only its own vein pointer and hides the other two, so only one target
    /// is marked at a time.
    /// </summary>
    public void GreenWireBtnPressed()
    {
        greenVPointer.SetActive(true);
        purpleVPointer.SetActive(false);
        brownVPointer.SetActive(false);
    }
    public void BrownWireBtnPressed()
    {
        greenVPointer.SetActive(false);
        purpleVPointer.SetActive(false);
        brownVPointer.SetActive(true);
    }
    public void PurpleWireBtnPressed()
    {
        greenVPointer.SetActive(false);
        purpleVPointer.SetActive(true);
        brownVPointer.SetActive(false);
    }
    
    /// <summary>
    /// The new heart shares brownVPointer as its drop target.
    /// </summary>
    public void NewHeartBtnPressed()
    {
        brownVPointer.SetActive(true);
    }

    /// <summary>
    /// Joint buttons reuse the wire pointers: left uses green, middle uses brown, right uses
    /// purple. The left joint also hides the scan machine.
    /// </summary>
    public void leftJointBtnPressed()
    {
        greenVPointer.SetActive(true);
        purpleVPointer.SetActive(false);
        brownVPointer.SetActive(false);
        ScanMachine.SetActive(false);
    }
    public void middleJointBtnPressed()
    {
        greenVPointer.SetActive(false);
        purpleVPointer.SetActive(false);
        brownVPointer.SetActive(true);
    }
    public void rightJointBtnPressed()
    {
        greenVPointer.SetActive(false);
        purpleVPointer.SetActive(true);
        brownVPointer.SetActive(false);    
    }

 
    /// <summary>
    /// The clamps chain: green enables the purple clamp button, purple enables brown, and brown
    /// moves to the next tool. Each callback stops its pointer's ScaleBy pulse, resets its scale
    /// and swaps its mesh for the first child.
    /// </summary>
    public void greenClampCollidedWithPointer()
    {
        greenClamp.SetActive(false);
        purpleClamp.SetActive(true);
        iTween.Pause(greenCPointer, "ScaleBy");
        greenCPointer.transform.localScale = new Vector3 (1.0f, 1.0f);
        greenCPointer.GetComponent<MeshRenderer>().enabled = false;
        greenCPointer.transform.GetChild(0).gameObject.SetActive(true);
    }
    public void purpleClampCollidedWithPointer()
    {
        purpleClamp.SetActive(false);
        brownClamp.SetActive(true);
        iTween.Pause(purpleCPointer, "ScaleBy");
        purpleCPointer.transform.localScale = new Vector3 (1.0f, 1.0f);
        purpleCPointer.GetComponent<MeshRenderer>().enabled = false;
        purpleCPointer.transform.GetChild(0).gameObject.SetActive(true);
    }
    public void brownClampCollidedWithPointer()
    {
        brownClamp.SetActive(false);
        iTween.Pause(brownCPointer, "ScaleBy");
        brownCPointer.transform.localScale = new Vector3 (1.0f, 1.0f);
        brownCPointer.GetComponent<MeshRenderer>().enabled = false;
        brownCPointer.transform.GetChild(0).gameObject.SetActive(true);
        callShowNextTool();
    }

    public void greenWireCollidedWithPointer()
    {
        wires.GetComponent<AudioSource>().Play();
        greenWire.GetComponent<BoxCollider>().enabled = false;
        // A fixed local position snaps the wire onto its vein, and sorting order 4 draws it above
        // the heart.
        greenWire.transform.localPosition = new Vector3(-0.41f, 2.29f, 1f);
        greenVPointer.SetActive(false);
        greenWire.GetComponent<tk2dSprite>().SortingOrder = 4;
        veinWiresCounter++;
        // The third wire, placed in any order, brings in the scan machine.
        if (veinWiresCounter == 3)
        {
            ScanMachine.SetActive(true);
            StartCoroutine(ActivateScanningCurrent());
        }
    }
    public void brownWireCollidedWithPointer()
    {
        wires.GetComponent<AudioSource>().Play();
        brownWire.GetComponent<BoxCollider>().enabled = false;
        brownWire.transform.localPosition = new Vector3(0.22f, 2.53f, 1f);
        brownVPointer.SetActive(false);
        brownWire.GetComponent<tk2dSprite>().SortingOrder = 4;
        veinWiresCounter++;
        if (veinWiresCounter == 3)
        {
            ScanMachine.SetActive(true);
            StartCoroutine(ActivateScanningCurrent());
        }
    }
    public void purpleWireCollidedWithPointer()
    {
        wires.GetComponent<AudioSource>().Play();
        purpleWire.GetComponent<BoxCollider>().enabled = false;
        purpleWire.transform.localPosition = new Vector3(0.71f, 2.6f, 1f);
        purpleVPointer.SetActive(false);
        purpleWire.GetComponent<tk2dSprite>().SortingOrder = 4;
        veinWiresCounter++;
        if (veinWiresCounter == 3)
        {
            ScanMachine.SetActive(true);
            StartCoroutine(ActivateScanningCurrent());
        }
    }

    /// <summary>
    /// Stops the scan machine's sound and fixes the new heart at a set pose with its animator on.
    /// It enables moveTo on gpTools[2], wires and the IceBox, then shows the next tool one second
    /// later.
    /// </summary>
    public void NewHeartCollidedWithPointer()
    {
        ScanMachine.transform.GetChild(0).gameObject.GetComponent<AudioSource>().Stop();
        brownVPointer.SetActive(false);
        IceBox.SetActive(true);
        IceBox.GetComponent<moveTo>().enabled = false;
        newHeart.GetComponent<HeartScaleUpDown>().enabled = false;
        newHeart.GetComponent<BoxCollider>().enabled = false;
        newHeart.transform.localScale = new Vector3(1.0f, 1.0f);
        newHeart.transform.localPosition = new Vector3(0.2f, 2.8f, 1.0f);
        newHeart.GetComponent<Animator>().enabled = true;
        gpTools[2].GetComponent<moveTo>().enabled = true;
        wires.GetComponent<moveTo>().enabled = true;
        IceBox.GetComponent<moveTo>().MoveOutOfScreen = true;
        IceBox.GetComponent<moveTo>().enabled = true;
        Invoke("callShowNextTool", 1f);
    }

    public void LeftJointCollidedWithPointer()
    {
        gpTools[4].GetComponent<AudioSource>().Play();
        leftJoint.GetComponent<BoxCollider>().enabled = false;
        leftJoint.transform.localPosition = new Vector3(-0.35f, 2.35f, 1f);
        greenVPointer.SetActive(false);
        // The count starts at 3 after the wires, so it reaches 0 only after all three joints are
        // placed.
        veinWiresCounter--;
        if (veinWiresCounter == 0)
        {
            Balloons.SetActive(true);
            nextButton.SetActive(true);
        }
     }
    public void MiddleJointCollidedWithPointer()
    {
        gpTools[4].GetComponent<AudioSource>().Play();
        middleJoint.GetComponent<BoxCollider>().enabled = false;
        middleJoint.transform.localPosition = new Vector3(0.11f, 2.74f, 1f);
        brownVPointer.SetActive(false);
        veinWiresCounter--;
        if (veinWiresCounter == 0)
        {
            Balloons.SetActive(true);
            nextButton.SetActive(true);
        }
    }
    public void RightJointCollidedWithPointer()
    {
        gpTools[4].GetComponent<AudioSource>().Play();
        rightJoint.GetComponent<BoxCollider>().enabled = false;
        rightJoint.transform.localPosition = new Vector3(0.69f, 2.67f, 1f);
        purpleVPointer.SetActive(false);
        veinWiresCounter--;
        if (veinWiresCounter == 0)
        {
            Balloons.SetActive(true);
            nextButton.SetActive(true);
        }
    }
    
    /// <summary>
    /// Waits 1 s, stops the scan machine's moveTo and shows the current, then waits 1 s more before
    /// the next tool.
    /// </summary>
    IEnumerator ActivateScanningCurrent()
    {
        yield return new WaitForSeconds(1.0f);
        ScanMachine.GetComponent<moveTo>().enabled = false;
        current.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        callShowNextTool();
    }

    /// <summary>
    /// ToolCounter is raised before use, and the previous tool is hidden unless the new index is 3
    /// or 4. Example: 1 becomes 2, so gpTools[2] shows, gpTools[1] hides and the wires appear. 2
    /// becomes 3, so gpTools[3] shows and gpTools[2] stays.
    /// </summary>
    public void callShowNextTool()
    {
        Debug.Log("show tool number = " + GameManager.Instance.ToolCounter);
        GameManager.Instance.ToolCounter++;
        // Turning the particles off and back on replays their effect for each new tool.
        ToolParticles.SetActive(false);
        ToolParticles.SetActive(true);
        gpTools[GameManager.Instance.ToolCounter].SetActive(true);
        if (GameManager.Instance.ToolCounter != 3 && GameManager.Instance.ToolCounter != 4)
        {
            gpTools[GameManager.Instance.ToolCounter - 1].SetActive(false);
        }
        if (GameManager.Instance.ToolCounter == 2)
        {
            wires.SetActive(true);
        }
    }
    public void NextScene()
    {
        // ToolCounter lives on the shared GameManager, so it must go back to 0 before loading
        // another scene.
        GameManager.Instance.ToolCounter = 0;
        Application.LoadLevel("RibsJoiningScene");
    }
    public void PreviousScene()
    {
        GameManager.Instance.ToolCounter = 0;
        Application.LoadLevel("LevelSelection");
    }
}
