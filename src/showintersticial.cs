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
	/// Shows an interstitial on every enable, regardless of the start flag.
	/// </summary>
	void OnEnable ()
	{
		Singletone<AdManager>.instance.mostrar_interstitial ();
	}
}
