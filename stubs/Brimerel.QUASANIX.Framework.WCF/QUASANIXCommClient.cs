// Stand-in for the framework's WCF client transport, which needs service hosting that no package
// serves on .NET 10: Connect refuses; a FrameworkSettings client entry selects the WebSocket
// transport instead.
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.DataStore;
using Brimerel.QUASANIX.Framework.EventService;
using Brimerel.QUASANIX.Framework.Exceptions;
using Brimerel.QUASANIX.Framework.MessageQueue;

namespace Brimerel.QUASANIX.Framework.WCF2.Client
{
    public class QUASANIXCommClient : Brimerel.QUASANIX.Framework.WCF.Client.QUASANIXCommClient
    {
        public QUASANIXCommClient(ClientType clientType, IEventService eventService, IMessageQueue<EventData> fromServerMessageQueue, IClientDataStore clientDataStore)
            : base(clientType, eventService, fromServerMessageQueue, clientDataStore)
        {
        }

        public override void Connect(string quasanixServerEndpointConfigurationName, bool reconnect, DataContractResolver dataContractResolver, params string[] quasanixClientsEndpointConfigurationNames)
        {
            throw new QUASANIXFrameworkException("The WCF transport is a stand-in here; add a FrameworkSettings client entry to connect through the WebSocket transport.");
        }
    }
}
