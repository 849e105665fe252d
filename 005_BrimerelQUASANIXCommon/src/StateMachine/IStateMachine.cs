using System.Collections.Generic;

namespace Brimerel.QUASANIX.Common.StateMachine
{
    /// <summary>
    /// A state machine.
    /// </summary>
    public interface IStateMachine
    {
        /// <summary>
        /// Gets the current state
        /// </summary>
        IState CurrentState { get; }

        /// <summary>
        /// Gets the next accessible states.
        /// </summary>
        IEnumerable<IStateType> NextStates { get; }

        /// <summary>
        /// Moves to the given state
        /// </summary>
        /// <param name="state">next state to move to</param>
        void MoveToState(IStateType state);
    }

    /// <summary>
    /// IStateMachine is an interface to implement State types which are not QUASANIXState.
    /// </summary>
    /// <typeparam name="T"> Type of State </typeparam>
    public interface IStateMachine<T> : IStateMachine where T : IStateType
    {
        /// <summary>
        /// Gets the current state
        /// </summary>
        new T CurrentState { get; }

        /// <summary>
        /// Gets the next accessible states as a list.
        /// </summary>
        new ICollection<T> NextStates {get;}
        
        /// <summary>
        /// Moves to the next state
        /// </summary>
        /// <param name="state">next state to move to</param>
        void MoveToState(T state);
    }
}
