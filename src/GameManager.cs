/*
 * Keeps game state that lasts across scenes: progress, per-level best scores and times for two
 * modes, audio and vibration settings, and the current world, level and mode selection. Start
 * makes the object persistent, publishes it through getPtr and loads PlayerPrefs. Menu buttons
 * write the selection, LevelManager reports finished levels through levelComplete, and progress,
 * volume and vibration changes are saved. Result arrays are indexed from 1 as
 * (world-1)*_levelsPerWorld+level.
 */
using UnityEngine;

 

public class GameManager : MonoBehaviour {

public bool _allLevels;
public bool _deleteSaveData;
public enum Scenes
{
	eNone = 0,
	eMainMenu = 1,
	eSelectWorld = 2,
	eSelectLevel = 3,
	eSettings = 4,
	eGame = 5
}
/// <summary>
/// These two sizes fix the array lengths and the scene formula. With 5 and 4 there are 20 level
/// slots, held in arrays of 21 since index 0 is unused.
/// </summary>
public int _numWorlds = 5;
public int _levelsPerWorld = 4;
private int _bikesUnlocked;
public int _worldUnlocked;
public int _levelUnlocked;
public int[] _raceSuccess;
public int[] _raceSuccessChampionship;
public int[] _raceSuccessTime;
public int[] _raceSuccessChampionshipTime;
private bool _volume;
private bool _vibration;

public int _worldSelected;
public int _levelSelected;
public int _bikeSelected;
private ButtonGUI.Buttons _modeChoosed;

public bool _accelerometerMode;
												 

private int _publicidad = 2;
private bool _chartOrAdmod = true;

private string[] wNames = {"Hawai", "GrandCanyon", "Dubai", "Tokyo"}; 
private static GameManager _instance;


	void Start () {
		DontDestroyOnLoad (this.gameObject);
		// getPtr returns null until this Start has run.
		_instance = this;
		
		loadData();
		// The unlock override comes after loading so it replaces saved values, but it is only
		// written back by a later save. If both flags are set, the reset below puts the counters
		// back to 1.
		if (_allLevels)
		{
			_bikesUnlocked = 4;
			_worldUnlocked = 10;
			_levelUnlocked = 10;
		}
		
		if (_deleteSaveData)
		{
			PlayerPrefs.DeleteAll();
			resetSaveData();
		}
      
	}



	static public GameManager getPtr()
	{
		return _instance;
	}
	
	public void setVibration(bool vibration)
	{
		_vibration = vibration;
	}
	
	public bool getVibration()
	{
		return _vibration;
	}
	
	public void changeVibration()
	{
		setVibration(!_vibration);
		saveData();
	}
	
	public void setVolume(bool volume)
	{
		_volume = volume;
		if(!_volume)
		{
			AudioListener.volume = 0;
		}
		else
		{
			AudioListener.volume = 1;
		}
		
	}
	
	public bool getVolume()
	{
		return _volume;
	}
	
	public void changeVolume()
	{
		setVolume(!_volume);
		saveData();
	}
	
	public bool getAccelerometerMode()
	{
		return _accelerometerMode;
	}
	
	public void setAccelerometerMode(bool mode)
	{
		_accelerometerMode = mode;
	}
	
	public ButtonGUI.Buttons getMode()
	{
		return _modeChoosed;
	}
	
	public void setMode(ButtonGUI.Buttons mode)
	{
		_modeChoosed = mode;
	}
	
	public void setSelectedWorld(int worldSelected)
	{
		_worldSelected = worldSelected;
	}
	
	public int getSelectedWorld()
	{
		return _worldSelected;
	}
	
	public void setSelectedLevel(int levelSelected)
	{
		_levelSelected = levelSelected;
	}
	
	public int getSelectedLevel()
	{
		return _levelSelected;
	}
	
	public int getWorld()
	{
		return _worldUnlocked;
	}
	
	public int getLevel()
	{
		return _levelUnlocked;
	}
	
