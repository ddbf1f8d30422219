/*
 * Plays the end-of-surgery screen: on start it shows the cross-promotion ad, slides in either the
 * Home and Replay buttons (dental mode) or the Next Surgery button, then scales up the banner and
 * keeps it pulsing. Each button records a destination in GameManager.Instance.level and opens the
 * exit popup, and confirming loads the scene that level picks.
 */
using UnityEngine;

public class SmilyScene : MonoBehaviour
{
	public GameObject NextSurgery, HomeButton, ReplayButton, FineBanner, LoadingScreen, exitpopup;

	// Use this for initialization
	void Start ()
	{
		AdsCalling.Instance.ShowCrossPromotion();
		if(GameManager.Instance.isDental){
			iTween.MoveTo(HomeButton,iTween.Hash("x",-2.4f,"time",0.5f, "easetype", iTween.EaseType.linear));
			iTween.MoveTo (ReplayButton,iTween.Hash("x",2.4f,"time",0.5f, "easetype", iTween.EaseType.linear));
		}else{
			iTween.MoveTo (NextSurgery,iTween.Hash("x",2.17f,"time",0.5f, "easetype", iTween.EaseType.linear));
		}
		// When this scale-up ends, iTween calls AnnimateBanner on this object by name, so renaming
		// that method stops the pulse.
		iTween.ScaleTo (FineBanner, iTween.Hash ("x",1f,"y",1f,"time",1f,"easetype",iTween.EaseType.linear,"oncompletetarget",this.gameObject, "oncomplete","AnnimateBanner"));

	}
	public void AnnimateBanner(){
		// Ping-pong swings the banner between 0.8 and the 1.0 scale reached in Start, with no end.
		iTween.ScaleTo (FineBanner, iTween.Hash ("x",0.8f,"y",0.8f,"time",0.7f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
	}

	public void onNextSurgeryclick(){
		// Level 1 makes onyesClick load LevelSelection, and 0 makes it load MainMenu.
		GameManager.Instance.level = 1;

		exitpopup.SetActive (true);
	}
	public void onHomebuttonclick(){
		GameManager.Instance.level = 0;

		exitpopup.SetActive (true);
	}
	public void onReplaybuttonclick(){
		GameManager.Instance.level = 1;

		exitpopup.SetActive (true);
	}

	public void onyesClick(){
		if(GameManager.Instance.level == 1){
			Application.LoadLevel ("LevelSelection");
		}else{
			Application.LoadLevel ("MainMenu");
		}
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape only hides the popup, and the level set by the last click stays.
			exitpopup.SetActive(false);
		}
	}
}
