/*
 * In Awake, starts the game music unless the intro or the loop is already playing: the intro plays
 * once, then the loop is queued to repeat.
 */
using UnityEngine;
using DaldeVel.Manager;

public class GameMusicPlayBehaviour : MonoBehaviour 
{
	public AudioClip GameIntro;
	public AudioClip GameLoop;

	// Use this for initialization
	void Awake ()
	{
		if (DaldeVelMusicManager.Singleton.CurrentMusic != GameIntro && DaldeVelMusicManager.Singleton.CurrentMusic != GameLoop)
		{
			DaldeVelMusicManager.Singleton.PlayMusic(GameIntro, false);
			DaldeVelMusicManager.Singleton.PlayMusicQueued(GameLoop, true);
		}
	}
}
