/*
 * Holds the tween settings for one object and runs them with iTween. Start runs the first flag
 * that is set, in this order: MoveBy, looping MoveBy, looping MoveTo, then MoveTo. freezYpos is
 * checked before freezXpos, and looping modes ping-pong. OnEnable can place the object at a custom
 * local position and, if MoveOutOfScreen or MoveOutOfScreenRight is set, tweens it to x = -10 or x
 * = 5 over one second. Other scripts set MoveOutOfScreen and then enable this component to send an
 * object off screen.
 */
using UnityEngine;

public class moveTo : MonoBehaviour {

	public float CustomXPos;
	public float CustomYPos;
	public float xPos;
	public float yPos;
	public float time;
	public bool setCustomStartingPosition;
	public bool freezYpos;
	public bool freezXpos;
	public bool MoveToFlag;
	public bool MoveByFlag;
	public bool MoveOutOfScreen;
	public bool MoveOutOfScreenRight;
	public bool MoveByFlagInLoop;
	public bool MoveToFlagInLoop;

	// Use this for initialization
	void Start () {
		// MoveBy treats x and y as offsets, so the frozen axis is given an offset of 0.
		if(MoveByFlag)
		{
			if(freezYpos)
				iTween.MoveBy(gameObject,iTween.Hash("x",xPos,"y",0f,"time",time,"easeType",iTween.EaseType.linear));
			else if(freezXpos)
				iTween.MoveBy(gameObject,iTween.Hash("x",0f,"y",yPos,"time",time,"easeType",iTween.EaseType.linear));
			else
				iTween.MoveBy(gameObject,iTween.Hash("x",xPos,"y",yPos,"time",time,"easeType",iTween.EaseType.linear));
		}
		else if(MoveByFlagInLoop)
		{
			if(freezYpos)
				iTween.MoveBy(gameObject,iTween.Hash("x",xPos,"y",0f,"time",time,"easeType",iTween.EaseType.linear,"loopType",iTween.LoopType.pingPong));
			else if(freezXpos)
				iTween.MoveBy(gameObject,iTween.Hash("x",0f,"y",yPos,"time",time,"easeType",iTween.EaseType.linear,"loopType",iTween.LoopType.pingPong));
			else
				iTween.MoveBy(gameObject,iTween.Hash("x",xPos,"y",yPos,"time",time,"easeType",iTween.EaseType.linear,"loopType",iTween.LoopType.pingPong));
		}
		else if(MoveToFlagInLoop)
		{
			// MoveTo takes absolute targets, so a frozen axis keeps the object's current world
			// coordinate.
			if(freezYpos)
				iTween.MoveTo(gameObject,iTween.Hash("x",xPos,"y",gameObject.transform.position.y,"time",time,"easeType",iTween.EaseType.linear,"loopType",iTween.LoopType.pingPong));
			else if(freezXpos)
				iTween.MoveTo(gameObject,iTween.Hash("x",gameObject.transform.position.x,"y",yPos,"time",time,"easeType",iTween.EaseType.linear,"loopType",iTween.LoopType.pingPong));
			else
				iTween.MoveTo(gameObject,iTween.Hash("x",xPos,"y",yPos,"time",time,"easeType",iTween.EaseType.linear,"loopType",iTween.LoopType.pingPong));
		}
		else if(MoveToFlag)
		{
			if(freezYpos)
				iTween.MoveTo(gameObject,iTween.Hash("x",xPos,"y",gameObject.transform.position.y,"time",time,"easeType",iTween.EaseType.linear));
			else if(freezXpos)
				iTween.MoveTo(gameObject,iTween.Hash("x",gameObject.transform.position.x,"y",yPos,"time",time,"easeType",iTween.EaseType.linear));
			else
				iTween.MoveTo(gameObject,iTween.Hash("x",xPos,"y",yPos,"time",time,"easeType",iTween.EaseType.linear));
		}
	}

	/// <summary>
	/// This runs on every enable, while Start runs only once. Re-enabling the component repeats the
	/// custom placement and the off-screen moves, but not the Start tween.
	/// </summary>
	void OnEnable()
	{
		// Sets z to 1 along with the custom x and y.
		if(setCustomStartingPosition)
			gameObject.transform.localPosition =new Vector3(CustomXPos,CustomYPos,1);

		if(MoveOutOfScreen)
			iTween.MoveTo(gameObject,iTween.Hash("x",-10f,"y",gameObject.transform.position.y,"time",1f,"easeType",iTween.EaseType.linear));

		// If both off-screen flags are set, both tweens start, and the right-hand one is issued
		// last.
		if(MoveOutOfScreenRight)
			iTween.MoveTo(gameObject,iTween.Hash("x",5f,"y",gameObject.transform.position.y,"time",1f,"easeType",iTween.EaseType.linear));
	}

}
