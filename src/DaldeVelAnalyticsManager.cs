using System;
using System.Security.Cryptography;
using UnityEngine;

using DaldeVel.Manager;
using DaldeVel.Manager.Data;

/// <summary>
/// DaldeVelAnalyticsManager - provides user defined Events for the Analytics.
/// </summary>
public class DaldeVelAnalyticsManager : MonoBehaviour
{
	private static DaldeVelAnalyticsManager singleton;
	//Singleton Access Ensure.
	public static DaldeVelAnalyticsManager Singleton
	{
		get
		{
			// Creates its own GameObject, kept across scene loads, the first time it is accessed.
			// Awake runs during AddComponent and assigns the same instance.
			if(singleton == null)
			{
				GameObject ob = new GameObject("Analytics");
				DontDestroyOnLoad(ob);
				singleton = ob.AddComponent<DaldeVelAnalyticsManager>();	
			}
			return singleton;
		}
	}
	
	DateTime sessionStartTime;
	public DateTime SessionStartTime 
	{ 
		get { return sessionStartTime; } 
		set { sessionStartTime = value; } 
	}
	// Total app lifetime in minutes
	public double LifeTime 
	{ 
		get { 
			string key = "app.lifetime"; // Start with 0
			// Stored without the true flag, unlike the gameplay counters, which pass it.
			if(!DaldeVelLoadSaveManager.Singleton.Contains(key))
			{
				DaldeVelLoadSaveManager.Singleton.SetElement<double>(key, 0);
			}
			return DaldeVelLoadSaveManager.Singleton.GetElement<double>(key);
		} 
		set { 
			string key = "app.lifetime"; // Start with 0
			DaldeVelLoadSaveManager.Singleton.SetElement<double>(key, value);
		} 
	}
	
	// Total time in the game in minutes
	public double GameplayLifeTime 
	{ 
		get { 
			string key = "gameplay.lifetime"; // Start with 0
			if(!DaldeVelLoadSaveManager.Singleton.Contains(key, true))
			{
				DaldeVelLoadSaveManager.Singleton.SetElement<double>(key, 0, true);
			}
			return DaldeVelLoadSaveManager.Singleton.GetElement<double>(key, true);
		} 
		set { 
			string key = "gameplay.lifetime"; // Start with 0
			DaldeVelLoadSaveManager.Singleton.SetElement<double>(key, value, true);
		} 
	}
	
	// Currency spent from user
	public double CurrencySpent 
	{ 
		get { 
			string key = "app.currencySpent"; // Start with 0
			if(!DaldeVelLoadSaveManager.Singleton.Contains(key))
			{
				DaldeVelLoadSaveManager.Singleton.SetElement<double>(key, 0);
			}
			return DaldeVelLoadSaveManager.Singleton.GetElement<double>(key);
		} 
		set { 
			string key = "app.currencySpent"; // Start with 0
			DaldeVelLoadSaveManager.Singleton.SetElement<double>(key, value);
		} 
	}
	
	// Hard currency spent from user
	public double HardCurrencySpent
	{
		get {
			string key = "app.hardCurrencySpent"; // Start with 0
			if(!DaldeVelLoadSaveManager.Singleton.Contains(key))
			{
				DaldeVelLoadSaveManager.Singleton.SetElement<double>(key, 0);
			}
			return DaldeVelLoadSaveManager.Singleton.GetElement<double>(key);
		} 
		set { 
			string key = "app.hardCurrencySpent";
			DaldeVelLoadSaveManager.Singleton.SetElement<double>(key, value);
		} 
	}
	
	// Currency earned by user
	public double CurrencyEarned
	{ 
		get { 
			string key = "app.currencyEarned"; // Start with 0
			if(!DaldeVelLoadSaveManager.Singleton.Contains(key))
			{
				DaldeVelLoadSaveManager.Singleton.SetElement<double>(key, 0);
			}
			return DaldeVelLoadSaveManager.Singleton.GetElement<double>(key);
		} 
		set { 
			string key = "app.currencyEarned"; // Start with 0
			DaldeVelLoadSaveManager.Singleton.SetElement<double>(key, value);
		} 
	}
	
	// Currency bought by user
	public double CurrencyBought
	{
		get {
			string key = "app.currencyBought"; // Start with 0
			if(!DaldeVelLoadSaveManager.Singleton.Contains(key))
			{
				DaldeVelLoadSaveManager.Singleton.SetElement<double>(key, 0);
			}
			return DaldeVelLoadSaveManager.Singleton.GetElement<double>(key);
		} 
		set { 
			string key = "app.currencyBought"; // Start with 0
			DaldeVelLoadSaveManager.Singleton.SetElement<double>(key, value);
		} 
	}
	
