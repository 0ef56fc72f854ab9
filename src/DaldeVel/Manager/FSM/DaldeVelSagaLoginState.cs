/*
 * Entry state of the Facebook login flow. It shows a loading popup, then either reuses a valid
 * Facebook session or asks the facade to log in. On success it passes the caller's callbacks on to
 * DaldeVelSagaLoadingFacebookUserDataState. On login failure it hides the popup, moves to
 * DaldeVelSagaOfflineState and reports the message. Focus starts a one-second check against the
 * machine's current state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DaldeVel.Manager.FSM
{
    public class DaldeVelSagaLoginState : DaldeVelSagaBaseState
    {
        private Action success;
        private Action<string> fail;

        public DaldeVelSagaLoginState(Action success, Action<string> fail)
        {
            this.success = success;
            this.fail = fail;
        }

        public override void Begin()
        {
            DaldeVelPopupManager.Singleton.Loading = true;
            DaldeVelPopupManager.Singleton.LoadingInstance.SetText("logging.message".Localize());

            Debug.Log("DaldeVelSagaLoginState 1");

            // An existing valid session skips the facade login call and goes straight to loading
            // user data.
            if (BHFacebook.Singleton.isSessionValid())
            {
                Debug.Log("DaldeVelSagaLoginState 2");
                StateMachine.ChangeState(new DaldeVelSagaLoadingFacebookUserDataState(success, fail));
            }
            else
            {
                Debug.Log("DaldeVelSagaLoginState 3");
                DaldeVelSagaSocialFacade.Login(() =>
                {
                    Debug.Log("DaldeVelSagaLoginState 4");
                    StateMachine.ChangeState(new DaldeVelSagaLoadingFacebookUserDataState(success, fail));
                }, (string message) =>
                {
                    // Hides the popup shown in Begin before moving offline.
                    DaldeVelPopupManager.Singleton.Loading = false;
                    StateMachine.ChangeState(new DaldeVelSagaOfflineState());

                    // The generic "Unknown Error" text is replaced with the localized
                    // facebook.unknowerror string, but only when that key exists. Other messages
                    // pass through unchanged.
                    if (message.Equals("Unknown Error") && DaldeVelLocalizationManager.Singleton.Contains("facebook.unknowerror"))
                    {
                        message = "facebook.unknowerror".Localize();
                    }

                    if (fail != null)
                    {
                        fail(message);
                    }
                });
            }
        }

        public override void Focus()
        {
            Debug.Log("DaldeVelSagaLoginState X 1");
            BHAAPI.Singleton.BHAPIBehaviour.StartCoroutine(CheckLogin());
        }

        public IEnumerator CheckLogin()
        {
            // Keeps a reference so that after the wait it can tell whether the machine is still in
            // this state.
            DaldeVelSagaLoginState currentState = this;
            DateTime startTime = DateTime.Now;

            // Waits at least one second of wall-clock time, read from DateTime.Now, yielding once
            // per frame. Because of this, Unity's time scale does not affect the wait.
            while ((DateTime.Now - startTime).TotalSeconds < 1f)
            {
                yield return null;
            }

            if (currentState == StateMachine.CurrentState)
            {
            }
        }
    }
}
