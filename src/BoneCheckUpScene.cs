/*
 * Runs the checkup scene as a chain of tool steps. A tool button shows its pointer, and a
 * collision callback invoked by drag scripts plays the step. The step then calls callShowNextTool,
 * which uses GameManager's shared ToolCounter to hide the current gpTools entry and show the next.
 * The oxygen and electrode steps run timed coroutines, and the electrode step ends the scene by
 * showing balloons and the next button. Both exits reset ToolCounter to 0, so the next visit
 * starts at the first tool.
 */
using UnityEngine;
using System.Collections;

public class BoneCheckUpScene : MonoBehaviour
{
	public GameObject[] gpTools;

	public GameObject character1;
	public GameObject character2;
	public GameObject picker;
	public GameObject cotton;
	public GameObject gelBottle;
	public GameObject cap;
	public GameObject gel;
	public GameObject pointer;
	public GameObject injectionPerform;
	public GameObject injectionBtn;
	public GameObject injectionPointer;
	public GameObject clothBtn;
	public GameObject oxyWire;
	public GameObject oxyPointer;
	public GameObject electrodes;
	public GameObject xrayPointer;
	public GameObject xray_machine;
	public GameObject Balloons;
	public GameObject nextButton;

	// Use this for initialization
	void Start ()
	{
	
		// A characterID of 1 picks the first character, and any other value falls to the second.
		if (GameManager.Instance.characterID == 1) {
			character1.SetActive (true);
		} else {
			character2.SetActive (true);
		}
	}

	public void ClothBtnPressed ()
	{
		pointer.SetActive (true);
	}

	public void CapPressed ()
	{
		cap.SetActive (false);
		picker.GetComponent<BoxCollider> ().enabled = true;
		picker.GetComponent<ScaleUpDown> ().enabled = true;
		cotton.GetComponent<ScaleUpDown> ().enabled = true;
	}

	public void injectionBtnPressed ()
	{
		injectionPointer.SetActive (true);
	}

	public void OxyBtnPressed ()
	{
		oxyPointer.SetActive (true);
	}

	public void ElectrodeBtnPressed ()
	{
		xrayPointer.SetActive (true);
	}

	public void ClothCollidedWithTooth ()
	{
		pointer.SetActive (false);
		clothBtn.SetActive (false);
		// The active character decides the reaction: character1 swaps its sprite, while character2
		// hides its mesh and swaps child 0 for child 1.
		if (character1.activeInHierarchy) {
			character1.GetComponent<tk2dSprite> ().SetSprite ("character");
			character1.transform.GetChild (0).gameObject.SetActive (false);
			character1.GetComponent<AudioSource> ().Play ();
		} else {
			character2.GetComponent<MeshRenderer> ().enabled = false;
			character2.transform.GetChild (0).gameObject.SetActive (false);
			character2.transform.GetChild (1).gameObject.SetActive (true);
			character2.GetComponent<AudioSource> ().Play ();
		}
		callShowNextTool ();
	}

	public void InjectionCollidedWithPointer ()
	{
		injectionBtn.SetActive (false);
		injectionPointer.SetActive (false);
		injectionPerform.SetActive (true);
	}

	public void pickerCollidedWithCotton ()
	{
		// Re-arms the same DragAndColide for the second half of the step: it now watches gelBottle
		// and calls pickerCollidedWithBottle by name, so that string must match the method below.
		picker.GetComponent<DragAndColide> ().isDragging = false;
		cotton.SetActive (false);
		picker.GetComponent<tk2dSprite> ().SetSprite ("picker2");
		picker.GetComponent<DragAndColide> ().collisionObject = gelBottle;
		picker.GetComponent<DragAndColide> ().targetFunction = "pickerCollidedWithBottle";
	}

	public void pickerCollidedWithBottle ()
	{
		picker.transform.localScale = new Vector3 (1, 1);
		gelBottle.GetComponent<BoxCollider> ().enabled = false;
		picker.GetComponent<Animator> ().enabled = true;
	}

	public void OxyWireCollidedWithPointer ()
	{
		// The sound comes from gpTools index 3, so the array needs at least four entries.
		gpTools [3].GetComponent<AudioSource> ().Play ();
		oxyPointer.SetActive (false);
		oxyWire.transform.localScale = new Vector3 (1, 1);		
		oxyWire.GetComponent<moveTo> ().enabled = true;
		StartCoroutine (MoveOxyOut ());
	}

	public void electrodeCollidedWithPointer ()
	{
		xrayPointer.SetActive (false);
		electrodes.transform.localScale = new Vector3 (1, 1);		
		electrodes.GetComponent<moveTo> ().enabled = true;
		StartCoroutine (MoveElectrodesOut ());
	}

	IEnumerator MoveElectrodesOut ()
	{
		// Timeline from the hit: the electrodes stop at 1.1 s, when the machine also appears. Its
		// first child shows at 3.1 s and the machine moves at 6.1 s. At 7.1 s the electrodes leave
		// and the finish shows.
		yield return new WaitForSeconds (1.1f);
		electrodes.GetComponent<moveTo> ().enabled = false;
		xray_machine.SetActive (true);
		yield return new WaitForSeconds (2f);
		xray_machine.transform.GetChild (0).gameObject.SetActive (true);
		yield return new WaitForSeconds (3f);
		xray_machine.GetComponent<moveTo> ().enabled = true;
		yield return new WaitForSeconds (1f);
		electrodes.GetComponent<moveTo> ().MoveOutOfScreenRight = true;
		electrodes.GetComponent<moveTo> ().enabled = true;
		Balloons.SetActive (true);
		nextButton.SetActive (true);
	}

	IEnumerator MoveOxyOut ()
	{
		yield return new WaitForSeconds (1.1f);
		oxyWire.GetComponent<moveTo> ().enabled = false;
		// The wire rests 3 s before moveTo sends it off screen and the next tool appears.
		yield return new WaitForSeconds (3f);
		oxyWire.GetComponent<moveTo> ().MoveOutOfScreen = true;
		oxyWire.GetComponent<moveTo> ().enabled = true;
		callShowNextTool ();
	}

	public void callShowNextTool ()
	{

		Debug.Log ("show tool number = " + GameManager.Instance.ToolCounter);
		// From 0 the counter becomes 1, which hides gpTools[0] and shows gpTools[1]; the new value
		// must be a valid index.
		GameManager.Instance.ToolCounter = GameManager.Instance.ToolCounter + 1;
		gpTools [GameManager.Instance.ToolCounter - 1].SetActive (false);
		gpTools [GameManager.Instance.ToolCounter].SetActive (true);
	}

	public void NextScene ()
	{
		GameManager.Instance.ToolCounter = 0;
		// Copies SaveplayerPrefs into StageSelected and stores it as stagesUnlocked, which
		// mainScene reads back at start.
		GameManager.Instance.StageSelected = GameManager.Instance.SaveplayerPrefs;
		PlayerPrefs.SetInt ("stagesUnlocked", GameManager.Instance.StageSelected);
		Application.LoadLevel ("LevelSelection");
	}

	public void PreviousScene ()
	{
		GameManager.Instance.ToolCounter = 0;
		Application.LoadLevel ("LevelSelection");
	}
}
