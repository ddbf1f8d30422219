/*
 * Controls the check-up stage. Public handlers react to each tool step by showing pointers,
 * switching colliders and animators on or off, and playing sounds. The tools in gpTools are shown
 * one at a time, indexed by GameManager.Instance.ToolCounter. callShowNextTool advances that
 * counter, and NextScene and PreviousScene reset it to 0 before leaving. The picker step reassigns
 * its DragAndColide target so that the same drag serves a second target. NextScene raises the
 * saved "GameLevel" to at least 10.
 */
using UnityEngine;
using System.Collections;

public class CheckUpScene : MonoBehaviour {

	public GameObject[] gpTools;
	public GameObject character1,character2,blinking, masks,bottlePoin,BottleCap,Plucker,picker,cotton,gelBottle,cap,gel,pointer,injectionPerform,injectionBtn,injectionPointer, oxyWire,oxyPointer,Balloons,ToolParticles,nextButton,LoadingScreen;

	// Use this for initialization
	void Start () {

		//disabling the colliders on masks
		Destroy(masks.transform.GetChild(0).GetComponent<BoxCollider>());
		// Removing these colliders stops both mask children from taking clicks or overlap checks.
		Destroy(masks.transform.GetChild(1).GetComponent<BoxCollider>());
		//by default the character in the scene is character 1
		character1.SetActive(true);
	}
	
	public void OnBottleCapClick()
	{
		bottlePoin.SetActive(false);
		BottleCap.SetActive(false);
		Plucker.GetComponent<Animator>().enabled = true;
		Plucker.GetComponent<BoxCollider>().enabled = true;
	}

	public void ClothBtnPressed()
	{
		pointer.SetActive(true);
	}

	public void CapPressed()
	{
		cap.SetActive(false);
		picker.GetComponent<BoxCollider>().enabled = true;
		picker.GetComponent<HeartScaleUpDown>().enabled = true;
		cotton.GetComponent<HeartScaleUpDown>().enabled = true;
	}

	public void injectionBtnPressed()
	{
		injectionPointer.SetActive(true);
	}

	public void OxyBtnPressed()
	{
		oxyWire.SetActive(true);
		oxyPointer.SetActive(true);
	}

	//callsback when cloth is wiped off the tooth
	public void ClothCollidedWithTooth()
	{
		pointer.SetActive(false);
		// The active character decides the wipe result. character1 shows its first child.
		// character2 hides its mesh and swaps child 0 for child 1.
		if(character1.activeInHierarchy)
		{
			character1.transform.GetChild(0).gameObject.SetActive(true);
			character1.GetComponent<AudioSource>().Play();
		}else{
			character2.GetComponent<MeshRenderer>().enabled = false;
			character2.transform.GetChild(0).gameObject.SetActive(false);
			character2.transform.GetChild(1).gameObject.SetActive(true);
			character2.GetComponent<AudioSource>().Play();
		}
		callShowNextTool();
   	}
	//callsback when injection is injected on the pointing object
	public void InjectionCollidedWithPointer()
	{
		injectionBtn.SetActive(false);
		injectionPointer.SetActive(false);
		injectionPerform.SetActive(true);
	}

	public void pickerCollidedWithCotton()
	{
		picker.GetComponent<DragAndColide>().isDragging = false;
		cotton.SetActive(false);
		picker.GetComponent<tk2dSprite>().SetSprite("picker2");
		// Points the picker's drag component at gelBottle and at the handler name
		// pickerCollidedWithBottle, which must match the method below.
		picker.GetComponent<DragAndColide>().collisionObject = gelBottle;
		picker.GetComponent<DragAndColide>().targetFunction = "pickerCollidedWithBottle";
	}

	public void pickerCollidedWithBottle()
	{
		picker.transform.localScale = new Vector3(1, 1);
		gelBottle.GetComponent<BoxCollider>().enabled = false;
		picker.GetComponent<Animator>().enabled = true;
	}

	public void OxyWireCollidedWithPointer()
	{
		gpTools[2].GetComponent<AudioSource>().Play();
		oxyPointer.SetActive(false);
		oxyWire.transform.localScale = new Vector3(1,1);
		oxyWire.GetComponent<moveTo>().enabled = true;
		StartCoroutine(MoveOxyOut());
	}

	/// <summary>
	/// moveTo runs for 1.1 s and is then stopped. Three seconds later it is enabled again with
	/// MoveOutOfScreen set, so its OnEnable sends the wire to x = -10. The balloons and next button
	/// appear at that moment, about 4.1 s after contact.
	/// </summary>
	IEnumerator MoveOxyOut()
	{
		yield return new WaitForSeconds(1.1f);
		oxyWire.GetComponent<moveTo>().enabled = false;
		yield return new WaitForSeconds(3);
		//after 3 secs making oxymeter to move out of screen
		oxyWire.GetComponent<moveTo>().MoveOutOfScreen = true;
		oxyWire.GetComponent<moveTo>().enabled = true;
		Balloons.SetActive(true);
		nextButton.SetActive(true);
	}

	public void callShowNextTool()
	{
		//setting next object true
		Debug.Log("show tool number = "+GameManager.Instance.ToolCounter);
		// Switching the object off and on again reruns its enable logic, so its effect starts
		// again on each tool change.
		ToolParticles.SetActive(false);
		ToolParticles.SetActive(true);
		// The counter is raised first and then used as the new index. From 0 it becomes 1, which
		// hides gpTools[0] and shows gpTools[1]. gpTools must have more entries than the new
		// counter.
		GameManager.Instance.ToolCounter = GameManager.Instance.ToolCounter+1;
		gpTools[GameManager.Instance.ToolCounter - 1].SetActive(false);
		gpTools[GameManager.Instance.ToolCounter].SetActive(true);
	}

	public void NextScene()
	{
		GameManager.Instance.ToolCounter = 0;
		// GetInt returns 0 when the key is missing, so a first run stores 10. A saved level of 10
		// or more is kept.
		int gameLevel = PlayerPrefs.GetInt("GameLevel");
		GameManager.Instance.LevelId = 9;
		if(gameLevel < 10)
		{
		PlayerPrefs.SetInt("GameLevel", 10);
		}
		Application.LoadLevel("LevelSelection");
	}
	public void PreviousScene()
	{
		GameManager.Instance.ToolCounter = 0;
		Application.LoadLevel("LevelSelection");
	}
}
