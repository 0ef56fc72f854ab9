/*
 * Lazily builds one shared API object that owns a root GameObject kept alive across scene loads
 * and attaches the per-frame BHAPIBehaviour driver to it. Initialize runs a fixed sequence of
 * service setup calls, and in-app items are set up only after all of them. Other components can be
 * hung under the root as child objects named after their type. The Singleton getter is the
 * intended entry point, because it is what attaches the behaviour on first use.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BHAAPI
{

	private static BHAAPI singleton;
	private GameObject bhapiObject;
	private BHAPIBehaviour bhAPIBehaviour;

	public BHAAPI () 
	{
	}

	/// <summary>
	/// First access creates the instance and attaches the behaviour, which also creates the root
	/// object. Later calls return that same instance.
	/// </summary>
	public static BHAAPI Singleton 
	{
		get 
		{
			if(singleton == null)
			{
				singleton = new BHAAPI();
				singleton.AddAPIManager();
			}
			return singleton;
		}
	}

	/// <summary>
	/// The root object is created on first use and marked DontDestroyOnLoad, so it and every child
	/// component survive scene changes.
	/// </summary>
	public GameObject BHAPIObject 
	{
		get 
		{
			if(bhapiObject == null)
			{
				bhapiObject = new GameObject("BHAPI");
				GameObject.DontDestroyOnLoad(bhapiObject);
			}
			return bhapiObject;
		}
	}

	public BHAPIBehaviour BHAPIBehaviour 
	{
		get 
		{
			if(bhAPIBehaviour == null)
			{
				bhAPIBehaviour = BHAPIObject.AddComponent<BHAPIBehaviour>();
			}
			return bhAPIBehaviour;
		}
		set
		{
			bhAPIBehaviour = value;
		}
	}

	/// <summary>
	/// InitializeSocial reads the Facebook app id from the constants manager under
	/// plugins/Facebook.APP_ID, so that manager must be ready before this runs.
	/// </summary>
	public void Initialize()
	{
		InitializeEtcetera();
		InitializeChartboost();
		InitializeAppleStoreKit();
		InitializeGooglePlayIAP();
		InitializeAmazonIAP ();
		InitializeAmazonAppCircle();
		InitializeAdmob();
		InitializeMoPub();
		InitializeMdotM();
		InitializeAdColony();
		InitializeImpact();
		InitializeMobage();
		InitializeSocial();
		InitializeFlurry();
		InitializePlaytomic();
		InitializeVungle();
		InitializeEveryplay();
		InitializeKiip();
		
		// initialize in app products if you have any defined
		BHIAP.Singleton.InitializeItems();
	}

	/// <summary>
	/// Adds the component with no check, so each call attaches another one. The Singleton getter
	/// calls this once, when the instance is created.
	/// </summary>
	public void AddAPIManager()
	{
		bhAPIBehaviour = BHAPIObject.AddComponent<BHAPIBehaviour>();
	}

	/// <summary>
	/// Type.ToString gives the namespace-qualified name. For example, a type Foo in namespace Bar
	/// yields a child object called "Bar.Foo" under the root.
	/// </summary>
	public Component AddComponent (Type type)
	{
		GameObject Server = new GameObject();
			
		Server.transform.parent = BHAPIObject.transform;
		Server.name=type.ToString();
		return Server.AddComponent(type);
	}
	
	public void InitializeEtcetera()
	{
	}
	
	public void InitializeChartboost()
	{
	}
	
	public void InitializeAppleStoreKit()
	{
	}
	
	public void InitializeGooglePlayIAP()
	{
	}

	public void InitializeAmazonIAP()
	{
	}

	public void InitializeAmazonAppCircle()
	{
	}

	public void InitializeAdmob()
	{
	}

	public void InitializeMoPub()
	{
	}

	public void InitializeMdotM()
	{
	}

	public void InitializeAdColony()
	{
	}
	
	public void InitializeImpact()
	{
	}
	
	public void InitializeMobage()
	{
	}
	
	public void InitializeFlurry()
	{
		// The analytics manager keeps the app lifetime from the start.
		DaldeVelAnalyticsManager.Singleton.enabled = true;
	}
	
	public void InitializePlaytomic()
	{
	}
	
	public void InitializeSocial()
	{
		DaldeVel.BHFacebook.Singleton.Initialize(DaldeVel.Manager.DaldeVelConstantsManager.Singleton.GetElement<string>("plugins", "Facebook.APP_ID"));
	}

	public void InitializeVungle()
	{
	}

	public void InitializeEveryplay()
	{
	}

	public void InitializeKiip()
	{
	}

	/// <summary>
	/// Each element is cast to string, so a non-string element throws InvalidCastException. Null
	/// elements are copied as null, and an empty list gives an empty array.
	/// </summary>
	public static string [] toArrayString(ArrayList arrayList)
	{
		List<string> list = new List<string>();
		foreach(string elem in arrayList)
			list.Add(elem);
		return list.ToArray();
	}
}
