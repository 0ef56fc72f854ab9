using System;
using UnityEngine;
using DaldeVel.Manager;

namespace DaldeVel.Util
{
	/// <summary>
	/// BHUtil - small shared helpers of the game.
	/// </summary>
	public class BHUtil
	{
		private static BHUtil singleton;
		public static BHUtil Singleton
		{
			get
			{
				if (singleton == null)
				{
					singleton = new BHUtil();
				}
				return singleton;
			}
		}

		/// <summary>
		/// Posts the message on the player's Facebook feed, with the game's feed link.
		/// </summary>
		public void PostOnFacebook(string message)
		{
			BHFacebook.Singleton.showPostMessageDialog(
				DaldeVelConstantsManager.Singleton.GetElement<string>("plugins", "Facebook.Feed.Link"),
				"Candy Maze",
				BHFacebook.Singleton.appId,
				message,
				"http://files.example/game/Icon.png",
				(string result) => {
					Debug.Log("Facebook Post: " + result);
				},
				(string error) => {
					Debug.Log("Facebook Post Error: " + error);
				});
		}
	}
}
