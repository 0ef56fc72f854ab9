/*
 * Lazily created singleton with no members beyond its Singleton accessor.
 */
namespace DaldeVel.IAP
{
    public class BHAmazon
    {
        static private BHAmazon singleton;
        static public BHAmazon Singleton
        {
            get
            {
                if (singleton == null)
                    singleton = new BHAmazon();
                return singleton;
            }
        }
    }
}
