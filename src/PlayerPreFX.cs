using UnityEngine;

/// <summary>
/// Boolean preferences kept through PlayerPrefs as 1 for true and 0 for false; a missing key reads
/// as false.
/// </summary>
public static class PlayerPreFX {
	public static bool GetBool(string key) {
		return PlayerPrefs.GetInt(key) == 1;
	}
	
	public static void SetBool(string key, bool value) {
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}
}
