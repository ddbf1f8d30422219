/*
 * Plays one-shot game sounds: Awake stores the first instance in the static Instance, and each
 * public method hands its own clip to MakeSound.
 */
using UnityEngine;

public class SoundEffectHelper : MonoBehaviour
{
	public static SoundEffectHelper Instance;

	public AudioClip StageCompletion, ToolSound, ToolPickSound, ScrewSound, TraySound, XrayAnimSound;


	void Awake()
	{
		// Register the singleton
		if (Instance != null)
		{
			// A later instance stays alive, but Instance keeps pointing at the first one.
			Debug.LogError("Multiple instances of SoundEffectsHelper!");
		}
		else
		{
			Instance = this;
		}
	}

	public void ToolCompletionSound()
	{
		MakeSound(ToolSound);
	}
	public void StageCompletionSound()
	{
		MakeSound(StageCompletion);
	}

	public void ToolPickerSound()
	{
		MakeSound (ToolPickSound);
	}

	public void ScrewPlacingSound()
	{
		MakeSound (ScrewSound);
	}

	public void PlayTraySound()
	{
		MakeSound (TraySound);
	}

	public void PlayXraySound()
	{
		MakeSound (XrayAnimSound);
	}



	// Play a given sound
	private void MakeSound(AudioClip originalClip)
	{
		// All the sounds share this one AudioSource, so a new clip cuts off the one still playing.
		gameObject.GetComponent<AudioSource> ().clip = originalClip;
		gameObject.GetComponent<AudioSource>().Play();
	}
}
