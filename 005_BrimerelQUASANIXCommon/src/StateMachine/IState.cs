namespace Brimerel.QUASANIX.Common.StateMachine
{
    /// <summary>
    /// A state of a state machine.
    /// </summary>
    public interface IState
    {
        /// <summary>
        /// Gets the type of this state.
        /// </summary>
        IStateType StateType { get; }
    }
}
