/*
 * Starts the object at x 15 and slides it left to the position it was placed at over 0.7 seconds,
 * then calls ScalingObject to pulse its scale to 0.9 and back forever.
 */
using UnityEngine;

public class MoveFromRightThenAnnimate : MonoBehaviour
{
	private  Vector3 StartPosition;

	private void Start()
	{
		StartPosition = gameObject.transform.position;
		gameObject.transform.position = new Vector3(15f, StartPosition.y, 0f);
		iTween.MoveTo(gameObject, iTween.Hash("x", StartPosition.x, "y", StartPosition.y, "time", 0.7f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "ScalingObject"));
	}

	public void ScalingObject()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("x", 0.9f, "y", 0.9f, "time", 0.4f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
	}

	private void Update()
	{
	}
}
