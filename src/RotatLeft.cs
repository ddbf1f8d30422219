/*
 * Spins the object endlessly in two halves: Start turns it to z 180, Rotation continues to 360,
 * and that completion calls Start again.
 */
using UnityEngine;

public class RotatLeft : MonoBehaviour
{
	private void Start()
	{
		iTween.RotateTo(gameObject, iTween.Hash("z", 180, "time", 2f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none, "oncompletetarget", gameObject, "oncomplete", "Rotation"));
	}

	public void Rotation()
	{
		iTween.RotateTo(gameObject, iTween.Hash("z", 360, "time", 2f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none, "oncompletetarget", gameObject, "oncomplete", "Start"));
	}

	private void Update()
	{
	}
}
