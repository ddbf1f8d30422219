/*
 * Grows the first child's x scale to 1 over three seconds, then deactivates this whole object.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
	private void Start()
	{
		iTween.ScaleTo(gameObject.transform.GetChild(0).gameObject, iTween.Hash("x", 1, "time", 3f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "SetLoadingFalse"));
	}

	public void SetLoadingFalse()
	{
		gameObject.SetActive(false);
	}
}
