/*
 * Gives one NGUI widget a role picked by _iAm and ties it to the GameManager singleton. Start
 * draws the widget from saved state, Update keeps the two control-scheme buttons coloured, and
 * OnPress acts on release by changing GameManager state and loading scenes. World and level
 * numbers come from two digits inside the GameObject name.
 */
using UnityEngine;

public class ButtonGUI : MonoBehaviour 
{
public enum Buttons
{
	eGoToScene = 0,
	eQuickGame = 1,
	eChampionship = 2,
	eSettings = 3,
	eBack = 4,
	eWorld = 5,
	eLevel = 6,
	eWorldLogo = 7,
	eGameMode = 8,
	eOptionVolume = 9,
	eOptionVibration = 10,
	eAccelerometerControl = 11,
	eGamePadMode = 12,	
        eFacebook =13,
        eTwitter = 14
}

public Buttons _iAm;
public GameManager.Scenes _sceneToChange;



void Start () 
{
		switch(_iAm)
		{
			case Buttons.eWorld:
			// Characters 7 and 8 of the name hold the world number, so "02" there gives 2; a
			// shorter name or non-digits throws. Unlocked worlds hide their lock child, and the
			// others lose their collider so they get no press.
			if(System.Convert.ToInt32(gameObject.name.Substring(7,2)) <= GameManager.getPtr().getWorld())
			{
				transform.FindChild("candado").gameObject.SetActive(false);
				
			}
			else
			gameObject.GetComponent<BoxCollider>().enabled=false;
			break;
			
			case Buttons.eLevel:
				// The level number is relative to the world chosen earlier with a world button,
				// and the time array checked follows the current mode.
				if(GameManager.getPtr().getIsLevelComplete(System.Convert.ToInt32(gameObject.name.Substring(7,2))) == false)
				{
					transform.FindChild("complete").gameObject.SetActive(false);
				}
			break;
			
			case Buttons.eOptionVolume:
			if(GameManager.getPtr().getVolume())
			{
				// The sprite with the higher depth draws on top, so depth 2 on SpriteOn shows the
				// on state.
				gameObject.transform.FindChild("SpriteOn").GetComponent<UISprite>().depth = 2;
				gameObject.transform.FindChild("SpriteOff").GetComponent<UISprite>().depth = 1;
			}
			else
			{
				gameObject.transform.FindChild("SpriteOn").GetComponent<UISprite>().depth = 1;
				gameObject.transform.FindChild("SpriteOff").GetComponent<UISprite>().depth = 2;
			}
			break;
			
			case Buttons.eOptionVibration:
			if(GameManager.getPtr().getVibration())
			{
				gameObject.transform.FindChild("SpriteOn").GetComponent<UISprite>().depth = 2;
				gameObject.transform.FindChild("SpriteOff").GetComponent<UISprite>().depth = 1;
			}
			else
			{
				gameObject.transform.FindChild("SpriteOn").GetComponent<UISprite>().depth = 1;
				gameObject.transform.FindChild("SpriteOff").GetComponent<UISprite>().depth = 2;
			}
			break;
			
			case Buttons.eGamePadMode:
			if(!GameManager.getPtr().getAccelerometerMode())
			{
				GetComponent<UIButton>().defaultColor = Color.black;
			}
			else
			{
				GetComponent<UIButton>().defaultColor = Color.white;
			}
			GetComponent<UIButton>().UpdateColor(true,true);
			break;
			
			case Buttons.eAccelerometerControl:
			if(GameManager.getPtr().getAccelerometerMode())
			{
				Debug.Log("hola");
				GetComponent<UIButton>().defaultColor = Color.black;
			}
			else
			{
				GetComponent<UIButton>().defaultColor = Color.white;
			}
			GetComponent<UIButton>().UpdateColor(true,true);
			break;
			
			case Buttons.eGameMode:
				GetComponent<UILabel>().text = ((GameManager.getPtr().getMode() == Buttons.eChampionship) ? "Championship" : "Arcade") + " Mode";
			break;
			
			case Buttons.eWorldLogo:
				// Logo names carry the world number at characters 9 and 10, and logos of other
				// worlds hide themselves.
				if(GameManager.getPtr().getSelectedWorld() != System.Convert.ToInt32(name.Substring(9,2)))
				{
					gameObject.SetActive(false);
				}
			break;
		}
}

void Update () 
{
		switch(_iAm)
		{
			// Update runs every frame after Start, so these colours replace the ones Start set:
			// the button of the active control scheme is white and the other is black.
			case Buttons.eGamePadMode:
			if(!GameManager.getPtr().getAccelerometerMode())
			{
				GetComponent<UIButton>().defaultColor = Color.white;
			}
			else
			{
				GetComponent<UIButton>().defaultColor = Color.black;
			}
			GetComponent<UIButton>().UpdateColor(true,true);
			break;
			
			case Buttons.eAccelerometerControl:
			if(GameManager.getPtr().getAccelerometerMode())
			{
				GetComponent<UIButton>().defaultColor = Color.white;
			}
			else
			{
				GetComponent<UIButton>().defaultColor = Color.black;
			}
			GetComponent<UIButton>().UpdateColor(true,true);
			break;
		}
	
}



void OnPress(bool isDown)
{
	// NGUI calls OnPress with true on press and false on release, and acting only on release gives
	// one action per tap.
	if (isDown)
	{
		return;
	}
	switch (_iAm)
	{
		case Buttons.eQuickGame: 
		case Buttons.eChampionship: 
		
		// The mode is stored before the load because later scenes read it for labels, completion
		// marks and the result arrays that levelComplete updates.
		GameManager.getPtr().setMode(_iAm);
		Application.LoadLevel((int)_sceneToChange);
		break;
		case Buttons.eGoToScene:
		case Buttons.eBack: Application.LoadLevel((int)_sceneToChange);break;
		case Buttons.eSettings: Application.LoadLevel((int)GameManager.Scenes.eSettings);break;
		// The selected world is stored before loading so the level screen and getNumSceneByLevel
		// use it.
		case Buttons.eWorld: GameManager.getPtr().setSelectedWorld(System.Convert.ToInt32(gameObject.name.Substring(7,2))); Application.LoadLevel((int)_sceneToChange);break;
		
		case Buttons.eOptionVolume:
			// changeVolume flips and saves the setting, and the sprites are then redrawn from the
			// new value.
			GameManager.getPtr().changeVolume();
			if(GameManager.getPtr().getVolume())
			{
				gameObject.transform.FindChild("SpriteOn").GetComponent<UISprite>().depth = 2;
				gameObject.transform.FindChild("SpriteOff").GetComponent<UISprite>().depth = 1;
			}
			else
			{
				gameObject.transform.FindChild("SpriteOn").GetComponent<UISprite>().depth = 1;
				gameObject.transform.FindChild("SpriteOff").GetComponent<UISprite>().depth = 2;
			}
		break;
		
		case Buttons.eOptionVibration:
			GameManager.getPtr().changeVibration();
			if(GameManager.getPtr().getVibration())
			{
				gameObject.transform.FindChild("SpriteOn").GetComponent<UISprite>().depth = 2;
				gameObject.transform.FindChild("SpriteOff").GetComponent<UISprite>().depth = 1;
			}
			else
			{
				gameObject.transform.FindChild("SpriteOn").GetComponent<UISprite>().depth = 1;
				gameObject.transform.FindChild("SpriteOff").GetComponent<UISprite>().depth = 2;
			}
		break;
		
		case Buttons.eGamePadMode:	
			// The control choice is only held in GameManager and is not written to saved data.
			GameManager.getPtr().setAccelerometerMode(false);
		break;
		
		case Buttons.eAccelerometerControl:
			GameManager.getPtr().setAccelerometerMode(true);
		break;
		
		case Buttons.eLevel: 
			int level = System.Convert.ToInt32(gameObject.name.Substring(7,2));
			GameManager.getPtr().setSelectedLevel(level);
			// The scene index comes from the selected world and this level: world 2, level 1 with
			// four levels per world gives 4+1+4 = 9.
			Application.LoadLevel(GameManager.getPtr().getNumSceneByLevel(level));
			break;
		
	}
}
}
