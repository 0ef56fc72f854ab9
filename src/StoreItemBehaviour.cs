using DaldeVel.Manager;
using UnityEngine;
using System.Collections.Generic;
using DaldeVel;
using DaldeVel.Manager.Data;


internal enum RequestDataStatus {
	LOADING,
	OFFLINE,
	ONLINE,
	NULL
}

public delegate void ClickDelegate (GameObject gameObject);

/// <summary>
/// An item of the store: gets its data from the store manager (the game server's, else the local one), shows it
/// through its StoreItemComponentBehaviours, is selected on click and bought by its buy button ("OnBuyClick").
/// </summary>
public class StoreItemBehaviour : MonoBehaviour, IStoreItem
{
	private string indexID;
	private DaldeVelStoreItem storeItem;
	/// <summary>
	/// ShowStatus has no NULL case, so components show nothing until UpdateData sets LOADING.
	/// </summary>
	private RequestDataStatus status = RequestDataStatus.NULL;
	private bool selected;
	private StoreControlBehaviour storeControl;
	private StoreItemComponentBehaviour[] components;

	public StoreControlBehaviour StoreControl
	{
		get { return storeControl; }
		set { storeControl = value; }
	}

	public DaldeVelStoreItem StoreItem
	{
		get { return storeItem; }
	}

	public bool Selected
	{
		get { return selected; }
		// Setting this before SetData throws, since ShowStatus reads storeItem and components.
		set
		{
			selected = value;
			ShowStatus();
		}
	}

	/// <summary>
	/// Shows the item of the given index ID.
	/// </summary>
	public void SetData(string id)
	{
		indexID = id;
		// Local data comes first, so ShowStatus in UpdateData has an item before the server
		// answers.
		storeItem = DaldeVelStoreManager.Singleton.GetItemLocalData(id);
		// Must be filled before UpdateData, whose ShowStatus iterates these components.
		components = GetComponentsInChildren<StoreItemComponentBehaviour>();

		foreach(StoreItemComponentBehaviour component in components)
		{
			component.SetData(this);
		}

		UpdateData();
	}

	/// <summary>
	/// Asks the item's data again and shows it when it comes.
	/// </summary>
	public void UpdateData()
	{
		status = RequestDataStatus.LOADING;
		ShowStatus();

		DaldeVelStoreManager.Singleton.GetItem(indexID, (item) => {
			storeItem = item;
			status = RequestDataStatus.ONLINE;
			ShowStatus();
		}, (item, message) => {
			storeItem = item;
			status = RequestDataStatus.OFFLINE;
			ShowStatus();
		});
	}

	// Shows the data's state on every component: the unlock button's state while the item is locked.
	private void ShowStatus()
	{
		bool unlocked = storeItem.IsUnlocked;

		foreach(StoreItemComponentBehaviour component in components)
		{
			switch(status)
			{
				case RequestDataStatus.LOADING:
					if(unlocked)
					{
						component.ShowLoading();
					}
					else
					{
						component.ShowUnlockLoading();
					}
					break;
				case RequestDataStatus.OFFLINE:
					if(unlocked)
					{
						component.ShowOffline();
					}
					else
					{
						component.ShowUnlockOffline();
					}
					break;
				case RequestDataStatus.ONLINE:
					if(unlocked)
					{
						component.ShowOnline();
					}
					else
					{
						component.ShowUnlockOnline();
					}
					break;
			}
		}
	}

	void OnClick()
	{
		storeControl.LoadItem(this);
	}

	/// <summary>
	/// Sent by the item's BuyButtonBehaviour: an owned equippable is equipped or unequipped, an affordable item is
	/// bought, else the player is told that coins are missing and offered the coins section.
	/// </summary>
	void OnBuyClick()
	{
		if(storeItem.HasItem)
		{
			// The match is case-sensitive; an owned item of any other type does nothing on click.
			if(storeItem.Type.Equals("equippable"))
			{
				if(storeItem.IsEquipped)
				{
					DaldeVelStoreManager.Singleton.UnequipItem(storeItem);
				}
				else
				{
					DaldeVelStoreManager.Singleton.EquipItem(storeItem);
				}
				storeControl.UpdateData();
			}
			return;
		}

		if(DaldeVelStoreManager.Singleton.IsAvaible(storeItem))
		{
			// Captured so both callbacks use the item being bought, even if a later UpdateData
			// replaces storeItem.
			DaldeVelStoreItem item = storeItem;
			DaldeVelStoreManager.Singleton.StartTransaction(item, () => {
				CandyAnalytics.Singleton.BuyEvent(item);

				DaldeVelStoreManager.Singleton.FinishTransaction(item);
				storeControl.UpdateData();
			}, (message) => {
				Dictionary<string, string> param = new Dictionary<string, string>();
				param.Add("errorLog", message);

				CandyAnalytics.Singleton.LogEvent("BuyFail", false, param);
			});
		}
		else
		{
			// The "no" button does nothing; "yes" opens the IAP section.
			DaldeVelPopupManager.Singleton.ShowAlertPopup("popup.store.nocoins.title".Localize(),
														"popup.store.nocoins.android.message".Localize(),
														"popup.store.nocoins.no".Localize(), (go) => {},
														"popup.store.nocoins.yes".Localize(), (go) => {
				storeControl.LoadIAPSection();
			});
		}
	}
}
