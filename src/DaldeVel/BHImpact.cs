/*
 * Lazily created singleton video provider. Its initialize and ShowVideo have empty bodies and
 * HasVideo returns false, so Success and Fail are never invoked from this class.
 */
namespace DaldeVel
{
    public class BHImpact : AbstractAdsVideo
    {
        static private BHImpact singleton;
        static public BHImpact Singleton
        {
            get
            {
                if (singleton == null)
                    singleton = new BHImpact();
                return singleton;
            }
        }

        private bool openAnimated = false;
        bool noOfferscreen;
        private string gamerSID;
        private bool muteVideoSounds;
        private bool videoUsesDeviceOrientation;

        public void initialize( string gameId, ApplifierImpactMobile instance)
		{

		}

		public override void ShowVideo()
		{
		}

        public override bool HasVideo()
        {
            return false;
        }
    }
}
