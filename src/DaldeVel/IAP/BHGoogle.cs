/*
 * Class whose only member is an empty public constructor.
 */
namespace DaldeVel.IAP
{
    public class BHGoogle
    {
    	public BHGoogle ()
    	{
    	}
    }
}
