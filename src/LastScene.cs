/*
 * Ending screen that resets the tool counter, opens the link ShowMoreFun returns, or goes back to
 * level selection.
 */
using UnityEngine;

public class LastScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameManager.Instance.ToolCounter = 0;
	}
	
	public void MoreFun()
	{	
		Application.OpenURL(DMAD.Instance.ShowMoreFun());
	}
	public void changeScene()
	{
		Application.LoadLevel("LevelSelection");
	}
}
