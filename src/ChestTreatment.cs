using UnityEngine;
using Firebase.Analytics;

/// <summary>
/// Drives the surgery scene: opening bottles, showing the sad face while an injection flag is set,
/// and tweening props when GameManager flags change.
/// </summary>
public class ChestTreatment : MonoBehaviour 
{

	public GameObject Detole;
	public GameObject BottleCap;
	public GameObject Plucker;

	public GameObject InjectionBottleCap;

	public GameObject bottlePoin;

	public GameObject injbottlepoint;
	public GameObject Injection;

	public GameObject SadFace;

	public GameObject Eyebrow;

	public GameObject Shirt;
	public GameObject Cap;

	public GameObject LoadingScreen;

	// Use this for initialization
	void Start () 
	{
		DMAD.Instance.LogEvent ("Scene_7");	
		// Cleared here so DragBandage.ApplyBandage takes its isScene == false branch in this
		// scene.
		GameManager.Instance.isScene = false;
	}

	//Call this function, when the bottle cap is being clicked
	public void OnBottleCapClick()
	{
		bottlePoin.SetActive (false);
		BottleCap.SetActive (false);
		// The plucker only animates and takes clicks once the bottle cap is removed, so it cannot
		// be used before the bottle is opened.
		Plucker.GetComponent<Animator> ().enabled = true;
		Plucker.GetComponent<BoxCollider> ().enabled = true;
	}

	//Call this function, when the injection bottle cap is being clicked
	public void OnInjectionBottleCapClick()
	{
		injbottlepoint.SetActive (false);
		InjectionBottleCap.SetActive (false);
		// Same gating as the plucker: the injection stays inert until its bottle cap is clicked.
		Injection.GetComponent<Animator> ().enabled = true;
		Injection.GetComponent<BoxCollider> ().enabled = true;
	}

	//Call this function, when back button is being clicked
	public void onbackbuttonclick()
	{

		Application.LoadLevel ("LevelSelection");
	}

	//Call this function, when next button is being clicked
	public void onnextbuttonclick()
	{
		
		// GameLevel only ever rises here: a saved value of 6 or more is left alone, so replaying
		// this scene never locks later levels.
		int gameLevel = PlayerPrefs.GetInt ("GameLevel");
		GameManager.Instance.LevelId = 5;
		if (gameLevel < 6)
		{
			PlayerPrefs.SetInt ("GameLevel", 6);
		}
		Application.LoadLevel ("LevelSelection");
	}
	

	/// <summary>
	/// Polls GameManager flags each frame; the one-shot flags are reset after use so their tweens
	/// start once instead of every frame.
	/// </summary>
	void Update()
	{
		//If we x-ray of the patient...then the deytol will tween down.
		if (GameManager.Instance.isXrayDone) 
		{
			iTween.MoveTo (Detole, iTween.Hash ("x",-0.3f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			GameManager.Instance.isXrayDone = false;
		}

		//If we inject anasthesia then the patient face eye brows will rotate
		if (GameManager.Instance.isInjection == true) 
		{
			// isInjection is not reset here, so this RotateTo is reissued every frame while the
			// flag holds.
			SadFace.SetActive (true);
			iTween.RotateTo (Eyebrow, iTween.Hash ("z", 15f, "time", 0.3f, "easetype", iTween.EaseType.linear));
		}

		if (GameManager.Instance.isInjection == false) 
		{
			SadFace.SetActive (false);
			iTween.RotateTo (Eyebrow, iTween.Hash ("z", 0f, "time", 0.3f, "easetype", iTween.EaseType.linear));
		}


		//If the injection is complete then the shirt and cap of the patient will tween
		if (GameManager.Instance.isInjectionComplete) 
		{
			iTween.MoveTo (Shirt, iTween.Hash ("x",1.076915f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			iTween.MoveTo (Cap, iTween.Hash ("x",-1.285869f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			// Resetting the flag stops the shirt and cap tweens from being restarted next frame.
			GameManager.Instance.isInjectionComplete = false;

		}
	}

}
