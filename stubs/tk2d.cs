// Stand-in for 2D Toolkit (tk2dCamera, tk2dSprite, tk2dButton, tk2dSpriteAnimator), not the toolkit
// itself: plain components with the members the scripts use.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	public float ZoomFactor = 1f;
}

public class tk2dSprite : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);

	public Vector3 scale = new Vector3(1f, 1f, 1f);

	public int SortingOrder;

	/// <summary>The sprite last set by name.</summary>
	public string spriteName { get; private set; }

	public void SetSprite(string name) => spriteName = name;
}

public class tk2dButton : MonoBehaviour
{
}

public class tk2dSpriteAnimator : MonoBehaviour
{
}
