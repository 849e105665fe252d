using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Framework.Common
{
    /// <summary>
    /// This class defines a client identifier made up from a unique client type and id.
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class ClientIdentifier
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientIdentifier" /> class.
        /// </summary>
        /// <param name="clientType">Type of the client.</param>
        /// <exception cref="ArgumentNullException">
        /// If client type is null.
        /// </exception>
        public ClientIdentifier(ClientType clientType) : this()
        {
            // The parameterless constructor has run already, so ID is set even if this throws.
            if (null == clientType)
            {
                throw new ArgumentNullException("clientType");
            }

            this.ClientType = clientType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientIdentifier" /> class.
        /// </summary>
        public ClientIdentifier()
        {
            // Each instance gets a fresh ID, so two identifiers built separately are never equal.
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
                ClientIdentifier clientIdentifier = obj as ClientIdentifier;

                if (clientIdentifier != null)
                {
                    // Equality uses the ID only; ClientType is ignored.
                    return (this.ID == clientIdentifier.ID);
                }
            }

            return false;
        }

        /// <summary>
        /// Checks whether the first ClientIdentifier argument is equal to the second ClientIdentifier argument
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        /// <returns></returns>
        public static bool operator == (ClientIdentifier first, ClientIdentifier second)
        {
            // Casting to object avoids calling this operator again; two nulls are equal.
            return (first as object != null) ? first.Equals(second) : second as object == null;
        }

        /// <summary>
        /// Checks whether the first ClientIdentifier argument is not equal to the second ClientIdentifier argument
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        /// <returns></returns>
        public static bool operator !=(ClientIdentifier first, ClientIdentifier second)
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

        /// <summary>
        /// Returns the ClientIdentifier as string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Shows the hash of the ID, not the ID itself, so two clients may print the same text.
            return string.Format("{0}-{1}", this.ClientType, this.ID.GetHashCode());
        }

        /// <summary>
        /// Gets or sets the Type of the client.
        /// </summary>
        [DataMember]
        public ClientType ClientType;

        /// <summary>
        /// Gets or sets the client's transient unique identifier.
        /// </summary>
        [DataMember]
        public Guid ID;
    }
}
