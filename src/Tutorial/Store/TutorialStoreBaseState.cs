/*
 * Base for the store tutorial states: defers element refreshes to the next Update and gives empty
 * defaults for the tutorial's click events.
 */
using UnityEngine;
using DaldeVel.Manager;
using DaldeVel.Util.FSM;

namespace Tutorial.Store
{
	public abstract class TutorialStoreBaseState : MobUIFSMState<TutorialStoreBehaviour>
	{
		private bool updateElements;

		public override void Update()
		{
			base.Update();

			// Several UpdateItem calls before one Update collapse into a single SetActiveElements
			// call.
			if(updateElements)
			{
				SetActiveElements();
				updateElements = false;
			}
		}
		
		public virtual void UpdateItem()
		{
			updateElements = true;
		}
		
		public virtual void SetActiveElements()
		{
			
		}
		
		public virtual void FocusElement()
		{
			
		}
		
		public virtual void OpenSection()
		{
			
		}
		
		public virtual void OpenItem()
		{
			
		}
		
		public virtual void BuyItem()
		{
			
		}
	}
}
