/*
 * Drives a store item's action button from the item's state. SetData finds the button, icon, label
 * and background under TransformC2F, and the loading, offline and online states each finish in
 * CheckSelected. ShowOnline picks the label and layout: upgrade for upgradable items, the price
 * for IAPs, equip or unequip for owned equippables, and a special look for unowned items paid with
 * a like or a review. The unlock states hide the button, or show an unlock label when selected.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoreItemActionBehaviour : StoreItemComponentBehaviour
{
    private GameObject button;
    private UISprite iconSprite;
    private UILabel buttonLabel;
    private UISlicedSprite buttonSprite;

    private static Dictionary<string,int> specialCurrency = new Dictionary<string, int>
    {
        {"facebook", 40},
        {"reviewgoogleplay", 35},
        {"reviewapple", 35},
    };

    public override void SetData (StoreItemBehaviour storeItem)
	{
		base.SetData (storeItem);

        // SetData must run before any Show method, because they all use these references.
        button = TransformC2F.Find("Button").gameObject;
        iconSprite = TransformC2F.Find("Icon").GetComponent<UISprite>();
		buttonLabel = button.transform.Find ("Label").GetComponent<UILabel> ();
		buttonSprite = button.transform.Find ("Background").GetComponent<UISlicedSprite> ();

        // Applies the offline visibility rule, where a consumable IAP shows only when it is
        // selected.
        CheckSelected(false);	}

	public override void ShowLoading () {
		base.ShowLoading ();
        CheckSelected(false);
	}

	public override void ShowOffline () {
		base.ShowOffline ();
        CheckSelected(false);
	}

	public override void ShowOnline () {
		base.ShowOnline ();

        // The icon is hidden by default; only CheckSpecialCurrency turns it back on.
        iconSprite.enabled = false;

        // The checks run in order, so an upgradable item shows the upgrade label whatever its
        // currency.
        if(StoreItem.StoreItem.Type == "upgradable")
        {
            buttonLabel.text = "store.upgrade.button".Localize();
        }
        else if(StoreItem.StoreItem.Currency == "iap")
        {
            buttonLabel.text = StoreItem.StoreItem.DisplayPrice;

            //IAP: Bigger size for price label
			buttonLabel.transform.localScale = new Vector3(37,37,1);

			//IAP: Center sprite label and buy button
	        button.transform.localPosition = new Vector3(0,30,0);

			//IAP: Consumable IAP (special case: only used for top left corner)
			if(StoreItem.StoreItem.IsConsumableIAP)
			{
				// A consumable IAP overrides the centred position with a larger button at a fixed
				// offset.
				button.transform.localPosition = new Vector3(70,115,0);
				buttonSprite.transform.localScale = new Vector3(200,70,1);
			}
        }
        else
        {
			buttonLabel.text = "buy".Localize();
			buttonLabel.transform.localPosition = new Vector3(0,0,0);

            // Owned items that are not equippable keep the buy label, but CheckSelected hides
            // their button.
            if(StoreItem.StoreItem.HasItem)
            {
                if(StoreItem.StoreItem.Type.Equals("equippable"))
                {
                    buttonSprite.spriteName = "Store/Item Panel/Elements/button";
                    buttonLabel.cachedTransform.localScale = new Vector3(58,58,1);
                    buttonSprite.cachedTransform.localScale = new Vector3(210,68,1);

                    if(StoreItem.StoreItem.IsEquipped)
                    {
                        buttonLabel.text = "unequip".Localize();
                    }
                    else
                    {
                        buttonLabel.text = "equip".Localize();
                    }
                }
            }
            else
            {
                CheckSpecialCurrency();
            }
        }

        // Online is the only state in which a consumable IAP stays visible without being selected.
        CheckSelected(true);
	}

	public override void ShowUnlockLoading() {
		button.SetActiveRecursively(false);
	}

	public override void ShowUnlockOffline() {
		button.SetActiveRecursively(false);
	}

	public override void ShowUnlockOnline ()
	{
		// Activates the item and its children, button included, only when it is selected, then
		// labels the button for unlocking.
		gameObject.SetActiveRecursively (Selected);
		buttonLabel.text = "store.unlock.button".Localize ();
	}

    /// <summary>
    /// Restyles the button for the like and review currencies; any other currency passes through
    /// unchanged. The reviewapple case sets its sprite and icon in the switch and gets its white
    /// tint only from the shared block below.
    /// </summary>
    public void CheckSpecialCurrency()
    {
        var currency = StoreItem.StoreItem.Currency;

        switch(currency)
        {
            case "facebook":
                buttonSprite.spriteName = "Store/Facebook/button";
                buttonLabel.text = "like and gain!".Localize();
                buttonLabel.transform.localPosition = new Vector3(30,0,0);
                iconSprite.enabled = true;
                iconSprite.spriteName = "Store/Facebook/like";
                buttonSprite.color = Color.white;
                break;
            case "reviewgoogleplay":
                buttonSprite.spriteName = "Store/GooglePlay/button";
                buttonLabel.text = "review and gain!".Localize();
				buttonLabel.transform.localPosition = new Vector3(30,0,0);
				iconSprite.enabled = true;
                iconSprite.spriteName = "Store/GooglePlay/icon";
                buttonSprite.color = Color.white;
                break;
            case "reviewapple":
                buttonSprite.spriteName = "Store/Apple/button";
                buttonLabel.text = "review on apple".Localize();
                buttonLabel.transform.localPosition = new Vector3(30,0,0);
                iconSprite.spriteName = "Store/Apple/IconApple";
				iconSprite.enabled = true;
				break;
        }

        // Shared tint and sizing for the three special currencies.
        if(currency.Equals("facebook")||currency.Equals("reviewgoogleplay") || currency.Equals("reviewapple"))
        {
            buttonSprite.color = Color.white;
            buttonLabel.cachedTransform.localScale = new Vector3(35,35,1);
            buttonSprite.cachedTransform.localScale = new Vector3(210,90,1);
        }
    }

	/// <summary>
	/// The item shows when it is unlocked and either selected or an online consumable IAP; its
	/// button also needs the item to be unowned or equippable. For example, an owned, selected,
	/// unlocked non-equippable item shows without a button.
	/// </summary>
	public void CheckSelected(bool online)
	{
        var unlocked = StoreItem.StoreItem.IsUnlocked;
        var consumableIap = StoreItem.StoreItem.IsConsumableIAP && online;

        gameObject.SetActiveRecursively((Selected || consumableIap) && unlocked);
        button.SetActiveRecursively((Selected || consumableIap) && unlocked && (!StoreItem.StoreItem.HasItem || StoreItem.StoreItem.Type.Equals("equippable")));
	}
}
