/*
 * Keeps one lazily created manager that forwards online, login, focus and user-data calls to the
 * current state of a state machine, which starts in the offline state. Each Update steps that
 * machine and then runs queued callbacks. It also keeps a recharging life counter. The count and
 * the tick time of the last recharge are stored under fixed keys through the load/save manager,
 * and they are seeded on first read. The recharge interval for each life count comes from the
 * "saga" constants. Lives grow over time only when UpdateLife is called, and each call adds at
 * most one life.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using DaldeVel.Util.FSM;
using DaldeVel.Manager.FSM;

namespace DaldeVel.Manager
{
	public class DaldeVelSagaManager
	{
		#region Singleton Methods
		static DaldeVelSagaManager singleton;
		public static DaldeVelSagaManager Singleton
		{
			get
			{
				if(singleton == null)  
					singleton = new DaldeVelSagaManager();

				return singleton;
			}
		}
		#endregion

		#region Variable
		private MobUIFSM<DaldeVelSagaManager> fsm;
		public MobUIFSM<DaldeVelSagaManager> FSM
		{
			get{ return fsm; }
			set{ fsm = value; }
		}

		DaldeVelAvatar currentUser = null;
		public DaldeVelAvatar CurrentUser
		{
			get
			{
				if (currentUser == null)
					currentUser = DaldeVelSagaSocialFacade.GetLocalPlayerAvatar();

				// Score is overwritten with the last level on every read, so a score set on the
				// avatar does not survive the next read.
				currentUser.Score = DaldeVelLoadSaveManager.Singleton.GetLastLevel();

				return currentUser; 
			}
			set{ currentUser = value; }
		}

		public bool IsOnline
		{
			get
			{
				// Needs the current state to be a DaldeVelSagaBaseState; IsLogged, Focus and the
				// login methods share this precondition.
				return (FSM.CurrentState as DaldeVelSagaBaseState).IsOnline;
			}
		}
		public bool IsLogged
		{
			get
			{
				return (FSM.CurrentState as DaldeVelSagaBaseState).IsLogged;
			}
		}
		public bool CanAccessFriendsPlace
		{
			get{ return IsLogged && CurrentUser.IsOnline; }
		}


		List<Action> callbacks = new List<Action>();
		public List<Action> Callbacks
		{
			get{ return callbacks; }
			set{ callbacks = value; }
		}
		#endregion

		#region Constructor Methods
		public DaldeVelSagaManager()
		{
			fsm = new MobUIFSM<DaldeVelSagaManager>(this);
			fsm.ChangeState(new DaldeVelSagaOfflineState());
		}
		#endregion

		#region Update Methods
		public void Update()
		{
			fsm.Update();

			// Each callback is removed before it runs, so a callback that queues another has it
			// run in this same Update; a thrown exception is logged and the remaining callbacks
			// still run.
			while(Callbacks.Count > 0)
			{
				Action callback = Callbacks[0];
				Callbacks.RemoveAt(0);

				try
				{
					callback();
				}
				catch(Exception err)
				{
					Debug.Log(err + "\n" + err.StackTrace);
				}
			}
		}

		public void Focus()
		{
			(FSM.CurrentState as DaldeVelSagaBaseState).Focus();
		}
		#endregion

		#region Login Methods
		public void LoginWithFacebook(Action success, Action<string> fail)
		{
			(FSM.CurrentState as DaldeVelSagaBaseState).LoginWithFacebook(success, fail);
		}

		public void GetUserData(Action success, Action<string> fail)
		{
			(FSM.CurrentState as DaldeVelSagaBaseState).GetUserData(success, fail);
		}

		#endregion

		#region Life Methods

		public int UpdateLife()
		{
			// CheckNextLife grants at most one life per call, so after a long absence several
			// calls are needed to catch up; each grant moves the stored recharge time forward by
			// one interval.
			CheckNextLife();
			return GetCurrentLife();
		}

		public int LostLife()
		{
			// Returns a fixed value and changes no stored life.
			int cost = 1000;

			return cost;
		}

		public void AddLife(int ammount)
		{
			int currentLife = GetCurrentLife();
			currentLife += ammount;
			
			SetCurrentLife(currentLife);
			// Must follow SetCurrentLife, because ResetLifeTime picks its interval from the count
			// that is now stored.
			ResetLifeTime();
		}

		public TimeSpan GetTimeLeftNextLife()
		{
			DateTime lastLifeReceived = GetLastLifeReceivedTime();
			int currentLife = GetCurrentLife();
			int rechargeTimeInterval = GetRechargeInterval(currentLife);

			//Return time left to next time life recharge
			DateTime nextLifeRecharge = lastLifeReceived.AddMinutes(rechargeTimeInterval);
			// Negative once the recharge time has passed and the next UpdateLife has not yet
			// granted the life.
			return nextLifeRecharge - DateTime.Now;
		}

		public int GetMaxLifeRecharge()
		{
			return DaldeVelConstantsManager.Singleton.GetElement<int>("saga", "life.max");
		}

		#region auxiliar methods

		private int GetCurrentLife()
		{
			string keyName = "saga.lifesystem.life";

			// On first access the count is seeded from life.initial.
			if (!DaldeVelLoadSaveManager.Singleton.Contains(keyName, true))
				DaldeVelLoadSaveManager.Singleton.SetElement<int>(keyName, DaldeVelConstantsManager.Singleton.GetElement<int>("saga", "life.initial"), true);

			int result = DaldeVelLoadSaveManager.Singleton.GetElement<int>(keyName, true);

			return result;
		}

		private void SetCurrentLife(int currentLife)
		{
			string keyName = "saga.lifesystem.life";
			DaldeVelLoadSaveManager.Singleton.SetElement<int>(keyName, currentLife, true);
		}

		private void CheckNextLife()
		{
			int maxLifeRecharge = DaldeVelConstantsManager.Singleton.GetElement<int>("saga", "life.max");
			DateTime lastLifeReceived = GetLastLifeReceivedTime();
			int currentLife = GetCurrentLife();
			int rechargeTimeInterval = GetRechargeInterval(currentLife);

			//Update the time left to next live
			DateTime nextLifeRecharge = lastLifeReceived.AddMinutes(rechargeTimeInterval);
			
			//If the time for the next life has arrived and not achieve the maximum permitted, then we receive a new life.
			if ((nextLifeRecharge < DateTime.Now) && (GetCurrentLife() < maxLifeRecharge))
			{
				AddLife(1);
			}
		}

		private DateTime GetLastLifeReceivedTime()
		{
			string keyName = "saga.lifesystem.lastRecharge";

			//If it´s the first execution, initialize lastLifeReceived to Datetime.Now
			if (!DaldeVelLoadSaveManager.Singleton.Contains(keyName, true))
				DaldeVelLoadSaveManager.Singleton.SetElement<long>(keyName, DateTime.Now.Ticks, true);

			//Convert lastLifeReceived to Datetime
			DateTime lastLifeReceived = new DateTime(DaldeVelLoadSaveManager.Singleton.GetElement<long>(keyName, true));

			//Low Time to Right Time
			if (lastLifeReceived > DateTime.Now)
			{
				DaldeVelLoadSaveManager.Singleton.SetElement<long>(keyName, DateTime.Now.Ticks, true);
				lastLifeReceived = DateTime.Now;
			}

			return lastLifeReceived;
		}

		private void ResetLifeTime()
		{
			string keyName = "saga.lifesystem.lastRecharge";

			//Time Start is Datetime.Now when no recharge time is stored yet
			DateTime lastLifeReceived = DateTime.Now;

			//Otherwise, Life Time Recharge Received Now is last Life Time Recharge + Time Interval
			if (DaldeVelLoadSaveManager.Singleton.Contains(keyName, true))
			{
				//Convert lastLifeReceived to Datetime
				DateTime lastLifeReceivedTemp = new DateTime(DaldeVelLoadSaveManager.Singleton.GetElement<long>(keyName, true));

				// Uses the count before the life just added. For example, if life rose from 2 to
				// 3, the stored time is 10:00 and the interval for 2 is 30 minutes, the new stored
				// time is 10:30. This matches the interval CheckNextLife used at count 2.
				int currentLife = Mathf.Max(GetCurrentLife() - 1, 0);
				int rechargeTimeInterval = GetRechargeInterval(currentLife);
				
				lastLifeReceived = lastLifeReceivedTemp.AddMinutes(rechargeTimeInterval);
			}


			DaldeVelLoadSaveManager.Singleton.SetElement<long>(keyName, lastLifeReceived.Ticks, true);
		}

		private int GetRechargeInterval(int currentLife)
		{
			int maxLifeRecharge = DaldeVelConstantsManager.Singleton.GetElement<int>("saga", "life.max");
			//Current Life is equal to max permitted or next current life? RechargeInteval is equal to correct time for the last Life.
			int rechargeLifeTemp = Mathf.Min(maxLifeRecharge, currentLife);

			int rechargeTimeInterval = DaldeVelConstantsManager.Singleton.GetElement<int>("saga", string.Format("life.rechargeTimes.{0}", rechargeLifeTemp));

			return rechargeTimeInterval;
		}
		#endregion

		#endregion
	}
}
