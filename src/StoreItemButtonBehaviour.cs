/*
 * Each frame, hides this button once the parent's upgradable item reaches MaxLevel. Clicks are
 * forwarded to the parent as a BuyButtonClickEvent message that needs no receiver.
 */
using UnityEngine;

public class StoreItemButtonBehaviour : MonoBehaviour {

	void Update()
	{
		var assoc = transform.parent.GetComponent<StoreDesktopItemBehavior>();
		if(assoc != null && assoc.getItem() != null && assoc.getItem().Type.Equals("upgradable")){
			if(assoc.getItem().CurrentLevel == assoc.getItem().MaxLevel){
				gameObject.SetActive(false);
			}
		}
	}

    void OnClick()
    {
        transform.parent.SendMessage("BuyButtonClickEvent", SendMessageOptions.DontRequireReceiver);
    }
}
