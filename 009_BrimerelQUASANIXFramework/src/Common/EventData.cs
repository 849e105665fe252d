using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Framework.Common
{
    /// <summary>
    /// Base class for an event that was raised in a shared resource or notification for a shared event for a client.
    /// In other words this event meant for notification purpose and try to serve the best suitable timeline barrier matching support.
    /// Every event is owned by a client, which produces this class's derived instance.
    /// In most cases, but not limited to the data used in this class to hold event property, 
    /// enhanced support may lead to adding of local properties over base properties.
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(Brimerel.QUASANIX.Framework.SessionAccess.ExclusiveAccessEventData))]
    [KnownType(typeof(Brimerel.QUASANIX.Framework.SessionAccess.SessionEventData))]
    [KnownType(typeof(Brimerel.QUASANIX.Framework.Spectrum.SpectrumEventData))]
    [KnownType(typeof(Brimerel.QUASANIX.Framework.Spectrum.SpectrumScanNoEventData))]
    [KnownType(typeof(Brimerel.QUASANIX.Framework.MessageQueue.MessageQueueItemEventData))]
    [KnownType(typeof(Brimerel.QUASANIX.Framework.DataStore.DataStoreChangedEventData<Brimerel.QUASANIX.Framework.SessionAccess.SessionEventData>))]
    public class EventData : BaseData<EventData>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EventData"/> class.
        /// </summary>
        public EventData()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EventData"/> class.
        /// </summary>
        /// <param name="requestingCommandID">Command which generate this event.</param>
        public EventData(Guid requestingCommandID)
        {
            // Commands are linked only through this ID; the parameterless constructor leaves
            // Guid.Empty.
            this.RequestingCommandID = requestingCommandID;
        }

        /// <summary>
        /// Gets the <see cref="Guid"/> of the command that raised this event data if the event data was
        /// generated in response to a command, otherwise this value will be <see cref="Guid.Empty"/>.
        /// </summary>
        /// <value>
        /// The unique command identifier that caused this data event.
        /// </value>
        [DataMember]
        public Guid RequestingCommandID
		{
            get;
            set;
		}

        /// <summary>
        /// Gets the type of the client that generated this event.
        /// </summary>
        /// <value>
        /// The client source client form which this data event originated.
        /// </value>
        /// <remarks>
        /// The property usage is not fixed as the event is already owned by a client.
        /// This property can be used to implement any custom feature like except in internal cases 
        /// where client can avoid processing events from its own client portal, in case this event is an notifying event.
        /// In case this event is a requesting event, this property can be used to serve event request to right type of client.
        /// </remarks>
        [DataMember]
        public ClientType SourceClientType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a value indicating whether this event data to be stored in data store or not.
        /// </summary>
        /// <value>
        ///   <c>true</c> Event data requires to be stored in data store,
        ///   <c>false</c> data store storage not required.
        /// </value>
        /// <remarks>
        /// This flag is used provide an option to choose specific type of event for which data has to be stored.
        /// For example, <c>false</c> for the event data type TaskStarted and TaskCompleted for the Truck Automation use cases;
        /// <c>true</c> for the ClientChanged and ServerChanged events from the hardware controller for the Server States.
        /// </remarks>
        public virtual bool DataStoreStorageRequired
        {
            get
            {
                // Off by default, so DataStore ignores an event unless its type opts in.
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether an event is to be published to the subscribers of this event or not.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [data store change event required]; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// This parameter value used to block the publish event to avoid events to store in any queues or event subscribing parts.
        /// This parameter will be returned 'True' for all the event received by Datastore. 
        /// In Datastore only an event needs to be published else infinite publish cycle leads to memory/performance hit.
        /// </remarks>
        public virtual bool DataStoreChangeEventRequired
        {
            get
            {
                // On by default, so a stored change produces notifications unless the type opts
                // out.
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [always update data store] or not.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [always update data store]; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// This parameter is optional and defined for not-performance intense purpose. 
        /// This parameter is used to override the conditional IdDataEqual check,
        /// hence always overrides the event in store and notifies the subscribers.
        /// </remarks>
        public virtual bool AlwaysUpdateDataStore
        {
            get
            {
                // When true the equality check is skipped and every received value is stored and
                // announced.
                return false;
            }
        }

        /// <summary>
        /// Gets the source.
        /// </summary>
        /// <value>
        /// The source to be read out as sting when required.
        /// </value>
        /// <remarks>
        /// This parameter is right now defined for debug purpose and can be used to read out the source or other string content.
        /// </remarks>
        public virtual string Source
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
