/*
 * Tracks one run of a level: elapsed time, score and the last checkpoint passed, and holds the
 * panels that ElementHUD registers. The first instance persists and keeps the scene's checkpoints
 * as its children, so a reload after a fall keeps progress. Later instances remove their new
 * checkpoints and destroy themselves. The last checkpoint reports to GameManager and shows
 * victory.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
private GameObject[] _checkPoints;
public int _currentCheckPoint = 1;
private int _scoreInCheckPoint;
private float _timeInCheckPoint;

private float _currentSpeed; //metros por segundo
private float _currentTime; //tiempo en segundos



private int _currentScore;

private Motorcycle_Controller _motorCycle;

//panels
private UIPanel _panelHUD;
private GameObject _panelButton;
private UIPanel _panelPause;
private UIPanel _panelVictory;
private UIPanel _panelFall;

private static LevelManager _instance;

private int _publicidad = 5;
private bool _chartOrAdmod = true;

	void Awake () {
		if(getPtr()  != null)
		{
			getPtr().deleteRestantCheckPoint(); // elimino los checkPoints que no son padres
			Destroy(this.gameObject);
		}
		else
		{
			_instance = this;
			Init();
		}
	
	}
	
	static public LevelManager getPtr()
	{
		return _instance;
	}
	
	
	private void Init()
	{
		// The object must be a root for DontDestroyOnLoad to keep it.
		this.transform.parent = null;
		DontDestroyOnLoad(this.gameObject);
		_checkPoints = sortCheckPoint(GameObject.FindGameObjectsWithTag("CheckPoint"));
		_currentTime = 0;
		_currentScore = 0;
	
	
	}
	void Update()
	{
		// Scaled delta time is used, so the clock stops while timeScale is 0.
		_currentTime+=Time.deltaTime;
		
	}
	
	void Start () {
		
			Debug.Log(GameManager.getPtr().getSelectedWorld());
	}
	
	public int getCurrentScore()
	{
		return _currentScore;
	}
	
	public void setCurrentScore(int currentScore)
	{
		_currentScore = currentScore;
	}
	
	public string getCurrentTime()
	{
		int aux = 0;
		string toreturn="";
		
		// The float is cast to int before dividing, so 125.7 s gives 125 and prints "02: 05".
		aux = (int)_currentTime/60;
		toreturn+=(aux<10)?"0"+aux:aux.ToString();

		toreturn+=": ";
		aux = ((int)_currentTime%60);
		toreturn+=(aux<10)?"0"+aux:aux.ToString();
		return toreturn;
	}
	
	public Motorcycle_Controller getMotorCycle()
	{
		return _motorCycle;
	}
	
	public void setMotorCycle(Motorcycle_Controller motorCycle)
	{
		_motorCycle = motorCycle;
	}
	
	public void deleteRestantCheckPoint()
	{
		foreach (GameObject o in GameObject.FindGameObjectsWithTag("CheckPoint"))
		{
			int i = 0;
			while (i < _checkPoints.Length && _checkPoints[i].GetInstanceID()!= o.GetInstanceID()) ++i;
			if(i >= _checkPoints.Length)
			{
				Destroy(o.transform.parent.gameObject);
				return;
			}
		}
		
	}
	
	private GameObject[] sortCheckPoint(GameObject[] checks){
		GameObject[] sort = new GameObject[checks.Length];
		 
        foreach (GameObject o in checks)
        {
         	// Characters 10 and 11 give the 1-based checkpoint number, so "03" lands at index 2. A
         	// gap or duplicate leaves a slot null, and a number past the count throws.
         	sort[System.Convert.ToInt32(o.name.Substring(10,2))-1] = o;
			o.transform.parent = getPtr().transform;
		}
   
		return sort;
	}
	
	public void setCheckPointPass(GameObject checkPoint)
	{
		_currentCheckPoint = System.Convert.ToInt32(checkPoint.name.Substring(10,2));
		_scoreInCheckPoint = _currentScore;
		_timeInCheckPoint = _currentTime;
		// Reaching the checkpoint whose number equals the count ends the level, and _motorCycle
		// must be set by then.
		if(_currentCheckPoint == _checkPoints.Length)
		{
			
			GameManager.getPtr().levelComplete(_currentScore, (int)_currentTime);
			getPtr().getPanelHUD().gameObject.SetActive(false);
			getPtr().getPanelButton().gameObject.SetActive(false);
			getPtr().getPanelVictory().gameObject.SetActive(true);
			_motorCycle.levelComplete();
			Time.timeScale = 0;
				
        }
		
	}
	
	public Vector3 getRespawnPosition()
	{
		// Respawning rolls score and time back to the last checkpoint, or to 0 before any is
		// passed; _currentCheckPoint starts at 1, so the first checkpoint is used then.
		_currentTime = _timeInCheckPoint;
		_currentScore = _scoreInCheckPoint;
		return _checkPoints[_currentCheckPoint-1].transform.position;
		
	}
	
	public void setPanelHUD(UIPanel panelHUD)
	{
		_panelHUD = panelHUD;
	}
	
	public UIPanel getPanelHUD()
	{
		return _panelHUD;
	}
	
	public void setPanelPause(UIPanel panelPause)
	{
		_panelPause = panelPause;
	}
	
	public UIPanel getPanelPause()
	{
		return _panelPause;
	}
	
	public void setPanelVictory(UIPanel panelVictory)
	{
		_panelVictory = panelVictory;
	}
	
	public UIPanel getPanelVictory()
	{
		return _panelVictory;
	}
	
	public void setPanelButton(GameObject panelButton)
	{
		_panelButton = panelButton;
	}
	
	public GameObject getPanelButton()
	{
		return _panelButton;
	}
	
	public void setPanelFall(UIPanel panelFall)
	{
		_panelFall = panelFall;
	}
	
	public UIPanel getPanelFall()
	{
		return _panelFall;
	}
}
