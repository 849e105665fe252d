namespace Brimerel.QUASANIX.Common.StateMachine
{
    /// <summary>
    /// A type of state.
    /// </summary>
    public interface IStateType
    {
        /// <summary>
        /// Gets the name of the state type.
        /// </summary>
        string Name { get; }
    }
}
