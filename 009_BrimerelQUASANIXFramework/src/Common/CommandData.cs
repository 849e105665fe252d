using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Framework.Common
{
    /// <summary>
    /// Base class for a command that is expected to changes configuration of any client type.
    /// As a command instruct a specific client to perform.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CommandData : BaseData<CommandData>
    {
        private ClientType destClientType = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandData" /> class.
        /// </summary>
        public CommandData()
        {
            // Every command gets a new ID unless one is assigned later or comes from
            // deserialization.
            this.CommandID = Guid.NewGuid();
        }

        /// <summary>
        /// Gets or sets a unique identifier for this command.
        /// </summary>
        /// <value>
        /// The command identifier.
        /// </value>
        [DataMember]
        public Guid CommandID
		{
			get;
			set;
		}

        /// <summary>
        /// Gets the client ID.
        /// </summary>
        /// <value>
        /// The client ID.
        /// </value>
        public ClientIdentifier ClientID
        {
            get;
            // Not a data member, so it is not sent with a serialized command.
            internal set;
        }

        /// <summary>
        /// Gets a value indicating whether exclusive access is required for this command.
        /// </summary>
        /// <value>
        ///   <c>true</c> if exclusive access required; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// Some ServerClientControl objects may delegate exclusive access checks
        /// to client implementation, if IsExclusiveAccessRequired is true for the command,
        /// in this case client will verify the exclusive era.
        /// </remarks>
        public virtual bool ExclusiveAccessRequired
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether session required for this command.
        /// </summary>
        /// <value>
        ///   <c>true</c> if Session required; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// Determines if a session is required for this command. This setting impacts default behavior of ServerCientControl.
        /// Some clients may implement customization to raise friendly error if Session policy is not followed.
        /// </remarks>
        public virtual bool SessionRequired
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the <see cref="SessionType"/> of the session required to execute this command.
        /// </summary>
        /// <value>
        /// The required session.
        /// </value>
        /// <remarks>
        /// This parameter is mandatory when the SessionRequired is true. This input is expected from command owned client.
        /// </remarks>
        public virtual SessionType RequiredSessionType
        {
            get
            {
                // Null by default; types that return true for SessionRequired are expected to
                // override this.
                return null;
            }
        }

        /// <summary>
        /// Gets or Sets Destination Client Type
        /// </summary>
        public virtual ClientType DestinationClientType
        {
            get => destClientType;
            set => destClientType = value;
        }
    }
}
