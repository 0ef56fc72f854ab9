/*
 * Plays the star reveal: one animated star per earned star, each followed by its success sound. A
 * fail sound follows when there are fewer than three, then the scene changes to world or level
 * select.
 */
using UnityEngine;
using System.Collections;
using DaldeVel.Manager;

public class StarsPanelBehaviour : IWinPanel 
{
	public GameObject StarPrefab;
	
	public AudioClip[] StarSuccess;
			
	public AudioClip StarFail;
	
	public override string Title
	{
		get 
		{
			return "endgame.win.star.title".Localize();
		}
	}
	
	public override IEnumerator Play()	
	{
		// Defaults to three stars when currentStars was not stored.
		int stars = 3;
		if (DaldeVelLoadSaveManager.Singleton.ContainsTemp("currentStars"))
		{
			stars = DaldeVelLoadSaveManager.Singleton.GetTempElement<int>("currentStars");
		}

		for (int i = 0; i < stars; ++i)			
		{
			GameObject star = Instantiate(StarPrefab) as GameObject;
			star.transform.parent = transform.Find("Content");
			star.transform.localScale = Vector3.one;
		
			int index = i + 1;
			// Star i takes the position of marker Content/i+1, so stars 0 to 2 land on Content/1
			// to Content/3.
			star.transform.localPosition = transform.Find(string.Format("Content/{0}", index)).localPosition;
			
			star.animation.Play();
			
			yield return new WaitForSeconds(star.animation.clip.length);
			
			DaldeVelMusicManager.Singleton.PlaySound(StarSuccess[i], 1.0f);
		}

		if (stars != 3) 
		{
			yield return new WaitForSeconds(0.15f);
			
			DaldeVelMusicManager.Singleton.PlaySound(StarFail, 1.0f);
		}
		
		yield return new WaitForSeconds(1.0f);
		
		// HideStars runs on its own, so Play returns a frame later and the caller moves on while
		// the 0.15 s wait counts down.
		StartCoroutine(HideStars());
		
		yield return null;
	}
	
	IEnumerator HideStars()
	{
		yield return new WaitForSeconds(0.15f);
		
		int currentWorld = DaldeVelLoadSaveManager.Singleton.GetCurrentWorld();
		int nextWorld = DaldeVelLoadSaveManager.Singleton.GetNextWorld();
		// When the next world differs from the current one, the player goes to world select;
		// otherwise to level select.
		if (nextWorld != currentWorld) 
		{
			Application.LoadLevel("SelectWorld");
		} 
		else 
		{
			Application.LoadLevel("SelectLevel");
		}
	}
}