	// Current Game Count
	public int GameplayCount 
	{ 
		get { 
			string key = "gameplay.count"; // Start 0
			if(!DaldeVelLoadSaveManager.Singleton.Contains(key, true))
			{
				DaldeVelLoadSaveManager.Singleton.SetElement<int>(key, 0, true);
			}
			return DaldeVelLoadSaveManager.Singleton.GetElement<int>(key, true);
		} 
		set { 
			string key = "gameplay.count"; // Start 0
			DaldeVelLoadSaveManager.Singleton.SetElement<int>(key, value, true);
		} 
	}
	
	// Install date as UTC ticks
	public long InstallDate 
	{ 
		get { 
			string key = "app.installDate"; // Only get!
			if(!DaldeVelLoadSaveManager.Singleton.Contains(key))
			{
				// The first read stamps the current UTC ticks. So the value is the time of the
				// first access, not the actual install. There is no setter.
				DaldeVelLoadSaveManager.Singleton.SetElement<long>(key, DateTime.UtcNow.Ticks);
			}
			return DaldeVelLoadSaveManager.Singleton.GetElement<long>(key);
		}
	}
	
	/// <summary>
	/// Gets the average game duration in minutes.
	/// </summary>
	public double AverageGameDuration { get {
				// Guards against dividing by zero. For example, 30 minutes over 4 games gives 7.5.
				if(GameplayCount == 0){return 0;}
			return GameplayLifeTime / GameplayCount;
	}
	}

	bool isGameplayActive;
	public bool IsGameplayActive 
	{ 
		get { return isGameplayActive; } 
		set { isGameplayActive = value; } 
	}
	

	void Awake ()
	{
		sessionStartTime = DateTime.Now;
		singleton = this;
	}
	
	void Update ()
	{
		// Called every frame outside gameplay. It only commits once 30 seconds have passed, so
		// lifetime grows in steps of at least half a minute.
		if(!IsGameplayActive)
		{
			RegisterEndSession();
		}
	}
	
	void OnApplicationPause(bool pause)
	{
		if (!pause) 
		  {
			RegisterStartSession();
		  } 
		else 
		{
			// Pausing forces the commit so that short sessions are still counted.
			RegisterEndSession(true); 
		  }
	}
	
	/// <summary>
	/// Adds the gameplay info for the analytics and game state.
	/// </summary>
	/// <param name="duration">In seconds</param>
	public void AddGamePlayInfo(float duration, int currencyEarned)
	{
		// Duration arrives in seconds and is stored in minutes. For example, 90 seconds adds 1.5.
		GameplayLifeTime += duration / 60f; //Duration is in seconds...
		GameplayCount++;
		CurrencyEarned += currencyEarned;
	}
	
	#region SessionInternal
	
	private void RegisterStartSession()
	{
		sessionStartTime = DateTime.Now;
	}
	/// <summary>
	/// Keeps track of life time and sessions.
	/// </summary>
	/// <param name="force">If set to <c>true</c> and the session is small forced anyway, if not it is only registered over 30 seconds (cause no flicker).</param>
	void RegisterEndSession(bool force = false)
	{
		// Measured from SessionStartTime, which every commit and every resume resets.
		TimeSpan sessionTime = (DateTime.Now - SessionStartTime);
		//Problem - the Application is alway running in Background, so there are infinite sessions.
		//With that fix if two full hours -> one session.
		if(sessionTime.TotalMinutes > 120d)
		{
			SessionStartTime = DateTime.Now; //Reset time  - next negative end event will nat have a bug!
			sessionTime = (DateTime.Now - SessionStartTime);
		}
		//Only register falls bigger than 30 seconds... (or if forced)
		if(sessionTime.TotalMinutes >= 0.5f || force)
		{
			//Reset Session start time...
			SessionStartTime = DateTime.Now;
			//Update Lifetime
			LifeTime += sessionTime.TotalMinutes;
		}
	}
	
	public void BuyEvent(DaldeVelStoreItem currentItem)
	{
		// Gold bought is recognised by the item's persist id, while spending is decided by its
		// currency. Price includes any active sale. A null Currency throws.
		if(currentItem.PersistID.Equals("gold"))
		{
			CurrencyBought += currentItem.Amount;
		}
		if(currentItem.Currency.Equals("gold"))
		{
			CurrencySpent += currentItem.Price;
		}
		if(currentItem.Currency.Equals("iap"))
		{
			HardCurrencySpent += currentItem.Price;
		}
	}

#endregion
	
}
