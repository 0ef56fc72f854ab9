using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace DaldeVel.Manager
{
	/// <summary>
	/// DaldeVelLoadSaveManager - keeps the persistent data of the game (PlayerPrefs) and the temporary data of the session.
	/// Persistent keys with useProfilePrefix belong to the active profile; the other keys are shared by the whole app.
	/// Worlds and levels are 0-based.
	/// </summary>
	public class DaldeVelLoadSaveManager
	{
		#region Singleton Methods
		private static DaldeVelLoadSaveManager singleton;
		public static DaldeVelLoadSaveManager Singleton
		{
			get
			{
				if (singleton == null)
				{
					singleton = new DaldeVelLoadSaveManager();
				}
				return singleton;
			}
		}
		#endregion

		#region Variable
		private const string PROFILE_NAMES = "profiles.names";
		private const string PROFILE_CURRENT = "profiles.current";
		private const string PROFILE_PREFIX = "profile[{0}].";
		private const string GOLD = "gold";
		private const string DAILY = "daily.lastShow";

		// Session values, kept across scene loads.
		private Dictionary<string, object> temp = new Dictionary<string, object>();

		private int currentWorld;
		private int currentLevel;
		#endregion

		#region Persistent Elements
		private string GetKey(string key, bool useProfilePrefix)
		{
			if (useProfilePrefix)
			{
				return string.Format(PROFILE_PREFIX, ProfileGetCurrentActiveUser()) + key;
			}
			return key;
		}

		public bool Contains(string key, bool useProfilePrefix = false)
		{
			return PlayerPrefs.HasKey(GetKey(key, useProfilePrefix));
		}

		public T GetElement<T>(string key, bool useProfilePrefix = false)
		{
			if (!Contains(key, useProfilePrefix))
			{
				return default(T);
			}
			string value = PlayerPrefs.GetString(GetKey(key, useProfilePrefix));
			if (typeof(T) == typeof(DateTime))
			{
				return (T)(object)DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
			}
			return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
		}

		public void SetElement<T>(string key, T element, bool useProfilePrefix = false)
		{
			string value;
			if (element is DateTime)
			{
				value = ((DateTime)(object)element).ToString("o", CultureInfo.InvariantCulture);
			}
			else
			{
				value = Convert.ToString(element, CultureInfo.InvariantCulture);
			}
			PlayerPrefs.SetString(GetKey(key, useProfilePrefix), value);
		}
		#endregion

		#region Temp Elements
		public bool ContainsTemp(string key)
		{
			return temp.ContainsKey(key);
		}

		public T GetTempElement<T>(string key)
		{
			object value = temp[key];
			if (value is T)
			{
				return (T)value;
			}
			return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
		}

		public void SetTempElement<T>(string key, T element)
		{
			temp[key] = element;
		}
		#endregion

		#region Selection
		public int GetCurrentWorld()
		{
			return currentWorld;
		}

		public void SetCurrentWorld(int world)
		{
			currentWorld = world;
		}

		public int GetCurrentLevel()
		{
			return currentLevel;
		}

		public void SetCurrentLevel(int level)
		{
			currentLevel = level;
		}

		/// <summary>
		/// The level after the current one, the first level of the next world at a world's end, -1 after the last level.
		/// </summary>
		public int GetNextLevel()
		{
			if (currentLevel + 1 < GetLevelCount(currentWorld))
			{
				return currentLevel + 1;
			}
			if (currentWorld + 1 < GetWorldCount())
			{
				return 0;
			}
			return -1;
		}

		/// <summary>
		/// The world of the level after the current one, -1 after the last level.
		/// </summary>
		public int GetNextWorld()
		{
			if (currentLevel + 1 < GetLevelCount(currentWorld))
			{
				return currentWorld;
			}
			if (currentWorld + 1 < GetWorldCount())
			{
				return currentWorld + 1;
			}
			return -1;
		}

		/// <summary>
		/// The current level counted over the whole game, 1-based.
		/// </summary>
		public int GetCurrentAnalyticsLevel()
		{
			return DaldeVelSagaSocialFacade.ConvertWorldLevelToScore(currentWorld, currentLevel);
		}
		#endregion

		#region Progress
		private int GetWorldCount()
		{
			return DaldeVelConstantsManager.Singleton.GetElement<ArrayList>("levels", "worlds").Count;
		}

		private int GetLevelCount(int world)
		{
			return DaldeVelConstantsManager.Singleton.GetElement<ArrayList>("levels", string.Format("worlds.{0}.levels", world)).Count;
		}

		private string LevelKey(int world, int level, string info)
		{
			return string.Format(C2FLoadSaveManagerConstants.LEVEL_INFO, world, level, info);
		}

		public bool IsLevelUnlocked(int world, int level)
		{
			return (world == 0 && level == 0) || GetElement<bool>(LevelKey(world, level, "unlocked"), true);
		}

		public void UnlockLevel(int world, int level, bool save)
		{
			SetElement<bool>(LevelKey(world, level, "unlocked"), true, true);
			if (save)
			{
				PlayerPrefs.Save();
			}
		}

		/// <summary>
		/// A world is unlocked when its first level is, or when it was bought.
		/// </summary>
		public bool IsWorldUnlocked(int world)
		{
			return IsLevelUnlocked(world, 0) || C2FLoadSaveManager.GetWorldInfo(world).UnlockBought;
		}

		public void UnlockWorld(int world, bool save)
		{
			SetElement<bool>(string.Format(C2FLoadSaveManagerConstants.WORLD_INFO, world, "unlockBought"), true, true);
			UnlockLevel(world, 0, save);
		}

		public int GetStarsLevel(int world, int level)
		{
			return GetElement<int>(LevelKey(world, level, "stars"), true);
		}

		public void SetCurrentStarsLevel(int world, int level, int stars)
		{
			SetElement<int>(LevelKey(world, level, "stars"), stars, true);
		}

		public int GetHighScoreLevel(int world, int level)
		{
			return GetElement<int>(LevelKey(world, level, "highScore"), true);
		}

		public void SetHighScoreLevel(int world, int level, int score)
		{
			SetElement<int>(LevelKey(world, level, "highScore"), score, true);
		}

		public int GetTotalStarsWorld(int world)
		{
			return GetLevelCount(world) * 3;
		}

		public int GetTotalAcquiredStarsWorld(int world)
		{
			int stars = 0;
			for (int i = 0; i < GetLevelCount(world); i++)
			{
				stars += GetStarsLevel(world, i);
			}
			return stars;
		}

		public int GetTotalAcquiredStarsGame()
		{
			int stars = 0;
			for (int i = 0; i < GetWorldCount(); i++)
			{
				stars += GetTotalAcquiredStarsWorld(i);
			}
			return stars;
		}

		/// <summary>
		/// The furthest level reached, in the score form of DaldeVelSagaSocialFacade.ConvertWorldLevelToScore (1 = first level).
		/// </summary>
		public int GetLastLevel()
		{
			if (Contains(C2FLoadSaveManagerConstants.LAST_LEVEL_PLAYED, true))
			{
				return GetElement<int>(C2FLoadSaveManagerConstants.LAST_LEVEL_PLAYED, true);
			}
			return 1;
		}

		public void SetLastLevel(int level)
		{
			SetElement<int>(C2FLoadSaveManagerConstants.LAST_LEVEL_PLAYED, level, true);
		}

		/// <summary>
		/// World and level of the last level, 1-based.
		/// </summary>
		public int[] GetLastPlay()
		{
			int[] worldLevel = DaldeVelSagaSocialFacade.ConvertScoreToWorldLevel(GetLastLevel());
			return new int[] { worldLevel[0] + 1, worldLevel[1] + 1 };
		}

		/// <summary>
		/// The player's level is the furthest level reached.
		/// </summary>
		public int GetRPGLevel()
		{
			return GetLastLevel();
		}
		#endregion

		#region Player
		public int GetGold()
		{
			return GetElement<int>(GOLD, true);
		}

		public void SetGold(int gold)
		{
			SetElement<int>(GOLD, gold, true);
		}

		public bool HasAds()
		{
			return C2FLoadSaveManager.HasAds();
		}

		/// <summary>
		/// True once a day: the daily reward is shown on the first call of each day.
		/// </summary>
		public bool ShowDaily()
		{
			if (Contains(DAILY, true) && GetElement<DateTime>(DAILY, true).Date == DateTime.Now.Date)
			{
				return false;
			}
			SetElement<DateTime>(DAILY, DateTime.Now, true);
			return true;
		}
		#endregion

		#region Profiles
		public string ProfileGetCurrentActiveUser()
		{
			if (PlayerPrefs.HasKey(PROFILE_CURRENT))
			{
				return PlayerPrefs.GetString(PROFILE_CURRENT);
			}
			return null;
		}

		public void ProfileSetCurrentUserName(string name)
		{
			PlayerPrefs.SetString(PROFILE_CURRENT, name);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// The profile names in creation order.
		/// </summary>
		public string[] ProfileGetAllUserNames()
		{
			string names = PlayerPrefs.GetString(PROFILE_NAMES);
			if (names.Length == 0)
			{
				return new string[0];
			}
			return names.Split('\n');
		}

		public void ProfileCreateUser(string name)
		{
			List<string> names = new List<string>(ProfileGetAllUserNames());
			if (!names.Contains(name))
			{
				names.Add(name);
				PlayerPrefs.SetString(PROFILE_NAMES, string.Join("\n", names.ToArray()));
				PlayerPrefs.Save();
			}
		}

		/// <summary>
		/// Deletes the profile and its data; when it was the active profile, no profile is active.
		/// </summary>
		public void ProfileDeleteUser(string name)
		{
			List<string> names = new List<string>(ProfileGetAllUserNames());
			names.Remove(name);
			PlayerPrefs.SetString(PROFILE_NAMES, string.Join("\n", names.ToArray()));

			string prefix = string.Format(PROFILE_PREFIX, name);
			foreach (string key in new List<string>(PlayerPrefs.AllKeys))
			{
				if (key.StartsWith(prefix))
				{
					PlayerPrefs.DeleteKey(key);
				}
			}

			if (name == ProfileGetCurrentActiveUser())
			{
				PlayerPrefs.DeleteKey(PROFILE_CURRENT);
			}
			PlayerPrefs.Save();
		}
		#endregion
	}
}
