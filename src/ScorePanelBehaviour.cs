/*
 * Shows the finished level's score, taken from the currentScore temp element or 0 when absent.
 * Play then plays a celebration sound and holds for 2.7 s.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using DaldeVel.Manager;

public class ScorePanelBehaviour : IWinPanel 
{
	public AudioClip CelebrateSound;

	void Awake()
	{
		int currentScore = 0;
		
		if (DaldeVelLoadSaveManager.Singleton.ContainsTemp("currentScore"))
		{
			currentScore = DaldeVelLoadSaveManager.Singleton.GetTempElement<int>("currentScore");
		}
		
		this.transform.Find("Text/Score").GetComponent<UILabel>().text = currentScore.ToString();
	}
	
	public override IEnumerator Play()
	{
		DaldeVelMusicManager.Singleton.PlaySound(CelebrateSound, 1.0f);
		
		yield return new WaitForSeconds(2.7f);
	}
}
