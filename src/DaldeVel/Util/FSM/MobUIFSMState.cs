namespace DaldeVel.Util.FSM
{
	/// <summary>
	/// MobUIFSMState - a state of MobUIFSM; Begin when it becomes current, Update while it is, End when it is left.
	/// </summary>
	public class MobUIFSMState<T>
	{
		private T entity;
		public T Entity
		{
			get { return entity; }
			set { entity = value; }
		}

		private MobUIFSM<T> stateMachine;
		public MobUIFSM<T> StateMachine
		{
			get { return stateMachine; }
			set { stateMachine = value; }
		}

		public virtual void Begin()
		{
		}

		public virtual void Update()
		{
		}

		public virtual void End()
		{
		}
	}
}
