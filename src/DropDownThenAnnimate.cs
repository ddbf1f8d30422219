/*
 * Drops the object from y 7 to the position it was placed at over one second, then calls
 * ScalingObject to pulse its scale to 0.9 and back forever.
 */
using UnityEngine;

public class DropDownThenAnnimate : MonoBehaviour
{
	private  Vector3 StartPosition;

	private void Start()
	{
		StartPosition = gameObject.transform.position;
		gameObject.transform.position = new Vector3(StartPosition.x, 7f, 0f);
		iTween.MoveTo(gameObject, iTween.Hash("x", StartPosition.x, "y", StartPosition.y, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "ScalingObject"));
	}

	public void ScalingObject()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("x", 0.9f, "y", 0.9f, "time", 0.4f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
	}

	private void Update()
	{
	}
}
