/*
 * Tutorial step that leaves only the selected item's buy button clickable, frames it with the mask
 * and cursor, and moves to the normal state once that button reports a click through the BuyItem
 * event.
 */
using UnityEngine;
using DaldeVel.Manager;

namespace Tutorial.Store
{
	public class TutorialStoreBuyButtonState : TutorialStoreBaseState
	{
		public override void Begin()
		{
			base.Begin();
			SetActiveElements();
			FocusElement();
		}

		public override void Update()
		{
			base.Update();

			// Restarts the cursor animation whenever none is playing, so it loops while this state
			// is active.
			if(!Entity.IsAnimating)
			{
				Entity.SendMessage("PlayCursorAnimation", SendMessageOptions.DontRequireReceiver);
			}
		}

		public override void End()
		{
			base.End();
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
			
			// Enables the buy button of the item
			Entity.BuyButtonItem.collider.enabled = true;

			// The listener is attached only once, so repeated refreshes do not stack receivers on
			// the button.
			if(Entity.BuyButtonItem.GetComponent<TutorialStoreButtonEventListenerBehaviour>() == null)
			{
				Entity.BuyButtonItem.AddComponent<TutorialStoreButtonEventListenerBehaviour>();
				TutorialStoreButtonEventListenerBehaviour listener = 
								Entity.BuyButtonItem.GetComponent<TutorialStoreButtonEventListenerBehaviour>();
				
				listener.EventReceiver = Entity.gameObject;
				listener.EventMethod = "BuyItem";
			}

			// Disables the drag panel from moving
			Entity.DraggablePanel.enabled = false;
			Entity.UpgradableDraggablePanel.enabled = false;
		}
		
		/// <summary>
		/// Focuses the button item.
		/// </summary>
		public override void FocusElement()
		{
			Vector3 newPos = Entity.BuyButtonItem.transform.position;
			// Converts the button's world position into the tutorial object's local space, where
			// the mask and cursor are placed; z is zeroed so both stay at the tutorial's own
			// depth.
			newPos = Entity.transform.InverseTransformPoint(newPos);
			newPos.z = 0;

			Entity.Mask.transform.localPosition = newPos;
			Entity.Mask.transform.localScale = new Vector3(1.8f, 0.7f, 1);

			TweenPosition.Begin(Entity.Cursor, 0.3f, newPos);

			Entity.SendMessage("ShowMask", SendMessageOptions.DontRequireReceiver);
		}

		public override void BuyItem()
		{
			StateMachine.ChangeState(new TutorialStoreNormalState());
		}
	}
}
