using UnityEngine;

public class Test : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Applied to the whole GameObject, so this object and its children survive every later
		// scene load.
		DontDestroyOnLoad (this.gameObject);
	}
}
