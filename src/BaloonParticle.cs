using UnityEngine;


public class BaloonParticle : MonoBehaviour {
	
	// Use this for initialization
	void Start ()
	{
		// Floats the balloons up to y 16.8 over 1.5 s at constant speed.
		iTween.MoveTo (gameObject, iTween.Hash ("y", 16.8f, "time", 1.5f, "easetype", iTween.EaseType.linear));
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
