using UnityEngine;

/// <summary>
/// Slides the object in from x 15 to its placed position, then pulses it forever.
/// </summary>
public class MoveFromRightThenAnnimate : MonoBehaviour
{
	private  Vector3 StartPosition;

	private void Start()
	{
		this.StartPosition = base.gameObject.transform.position;
		base.gameObject.transform.position = new Vector3(15f, this.StartPosition.y, 0f);
		iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
		{
			"x",
			this.StartPosition.x,
			"y",
			this.StartPosition.y,
			"time",
			0.7f,
			"easetype",
			iTween.EaseType.linear,
			"oncompletetarget",
			base.gameObject,
			"oncomplete",
			"ScalingObject"
		}));
	}

	public void ScalingObject()
	{
		iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]
		{
			"x",
			0.9f,
			"y",
			0.9f,
			"time",
			0.4f,
			"easetype",
			iTween.EaseType.linear,
			"looptype",
			iTween.LoopType.pingPong
		}));
	}

	private void Update()
	{
	}
}
