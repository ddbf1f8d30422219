using System;
using UnityEngine;

/// <summary>
/// Keeps one music object alive across scene loads; later copies destroy themselves.
/// </summary>
public class MusicControllar : MonoBehaviour
{
	public static MusicControllar Instance;

	private void Awake()
	{
		this.InstantiateController();
	}

	private void InstantiateController()
	{
		if (MusicControllar.Instance == null)
		{
			MusicControllar.Instance = this;
			// Only the first instance survives loads; MainMenu finds it by the name "Music".
			UnityEngine.Object.DontDestroyOnLoad(this);
		}
		else if (this != MusicControllar.Instance)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
