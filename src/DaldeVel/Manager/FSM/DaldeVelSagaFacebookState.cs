/*
 * Connected state that fetches the player avatar every tenth frame while the current user is not
 * marked online. Only one request runs at a time.
 */
using UnityEngine;

namespace DaldeVel.Manager.FSM
{
    public class DaldeVelSagaFacebookState : DaldeVelSagaBaseState
    {
        /// <summary>
        /// Set while a request is pending. Both callbacks clear it, so a failed fetch is tried
        /// again ten frames later.
        /// </summary>
        bool isGettingUserData = false;

        public DaldeVelSagaFacebookState()
        {

        }

        public override void Update()
        {
            base.Update();

            if (Time.frameCount % 10 == 0)
            {
                GetUserAvatar();
            }
        }

        private void GetUserAvatar()
        {
            if (!Entity.CurrentUser.IsOnline && !isGettingUserData)
            {
                isGettingUserData = true;

                DaldeVelSagaSocialFacade.GetPlayerAvatar((DaldeVelAvatar playerAvatar) =>
                    {
                        Entity.CurrentUser = playerAvatar;
                        isGettingUserData = false;
                    }, (string message) =>
                    {
                        isGettingUserData = false;
                    });
            }
        }
    }
}
