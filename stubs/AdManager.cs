// Stand-in for the ad service's AdManager: it shows no ad, and only says that an interstitial was asked for.
public class AdManager {
	public void mostrar_interstitial() { UnityEngine.Debug.Log("AdManager: an interstitial was asked for (no ad is shown)"); }
}
