using UnityEngine;

public class logoMitato : MonoBehaviour {
public float _timeStamp;

	// Update is called once per frame
	void Update () {
		// Counts down the set delay, then keeps loading the scene every frame until it changes.
		_timeStamp -= Time.deltaTime;
		if(_timeStamp<=0){
			Application.LoadLevel("0.LoadingAssests");
		}
	}
}
