using UnityEngine;
using DaldeVel.Manager.Data;

/// <summary>
/// Gives the buttons of a store item (StoreItemButtonBehaviour) the item shown by its StoreItemBehaviour.
/// </summary>
public class StoreDesktopItemBehavior : MonoBehaviour
{
	public DaldeVelStoreItem getItem()
	{
		return GetComponent<StoreItemBehaviour>().StoreItem;
	}
}
