using DaldeVel;

/// <summary>
/// BHCommunity - the company's cross promotion: more games are shown through Chartboost.
/// </summary>
public class BHCommunity
{
	private static BHCommunity singleton;
	public static BHCommunity Singleton
	{
		get
		{
			if (singleton == null)
			{
				singleton = new BHCommunity();
			}
			return singleton;
		}
	}

	public void ShowMoreGames()
	{
		BHChartboost.Singleton.ShowMoreApps();
	}
}
