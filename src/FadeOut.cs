/*
 * Fades a tk2dSprite's alpha in or out by a fixed step each frame, leaving RGB untouched. Start
 * snaps alpha to 0 for a fade in or 1 for a fade out, and FadingIn wins if both flags are set.
 */
using UnityEngine;

public class FadeOut : MonoBehaviour {
	public bool FadingOut;
	
	public bool FadingIn;
	
	/// <summary>
	/// Alpha change per frame, not per second, so fade length depends on frame rate: 0.02 takes 50
	/// frames to go from 0 to 1.
	/// </summary>
	public float alphaRate;
	
	private void Start() {
		if (FadingIn) {
			gameObject.GetComponent<tk2dSprite>().color = new Color(gameObject.GetComponent<tk2dSprite>().color.r, gameObject.GetComponent<tk2dSprite>().color.g, gameObject.GetComponent<tk2dSprite>().color.b, 0f);
		} else if (FadingOut) {
			gameObject.GetComponent<tk2dSprite>().color = new Color(gameObject.GetComponent<tk2dSprite>().color.r, gameObject.GetComponent<tk2dSprite>().color.g, gameObject.GetComponent<tk2dSprite>().color.b, 1f);
		}
	}
	
	private void Update() {
		if (FadingIn) {
			// Nothing here clears the flags or stops at 0 or 1, so the step keeps being applied
			// every frame while a flag stays true.
			gameObject.GetComponent<tk2dSprite>().color = new Color(gameObject.GetComponent<tk2dSprite>().color.r, gameObject.GetComponent<tk2dSprite>().color.g, gameObject.GetComponent<tk2dSprite>().color.b, gameObject.GetComponent<tk2dSprite>().color.a + alphaRate);
		} else if (FadingOut) {
			gameObject.GetComponent<tk2dSprite>().color = new Color(gameObject.GetComponent<tk2dSprite>().color.r, gameObject.GetComponent<tk2dSprite>().color.g, gameObject.GetComponent<tk2dSprite>().color.b, gameObject.GetComponent<tk2dSprite>().color.a - alphaRate);
		}
	}
}
