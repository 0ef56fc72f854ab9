/*
 * On click, reloads the Game scene when UpdateLife returns more than zero; otherwise opens the
 * life popup.
 */
using UnityEngine;
using DaldeVel.Manager;

public class RetryButtonBehaviour : MonoBehaviour 
{
	void OnClick()
	{
		int updateLife = DaldeVelSagaManager.Singleton.UpdateLife();
		
		if (updateLife > 0)
		{
			Application.LoadLevel("Game");
		}
		else
		{
			DaldeVelPopupManager.Singleton.ShowLifePopup(false);
		}
	}
}
