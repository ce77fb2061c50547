using UnityEngine;

public class showintersticial : MonoBehaviour {

	int count;
	public bool start;
	float t;
	public float tiempo_intersticial = 20f;
	
	int rate = 2;

	// Use this for initialization
	void Start () {
		
		// Only the initial Start shows an ad when start is set.
		if(start == true)
			Singletone<AdManager>.instance.mostrar_interstitial();
	}

	/// <summary>
	/// Shows an interstitial on every enable but the first, which Start and the start flag decide.
	/// </summary>
	void OnEnable ()
	{
		if(count++ > 0)
			Singletone<AdManager>.instance.mostrar_interstitial ();
	}
}
