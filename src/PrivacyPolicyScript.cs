/*
 * Gates startup behind a privacy-policy prompt. Once AcceptPolicy saves the flag through
 * PlayerPreFX, later launches skip to build index 1 from Awake. readMore opens the policy page in
 * a browser.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PrivacyPolicyScript : MonoBehaviour {
	public GameObject Panel;
	
	private void Awake() {
		if (PlayerPreFX.GetBool("ACCEPT_POLICY")) {
			Panel.SetActive(false);
			SceneManager.LoadScene(1);
		}
	}
	
	private void Start() {
	
	}
	
	private void Update() {
	
	}
	
	public void AcceptPolicy() {
		PlayerPreFX.SetBool("ACCEPT_POLICY", true);
		SceneManager.LoadScene(1);
	}
	
	public void readMore() {
		Application.OpenURL("http://www.gamestudio.example/privacy-policy/");
	}
}
