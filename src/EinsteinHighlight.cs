/*
 * Plays a 35-frame arrow highlight by swapping the sprite name every 0.1 seconds, then destroys
 * the object. On world 0, level 0 it destroys itself at Start instead.
 */
using UnityEngine;
using System.Collections;

public class EinsteinHighlight : MonoBehaviour
{
	private UISprite sprite;
	
	private void Start ()
	{	
		int currentWorld = DaldeVel.Manager.DaldeVelLoadSaveManager.Singleton.GetCurrentWorld();
		int currentLevel = DaldeVel.Manager.DaldeVelLoadSaveManager.Singleton.GetCurrentLevel();
		
		if(currentWorld == 0 && currentLevel == 0)
		{
			Destroy(this.gameObject);
		}
		else
		{	
			sprite = this.gameObject.GetComponent<UISprite>();
	
			StartCoroutine(EinsteinAnimation());
		}	
	}
	
	private IEnumerator EinsteinAnimation()
	{	
		string spriteName = string.Empty;
		for(int i = 0; i < 35; i++)
		{
			// Frames below 10 are zero-padded, so i = 7 gives ArrowAnimation_07 and i = 12 gives
			// ArrowAnimation_12.
			if(i < 10)
			{
				spriteName = string.Format("EinsteinHighlight/ArrowAnimation_0{0}", i);
			}
			else
			{
				spriteName = string.Format("EinsteinHighlight/ArrowAnimation_{0}", i);
			}
			
			sprite.spriteName = spriteName;
			yield return new WaitForSeconds(0.1f);
		}
		
		Destroy(this.gameObject);
	}
}
