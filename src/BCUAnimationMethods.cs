/*
 * Public methods that act on a BoneCheckUpScene reference: they show its gel, set the picker
 * sprite to "picker3", play the AudioSource on gpTools[2], advance its tool through
 * callShowNextTool, or show its balloons and next button.
 */
using UnityEngine;

public class BCUAnimationMethods : MonoBehaviour {

	public BoneCheckUpScene CheckUpScene_Objects;
// Use this for initialization
	void Start () {
	
	}

	public void cottonIsColliding()
	{
		CheckUpScene_Objects.gel.SetActive(true);
		
	}
	
	
	public void changeCottonImage()
	{
		CheckUpScene_Objects.picker.GetComponent<tk2dSprite>().SetSprite("picker3");
	}
	
	public void MoveBackTeeth()
	{
		CheckUpScene_Objects.gpTools[2].GetComponent<AudioSource>().Play();
	}

	public void ShowSkinLayerAfterCut()
	{
	}
	
	public void ShowDrillHole()
	{
	}
	
	public void ShowNextTool()
	{
		CheckUpScene_Objects.callShowNextTool();
	}
	
	public void ShowNextBtn()
	{
		CheckUpScene_Objects.Balloons.SetActive(true);
		CheckUpScene_Objects.nextButton.SetActive(true);
	}
}
