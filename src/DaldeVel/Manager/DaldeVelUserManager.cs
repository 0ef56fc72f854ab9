/*
 * Holds process-wide user state through a shared instance that is created lazily. The current user
 * id starts as null and the user type starts as Guest until a caller sets them through the
 * properties.
 */
namespace DaldeVel.Manager
{
    public class DaldeVelUserManager
    {
        /// <summary>
        /// Created on the first read of Singleton. The public constructor can still make further,
        /// separate instances.
        /// </summary>
        static DaldeVelUserManager singleton = null;

        string currentUserID = null;
        DaldeVelUserType type = DaldeVelUserType.Guest;
        string facebookID = null;

        public DaldeVelUserManager()
        {
        }

        public static DaldeVelUserManager Singleton
        {
            get
            {
                if (singleton == null)
                {
                    singleton = new DaldeVelUserManager();
                }

                return singleton;
            }
        }
        public DaldeVelUserType Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        public string CurrentUserID
        {
            get
            {
                return currentUserID;
            }
            set
            {
                currentUserID = value;
            }
        }


        public void SetUserID()
        {
           
        }

        public void Update()
        {

        }
    }
}
