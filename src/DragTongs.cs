using System;
using UnityEngine;

/// <summary>
/// Tongs step: pull BoneToExtract out, wait for the tray, then leave the scene and reveal
/// FusionBone.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class DragTongs : MonoBehaviour
{
	private  Vector3 screenPoint;

	private  Vector3 offset;

	public GameObject Pointer;

	public GameObject TongsAfterPick;

	public GameObject TongsWithBone;

	public GameObject BoneToExtract;

	public GameObject Tray;

	public GameObject UpperClamp;

	public GameObject LowerClamp;

	public GameObject UpperBone;

	public GameObject LowerBone;

	public GameObject Clamp;

	public GameObject FusionBone;

	public GameObject Toolparticle;

	private bool isDrag;

	private void OnMouseDown()
	{
		if (!this.isDrag)
		{
			this.screenPoint = Camera.main.WorldToScreenPoint(base.gameObject.transform.position);
			this.offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			// Pointer marks where the bone is, so it is moved there on each press.
			this.Pointer.transform.position = this.BoneToExtract.transform.position;
			base.gameObject.GetComponent<MeshRenderer>().enabled = false;
			this.TongsAfterPick.SetActive(true);
			base.gameObject.GetComponent<Animator>().enabled = false;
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
				-4.0211f,
				"time",
				0.3f
			}));
			base.gameObject.GetComponent<MeshRenderer>().enabled = true;
			this.TongsAfterPick.SetActive(false);
			base.gameObject.GetComponent<Animator>().enabled = true;
			this.Pointer.SetActive(false);
		}
	}

	public void GoBackToPosition()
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

	private void OnMouseDrag()
	{
		if (this.isDrag)
		{
			return;
		}
		Vector3 position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 position2 = Camera.main.ScreenToWorldPoint(position) + this.offset;
		base.transform.position = position2;
		// The hit is tested against the bone itself, not Pointer, so hiding the bone inside this
		// block is needed to stop a second hit.
		if (base.gameObject.GetComponent<BoxCollider>().bounds.Intersects(this.BoneToExtract.GetComponent<BoxCollider>().bounds))
		{
			this.BoneToExtract.SetActive(false);
			this.TongsAfterPick.SetActive(false);
			this.TongsWithBone.SetActive(true);
			if (!GameManager.Instance.isMute)
			{
				SoundEffectHelper.Instance.ToolPickerSound();
			}
			// The ping-pong wobble never ends on its own; it runs until this component is
			// destroyed.
			iTween.RotateTo(base.gameObject, iTween.Hash(new object[]
			{
				"z",
				5,
				"time",
				0.5f,
				"easetype",
				iTween.EaseType.linear,
				"looptype",
				iTween.LoopType.pingPong
			}));
			iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				0.9231087f,
				"y",
				-0.5121162f,
				"time",
				0.2f,
				"easetype",
				iTween.EaseType.linear
			}));
			// The tray tween drives completion: after 2 seconds GoBackToPosition runs, then
			// onComplete.
			iTween.MoveTo(this.Tray, iTween.Hash(new object[]
			{
				"x",
				0f,
				"y",
				-4.09f,
				"time",
				2f,
				"easetype",
				iTween.EaseType.linear,
				"oncompletetarget",
				base.gameObject,
				"oncomplete",
				"GoBackToPosition"
			}));
			this.Pointer.SetActive(false);
			this.isDrag = true;
		}
	}

	private void onComplete()
	{
		if (!GameManager.Instance.isMute)
		{
			SoundEffectHelper.Instance.ToolCompletionSound();
		}
		this.Toolparticle.SetActive(true);
		iTween.MoveTo(this.FusionBone, iTween.Hash(new object[]
		{
			"y",
			-4f,
			"time",
			0.3f
		}));
		// Removing this script stops further dragging once the step is done.
		UnityEngine.Object.Destroy(base.gameObject.GetComponent<DragTongs>());
	}
}
