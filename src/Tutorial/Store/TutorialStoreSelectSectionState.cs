using UnityEngine;
using System;
using DaldeVel.Manager;

namespace Tutorial.Store
{
	public class TutorialStoreSelectSectionState : TutorialStoreBaseState
	{
		// Just keep the section which needs to be open
		private GameObject selectedSection;

		public override void Begin()
		{
			base.Begin();

			// Must run before FocusElement, which reads the selectedSection found here. This needs
			// a section button whose Index equals TutorialSectionIndex.
			SetActiveElements();
			FocusElement();

			// The cursor and mask are activated only after they are positioned.
			Entity.Cursor.gameObject.SetActiveRecursively(true);
			Entity.Mask.SetActiveRecursively(true);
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
				// Index is the section position assigned in SetGroups.
				if(section.GetComponent<StoreTabDragButtonBehaviour>().Index == Entity.TutorialSectionIndex)
				{
					selectedSection = section;
					section.collider.enabled = true;
					
					// Adds the custom behaviour to lock this button to focus only the instructed item
					if(selectedSection.GetComponent<TutorialStoreButtonEventListenerBehaviour>() == null)
					{
						selectedSection.AddComponent<TutorialStoreButtonEventListenerBehaviour>();
						TutorialStoreButtonEventListenerBehaviour listener = 
							selectedSection.GetComponent<TutorialStoreButtonEventListenerBehaviour>();
						
						listener.EventReceiver = Entity.gameObject;
						listener.EventMethod = "OpenSection";
					}
				}
				else
				{
					section.collider.enabled = false;
				}
			}

			foreach(GameObject button in Entity.OtherButtons)
			{
				button.collider.enabled = false;
			}
			
			foreach(GameObject item in Entity.Items)
			{
				item.collider.enabled = false;
			}

			// Disables the drag panel from moving
			Entity.DraggablePanel.enabled = false;
			Entity.UpgradableDraggablePanel.enabled = false;

			// The main buy button is also locked while only the section tab may be used.
			Entity.BuyButton.collider.enabled = false;
		}
		
		/// <summary>
		/// Focuses the button item.
		/// </summary>
		public override void FocusElement()
		{
			Vector3 newPos = selectedSection.transform.position;
			newPos = Entity.transform.InverseTransformPoint(newPos);
			newPos.z = 0;

			Entity.Mask.transform.localPosition = newPos;
			Entity.Mask.transform.localScale = new Vector3(2.45f, 1f, 1);

			// The cursor has to be set on onw level under the mask
			Entity.Cursor.transform.localPosition = newPos;

			Entity.SendMessage("ShowMask", SendMessageOptions.DontRequireReceiver);
			Entity.SendMessage("ShowCursor", SendMessageOptions.DontRequireReceiver);
		}

		public override void OpenSection ()
		{
			// Open transition
			StateMachine.ChangeState(new TutorialStoreTransitionState(new TutorialStoreSelectItemState()));
		}
	}
}
