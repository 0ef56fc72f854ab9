using System;
using System.Collections;
using System.Globalization;

namespace DaldeVel.Manager.Data
{
	/// <summary>
	/// Sale of a store item: a special price (and store ID) during a time window that starts every day at the
	/// sale's time of day (UTC) and lasts Duration minutes. A sale made without data never runs.
	/// </summary>
	public class DaldeVelStoreItemSale
	{
		private TimeSpan startOfDay;
		private int duration;
		private float price;
		private string storeID;
		private string dropRate;

		public DaldeVelStoreItemSale()
		{
		}

		public DaldeVelStoreItemSale(Hashtable data)
		{
			startOfDay = TimeSpan.Parse(data["startTime"].ToString(), CultureInfo.InvariantCulture);
			duration = data.GetElement<int>("duration");
			price = data.GetElement<float>("price");
			storeID = data["storeID"] as string;
			dropRate = data["dropRate"] as string;
		}

		// Start of the last window that began (today's, or yesterday's before today's time of day).
		public DateTime StartTime { get {
				DateTime start = DateTime.UtcNow.Date + startOfDay;
				if(start > DateTime.UtcNow)
				{
					start = start.AddDays(-1);
				}
				return start;
		} }

		// Length of the window in minutes.
		public int Duration { get { return duration; } }

		public DateTime EndTime { get { return StartTime.AddMinutes(duration); } }

		public bool IsActive { get { return DateTime.UtcNow < EndTime; } }

		public float Price { get { return price; } }

		public string StoreID { get { return storeID; } }

		// Displayed discount (e.g. "-33%")
		public string DropRate { get { return dropRate; } }
	}
}
