using System;
using UnityEngine;

/// <summary>
/// Wrench step: tighten five screws one at a time, indexed by count, then enable Retracter1.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class DragWrench : MonoBehaviour
{
	private  Vector3 screenPoint;

	private  Vector3 offset;

	public GameObject Pointer;

	public GameObject RetracterPointer;

	public GameObject WrenchAfterPick;

	public GameObject ScrewAfterPlacing;

	public GameObject ScrewAfterTightening;

	public GameObject Tray;

	public GameObject Retracter1;

	public GameObject ToolParticle;

	public GameObject UpperBone;

	public GameObject LowerBone;

	private bool isDrag;

	private bool iscollide;

	private int count;

	private void OnMouseDown()
	{
		// iscollide blocks input from the moment a screw is hit until OpenDrag runs after the
		// return tween.
		if (!this.iscollide)
		{
			this.ToolParticle.SetActive(false);
			this.isDrag = false;
			this.screenPoint = Camera.main.WorldToScreenPoint(base.gameObject.transform.position);
			this.offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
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
			// ScrewAfterPlacing needs a child at index count; count goes 0..4 for five screws.
			this.Pointer.transform.position = this.ScrewAfterPlacing.transform.GetChild(this.count).gameObject.transform.position;
			this.Pointer.SetActive(true);
		}
	}

	public void GoBackToPosition()
	{
		base.gameObject.GetComponent<MeshRenderer>().enabled = true;
		this.WrenchAfterPick.SetActive(false);
		// OpenDrag has not yet incremented count here, so the fifth screw arrives with count 4 and
		// sends the wrench off to onComplete instead of back to the tray.
		if (this.count < 4)
		{
			iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				0f,
				"y",
				-4.0211f,
				"time",
				0.3f,
				"oncompletetarget",
				base.gameObject,
				"oncomplete",
				"OpenDrag"
			}));
		}
		else
		{
			iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				-8f,
				"time",
				0.3f,
				"easetype",
				iTween.EaseType.linear,
				"oncompletetarget",
				base.gameObject,
				"oncomplete",
				"onComplete"
			}));
		}
		base.gameObject.GetComponent<Animator>().enabled = true;
	}

	/// <summary>
	/// Runs only after the return move, so the next screw cannot be targeted while the wrench is
	/// still travelling.
	/// </summary>
	public void OpenDrag()
	{
		this.iscollide = false;
		this.count++;
	}

	private void OnMouseUp()
	{
		if (!this.iscollide)
		{
			iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				0f,
				"y",
				-4.0211f,
				"time",
				0.3f
			}));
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
			base.gameObject.GetComponent<Animator>().enabled = true;
			this.Pointer.SetActive(false);
		}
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
		// ScrewAfterPlacing and ScrewAfterTightening are both indexed by count, so their children
		// must line up in the same order.
		if (base.gameObject.GetComponent<BoxCollider>().bounds.Intersects(this.ScrewAfterPlacing.transform.GetChild(this.count).GetComponent<BoxCollider>().bounds))
		{
			base.gameObject.GetComponent<MeshRenderer>().enabled = false;
			this.WrenchAfterPick.transform.position = this.ScrewAfterTightening.transform.GetChild(this.count).gameObject.transform.position;
			base.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			this.WrenchAfterPick.SetActive(true);
			// Gives the tightening visual 1.5 s before the wrench returns.
			base.Invoke("GoBackToPosition", 1.5f);
			if (!GameManager.Instance.isMute)
			{
				SoundEffectHelper.Instance.ToolPickerSound();
			}
			this.Pointer.SetActive(false);
			this.isDrag = true;
			this.iscollide = true;
		}
	}

	private void onComplete()
	{
		if (!GameManager.Instance.isMute)
		{
			SoundEffectHelper.Instance.ToolCompletionSound();
		}
		this.ToolParticle.SetActive(true);
		this.RetracterPointer.SetActive(true);
		this.Retracter1.GetComponent<tk2dButton>().enabled = true;
		UnityEngine.Object.Destroy(base.gameObject.GetComponent<DragWrench>());
	}
}
