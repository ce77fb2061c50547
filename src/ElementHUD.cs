/*
 * Gives one in-level HUD widget a role picked by _iAm. Panels register with the LevelManager
 * singleton in Start, and the pause, victory and fall panels then hide until code shows them.
 * Labels refresh score and time every frame, and buttons act on release by toggling panels,
 * setting Time.timeScale and loading scenes.
 */
using UnityEngine;

public class ElementHUD : MonoBehaviour 
{
	public enum ElementHud
	{
	eStart = 0,
	ePause = 1,
	eTime = 2,
	eNumHole = 3,
	eResume = 4,
	eRetry = 5,
	eToMainMenu = 6,
	eNextLevel = 7,
	ePuntuation = 8,
	eUnlockMsg = 9,
	ePanelHUD = 10,
	ePanelButton = 11,
	ePanelPause = 12,
	ePanelVictory = 13,
	ePanelFall = 14,
	eContinueFall = 15
	}
	public ElementHud _iAm;
	private GameObject _auxGameObject;
	private bool _started;
	private Transform _game;
	void Start () {
		
		switch (_iAm) {
			// LevelManager sets its instance in Awake, which runs before any Start in the scene,
			// so getPtr is ready here. Starting a level restores normal time in case an earlier
			// scene left it at 0.
			case ElementHud.ePanelHUD:	Time.timeScale = 1;
										if(!_started)
										{
											LevelManager.getPtr().setPanelHUD(gameObject.GetComponent<UIPanel>());
											_started = true;
										}
										break;
			case ElementHud.ePanelButton:	Time.timeScale = 1;
										if(!_started)
										{
											LevelManager.getPtr().setPanelButton(gameObject);
											_started = true;
										}
											break;
			case ElementHud.ePanelPause:if(!_started)
										{
											LevelManager.getPtr().setPanelPause(gameObject.GetComponent<UIPanel>());
											_started = true;
											// Start only runs on an active object, so this panel
											// starts active, registers, then hides.
											gameObject.SetActive(false);
										}
											break;
			case ElementHud.ePanelVictory:if(!_started)
										{
											LevelManager.getPtr().setPanelVictory(gameObject.GetComponent<UIPanel>());
											_started = true;	
											gameObject.SetActive(false);
										}
										else{Time.timeScale =0;}
										break;
			case ElementHud.ePanelFall:if(!_started)
										{
											LevelManager.getPtr().setPanelFall(gameObject.GetComponent<UIPanel>());
											_started = true;	
											gameObject.SetActive(false);
										}
										else{Time.timeScale =0;}
										break;
		}
	}

	void Update () 
	{
		switch(_iAm){
			// Score and time are read every frame, and getCurrentTime returns minutes and seconds
			// as text.
			case ElementHud.ePuntuation: GetComponent<UILabel>().text = "SCORE: " + LevelManager.getPtr().getCurrentScore();break;
			case ElementHud.eTime: GetComponent<UILabel>().text = "Time: " + LevelManager.getPtr().getCurrentTime();break;
		}
	}
	
	void OnEnable()
	{
		if(_started && _iAm == ElementHud.ePanelVictory )
		{
		}
	}
	
	void OnPress(bool isDown)
	{
		if (isDown) return;
		switch (_iAm)
		{
		
		
		
			// The pause button toggles: the HUD and controls swap with the pause panel, and
			// timeScale 0 freezes physics and the LevelManager clock.
			case ElementHud.ePause:	if(!LevelManager.getPtr().getPanelPause().gameObject.activeSelf)
									{
										LevelManager.getPtr().getPanelHUD().gameObject.SetActive(false);
										LevelManager.getPtr().getPanelButton().gameObject.SetActive(false);
										LevelManager.getPtr().getPanelPause().gameObject.SetActive(true);
										Time.timeScale = 0;
									}
									else
									{
										LevelManager.getPtr().getPanelHUD().gameObject.SetActive(true);
										LevelManager.getPtr().getPanelButton().gameObject.SetActive(true);
										LevelManager.getPtr().getPanelPause().gameObject.SetActive(false);
										Time.timeScale = 1;
									}
									break;
			case ElementHud.eResume:LevelManager.getPtr().getPanelHUD().gameObject.SetActive(true);
									LevelManager.getPtr().getPanelButton().gameObject.SetActive(true);
									LevelManager.getPtr().getPanelPause().gameObject.SetActive(false);
									Time.timeScale = 1;
									break;
			case ElementHud.eRetry:Destroy(LevelManager.getPtr().gameObject);//destruyo el levelManager antes de cargar la escena otra vez para volver a empezar y que se borre el levelManager anterior y no se quede en esta posición.
									Time.timeScale = 1;
									// Application.loadedLevel reloads the current level from its
									// start.
									Application.LoadLevel(Application.loadedLevel);
									break;
			case ElementHud.eToMainMenu:Destroy(LevelManager.getPtr().gameObject);//destruyo el levelManager antes de cargar la escena otra vez para volver a empezar y que se borre el levelManager anterior y no se quede en esta posición.
										Time.timeScale = 1;
										Application.LoadLevel((int)GameManager.Scenes.eMainMenu);
										break;
			case ElementHud.eNextLevel: 
			Destroy(LevelManager.getPtr().gameObject);
			// getNextScene advances the selected level and world before returning the scene index,
			// or the main menu once past the last unlocked world.
			Application.LoadLevel(GameManager.getPtr().getNextScene());
			break;
			
			case ElementHud.eContinueFall: 
				// The LevelManager is kept here, so checkpoint, score and time survive the reload.
				// The new scene's LevelManager finds the existing instance in Awake and destroys
				// itself and its new checkpoints.
				Application.LoadLevel(Application.loadedLevel);
				break;
		}
	}
}