	public int getNumSceneByLevel(int level)
	{
		//mundo 1 nivel 3 menusScenas(4) 3 -> jugarYouMueves 7 
		
		return ((_worldSelected-1)*_levelsPerWorld)+level+4;
	}
	
	public int getNextScene()
	{
		// This moves the current selection, so the next levelComplete records under the new level.
		// With 4 levels, world 1 level 4 becomes world 2 level 1, which gives 4+1+4 = 9 if world 2
		// is unlocked and the main menu index if not.
		_levelSelected++;
		if(_levelSelected>_levelsPerWorld)
		{
			_levelSelected = 1;
			_worldSelected++;
			if(_worldSelected>_worldUnlocked){ return (int)Scenes.eMainMenu;}
			
		}
	
		//mundo 1 nivel 3 menusScenas(4) 3 -> jugarYouMueves 7 
		return ((_worldSelected-1)*_levelsPerWorld)+_levelSelected+4;
	}
	
	public bool getIsLevelComplete(int level)
	{
		if(_modeChoosed == ButtonGUI.Buttons.eChampionship)
		{
		// A nonzero stored time marks the level done, and the level argument is relative to the
		// selected world.
		return (_raceSuccessChampionshipTime[((_worldSelected-1)*_levelsPerWorld)+level] != 0) ? true : false;
		}
		return (_raceSuccessTime[((_worldSelected-1)*_levelsPerWorld)+level] != 0) ? true : false;
	}
	
	public void levelComplete(int puntuation, int time)
	{
		int[] scoreArray; int[] timeArray;
		// Only eQuickGame uses the quick arrays; any other mode value, including the default
		// before setMode is called, goes to the championship arrays.
		if(_modeChoosed == ButtonGUI.Buttons.eQuickGame)
		{
			scoreArray = _raceSuccess;
			timeArray = _raceSuccessTime;
		}
		else
		{
			scoreArray = _raceSuccessChampionship;
			timeArray = _raceSuccessChampionshipTime;
		}
		// Each slot keeps the larger of the stored and new value, for time as well as score.
		scoreArray[((_worldSelected-1)*_levelsPerWorld)+_levelSelected] = Mathf.Max(scoreArray[((_worldSelected-1)*_levelsPerWorld)+_levelSelected],puntuation);
		timeArray[((_worldSelected-1)*_levelsPerWorld)+_levelSelected] = Mathf.Max(timeArray[((_worldSelected-1)*_levelsPerWorld)+_levelSelected],time);
		
		
		// Unlocking is checked before saving so a newly opened world is stored with the results.
		checkWorldUnlocked();
		saveData();
	}
	
	/// <summary>
	/// The world counter goes up only when every level of the selected world has a nonzero
	/// championship time and that world is the newest one unlocked, up to _numWorlds. Quick game
	/// results never unlock worlds.
	/// </summary>
	private void checkWorldUnlocked()
	{
		bool hasUnlocked = true;
		// The loop stops at the first level with no championship time, and i+1 turns the
		// zero-based counter into the 1-based slot.
		for(int i = 0; i<_levelsPerWorld && hasUnlocked; i++)
		{
			if(_raceSuccessChampionshipTime[((_worldSelected-1)*_levelsPerWorld)+(i+1)] == 0)
			{
				hasUnlocked = false;	
			}
		}
		if(hasUnlocked && _worldSelected == _worldUnlocked && _worldUnlocked < _numWorlds)
		{
			_worldUnlocked ++;
		}
	}
	
