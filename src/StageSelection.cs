/*
 * Builds the stage map. It raises stagesUnlocked to StageSelected, locks every stage button above
 * the unlocked index and makes the selected stage active. Pressing a button stores its stage
 * number in SaveplayerPrefs and loads the scene mapped to that number; numbers with no mapping
 * load nothing. The loading image hides after three seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageSelection : MonoBehaviour {
	public GameObject[] levels;
	public GameObject lodingImage;
	// Use this for initialization
	void Start () {
		if(GameManager.Instance.stagesUnlocked<GameManager.Instance.StageSelected){

			GameManager.Instance.stagesUnlocked=GameManager.Instance.StageSelected;
		}
		Invoke("LoadingImageDisappear",3);
		Invoke("ShowAdInterstitial",0.5f);
		//disabling animation and interaction on locked stages
		for(int i = GameManager.Instance.stagesUnlocked; i<levels.Length-1 ;i++)
		{
			// The loop starts at stagesUnlocked and acts on i+1. For example, with stagesUnlocked
			// = 3 and eight levels, entries 4 to 7 are disabled and show their first child, while
			// entries 0 to 3 stay as set in the scene.
			levels[i+1].GetComponent<Button>().interactable = false;
			levels[i+1].GetComponent<Animator>().enabled = false;
			levels[i+1].transform.GetChild(0).gameObject.SetActive(true);

		}
		levels[GameManager.Instance.StageSelected].GetComponent<Animator>().enabled = true;
		levels[GameManager.Instance.StageSelected].transform.GetChild(0).gameObject.SetActive(false);
		levels[GameManager.Instance.StageSelected].GetComponent<Button>().interactable = true;

	}
	public void StageSelectionPressed(int b)
	{
		GameManager.Instance.SaveplayerPrefs = b;
		if(b == 1 || b == 5)
		{
			Application.LoadLevel("checkUpScene");
		}
		else if(b == 2 || b == 6 || b == 11)
		{
			Application.LoadLevel("skinCuttingScene");
		}else if(b == 3)
		{	
			Application.LoadLevel("HeartReplaceScene");
		}
		else if(b == 4 || b == 9)
		{
			Application.LoadLevel("RibsJoiningScene");
		}
		else if(b == 7)
		{
			Application.LoadLevel("Cleaning");
		}else if(b == 8)
		{
			Application.LoadLevel("StuntScene");
		}else if(b == 10)
		{
			Application.LoadLevel("CheckUpBone");
		}else if(b == 12)
		{
			Application.LoadLevel("BoneCureScene");
		}
	 }
	public void characterNumber(int c)
	{

		GameManager.Instance.characterID = c;
	}
	public void changeScene()
	{
		// Loads the scene one build index before the current one.
		Application.LoadLevel(Application.loadedLevel - 1);
	}
	void LoadingImageDisappear()
	{
		lodingImage.SetActive(false);
	}
	void ShowAdInterstitial()
	{
	
	}
}
