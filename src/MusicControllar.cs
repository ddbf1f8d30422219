/*
 * Keeps the first instance across scene loads and destroys later duplicates' GameObjects, leaving
 * one shared Instance.
 */
using UnityEngine;

public class MusicControllar : MonoBehaviour
{
	public static MusicControllar Instance;

	private void Awake()
	{
		InstantiateController();
	}

	private void InstantiateController()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(this);
		}
		else if (this != Instance)
		{
			Destroy(gameObject);
		}
	}
}
