/*
 * Drives the level-select map. On entry it may show an interstitial ad, unlocks buttons up to the
 * saved progress, places a glow on a button and pans the background toward it. Progress comes from
 * the GameLevel key in PlayerPrefs, and a nonzero GameManager.Instance.LevelId overrides the glow
 * and pan target. Each OnLevelNClick loads one scene, onHomeClick opens an exit popup whose yes
 * button returns to the main menu, and Escape hides that popup.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {
	public GameObject Background;
	
	public GameObject Glow;
	
	/// <summary>
	/// Both parents are indexed by level in the same order: child i is the button and lock for
	/// level i + 1.
	/// </summary>
	public GameObject Buttons;
	
	public GameObject Locks;
	
	public GameObject LoadingScreen;
	
	public GameObject exitpopup;
	
	/// <summary>
	/// Count of unlocked levels; PlayerPrefs returns 0 when the key is absent, which unlocks
	/// nothing here and skips the glow placement.
	/// </summary>
	private int GameLevel;
	
	private void Start() {
		// isDouble suppresses the ad for this entry only; it is cleared right after, so the next
		// entry shows one unless it is set again.
		if (!GameManager.Instance.isDouble) {
			AdsCalling.Instance.ShowInterstitial();
		}
		GameManager.Instance.isDouble = false;
		GameLevel = PlayerPrefs.GetInt("GameLevel");
		// GameLevel 3 enables buttons 0 to 2 and hides locks 0 to 2; a value larger than the child
		// count makes GetChild throw.
		for (int i = 0; i < GameLevel; i++) {
			Buttons.transform.GetChild(i).GetComponent<tk2dButton>().enabled = true;
			Locks.transform.GetChild(i).gameObject.SetActive(false);
		}
		if (GameLevel > 0) {
			// Glow sits on the last unlocked button, e.g. GameLevel 3 puts it on child 2.
			Glow.transform.position = Buttons.transform.GetChild(GameLevel - 1).transform.position;
		}
		// With LevelId 0 the pan target comes from a fixed table keyed by GameLevel; a GameLevel
		// of 1 or above 12 leaves the background where it is.
		if (GameManager.Instance.LevelId == 0) {
			if (GameLevel == 2) {
				iTween.MoveTo(Background, iTween.Hash("x", -2.247054f, "y", 0.7692219f, "time", 1f, "easetype", iTween.EaseType.linear));
			}
			if (GameLevel == 3) {
				iTween.MoveTo(Background, iTween.Hash("x", -2.247054f, "y", 0.7692219f, "time", 1f, "easetype", iTween.EaseType.linear));
			}
			if (GameLevel == 4) {
				iTween.MoveTo(Background, iTween.Hash("x", -0.6219039f, "y", 0.7350054f, "time", 1f, "easetype", iTween.EaseType.linear));
			}
			if (GameLevel == 5) {
				iTween.MoveTo(Background, iTween.Hash("x", 0.3142376f, "y", 1.553522f, "time", 1f, "easetype", iTween.EaseType.linear));
			}
			if (GameLevel == 6) {
				iTween.MoveTo(Background, iTween.Hash("x", 1.913105f, "y", 0.7350054f, "time", 1f, "easetype", iTween.EaseType.linear));
			}
			if (GameLevel == 7) {
				iTween.MoveTo(Background, iTween.Hash("x", 1.913105f, "y", 0.7350054f, "time", 1f, "easetype", iTween.EaseType.linear));
			}
			if (GameLevel == 8) {
				iTween.MoveTo(Background, iTween.Hash("x", 2.913105f, "y", 0.7350054f, "time", 1f, "easetype", iTween.EaseType.linear));
			}
			if (GameLevel == 9) {
				iTween.MoveTo(Background, iTween.Hash("x", 2.181134f, "y", -2.371447f, "time", 1f, "easetype", iTween.EaseType.linear));
			}
			if (GameLevel == 10) {
				iTween.MoveTo(Background, iTween.Hash("x", -0.6219039f, "y", -2.371447f, "time", 1f, "easetype", iTween.EaseType.linear));
			}
			if (GameLevel == 11) {
				iTween.MoveTo(Background, iTween.Hash("x", -0.3356578f, "y", -2.371447f, "time", 1f, "easetype", iTween.EaseType.linear));
			}
			if (GameLevel == 12) {
				iTween.MoveTo(Background, iTween.Hash("x", -3.380136f, "y", -2.371447f, "time", 1f, "easetype", iTween.EaseType.linear));
			}
		}
		// A nonzero LevelId moves the glow to child LevelId, overriding the placement above, and
		// pans to the same spot the table uses for GameLevel LevelId + 1. For example, LevelId 4
		// matches GameLevel 5 at (0.314, 1.554).
		if (GameManager.Instance.LevelId == 1) {
			Glow.transform.position = Buttons.transform.GetChild(1).transform.position;
			iTween.MoveTo(Background, iTween.Hash("x", -2.247054f, "y", 0.7692219f, "time", 1f, "easetype", iTween.EaseType.linear));
		}
		if (GameManager.Instance.LevelId == 2) {
			Glow.transform.position = Buttons.transform.GetChild(2).transform.position;
			iTween.MoveTo(Background, iTween.Hash("x", -2.247054f, "y", 0.7692219f, "time", 1f, "easetype", iTween.EaseType.linear));
		}
		if (GameManager.Instance.LevelId == 3) {
			Glow.transform.position = Buttons.transform.GetChild(3).transform.position;
			iTween.MoveTo(Background, iTween.Hash("x", -0.6219039f, "y", 0.7350054f, "time", 1f, "easetype", iTween.EaseType.linear));
		}
		if (GameManager.Instance.LevelId == 4) {
			Glow.transform.position = Buttons.transform.GetChild(4).transform.position;
			iTween.MoveTo(Background, iTween.Hash("x", 0.3142376f, "y", 1.553522f, "time", 1f, "easetype", iTween.EaseType.linear));
		}
		if (GameManager.Instance.LevelId == 5) {
			Glow.transform.position = Buttons.transform.GetChild(5).transform.position;
			iTween.MoveTo(Background, iTween.Hash("x", 1.913105f, "y", 0.7350054f, "time", 1f, "easetype", iTween.EaseType.linear));
		}
		if (GameManager.Instance.LevelId == 6) {
			Glow.transform.position = Buttons.transform.GetChild(6).transform.position;
			iTween.MoveTo(Background, iTween.Hash("x", 1.913105f, "y", 0.7350054f, "time", 1f, "easetype", iTween.EaseType.linear));
		}
		if (GameManager.Instance.LevelId == 7) {
			Glow.transform.position = Buttons.transform.GetChild(7).transform.position;
			iTween.MoveTo(Background, iTween.Hash("x", 2.913105f, "y", 0.7350054f, "time", 1f, "easetype", iTween.EaseType.linear));
		}
		if (GameManager.Instance.LevelId == 8) {
			Glow.transform.position = Buttons.transform.GetChild(8).transform.position;
			iTween.MoveTo(Background, iTween.Hash("x", 2.181134f, "y", -2.371447f, "time", 1f, "easetype", iTween.EaseType.linear));
		}
		if (GameManager.Instance.LevelId == 9) {
			Glow.transform.position = Buttons.transform.GetChild(9).transform.position;
			iTween.MoveTo(Background, iTween.Hash("x", -0.6219039f, "y", -2.371447f, "time", 1f, "easetype", iTween.EaseType.linear));
		}
		if (GameManager.Instance.LevelId == 10) {
			Glow.transform.position = Buttons.transform.GetChild(10).transform.position;
			iTween.MoveTo(Background, iTween.Hash("x", -0.3356578f, "y", -2.371447f, "time", 1f, "easetype", iTween.EaseType.linear));
		}
		if (GameManager.Instance.LevelId == 11) {
			Glow.transform.position = Buttons.transform.GetChild(11).transform.position;
			iTween.MoveTo(Background, iTween.Hash("x", -3.380136f, "y", -2.371447f, "time", 1f, "easetype", iTween.EaseType.linear));
		}
	}
	
	/// <summary>
	/// Confirm handler for the exit popup; leaves for MainMenu.
	/// </summary>
	public void onyesClick() {
		Application.LoadLevel("MainMenu");
	}
	
	/// <summary>
	/// Each level handler loads its scene by name, and that scene must be included in the build for
	/// LoadLevel to find it.
	/// </summary>
	public void OnLevel1Click() {
		Application.LoadLevel("NurseMakeOver");
	}
	
	public void OnLevel2Click() {
		Application.LoadLevel("BackBoneXray");
	}
	
	public void OnLevel3Click() {
		Application.LoadLevel("BackTreatMent");
	}
	
	public void OnLevel4Click() {
		Application.LoadLevel("BackBoneSurgery");
	}
	
	public void OnLevel5Click() {
		Application.LoadLevel("ChestTreatment");
	}
	
	public void OnLevel6Click() {
		Application.LoadLevel("ChestSurgery");
	}
	
	public void OnLevel7Click() {
		Application.LoadLevel("ChestBoneScene");
	}
	
	public void OnLevel8Click() {
		Application.LoadLevel("StitchingScene");
	}
	
	public void OnLevel9Click() {
		Application.LoadLevel("checkUpScene");
	}
	
	/// <summary>
	/// The only click handler that changes shared state: it sets isDental on the GameManager before
	/// loading.
	/// </summary>
	public void OnLevel10Click() {
		GameManager.Instance.isDental = true;
		Application.LoadLevel("SkinCuttingScene");
	}
	
	public void OnLevel11Click() {
		Application.LoadLevel("RibsCuttingScene");
	}
	
	public void OnLevel12Click() {
		Application.LoadLevel("HeartReplaceScene");
	}
	
	public void onHomeClick() {
		exitpopup.SetActive(true);
	}
	
	/// <summary>
	/// Escape only hides the exit popup; it never opens it or leaves the scene.
	/// </summary>
	private void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			exitpopup.SetActive(false);
		}
	}
}
