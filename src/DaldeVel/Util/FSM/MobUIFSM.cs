namespace DaldeVel.Util.FSM
{
	/// <summary>
	/// MobUIFSM - a finite state machine for the entity T; the current state is updated by Update.
	/// </summary>
	public class MobUIFSM<T>
	{
		private T entity;

		private MobUIFSMState<T> currentState;
		public MobUIFSMState<T> CurrentState
		{
			get { return currentState; }
		}

		public MobUIFSM(T entity)
		{
			this.entity = entity;
		}

		/// <summary>
		/// Ends the current state, makes the new one current and then begins it (its Begin may change the state again).
		/// </summary>
		public void ChangeState(MobUIFSMState<T> state)
		{
			if (currentState != null)
			{
				currentState.End();
			}
			state.Entity = entity;
			state.StateMachine = this;
			currentState = state;
			state.Begin();
		}

		public void Update()
		{
			currentState.Update();
		}
	}
}
