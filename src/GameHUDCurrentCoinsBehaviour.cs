/*
 * Each frame shows the temp value currentCoins, or 0 if the key is absent. Awake calls Update so
 * the label is filled before the first frame.
 */
using UnityEngine;
using DaldeVel.Manager;

public class GameHUDCurrentCoinsBehaviour : MonoBehaviour
{
	private UILabel coinsLabel;
	
	private void  Awake()
	{
		coinsLabel = GetComponent<UILabel>();
		Update();
	}
	
	private void  Update()
	{
		int coins = 0;
		if(DaldeVelLoadSaveManager.Singleton.ContainsTemp("currentCoins"))
		{
			coins = DaldeVelLoadSaveManager.Singleton.GetTempElement<int>("currentCoins");	
		}
	
		coinsLabel.text = coins.ToString();
	}
}
