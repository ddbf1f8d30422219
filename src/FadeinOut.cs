/*
 * Sweeps the tk2dSprite's alpha down to near 0 and back up to near 1 in steps of 0.01 per frame,
 * forcing its colour to white; isFadein marks the falling half despite its name.
 */
using UnityEngine;

public class FadeinOut : MonoBehaviour
{
	private bool isFadeOut;

	private bool isFadein = true;

	private void Start()
	{
	}

	private void Update()
	{
		if (isFadein)
		{
			gameObject.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, gameObject.GetComponent<tk2dSprite>().color.a - 0.01f);
			if (gameObject.GetComponent<tk2dSprite>().color.a < 0.01)
			{
				isFadein = false;
				isFadeOut = true;
			}
		}
		if (isFadeOut)
		{
			gameObject.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, gameObject.GetComponent<tk2dSprite>().color.a + 0.01f);
			if (gameObject.GetComponent<tk2dSprite>().color.a > 0.99)
			{
				isFadein = true;
				isFadeOut = false;
			}
		}
	}
}
