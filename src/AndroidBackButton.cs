/*
 * Polls the Escape key, which Android sends for its back button, and acts by the scene in
 * _indiceDeEscenaAIr: eNone quits, eGame pauses or leaves the level, and any other value loads
 * that scene index. changeScena retargets it at runtime.
 */
using UnityEngine;

public class AndroidBackButton : MonoBehaviour {

public GameManager.Scenes _indiceDeEscenaAIr;	
	
	
	void Update () {
		
		if (Input.GetKeyDown (KeyCode.Escape)) {
			switch(_indiceDeEscenaAIr)
			{
				case GameManager.Scenes.eNone: Application.Quit();break;
				case GameManager.Scenes.eGame:
						// The first press pauses the level; a press while paused drops the
						// persistent LevelManager and opens level selection.
						if(!LevelManager.getPtr().getPanelPause().gameObject.activeSelf)
						{
							LevelManager.getPtr().getPanelHUD().gameObject.SetActive(false);
							LevelManager.getPtr().getPanelButton().gameObject.SetActive(false);
							LevelManager.getPtr().getPanelPause().gameObject.SetActive(true);
							Time.timeScale = 0;
						}
						else
						{
							Destroy(LevelManager.getPtr().gameObject);
							Application.LoadLevel((int)GameManager.Scenes.eSelectLevel);
							Time.timeScale = 1;
						}
					break;
				default : Application.LoadLevel((int)_indiceDeEscenaAIr); break;
			}
			
		}
	}
	
	public void changeScena(GameManager.Scenes indiceDeEscenaAIr)
	{
		_indiceDeEscenaAIr = indiceDeEscenaAIr;
	}
}
