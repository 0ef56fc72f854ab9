/*
 * Loads the Facebook player's avatar after login while a loading popup is shown. On success it
 * calls success and moves to DaldeVelSagaFacebookState. After three failed attempts it moves to
 * DaldeVelSagaOfflineState and passes the last error message to fail.
 */
using System;

namespace DaldeVel.Manager.FSM
{
    public class DaldeVelSagaLoadingFacebookUserDataState : DaldeVelSagaBaseState
    {
        private Action success;
        private Action<string> fail;
        public DaldeVelSagaLoadingFacebookUserDataState(Action success, Action<string> fail)
        {
            this.success = success;
            this.fail = fail;
        }

        /// <summary>
        /// Reports the facade's session check instead of the base class's web probe result.
        /// </summary>
        public override bool IsOnline
        {
            get
            {
                return DaldeVelSagaSocialFacade.CheckSessionValid();
            }
        }

        public override bool IsLogged
        {
            get
            {
                return BHFacebook.Singleton.isSessionValid();
            }
        }

        public override void Begin()
        {
            DaldeVelPopupManager.Singleton.Loading = true;
            DaldeVelPopupManager.Singleton.LoadingInstance.SetText("gettinguserdata".Localize());

            // A user who is already marked online skips the fetch entirely.
            if (Entity.CurrentUser.IsOnline)
            {
                if (success != null)
                {
                    success();
                }

                StateMachine.ChangeState(new DaldeVelSagaFacebookState());
            }

            else
            {
                GetPlayerData(0);
            }
        }

        public override void End()
        {
            base.End();
            // Hides the loading popup that Begin showed.
            DaldeVelPopupManager.Singleton.Loading = false;
        }

        /// <summary>
        /// Retries itself from the failure callback. Counts 0, 1 and 2 give three attempts; when
        /// the attempt with count 2 fails, 2 &lt; 2 is false and retrying stops.
        /// </summary>
        private void GetPlayerData(int count = 0)
        {
            DaldeVelSagaSocialFacade.GetPlayerAvatar((DaldeVelAvatar playerAvatar) =>
            {
                Entity.CurrentUser = playerAvatar;

                // Here, as in Begin, success runs before the state change.
                if (success != null)
                {
                    success();
                }

                StateMachine.ChangeState(new DaldeVelSagaFacebookState());
            }, (string message) =>
            {
                if(count < 2)
                {
                    GetPlayerData(count + 1);
                }
                else
                {
                    // The offline state is set before fail is called.
                    StateMachine.ChangeState(new DaldeVelSagaOfflineState());

                    if (fail != null)
                    {
                        fail(message);
                    }
                }
            });
        }
    }
}
