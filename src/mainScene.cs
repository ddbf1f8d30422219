/*
 * Main menu controller: it shows a timed loading image on every start after the first and loads
 * the unlocked stage into GameManager. The Escape key toggles an exit menu while pausing time.
 * Buttons route to music control, external pages and scene changes.
 */
using UnityEngine;

public class mainScene : MonoBehaviour
{
	public GameObject exitMenu;
	public GameObject BgSound;
	public GameObject MusicOnBtn;
	public GameObject MusicOffBtn;
	public GameObject lodingImage;

	void Start ()
	{


		// The flag is written as 1 right after this check, so the first start skips the image and
		// later starts show it for 3 s.
		if (PlayerPrefs.GetInt ("Ad") == 1) {		
			lodingImage.SetActive (true);
			Invoke ("LoadingImageDisappear", 3f);
		}
		PlayerPrefs.SetInt ("Ad", 1);

		GameManager.Instance.StageSelected = PlayerPrefs.GetInt ("stagesUnlocked");
	}
	
	void Update ()
	{

		// Escape is ignored while the loading image is up; a timeScale of 0 would also hold the
		// Invoke that hides it.
		if (Input.GetKeyDown (KeyCode.Escape) && !lodingImage.activeSelf) {

			if (exitMenu.activeSelf == false) {
				Time.timeScale = 0;
				exitMenu.SetActive (true);
			} else {
				Time.timeScale = 1;
				exitMenu.SetActive (false);
			}
		}
	}

	public void changeScene ()
	{
		// Loads the scene after this one in build order.
		Application.LoadLevel (Application.loadedLevel + 1);
	}

	public void RateUs ()
	{

		Application.OpenURL (DMAD.Instance.ShowRateUs ());
	}

	public void MusicOn ()
	{
		
		Debug.Log ("MusicOn MusicOn MusicOn");		
		MusicOffBtn.SetActive (true);
		
		// Music plays on the AudioSource of the DontDestoryObject instance, which is found again
		// on each call.
		FindObjectOfType<DontDestoryObject> ().gameObject.GetComponent<AudioSource> ().Play ();
	}

	public void MusicOff ()
	{		
		Debug.Log ("MusicOff MusicOff MusicOff");
		FindObjectOfType<DontDestoryObject> ().gameObject.GetComponent<AudioSource> ().Stop ();
		MusicOffBtn.SetActive (false);
	}


	public void OpenFB ()
	{
		Application.OpenURL ("https://www.facebook.com/taldefen");
	}

	public void MoreFun ()
	{
		Debug.Log ("morefun button pressing");
		Application.OpenURL (DMAD.Instance.ShowMoreFun ());
	}

	public void YesExit ()
	{
				
		Application.Quit ();
	}

	public void NoExit ()
	{
		Time.timeScale = 1;
		exitMenu.SetActive (false);
		Application.OpenURL (DMAD.Instance.ShowRateUs ());
	}

	void LoadingImageDisappear(){
		lodingImage.SetActive (false);
	}
}
