/*
 * Base state for the saga state machine. Every derived state that calls base.Update polls
 * connectivity every tenth frame by running a web-request coroutine on the BHAPIBehaviour. A
 * Facebook login request is routed into DaldeVelSagaLoginState. Derived states change behaviour by
 * overriding Update, Focus, IsOnline and IsLogged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DaldeVel.Manager.FSM
{
    public class DaldeVelSagaBaseState : DaldeVel.Util.FSM.MobUIFSMState<DaldeVelSagaManager>
    {
        /// <summary>
        /// Holds the result of the latest finished probe and stays false until the first probe
        /// completes.
        /// </summary>
        private bool isOnline;
        /// <summary>
        /// Non-null while a probe is in flight, so coroutines started in the meantime exit at once.
        /// </summary>
        private WWW checkConnection;

        public DaldeVelSagaBaseState()
        {

        }

        public virtual bool IsOnline
        {
            get
            {
                return isOnline;
            }
        }

        public virtual bool IsLogged
        {
            get
            {
                return BHFacebook.Singleton.isSessionValid();
            }
        }

        public override void Update()
        {
            base.Update();
            // Runs on frames 10, 20, 30 and so on. If the behaviour host is null, no probe starts
            // and isOnline keeps its last value.
            if (Time.frameCount % 10 == 0)
            {
                if (BHAAPI.Singleton.BHAPIBehaviour != null)
                {
                    BHAAPI.Singleton.BHAPIBehaviour.StartCoroutine(HasInternetConnection());
                }
            }
        }

        public virtual void LoginWithFacebook(Action success, Action<string> fail)
        {
            // Hands both callbacks to the login state, which calls one of them when its flow ends.
            StateMachine.ChangeState(new DaldeVelSagaLoginState(success, fail));
        }

        public virtual void GetUserData(Action success, Action<string> fail)
        { 

        }

        public virtual void Focus()
        {

        }

        protected IEnumerator HasInternetConnection()
        {
            if (checkConnection == null)
            {
                checkConnection = new WWW("http://www.google.com");

                yield return checkConnection;

                // Any request error, such as having no network, counts as offline.
                isOnline = string.IsNullOrEmpty(checkConnection.error);
                checkConnection.Dispose();
                checkConnection = null;
            }
        }
    }
}
