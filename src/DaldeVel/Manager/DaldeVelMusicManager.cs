using UnityEngine;

namespace DaldeVel.Manager
{
	/// <summary>
	/// DaldeVelMusicManager - plays the music (one track, and the next one queued after it) and the sounds of the game.
	/// </summary>
	public class DaldeVelMusicManager : MonoBehaviour
	{
		private static DaldeVelMusicManager singleton;
		//Singleton Access Ensure.
		public static DaldeVelMusicManager Singleton
		{
			get
			{
				if (singleton == null)
				{
					GameObject ob = new GameObject("Music");
					DontDestroyOnLoad(ob);
					singleton = ob.AddComponent<DaldeVelMusicManager>();
					singleton.music = ob.AddComponent<AudioSource>();
					singleton.sound = ob.AddComponent<AudioSource>();
				}
				return singleton;
			}
		}

		private AudioSource music;
		private AudioSource sound;

		private AudioClip queuedMusic;
		private bool queuedLoop;

		public AudioClip CurrentMusic
		{
			get { return music.clip; }
		}

		public bool Mute
		{
			get { return music.mute; }
			set
			{
				music.mute = value;
				sound.mute = value;
			}
		}

		private void Update()
		{
			// The queued music starts when the current one ends.
			if (queuedMusic != null && !music.isPlaying)
			{
				PlayMusic(queuedMusic, queuedLoop);
			}
		}

		public void PlaySound(AudioClip clip, float volume)
		{
			sound.PlayOneShot(clip, volume);
		}

		public void PlayMusic(AudioClip clip, bool loop)
		{
			queuedMusic = null;
			music.clip = clip;
			music.loop = loop;
			music.Play();
		}

		public void PlayMusicQueued(AudioClip clip, bool loop)
		{
			queuedMusic = clip;
			queuedLoop = loop;
		}
	}
}
