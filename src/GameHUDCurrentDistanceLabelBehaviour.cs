/*
 * Each frame shows the temp value currentDistance with a metre suffix, or 0 if the key is absent;
 * 125 becomes "125 m". Awake calls Update so the label is filled early.
 */
using UnityEngine;
using DaldeVel.Manager;

public class GameHUDCurrentDistanceLabelBehaviour : MonoBehaviour
{
	private UILabel distanceLabel;
	
	private void  Awake()
	{
		distanceLabel = GetComponent<UILabel>();
		Update();
	}
	
	private void  Update()
	{
		int distance = 0;
		if(DaldeVelLoadSaveManager.Singleton.ContainsTemp("currentDistance"))
		{
			distance = DaldeVelLoadSaveManager.Singleton.GetTempElement<int>("currentDistance");	
		}
	
		distanceLabel.text = string.Format("{0} m", distance.ToString());
	}
}
