/*
 * Starts one iTween scale animation at Start, chosen by flag: ScaleByFlag multiplies scale in a
 * ping-pong loop, ScaleToOnceFlag scales to xScale, yScale once, and otherwise it ping-pongs to
 * that target.
 */
using UnityEngine;

public class HeartScaleUpDown : MonoBehaviour {
	public float xScale;
	
	public float yScale;
	
	/// <summary>
	/// Seconds for one leg of the tween; with ping-pong a full out-and-back cycle takes twice this.
	/// </summary>
	public float time;
	
	public bool ScaleToFlag;
	
	public bool ScaleByFlag;
	
	public bool ScaleToOnceFlag;
	
	private void Start() {
		if (ScaleByFlag) {
			iTween.ScaleBy(gameObject, iTween.Hash("x", xScale, "y", yScale, "time", time, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
		} else if (ScaleToOnceFlag) {
			iTween.ScaleTo(gameObject, iTween.Hash("x", xScale, "y", yScale, "time", time, "easeType", iTween.EaseType.linear));
		} else {
			iTween.ScaleTo(gameObject, iTween.Hash("x", xScale, "y", yScale, "time", time, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
		}
	}
}