	public void loadData()
	{
		_worldUnlocked = PlayerPrefs.GetInt("_worldUnlocked");
		_bikesUnlocked = PlayerPrefs.GetInt("_bikesUnlocked");
		_levelUnlocked = PlayerPrefs.GetInt("_levelUnlocked");
		// PlayerPrefs.GetInt returns 0 for a missing key, so on a first run the unlock counters
		// read 0, which triggers the reset below. Volume goes through setVolume so the listener
		// volume is applied too.
		setVolume((PlayerPrefs.GetInt("_volume")== 0) ? false : true);
		_vibration = (PlayerPrefs.GetInt("_vibration")== 0) ? false : true;
		
		_raceSuccess = new int[_numWorlds*_levelsPerWorld+1];
		_raceSuccessChampionship = new int[_numWorlds*_levelsPerWorld+1];
		_raceSuccessTime = new int[_numWorlds*_levelsPerWorld+1];
		_raceSuccessChampionshipTime = new int[_numWorlds*_levelsPerWorld+1];
		for ( int j = 1; j<=_levelsPerWorld*_numWorlds; j++)
		{
			_raceSuccess[j] = PlayerPrefs.GetInt("race_"+j);
			_raceSuccessChampionship[j] = PlayerPrefs.GetInt("raceChampionship_"+j);
			_raceSuccessTime[j] = PlayerPrefs.GetInt("raceTime_"+j);
			_raceSuccessChampionshipTime[j] = PlayerPrefs.GetInt("raceChampionshipTime_"+j);
		}
		if(_worldUnlocked == 0 || _bikesUnlocked == 0 || _levelUnlocked == 0) resetSaveData();
	}
	
	public void saveData()
	{
	
		PlayerPrefs.SetInt("_worldUnlocked",_worldUnlocked);
		PlayerPrefs.SetInt("_bikesUnlocked",_bikesUnlocked);
		PlayerPrefs.SetInt("_levelUnlocked",_levelUnlocked);
		PlayerPrefs.SetInt("_volume",(_volume) ? 1 : 0);
		PlayerPrefs.SetInt("_vibration",(_vibration) ? 1 : 0);
		for ( int j = 1; j<=_levelsPerWorld*_numWorlds; j++)
		{
			PlayerPrefs.SetInt("race_"+j,_raceSuccess[j]);
			PlayerPrefs.SetInt("raceChampionship_"+j,_raceSuccessChampionship[j]);
			PlayerPrefs.SetInt("raceTime_"+j,_raceSuccessTime[j]);
			PlayerPrefs.SetInt("raceChampionshipTime_"+j,_raceSuccessChampionshipTime[j]);
		}
		
		
	}
	
	/// <summary>
	/// The arrays must already be allocated, because loadData has to run first.
	/// </summary>
	public void resetSaveData()
	{
		_worldUnlocked = 1;
		_bikesUnlocked = 1;
		_levelUnlocked = 1;
		setVolume(true);
		_vibration = true;
		for ( int j = 1; j<=_levelsPerWorld*_numWorlds; j++)
		{
			
			PlayerPrefs.SetInt("race_"+j ,0);
			PlayerPrefs.SetInt("raceTournament_"+j ,0);
			PlayerPrefs.SetInt("raceTime_"+j,0);
			PlayerPrefs.SetInt("raceTournamentTime_"+j,0);
			_raceSuccess[j] = 0;
			_raceSuccessChampionship[j] = 0;
			_raceSuccessTime[j] = 0;
			_raceSuccessChampionshipTime[j] = 0;
		}
		saveData();
	}
	
	void OnLevelWasLoaded(int level) 
	{	
		print("precarga int");
			Singletone<AdManager>.instance.mostrar_interstitial();
		switch((Scenes)level)
		{
		case Scenes.eNone:
		case Scenes.eMainMenu:
		case Scenes.eSelectWorld:
		case Scenes.eSelectLevel:
		case Scenes.eSettings:
			// The object persists across loads, so music started in a menu keeps playing. Menu
			// scenes get full volume and any other scene index drops it to 0.3.
			if(!audio.isPlaying)
			{
				audio.Play();
				audio.volume = 1;
			}
			else
			{
				audio.volume = 1;
			}
			break;
		default:
			audio.volume = 0.3f;
			break;
		}
	}
}
