/*
 * Common base for the promotion button's states, with a no-op default for the button click.
 */
using DaldeVel.Manager;
using DaldeVel.Manager.Data;
using DaldeVel.Util.FSM;
using UnityEngine;

namespace Promotional {
	public class PromotionControlBehaviourBaseState : MobUIFSMState<PromotionalControlBehaviour>
	{
		private DaldeVelStoreItem currentPromotional;
		public DaldeVelStoreItem CurrentPromotional {
			get {
				// While the item is null the store is reread on every access; once found, it stays
				// fixed for this state's lifetime.
				if (currentPromotional == null) {
					currentPromotional = DaldeVelStoreManager.Singleton.PromotionItem;
				}
				return currentPromotional;
			}
		}
		
		public virtual void OnPromotionalButtonClick() {}
	}
}
