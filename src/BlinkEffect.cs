/*
 * Blinks the object by rescheduling OnMyEffect: one second after Start it hides for three seconds,
 * then shows for half a second, repeating.
 */
using UnityEngine;

public class BlinkEffect : MonoBehaviour {
	private void Start() {
		Invoke("OnMyEffect", 1f);
	}
	
	private void Update() {
	
	}
	
	private void OnMyEffect() {
		if (gameObject.activeInHierarchy) {
			gameObject.SetActive(false);
			Invoke("OnMyEffect", 3f);
		} else {
			gameObject.SetActive(true);
			Invoke("OnMyEffect", 0.5f);
		}
	}
}
