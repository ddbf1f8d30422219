/*
 * Pulses the object's x and y scale to 0.7 and back, one second each way.
 */
using UnityEngine;

public class ScaleUpDown : MonoBehaviour
{
	private void Start()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 1f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
	}

	private void Update()
	{
	}
}
