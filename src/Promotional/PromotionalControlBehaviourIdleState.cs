/*
 * Polls each frame until a promotion item exists, then switches to the show state.
 */
namespace Promotional {
	public class PromotionalControlBehaviourIdleState : PromotionControlBehaviourBaseState
	{
		public override void Begin ()
		{
		}
	
		public override void Update ()
		{
			if (CurrentPromotional != null) {
				StateMachine.ChangeState(new PromotionalControlBehaviourShowState());
			}
		}
	}
}
