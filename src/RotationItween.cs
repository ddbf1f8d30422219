/*
 * Swings the object's z rotation to 180 and back every second forever.
 */
using UnityEngine;

public class RotationItween : MonoBehaviour
{
	private void Start()
	{
		iTween.RotateTo(gameObject, iTween.Hash("z", 180f, "time", 1f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
	}

	private void Update()
	{
	}
}
