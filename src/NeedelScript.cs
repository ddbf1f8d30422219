using UnityEngine;

/// <summary>
/// Suturing: six stitches, each made by dragging the needle onto NeedelPoint, which steps down
/// after each one.
/// </summary>
public class NeedelScript : MonoBehaviour
{
	public SkinJoiningScene RibsCuttingScene_Objects;

	private int WoundCount = 1;

	public GameObject StarParticles;

	public GameObject Bandage;

	public GameObject NeedelPoint;

	public GameObject WoundS;

	public bool isChest;

	public bool isheart;

	public GameObject Cut;

	private int stitchcount;

	private  Vector3 ScreenPoint;

	private  Vector3 Offset;

	public int count;

	private bool IsDone;

	private bool isDragging;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnMouseDown()
	{
		if (!this.IsDone)
		{
			this.NeedelPoint.SetActive(true);
			this.WoundS.SetActive(true);
			this.IsDone = false;
			this.isDragging = false;
			iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				1f,
				"y",
				1f,
				"time",
				0.2f,
				"easetype",
				iTween.EaseType.linear
			}));
			this.ScreenPoint = Camera.main.WorldToScreenPoint(base.gameObject.transform.position);
			this.Offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			base.gameObject.GetComponent<Animator>().enabled = false;
		}
	}

	private void OnMouseUp()
	{
		if (!this.IsDone)
		{
			this.NeedelPoint.SetActive(false);
			iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				1f,
				"y",
				1f,
				"time",
				0.2f,
				"easetype",
				iTween.EaseType.linear
			}));
			iTween.RotateTo(base.gameObject, iTween.Hash(new object[]
			{
				"z",
				50f,
				"time",
				0.2f,
				"easetype",
				iTween.EaseType.linear
			}));
			base.gameObject.transform.position = new Vector3(0f, -4.35f, 0f);
			base.gameObject.GetComponent<Animator>().enabled = true;
		}
	}

	private void OnMouseDrag()
	{
		if (this.isDragging)
		{
			return;
		}
		Vector3 position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 position2 = Camera.main.ScreenToWorldPoint(position) + this.Offset;
		base.transform.position = position2;
		// The enabled check lets other code pause stitching by turning off NeedelPoint's collider.
		if (base.gameObject.GetComponent<BoxCollider>().bounds.Intersects(this.NeedelPoint.GetComponent<BoxCollider>().bounds) && this.NeedelPoint.GetComponent<BoxCollider>().enabled)
		{
			base.gameObject.GetComponent<AudioSource>().enabled = true;
			base.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
			this.IsDone = true;
			this.isDragging = true;
			// Per-stitch step down: chest 0.75, heart 0.68, otherwise 0.85; e.g. six chest
			// stitches step by 4.5 in total.
			if (this.isChest)
			{
				this.NeedelPoint.transform.position = new Vector3(this.NeedelPoint.transform.position.x, this.NeedelPoint.transform.position.y - 0.75f, 0f);
			}
			else if (this.isheart)
			{
				this.NeedelPoint.transform.position = new Vector3(this.NeedelPoint.transform.position.x, this.NeedelPoint.transform.position.y - 0.68f, 0f);
			}
			else
			{
				this.NeedelPoint.transform.position = new Vector3(this.NeedelPoint.transform.position.x, this.NeedelPoint.transform.position.y - 0.85f, 0f);
			}
			this.NeedelPoint.SetActive(false);
			// Starts 1.5 to the right of the new point and then moves 2.7 left, ending 1.2 to its
			// left.
			base.gameObject.transform.position = new Vector3(this.NeedelPoint.transform.position.x + 1.5f, this.NeedelPoint.transform.position.y + 0.6f, 0f);
			iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				base.gameObject.transform.position.x - 2.7f,
				"time",
				0.5f,
				"easetype",
				iTween.EaseType.linear
			}));
			// The rotation starts 0.2 s into the 0.5 s pass, so the needle turns while it moves.
			base.Invoke("RotateObject", 0.2f);
		}
	}

	public void RotateObject()
	{
		iTween.RotateTo(base.gameObject, iTween.Hash(new object[]
		{
			"z",
			160f,
			"time",
			0.32f,
			"easetype",
			iTween.EaseType.linear,
			"islocal",
			true,
			"oncomplete",
			"onComplete",
			"oncompletetarget",
			base.gameObject
		}));
	}

	public void onComplete()
	{
		this.Cut.SetActive(false);
		base.gameObject.GetComponent<AudioSource>().enabled = false;
		// WoundS needs at least count+1 children, seven for six stitches, because the next child
		// is shown before the limit is checked.
		this.WoundS.transform.GetChild(this.stitchcount).gameObject.SetActive(false);
		this.stitchcount++;
		this.count++;
		this.WoundS.transform.GetChild(this.stitchcount).gameObject.SetActive(true);
		if (this.count == 6)
		{
			// Toggling off then on restarts the particle effect even if it is already active.
			this.StarParticles.SetActive(false);
			this.StarParticles.SetActive(true);
			base.gameObject.SetActive(false);
			if (!this.isheart)
			{
				this.Bandage.SetActive(true);
				iTween.MoveTo(this.Bandage, iTween.Hash(new object[]
				{
					"y",
					-4f,
					"time",
					0.7f,
					"easetype",
					iTween.EaseType.linear
				}));
			}
			else
			{
				// Only the heart case moves the point and hands off to the scene; the others show
				// a bandage instead.
				this.NeedelPoint.transform.position = new Vector3(0.12f, 2.45f, 0f);
				this.RibsCuttingScene_Objects.callShowNextTool();
			}
		}
		else
		{
			iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				1f,
				"y",
				1f,
				"time",
				0.2f,
				"easetype",
				iTween.EaseType.linear
			}));
			iTween.RotateTo(base.gameObject, iTween.Hash(new object[]
			{
				"z",
				50f,
				"time",
				0.2f,
				"easetype",
				iTween.EaseType.linear
			}));
			base.gameObject.transform.position = new Vector3(0f, -4.35f, 0f);
			this.IsDone = false;
			base.gameObject.GetComponent<Animator>().enabled = true;
		}
	}
}
