/*
 * Provides three methods that each play one clip at full volume: the base clip for SoundCup, cream
 * for SoundCake and star for SoundStar.
 */
using UnityEngine;
using DaldeVel.Manager;

public class StarSoundScript : MonoBehaviour 
{
	public AudioClip CupCakeStar;
	public AudioClip CupCakeCream;
	public AudioClip CupCakeBase;
		
	public void SoundCup()
	{
		DaldeVelMusicManager.Singleton.PlaySound(CupCakeBase, 1.0f);
	}
	
	public void SoundCake()
	{
		DaldeVelMusicManager.Singleton.PlaySound(CupCakeCream, 1.0f);
	}
	
	public void SoundStar()
	{
		DaldeVelMusicManager.Singleton.PlaySound(CupCakeStar, 1.0f);
	}
}
