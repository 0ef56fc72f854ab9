/*
 * Intermediate tutorial step that hides the mask, blocks clicks on sections, other buttons, items
 * and the buy button, and locks the draggable panel, then switches to the target state it was
 * built with.
 */
using UnityEngine;
using DaldeVel.Manager;
using DaldeVel.Util.FSM;

namespace Tutorial.Store
{
	public class TutorialStoreTransitionState : TutorialStoreBaseState
	{
		private MobUIFSMState<TutorialStoreBehaviour> targetState;

		public TutorialStoreTransitionState(MobUIFSMState<TutorialStoreBehaviour> targetState)
		{
			this.targetState = targetState;
		}

		public override void Begin()
		{
			base.Begin ();

			SetActiveElements();

			Entity.SendMessage("HideMask", SendMessageOptions.DontRequireReceiver);
		}

		public override void Update()
		{
			base.Update();

			// Checked every frame, so the target state begins only once the tutorial reports no
			// running animation.
			if(!Entity.IsAnimating)
			{
				StateMachine.ChangeState(targetState);
			}
		}

		public override void SetActiveElements()
		{
			foreach(GameObject section in Entity.ButtonSections)
			{
				section.collider.enabled = false;
			}

			foreach(GameObject button in Entity.OtherButtons)
			{
				button.collider.enabled = false;
			}
			
			foreach(GameObject item in Entity.Items)
			{
				item.collider.enabled = false;
			}

			Entity.BuyButton.collider.enabled = false;

			// Disables the drag panel from moving
			Entity.DraggablePanel.enabled = false;
		}
	}
}
