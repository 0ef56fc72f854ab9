using System.Collections.Generic;
using System.Collections;
using System;
using UnityEngine;
using MOBA.JSONParser;

namespace DaldeVel.Manager
{
	/// <summary>
	/// DaldeVelConstantsManager - loads the persistent constants of the game, which are balancing, etc.
	/// Should be loaded statically, e.g. with DaldeVelConstantsManager.Singleton.GetElement&lt;string&gt;(file, key), where file is the name of the constant asset file.
	/// </summary>
	public class DaldeVelConstantsManager
	{
		/// <summary>
		/// Created on first access; that constructor loads every asset under Resources/Constants
		/// once, so later edits to those assets are not seen.
		/// </summary>
		private static DaldeVelConstantsManager singleton;
		
		//Singleton Access Ensure.
		public static DaldeVelConstantsManager Singleton
		{
			get
			{
				if (singleton == null) {
					singleton = new DaldeVelConstantsManager();
				}
				return singleton;
			}
		}
		
		// List of all DaldeVelConstants that the manager loads.
		private Hashtable data;
		public Hashtable Data { 
			get { return data; } 
			set { data = value; } 
		}
		
		// Virtual width of the DaldeVel, based on the screen aspect.
		public float Width { 
			// Aspect ratio times two, so the virtual height is 2 in these units. For example,
			// 1920x1080 gives 3.56.
			get { return (Screen.width*2f/Screen.height); }
		}
		
		// Virtual Height of the DaldeVel
		public float Height{ 
			get { return GetElement<float>("balancing", "general.height"); }
		}
		
		public DaldeVelConstantsManager ()
		{
			data = new Hashtable();
			// Every asset in the Resources/Constants folder must be a TextAsset holding JSON, or
			// the cast below throws. Assets with the same name overwrite each other, and the last
			// one loaded wins.
			UnityEngine.Object[] jsons = Resources.LoadAll ("Constants");
			foreach (var json in jsons) 
			{
				data [json.name] = ((TextAsset)json).text.hashtableFromJson ();
			}
		}
		
		/// <summary>
		/// Get Element from the DaldeVelConstants.
		/// </summary>
		/// <param name="file">Name of the DaldeVelConstant asset containing the data, e.g. balancing.</param>
		/// <param name="key">Key to access the DaldeVelConstants element. If key is empty, the file will be returned.
		/// key is on the format "pos.size.length" or "config.vr". .[number] can be used insteadt of .length for lists or subdictionaries.</param>
		public T GetElement<T>(string file, string key = "")
		{
			string subKey = string.Format("{0}.{1}",file, key);
			// An empty key returns the whole file table. A null key throws here rather than being
			// treated as empty.
			if(key.Equals(string.Empty))
			{
				subKey = file;
			}
			return data.GetElement<T>(subKey);
		}

		/// <summary>
		/// Check if the element exists..
		/// </summary>
		public bool Contains(string file, string key = "")
		{
			string subKey = string.Format("{0}.{1}",file, key);
			if(key.Equals(string.Empty))
			{
				subKey = file;
			}
			return data.ContainsElement(subKey);
		}

		/// <summary>
		/// Gets a vector from the DaldeVelConstants.
		/// </summary>
		/// <param name="file">Name of the DaldeVelConstant asset containing the data, e.g. balancing.</param>
		/// <param name="key">Key to access the DaldeVelConstants element. Key should not be empty.
		/// key is on the format "pos.size.length" or "config.vr". .[number] can be used instead of .length for lists or subdictionaries.</param>
		public Vector3 GetVector(string file, string key)
		{
			// Expects the key to name an object with x, y and z children. Each one is read
			// separately, so a missing component fails on its own lookup.
			float x = GetElement<float>(file, key+".x");
			float y = GetElement<float>(file, key+".y");
			float z = GetElement<float>(file, key+".z");
			
			return new Vector3(x, y, z);
		}
		
		/// <summary>
		/// Gets a color from the DaldeVelConstants
		/// </summary>
		/// <param name="file">Name of the DaldeVelConstant asset containing the data, e.g. balancing.</param>
		/// <param name="key">Key to access the DaldeVelConstants element. Key should not be empty.
		/// key is on the format "pos.size.length" or "config.vr". .[number] can be used instead of .length for lists or subdictionaries.</param>
		public Color GetColor(string file, string key)
		{
			float red = GetElement<float>(file, key+".r");
			float green = GetElement<float>(file, key+".g");
			float blue = GetElement<float>(file, key+".b");
			
			// Alpha is always 1, because only r, g and b are read from the constants.
			return new Color(red, green, blue);
		}
		
	}
}
