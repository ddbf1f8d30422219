using System;
using UnityEngine;

/// <summary>
/// Component for the second stethoscope step: one drag onto Pointer starts a chain of tweens that
/// ends in onComplete.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class DragStethoscope2 : MonoBehaviour
{
	private  Vector3 screenPoint;

	private  Vector3 offset;

	public GameObject Pointer;

	public GameObject StethoscopeAfterPick;

	public GameObject StethoscopeAfterPick2;

	public GameObject Stethoscope2;

	public GameObject Machine;

	public GameObject Current;

	public GameObject Electrode;

	public GameObject ToolParticle;

	private bool isDrag;

	private void OnMouseDown()
	{
		// Once isDrag is set the tool has reached its target, so further presses and releases are
		// ignored.
		if (!this.isDrag)
		{
			this.ToolParticle.SetActive(false);
			this.screenPoint = Camera.main.WorldToScreenPoint(base.gameObject.transform.position);
			// Offset keeps the grab point under the cursor instead of snapping the pivot to it.
			this.offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			this.Pointer.transform.position = new Vector3(0.6686892f, -0.7871631f, -0.85f);
			base.gameObject.GetComponent<MeshRenderer>().enabled = false;
			this.StethoscopeAfterPick.SetActive(true);
			base.gameObject.GetComponent<Animator>().enabled = false;
			iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				1.2f,
				"y",
				1.2f,
				"time",
				0.3f
			}));
			this.Pointer.SetActive(true);
		}
	}

	private void OnMouseUp()
	{
		if (!this.isDrag)
		{
			iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				0f,
				"y",
				-4.4f,
				"time",
				0.3f
			}));
			// Scales back to 1 on release while the tool returns to the tray at y -4.4.
			iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				1f,
				"y",
				1f,
				"time",
				0.3f
			}));
			base.gameObject.GetComponent<MeshRenderer>().enabled = true;
			this.StethoscopeAfterPick.SetActive(false);
			base.gameObject.GetComponent<Animator>().enabled = true;
			this.Pointer.SetActive(false);
		}
	}

	public void ShowCurrentAnim()
	{
		if (!GameManager.Instance.isMute)
		{
			base.gameObject.GetComponent<AudioSource>().enabled = true;
		}
		// After this tween finishes, RemoveEcgMachine runs, which in turn leads to onComplete, so
		// Current has to reach x 7.13.
		iTween.MoveTo(this.Current, iTween.Hash(new object[]
		{
			"x",
			7.13f,
			"time",
			2f,
			"easetype",
			iTween.EaseType.linear,
			"oncompleteTarget",
			base.gameObject,
			"oncomplete",
			"RemoveEcgMachine"
		}));
	}

	/// <summary>
	/// Only Machine's tween has a completion callback, so onComplete fires once even though three
	/// objects move together.
	/// </summary>
	public void RemoveEcgMachine()
	{
		iTween.MoveTo(this.Machine, iTween.Hash(new object[]
		{
			"x",
			-4.85f,
			"time",
			1f,
			"easetype",
			iTween.EaseType.linear,
			"oncompleteTarget",
			base.gameObject,
			"oncomplete",
			"onComplete"
		}));
		iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
		{
			"x",
			-8f,
			"time",
			1f,
			"easetype",
			iTween.EaseType.linear
		}));
		iTween.MoveTo(this.Stethoscope2, iTween.Hash(new object[]
		{
			"x",
			-8f,
			"time",
			1f,
			"easetype",
			iTween.EaseType.linear
		}));
	}

	private void OnMouseDrag()
	{
		if (this.isDrag)
		{
			return;
		}
		Vector3 position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 position2 = Camera.main.ScreenToWorldPoint(position) + this.offset;
		base.transform.position = position2;
		// A hit is tested on every drag frame; isDrag set at the end stops the following frames
		// from starting the tweens again.
		if (base.gameObject.GetComponent<BoxCollider>().bounds.Intersects(this.Pointer.GetComponent<BoxCollider>().bounds))
		{
			this.Pointer.SetActive(false);
			iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				this.Pointer.transform.position.x - 0.4f,
				"y",
				this.Pointer.transform.position.y - 0.4f,
				"time",
				0.3f
			}));
			// The machine chain starts only when StethoscopeAfterPick2 is already active;
			// otherwise the tool stays parked with no completion.
			if (this.StethoscopeAfterPick2.activeSelf)
			{
				iTween.MoveTo(this.Machine, iTween.Hash(new object[]
				{
					"x",
					-1.929748f,
					"time",
					1f,
					"easetype",
					iTween.EaseType.linear,
					"oncompleteTarget",
					base.gameObject,
					"oncomplete",
					"ShowCurrentAnim"
				}));
			}
			this.isDrag = true;
		}
	}

	private void Update()
	{
	}

	private void onComplete()
	{
		if (!GameManager.Instance.isMute)
		{
			SoundEffectHelper.Instance.ToolCompletionSound();
		}
		base.gameObject.GetComponent<AudioSource>().enabled = false;
		this.ToolParticle.SetActive(true);
		iTween.MoveTo(this.Electrode, iTween.Hash(new object[]
		{
			"x",
			0f,
			"time",
			0.3f,
			"easetype",
			iTween.EaseType.linear
		}));
		UnityEngine.Object.Destroy(base.gameObject.GetComponent<DragStethoscope2>());
	}
}
