using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Framework.Common
{
    /// <summary>
    /// This class defines a session identifier for tracking Sessions using the Framework.
    /// </summary>
    [Serializable]
    [DataContract]
    public class SessionIdentifier
    {
        /// <summary>
        /// Gets or sets the session's transient unique identifier.
        /// </summary>
        [DataMember]
        public Guid ID;

        /// <summary>
        /// Initializes a new instance of the <see cref="SessionIdentifier" /> class.
        /// </summary>
        public SessionIdentifier()
        {
            this.ID = Guid.NewGuid();
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj != null)
            {
                SessionIdentifier sessionIdentifier = obj as SessionIdentifier;

                if (sessionIdentifier as object != null)
                {
                    // Equality uses the ID only.
                    return (this.ID == sessionIdentifier.ID);
                }
            }

            return false;
        }

        /// <summary>
        /// Checks whether the first SessionIdentifier argument is equal to the second SessionIdentifier argument
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        /// <returns></returns>
        public static bool operator ==(SessionIdentifier first, SessionIdentifier second)
        {
            // Casting to object avoids calling this operator again; two nulls are equal.
            return (first as object != null) ? first.Equals(second) : first as object == second as object;
        }

        /// <summary>
        /// Checks whether the first SessionIdentifier argument is not equal to the second SessionIdentifier argument
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        /// <returns></returns>
        public static bool operator !=(SessionIdentifier first, SessionIdentifier second)
        {
            return !(first == second);
        }

        /// <summary>
        /// Returns the ID's hash code.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return this.ID.GetHashCode();
        }
    }
}
