/*
 * Tutorial step that finds the item whose id matches the tutorial's ItemId, leaves only that item
 * clickable, records its buy button for the next step, and points the mask and cursor at it. A
 * click on the item fires OpenItem, which goes through a transition state into the buy-button
 * step.
 */
using UnityEngine;
using System;
using DaldeVel.Manager;

namespace Tutorial.Store
{
	public class TutorialStoreSelectItemState : TutorialStoreBaseState
	{
		// Keep the item that is special from the other items
		private GameObject selectedItem;

		/// <summary>
		/// Limits FocusElement to one run per Begin, even when SetActiveElements is repeated by
		/// refreshes.
		/// </summary>
		private bool focused;

		public override void Begin()
		{
			base.Begin();

			focused = false;
			
			SetActiveElements();
		}
		
		public override void Update ()
		{
			base.Update();

			if(!Entity.IsAnimating)
			{
				Entity.SendMessage("PlayCursorAnimation", SendMessageOptions.DontRequireReceiver);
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
				// If no item matches, selectedItem stays null and neither the buy button nor the
				// focus below is touched.
				if(item.GetComponent<StoreItemBehaviour>().StoreItem.Id.Equals(Entity.ItemId))
				{
					selectedItem = item;

					// Adds the custom behaviour to lock this button to focus only the instructed item
					if(selectedItem.GetComponent<TutorialStoreButtonEventListenerBehaviour>() == null)
					{
						selectedItem.AddComponent<TutorialStoreButtonEventListenerBehaviour>();
						TutorialStoreButtonEventListenerBehaviour listener = 
							selectedItem.GetComponent<TutorialStoreButtonEventListenerBehaviour>();
						
						listener.EventReceiver = Entity.gameObject;
						listener.EventMethod = "OpenItem";
					}

					item.collider.enabled = true;
				}
				else
				{
					item.collider.enabled = false;
				}
			}

			if(selectedItem != null)
			{
				Entity.BuyButtonItem = selectedItem.transform.Find("BuyButton").gameObject;
				// The buy button is stored but kept unclickable until the buy-button step enables
				// it.
				Entity.BuyButtonItem.collider.enabled = false;
			}
			
			// Disables the drag panel from moving
			Entity.DraggablePanel.enabled = false;
			Entity.UpgradableDraggablePanel.enabled = false;

			if(selectedItem != null && !focused)
			{
				FocusElement();
			}
		}
		
		/// <summary>
		/// Focuses the button item.
		/// </summary>
		public override void FocusElement()
		{
			Vector3 newPos = selectedItem.transform.position;
			newPos = Entity.transform.InverseTransformPoint(newPos);
			newPos.z = 0;
			// Shifts the mask and cursor 50 units below the item's origin in the tutorial's local
			// space; an item at local y 120 is focused at y 70.
			newPos.y -= 50;
			
			Entity.Mask.transform.localPosition = newPos;
			Entity.Mask.transform.localScale = new Vector3(6.5f, 1f, 1f);

			TweenPosition.Begin(Entity.Cursor, 0.3f, newPos);
			focused = true;
			Entity.SendMessage("ShowMask", SendMessageOptions.DontRequireReceiver);
		}

		public override void OpenItem()
		{
			// open transition
			StateMachine.ChangeState(new TutorialStoreTransitionState(new TutorialStoreBuyButtonState()));
		}
	}
}
