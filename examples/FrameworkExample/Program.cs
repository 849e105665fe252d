/*
 * Main picks the mode from the first argument and sends every framework log line to the console.
 * The server path blocks on a ManualResetEventSlim until SIGINT or SIGTERM sets it, then stops and
 * disposes the service. The client path hooks its message queue before connecting. The handler
 * prints each incoming event and releases the main thread once the reply to the sent command
 * arrives. Setup is then undone in reverse order, and the exit code reports whether that reply
 * came.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Brimerel.QUASANIX.Common;
using Brimerel.QUASANIX.Common.CmdData;
using Brimerel.QUASANIX.Common.EvtData;
using Brimerel.QUASANIX.Framework;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.Configuration;
using Brimerel.QUASANIX.Framework.DataStore;
using Brimerel.QUASANIX.Framework.Log;
using Brimerel.QUASANIX.Framework.SessionAccess;
using Brimerel.QUASANIX.Framework.WCF;

namespace FrameworkExample
{
    /// <summary>
    /// Does the host's part for the messaging framework. "server": initialises QUASANIXServer from
    /// App.config and starts its transports until Ctrl+C. "client": initialises QUASANIXClient,
    /// connects, takes exclusive access, starts a session, subscribes, sends a command that the
    /// Common part's message handler answers, prints the events that come back and disconnects.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // A message without Args is printed as it stands, so braces in it are never read as
            // string.Format items.
            Logger.LogMessage = o => Console.WriteLine("  log " + o.LogMessageType + ": " + (o.Args?.Length > 0 ? string.Format(o.Msg, o.Args) : o.Msg) + (o.Exception == null ? "" : " " + o.Exception.Message));
            // With no arguments FirstOrDefault yields null, which falls to the usage line and exit
            // code 2.
            switch (args.FirstOrDefault())
            {
                case "server":
                    RunServer();
                    return 0;
                case "client":
                    return RunClient();
                default:
                    Console.Error.WriteLine("usage: FrameworkExample server | client");
                    return 2;
            }
        }

        private static void RunServer()
        {
            var server = QUASANIXServer.Instance;
            server.Initialize("Example");
            server.FromClientMessageQueue.PostProcessMessage += (type, command) => Console.WriteLine("command handled: " + command.GetType().Name);
            server.StartService();
            Console.WriteLine("server started; Ctrl+C stops it");

            var stop = new ManualResetEventSlim();
            // Setting Cancel keeps the signal from ending the process, so the code after Wait
            // still stops and disposes the server.
            using (PosixSignalRegistration.Create(PosixSignal.SIGINT, o => { o.Cancel = true; stop.Set(); }))
            using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, o => { o.Cancel = true; stop.Set(); }))
            {
                stop.Wait();
            }
            // Stopping gets two seconds, and disposal follows only after StopService returns.
            server.StopService(TimeSpan.FromSeconds(2));
            server.Dispose();
            Console.WriteLine("server stopped");
        }

        private static int RunClient()
        {
            var client = QUASANIXClient.Instance;
            client.Initialize(new ClientTypeAutomation(), "Example");
            // The command is created before the handler is attached because the lambda captures it
            // to match replies by CommandID.
            var command = new GetCommandItemsCmdData();
            var answered = new ManualResetEventSlim();
            client.FromServerMessageQueue.PostProcessMessage += (type, data) =>
            {
                Console.WriteLine("event: " + Describe(data));
                // Only the event answering this command sets the signal; every other event is just
                // printed.
                if (data.RequestingCommandID == command.CommandID)
                {
                    answered.Set();
                }
            };

            // The server's address is the configuration's client entry.
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // The first client entry is used, and First throws InvalidOperationException when the
            // section lists none.
            var serverUri = ((FrameworkConfigurationSection)config.Sections[FrameworkConfigurationSection.SectionName]).Client.Cast<ClientConfigurationElement>().First().ServerUri;
            client.ConnectToServer(serverUri, false);
            var comm = client.QUASANIXCommClient;
            Console.WriteLine("connected as " + comm.ClientID);

            Console.WriteLine("exclusive access: " + comm.GetExclusiveAccess());
            var session = comm.StartSession(new SessionTypeAutomation());
            // The null-conditional prints an empty ID if StartSession returns null.
            Console.WriteLine("session: " + session?.ID);
            comm.Subscribe(new List<DataType>
            {
                DataType.GetDataType<GetCommandItemsEventData>(),
                DataType.GetDataType<SessionEventData>(),
                DataType.GetDataType<DataStoreChangedEventData<SessionEventData>>(),
                DataType.GetDataType<ExclusiveAccessEventData>(),
            });

            comm.SendCommand(command);
            Console.WriteLine("sent " + command.GetType().Name);
            // Wait returns false after 15 seconds without the reply, and that result becomes exit
            // code 1 below.
            bool ok = answered.Wait(TimeSpan.FromSeconds(15));
            Console.WriteLine(ok ? "the handler answered" : "no answer from the handler");

            // Teardown runs in the reverse order of setup: session, then exclusive access, then
            // the connection.
            comm.EndSession(new SessionTypeAutomation(), session);
            comm.ReleaseExclusiveAccess();
            // The pause leaves half a second for events caused by ending the session and releasing
            // access to be printed before the disconnect.
            Thread.Sleep(500);
            client.DisconnectFromServer();
            client.Dispose();
            Console.WriteLine("disconnected");
            return ok ? 0 : 1;
        }

        private static string Describe(EventData data)
        {
            switch (data)
            {
                case GetCommandItemsEventData items:
                    // Lists at most the first five items, each on its own indented line, after the
                    // total count.
                    return "GetCommandItemsEventData with " + items.CommandItems.Count + " command items" + string.Concat(items.CommandItems.Take(5).Select(o => "\n    " + o.ID + " " + o.Name));
                case SessionEventData session:
                    return "SessionEventData " + session.SessionType + (session.SessionStarted ? " started" : " ended");
                case IDataStoreChangedEventData changed:
                    // Uses the new data when it is present and otherwise the old, so a change with
                    // only old data still shows a type.
                    return "DataStoreChangedEventData of " + (changed.NewEventData ?? changed.OldEventData)?.GetType().Name;
                case ExclusiveAccessEventData access:
                    return "ExclusiveAccessEventData " + (access.ExclusiveAccess ? "granted to " : "released by ") + access.AccessOwner;
                default:
                    return data.GetType().Name;
            }
        }
    }
}
