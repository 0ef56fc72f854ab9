using System.Collections.Generic;
using DaldeVel.Manager.Data;

namespace DaldeVel
{
	/// <summary>
	/// CandyAnalytics - the game's analytics events: logged through Flurry, purchases also counted by DaldeVelAnalyticsManager.
	/// </summary>
	public class CandyAnalytics
	{
		private static CandyAnalytics singleton;
		public static CandyAnalytics Singleton
		{
			get
			{
				if (singleton == null)
				{
					singleton = new CandyAnalytics();
				}
				return singleton;
			}
		}

		public void LogEvent(string eventName, bool timed, Dictionary<string, string> parameters)
		{
			BHFlurry.Singleton.LogEvent(eventName, timed, parameters);
		}

		public void BuyEvent(DaldeVelStoreItem item)
		{
			Dictionary<string, string> param = new Dictionary<string, string>();
			param.Add("itemId", item.IndexID);
			param.Add("price", item.Price.ToString());
			param.Add("currency", item.Currency);
			LogEvent("Buy", false, param);

			DaldeVelAnalyticsManager.Singleton.BuyEvent(item);
		}
	}
}
