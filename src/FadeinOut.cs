using UnityEngine;

/// <summary>
/// Loops the sprite alpha down and up by 0.01 per frame, so one half-cycle is about 100 frames and
/// speed depends on frame rate.
/// </summary>
public class FadeinOut : MonoBehaviour
{
	private bool isFadeOut;

	private bool isFadein = true;

	private void Start()
	{
	}

	private void Update()
	{
		if (this.isFadein)
		{
			// RGB is reset to white on every frame, so any tint set in the editor is lost.
			base.gameObject.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, base.gameObject.GetComponent<tk2dSprite>().color.a - 0.01f);
			if ((double)base.gameObject.GetComponent<tk2dSprite>().color.a < 0.01)
			{
				this.isFadein = false;
				this.isFadeOut = true;
			}
		}
		if (this.isFadeOut)
		{
			base.gameObject.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, base.gameObject.GetComponent<tk2dSprite>().color.a + 0.01f);
			if ((double)base.gameObject.GetComponent<tk2dSprite>().color.a > 0.99)
			{
				this.isFadein = true;
				this.isFadeOut = false;
			}
		}
	}
}
