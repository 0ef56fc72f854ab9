/*
 * Final tutorial state: restores clicks on sections, other buttons, items and buy buttons,
 * refreshes each item's data, re-enables both drag panels, then removes the tutorial object.
 */
using UnityEngine;
using DaldeVel.Manager;

namespace Tutorial.Store
{
	public class TutorialStoreNormalState : TutorialStoreBaseState
	{
		public override void Begin()
		{
			Entity.SceneBackControl.enabled = true;
			
			foreach(GameObject section in Entity.ButtonSections)
			{
				section.collider.enabled = true;
			}

			foreach(GameObject button in Entity.OtherButtons)
			{
				button.collider.enabled = true;
			}
			
			foreach(GameObject item in Entity.Items)
			{
				item.GetComponent<StoreItemBehaviour>().UpdateData();
				item.collider.enabled = true;
			}
			
			Entity.BuyButton.collider.enabled = true;
			
			// BuyButtonItem is only set once the select-item step found its item, so it may be
			// null here.
			if(Entity.BuyButtonItem != null)
			{
				Entity.BuyButtonItem.collider.enabled = true;
			}
			
			// Enables the drag panel so the user can drag the panels
			Entity.DraggablePanel.enabled = true;
			Entity.UpgradableDraggablePanel.enabled = true;
		}

		public override void Update ()
		{
			base.Update();
			GameObject.Destroy(Entity.gameObject);
		}
	}
}
