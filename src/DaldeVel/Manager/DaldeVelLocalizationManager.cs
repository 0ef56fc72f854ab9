using UnityEngine;

namespace DaldeVel.Manager
{
	/// <summary>
	/// DaldeVelLocalizationManager - the texts of the current language, the one NGUI's Localization shows.
	/// A key without a text comes back as itself.
	/// </summary>
	public class DaldeVelLocalizationManager
	{
		private static DaldeVelLocalizationManager singleton;
		public static DaldeVelLocalizationManager Singleton
		{
			get
			{
				if (singleton == null)
				{
					singleton = new DaldeVelLocalizationManager();
				}
				return singleton;
			}
		}

		public string GetElement(string key)
		{
			return Localization.instance.Get(key);
		}

		public bool Contains(string key)
		{
			return Localization.instance.Get(key) != key;
		}

		/// <summary>
		/// Loads the default language, NGUI's starting language.
		/// </summary>
		public void LoadDefaultLanguage()
		{
			Localization.instance.currentLanguage = Localization.instance.startingLanguage;
		}
	}
}
