using UnityEngine;

/// <summary>
/// A part of a store item's look (price, buy button, ...): shown by its StoreItemBehaviour for the state of the
/// item's data (loading, offline, online) and whether the item is unlocked.
/// </summary>
public class StoreItemComponentBehaviour : MonoBehaviour
{
	private StoreItemBehaviour storeItem;
	private Transform transformC2F;

	/// <summary>
	/// The store item this component shows.
	/// </summary>
	public StoreItemBehaviour StoreItem
	{
		get { return storeItem; }
	}

	/// <summary>
	/// Is the store item selected?
	/// </summary>
	public bool Selected
	{
		get { return storeItem.Selected; }
	}

	/// <summary>
	/// The component's own transform, cached.
	/// </summary>
	public Transform TransformC2F
	{
		get
		{
			if(transformC2F == null)
			{
				transformC2F = transform;
			}
			return transformC2F;
		}
	}

	public virtual void SetData(StoreItemBehaviour storeItem)
	{
		this.storeItem = storeItem;
	}

	public virtual void ShowLoading()
	{
	}

	public virtual void ShowOffline()
	{
	}

	public virtual void ShowOnline()
	{
	}

	public virtual void ShowUnlockLoading()
	{
	}

	public virtual void ShowUnlockOffline()
	{
	}

	public virtual void ShowUnlockOnline()
	{
	}
}
