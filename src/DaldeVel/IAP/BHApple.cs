/*
 * Class whose only member is an empty public constructor.
 */
namespace DaldeVel.IAP
{
    public class BHApple
    {
    	public BHApple ()
    	{
    	}
    }
}
