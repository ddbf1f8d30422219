/*
 * Keeps the first instance alive across scene loads and destroys the whole GameObject of any later
 * duplicate that wakes while the static is set.
 */
using UnityEngine;

public class DontDestoryObject : MonoBehaviour {
	
	private static DontDestoryObject _instance;
	
	private void Awake() {
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad(this);
		} else if (this != _instance) {
			Destroy(gameObject);
		}
	}
	
	private void Update() {
	
	}
}
