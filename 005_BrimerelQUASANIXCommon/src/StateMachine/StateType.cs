namespace Brimerel.QUASANIX.Common.StateMachine
{
    /// <summary>
    /// This is the default state type.
    /// </summary>
    public class StateType : IStateType
    {
        #region Public Property

        /// <summary>
        /// Gets or sets the state type name.
        /// </summary>
        public string Name { get; set; }

        #endregion Public Property

        #region Override
        
        /// <summary>
        /// Compares two StateType objects.
        /// </summary>
        /// <param name="obj">The StateType object to compare</param>
        /// <returns>bool.</returns>
        public override bool Equals(object obj)
        {
            // Equality depends only on Name, so two instances with the same name are the same
            // state type whatever else a subclass adds.
            StateType other = obj as StateType;
            return other != null && Name == other.Name;
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // A null Name throws here even though Equals treats two null names as equal.
            return Name.GetHashCode();
        }
        #endregion Override
    }
}
