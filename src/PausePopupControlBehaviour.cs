/*
 * Message receivers for the pause popup. Show and ShowImmediate set LevelManager's pause flag and
 * HideAnimationFinish clears it; each skips the call when no LevelManager instance exists.
 */
using UnityEngine;

public class PausePopupControlBehaviour : MonoBehaviour
{		
	private void Show()
	{
        if (LevelManager.GetInstance() != null)
        {
            LevelManager.GetInstance().OnPauseStatus = true;
        }
	}
	
	private void ShowImmediate()
	{
        if (LevelManager.GetInstance() != null)
        {
            LevelManager.GetInstance().OnPauseStatus = true;
        }
	}
	
	private void HideAnimationFinish()
	{
        if (LevelManager.GetInstance() != null)
        {
            LevelManager.GetInstance().OnPauseStatus = false;
        }
	}
}
