/*
 * Shows the promotion button for as long as the current sale runs. Entering pops the button in
 * with a scale tween. Each frame refreshes the countdown label, or returns to idle once outside
 * the sale window, and leaving shrinks and hides the button. On entry it may also open the
 * promotion popup, and it records the sale's start time in the save manager's temporary store.
 */
using System;
using System.Collections;
using DaldeVel.Manager;
using UnityEngine;

namespace Promotional {
	public class PromotionalControlBehaviourShowState : PromotionControlBehaviourBaseState
	{
		private DateTime startTime;

		private DateTime endTime;
		
		public override void Begin ()
		{
			// Reset so that without an item, Update sees the current time past MinValue and
			// returns to idle at once.
			endTime = DateTime.MinValue;
			
			CheckDisplay();
			
			if (CurrentPromotional != null) {
				startTime = CurrentPromotional.Sale.StartTime;
				// The window is StartTime plus Duration minutes, checked against UTC: start 12:00
				// with Duration 90 ends at 13:30.
				endTime = startTime.AddMinutes(CurrentPromotional.Sale.Duration);
				
				
				Debug.Log("PromotionalControlBehaviourShowState " + CurrentPromotional.Sale.StartTime + " " + DateTime.UtcNow + " " + endTime);
				
				Entity.StartCoroutine(Show());
				
				DaldeVelLoadSaveManager.Singleton.SetTempElement("promotion.starttime", CurrentPromotional.Sale.StartTime);
			}
		}
	
		public override void Update ()
		{
			if (DateTime.UtcNow > endTime || DateTime.UtcNow < startTime) {
				StateMachine.ChangeState(new PromotionalControlBehaviourIdleState());
			} else {
				TimeSpan timeRemain = endTime - DateTime.UtcNow;
				// Hours is only the hour component, so when a day or more remains, the whole days
				// are dropped from the label.
				Entity.TimeRemainLabel.text = String.Format("{0:00}:{1:00}:{2:00}", timeRemain.Hours, timeRemain.Minutes, timeRemain.Seconds);
			}
		}
		
		public override void End() {
			// Hide runs as a coroutine on the entity, so it finishes after this state has already
			// been replaced.
			Entity.StartCoroutine(Hide());
		}
		
		/// <summary>
		/// Opens the popup automatically when no start time is stored or the stored one equals this
		/// sale's start, and only above RPG level 1.
		/// </summary>
		public void CheckDisplay() {
			if (!DaldeVelLoadSaveManager.Singleton.ContainsTemp("promotion.starttime") || 
				DaldeVelLoadSaveManager.Singleton.GetTempElement<DateTime>("promotion.starttime") == CurrentPromotional.Sale.StartTime) {
				if (DaldeVelLoadSaveManager.Singleton.GetRPGLevel() > 1)
					DaldeVelPopupManager.Singleton.ShowPromotionalPopup(CurrentPromotional);
			}
		}
		
		public override void OnPromotionalButtonClick ()
		{
			DaldeVelPopupManager.Singleton.ShowPromotionalPopup(CurrentPromotional);
		}
		
		private IEnumerator Show()
		{
			TimeSpan timeRemain = endTime - DateTime.UtcNow;
			// This first label shows minutes and seconds only, until Update's first refresh.
			Entity.TimeRemainLabel.text = String.Format("{0:00}:{1:00}", timeRemain.Minutes, timeRemain.Seconds);
			
			// Starts at a tenth of full size, overshoots to 1.3 over 0.3 s, then settles at 1 over
			// 0.15 s.
			Entity.transform.localScale = Vector3.one * 0.1f;
			
			Entity.Button.active = true;
			TweenScale.Begin(Entity.gameObject, 0.3f, Vector3.one * 1.3f);
			yield return new WaitForSeconds(0.3f);
			TweenScale.Begin(Entity.gameObject, 0.15f, Vector3.one*1f);
			yield return new WaitForSeconds(0.15f);
		}
		
		private IEnumerator Hide()
		{
			TweenScale.Begin(Entity.gameObject, 0.3f, Vector3.one * 0.1f);
			yield return new WaitForSeconds(0.3f);
			Entity.Button.active = false;
		}
	}
}
