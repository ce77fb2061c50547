using UnityEngine;

/// <summary>
/// The player's bike. It registers with the LevelManager, starts at the respawn position, hands on
/// the checkpoints it passes and shows the fall panel when the rider hits the ground. No driving physics.
/// </summary>
public class Motorcycle_Controller : MonoBehaviour {
private bool _levelComplete;

	void Start () {
		LevelManager.getPtr().setMotorCycle(this);
		transform.position = LevelManager.getPtr().getRespawnPosition();
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "CheckPoint")
		{
			LevelManager.getPtr().setCheckPointPass(other.gameObject);
		}
	}
	
	/// <summary>
	/// The rider hits the ground: the fall panel shows with time stopped, as the victory panel does.
	/// </summary>
	void OnCollisionEnter()
	{
		if(_levelComplete) return;
		LevelManager.getPtr().getPanelHUD().gameObject.SetActive(false);
		LevelManager.getPtr().getPanelButton().gameObject.SetActive(false);
		LevelManager.getPtr().getPanelFall().gameObject.SetActive(true);
		Time.timeScale = 0;
	}
	
	public void levelComplete()
	{
		_levelComplete = true;
	}
}
