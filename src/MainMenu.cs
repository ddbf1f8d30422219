/*
 * Sets up the main menu. Start finds the scene object named Music, logs the scene and shows an
 * interstitial on every visit after the first. It also matches the music and the sound buttons to
 * GameManager.isMute and slides in the logo, XrayMachine and buttons. Button handlers toggle
 * sound, open links, load LevelSelection or quit, and Escape toggles ExitScreen.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	public GameObject XrayMachine;

	public GameObject Logo;

	public GameObject Buttons;

	public GameObject ExitScreen;

	private GameObject Music;

	public GameObject SoundOffButton;

	public GameObject SoundOnButton;

	public GameObject LoadingScreen;

	private void Start()
	{
		// Found by name, so a scene without an object called Music leaves this null and the mute
		// code below throws.
		Music = GameObject.Find("Music");
		RALNELOR.Instance.ShowCustomMoreFun();
		RALNELOR.Instance.LogEvent("Scene_1");
		if (GameManager.Instance.isShowAd)
		{
			AdsCalling.Instance.ShowInterstitial();
			GameManager.Instance.isDouble = true;
		}
		// Set after the check, so the first main-menu visit in a session skips the ad and later
		// ones show it.
		GameManager.Instance.isShowAd = true;
		if (GameManager.Instance.isMute)
		{
			Music.GetComponent<AudioSource>().mute = true;
			SoundOnButton.gameObject.SetActive(false);
			SoundOffButton.gameObject.SetActive(true);
		}
		else
		{
			Music.GetComponent<AudioSource>().mute = false;
			SoundOnButton.gameObject.SetActive(true);
			SoundOffButton.gameObject.SetActive(false);
		}
		iTween.MoveTo(Logo, iTween.Hash("y", 2.86f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBounce));
		iTween.MoveTo(XrayMachine, iTween.Hash("x", -2.070166f, "y", 0.009833801f, "time", 0.7f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveLogo"));
		iTween.MoveTo(Buttons.transform.GetChild(0).gameObject, iTween.Hash("x", 2.143902f, "time", 1f, "easetype", iTween.EaseType.linear));
	}

	public void OnSoundOffClick()
	{
		// The AudioSource's mute flag, not GameManager.isMute, decides the direction of the
		// toggle; both are then set to match.
		if (!Music.GetComponent<AudioSource>().mute)
		{
			Music.GetComponent<AudioSource>().mute = true;
			GameManager.Instance.isMute = true;
			SoundOnButton.gameObject.SetActive(false);
			SoundOffButton.gameObject.SetActive(true);
		}
		else
		{
			Music.GetComponent<AudioSource>().mute = false;
			GameManager.Instance.isMute = false;
			SoundOffButton.gameObject.SetActive(false);
			SoundOnButton.gameObject.SetActive(true);
		}
	}

	public void MoveLogo()
	{
		iTween.MoveTo(Buttons.transform.GetChild(1).gameObject, iTween.Hash("y", -1.75f, "time", 1f, "easetype", iTween.EaseType.linear));
	}

	public void OnPlayButtonClick()
	{
		RALNELOR.Instance.HideCustomMoreFun();
		Application.LoadLevel("LevelSelection");
	}

	public void onRateUsButtonClick()
	{
		Application.OpenURL(RALNELOR.Instance.ShowRateUs());
	}

	public void onMoregamesClick()
	{
		Application.OpenURL(RALNELOR.Instance.ShowMoreFun());
	}

	public void OnExitButtonClick()
	{
		Application.Quit();
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (!ExitScreen.activeSelf)
			{
				ExitScreen.SetActive(true);
			}
			else
			{
				ExitScreen.SetActive(false);
			}
		}
	}
}
