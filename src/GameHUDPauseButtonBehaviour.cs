/*
 * Toggles the pause popup with the Escape key and opens it on click. It sends Show or Hide to the
 * popup and mirrors the state in LevelManager.OnPauseStatus.
 */
using UnityEngine;

public class GameHUDPauseButtonBehaviour : MonoBehaviour
{
	public GameObject pause;
	private bool validator;
	
	private void  Start()
	{
		validator = UnityEngine.Input.GetKeyDown(KeyCode.Escape);
	}
	    	
	private void  Update()
	{
		// Once a press has been seen the flag stays set, so every later Escape release toggles the
		// popup.
		validator = validator || UnityEngine.Input.GetKeyDown(KeyCode.Escape);
		if(validator && UnityEngine.Input.GetKeyUp(KeyCode.Escape))
		{
			if(pause.active == true)
			{
				pause.SendMessage("Hide", SendMessageOptions.DontRequireReceiver);
				// Only the hide path resets timeScale to 1.
				Time.timeScale = 1;
				
                pause.active = false;
                LevelManager.GetInstance().OnPauseStatus = false;
			}
			else
			{		
                pause.active = true;
   				pause.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
                LevelManager.GetInstance().OnPauseStatus = true;
			}				
		}
	}
	
	private void  OnClick()
	{
		pause.active = true;
        LevelManager.GetInstance().OnPauseStatus = true;
		pause.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
	}
}
