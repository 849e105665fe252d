namespace Brimerel.QUASANIX.Common.StateMachine
{
    using System;

    /// <summary>
    /// The state changed event arguments.
    /// </summary>
    public class StateChangedEventArgs : EventArgs
    {
        #region Public Property

        /// <summary>
        /// Gets or sets the previous state.
        /// </summary>
        public IState PreviousState { get; set; }

        /// <summary>
        /// Gets or sets the current state.
        /// </summary>
        public IState CurrentState { get; set; }

        #endregion Public Property
    }
}
