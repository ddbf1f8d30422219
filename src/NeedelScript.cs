/*
 * Runs a six-stitch suturing step. Pressing the needle shows NeedelPoint and the WoundS stages,
 * and dragging moves the needle with the mouse. Reaching NeedelPoint plays a sweep and a turn that
 * end in onComplete, which shows the next WoundS child. Until the sixth stitch, onComplete returns
 * the needle to the tray for another one. On the sixth it plays StarParticles and hides the
 * needle, then shows the bandage or, for the heart, hands over to RibsCuttingScene_Objects.
 */
using UnityEngine;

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

	/// <summary>
	/// Set while a stitch animates, so presses and releases are ignored until onComplete clears it.
	/// </summary>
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
		if (!IsDone)
		{
			NeedelPoint.SetActive(true);
			WoundS.SetActive(true);
			IsDone = false;
			isDragging = false;
			iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.2f, "easetype", iTween.EaseType.linear));
			ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			gameObject.GetComponent<Animator>().enabled = false;
		}
	}

	private void OnMouseUp()
	{
		if (!IsDone)
		{
			NeedelPoint.SetActive(false);
			iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.2f, "easetype", iTween.EaseType.linear));
			iTween.RotateTo(gameObject, iTween.Hash("z", 50f, "time", 0.2f, "easetype", iTween.EaseType.linear));
			gameObject.transform.position = new Vector3(0f, -4.35f, 0f);
			gameObject.GetComponent<Animator>().enabled = true;
		}
	}

	private void OnMouseDrag()
	{
		if (isDragging)
		{
			return;
		}
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + Offset;
		transform.position = curPosition;
		// A disabled collider on NeedelPoint blocks the stitch even when the bounds overlap.
		if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(NeedelPoint.GetComponent<BoxCollider>().bounds) && NeedelPoint.GetComponent<BoxCollider>().enabled)
		{
			gameObject.GetComponent<AudioSource>().enabled = true;
			gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
			IsDone = true;
			isDragging = true;
			// NeedelPoint is lowered before the needle is placed from it, so each stitch sits
			// lower and the needle starts 1.5 right of and 0.6 above the new point; a chest point
			// at y 1.0 moves to 0.25, putting the needle at y 0.85.
			if (isChest)
			{
				NeedelPoint.transform.position = new Vector3(NeedelPoint.transform.position.x, NeedelPoint.transform.position.y - 0.75f, 0f);
			}
			else if (isheart)
			{
				NeedelPoint.transform.position = new Vector3(NeedelPoint.transform.position.x, NeedelPoint.transform.position.y - 0.68f, 0f);
			}
			else
			{
				NeedelPoint.transform.position = new Vector3(NeedelPoint.transform.position.x, NeedelPoint.transform.position.y - 0.85f, 0f);
			}
			NeedelPoint.SetActive(false);
			gameObject.transform.position = new Vector3(NeedelPoint.transform.position.x + 1.5f, NeedelPoint.transform.position.y + 0.6f, 0f);
			iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.position.x - 2.7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			// Starting the turn 0.2 s into the 0.5 s sweep overlaps the two motions, and only the
			// turn reports onComplete.
			Invoke("RotateObject", 0.2f);
		}
	}

	public void RotateObject()
	{
		iTween.RotateTo(gameObject, iTween.Hash("z", 160f, "time", 0.32f, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "onComplete", "oncompletetarget", gameObject));
	}

	public void onComplete()
	{
		Cut.SetActive(false);
		gameObject.GetComponent<AudioSource>().enabled = false;
		// WoundS needs at least seven children, since the sixth stitch advances stitchcount to 6
		// and shows child 6.
		WoundS.transform.GetChild(stitchcount).gameObject.SetActive(false);
		stitchcount++;
		count++;
		WoundS.transform.GetChild(stitchcount).gameObject.SetActive(true);
		if (count == 6)
		{
			StarParticles.SetActive(false);
			// Deactivating first makes this a fresh activation even when StarParticles was already
			// on.
			StarParticles.SetActive(true);
			gameObject.SetActive(false);
			if (!isheart)
			{
				Bandage.SetActive(true);
				iTween.MoveTo(Bandage, iTween.Hash("y", -4f, "time", 0.7f, "easetype", iTween.EaseType.linear));
			}
			else
			{
				NeedelPoint.transform.position = new Vector3(0.12f, 2.45f, 0f);
				RibsCuttingScene_Objects.callShowNextTool();
			}
		}
		else
		{
			iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.2f, "easetype", iTween.EaseType.linear));
			iTween.RotateTo(gameObject, iTween.Hash("z", 50f, "time", 0.2f, "easetype", iTween.EaseType.linear));
			gameObject.transform.position = new Vector3(0f, -4.35f, 0f);
			IsDone = false;
			gameObject.GetComponent<Animator>().enabled = true;
		}
	}
}
