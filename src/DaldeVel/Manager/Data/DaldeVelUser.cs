/*
 * Holds a daldeVel user's display name, uid and image URL as plain get/set properties with no
 * checks or derived values.
 */
using UnityEngine;
using DaldeVel.Manager;

namespace DaldeVel.Manager.Data
{
	/// <summary>
	/// User of daldeVel.
	/// </summary>
	public class DaldeVelUser
	{
		private string displayName;
		public string DisplayName { 
			get { return displayName; } 
			set { displayName = value; } 
		}

		private string uid;
		public string Uid { 
			get { return uid; } 
			set { uid = value; } 
		}
		
		/// <summary>
		/// Kept only as a string; nothing here fetches or checks the image.
		/// </summary>
		private string imageURL;
		public string ImageURL { 
			get { return imageURL; } 
			set { imageURL = value; } 
		}
	}
}
