namespace DaldeVel.Manager.Data
{
	/// <summary>
	/// Time frame in which a store item can be bought (no item of this store has one).
	/// </summary>
	public class DaldeVelStoreItemPeriod
	{
	}
}
