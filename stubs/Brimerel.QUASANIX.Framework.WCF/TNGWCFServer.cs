// Stand-in for the framework's WCF server transport, whose service hosting no package serves on
// .NET 10: Start hosts nothing, so StartService runs on with the WebSocket transport alone.
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Framework.Log;
using Brimerel.QUASANIX.Framework.WCF.Server;

namespace Brimerel.QUASANIX.Framework.WCF2.Server
{
    public class TNGWCFServer : ITNGServer
    {
        public void Start(bool instServer, DataContractResolver dataContractResolver)
        {
            Logger.LogInformation("TNGWCFServerStandIn", "Brimerel.QUASANIX.Framework.WCF2.Server.TNGWCFServer.Start", "The WCF transport is a stand-in here and hosts nothing; clients connect through the WebSocket transport.");
        }

        public void Stop(TimeSpan timeout)
        {
        }
    }
}
