using System;

namespace Brimerel.QUASANIX.Common.StateMachine
{
    /// <summary>
    /// A state machine that notifies about state changes.
    /// </summary>
    public interface IEventStateMachine : IStateMachine
    {
        /// <summary>
        /// Raised when the state has changed.
        /// </summary>
        event EventHandler<StateChangedEventArgs> StateChanged;
    }
}
