/*
 * Drives the promotion button through a small state machine. Awake hides the button and starts in
 * the idle state, Update ticks the machine each frame, and a button-click message is passed to
 * whichever state is current. The Button child and its Label are found by name on first access and
 * then cached.
 */
using DaldeVel.Manager;
using DaldeVel.Manager.Data;
using DaldeVel.Util.FSM;
using UnityEngine;

public class PromotionalControlBehaviour : MonoBehaviour
{
	private UILabel timeRemainLabel;
	public UILabel TimeRemainLabel {
		get {
			if (timeRemainLabel == null) {
				timeRemainLabel = Button.transform.FindChild("Label").GetComponent<UILabel>();
			}
			return timeRemainLabel;
		}
	}
	
	private GameObject button;
	public GameObject Button {
		get {
			if (button == null) {
				button = transform.FindChild("Button").gameObject;
			}
			return button;
		}
	}
	
	private System.DateTime endTime;
	
	private MobUIFSM<PromotionalControlBehaviour> fsm;
	public MobUIFSM<PromotionalControlBehaviour> FSM {
		get {
			return fsm;
		}
		set {
			fsm = value;
		}
	}
	
	private void Awake () {
		Button.active = false;
		
		fsm = new MobUIFSM<PromotionalControlBehaviour>(this);
		fsm.ChangeState(new Promotional.PromotionalControlBehaviourIdleState());
	}
	
	private void Update () {
		fsm.Update();
	}

	private void OnPromotionalButtonClick() {
		(fsm.CurrentState as Promotional.PromotionControlBehaviourBaseState).OnPromotionalButtonClick();
	}
}
