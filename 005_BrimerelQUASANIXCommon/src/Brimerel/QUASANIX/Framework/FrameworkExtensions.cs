/*
 * Extension methods that let code holding a QUASANIXServer or QUASANIXClient reach its queues,
 * event service and data store in one call. Each method forwards its arguments to the matching
 * member and adds no logic of its own. The server gets four queues, typed by direction: instrument
 * data going from and to the instrument, commands arriving from clients, and events going to
 * clients. Both server and client can publish, subscribe and unsubscribe on their event service,
 * while only the server side offers data store reads.
 */
using System;
using Brimerel.QUASANIX.Framework;


namespace Brimerel.QUASANIX.Framework
{
    public static class FrameworkExtensions
    {
        //QUASANIXServer
        public static void Add_FromInstrumentQueue(this QUASANIXServer server, Common.InstrumentData data)
        {
            // The second Add argument is always null here, so callers of these queue helpers
            // cannot supply it.
            server.FromInstrumentMessageQueue.Add(data, null);
        }

        public static void Add_ToInstrumentQueue(this QUASANIXServer server, Common.InstrumentData data)
        {
            server.ToInstrumentMessageQueue.Add(data, null);
        }

        public static void Add_FromClientQueue(this QUASANIXServer server, Common.CommandData data)
        {
            server.FromClientMessageQueue.Add(data, null);
        }

        public static void Add_ToClientQueue(this QUASANIXServer server, Common.EventData data)
        {
            server.ToClientMessageQueue.Add(data, null);
        }

        public static void PublishToEventService(this QUASANIXServer server, Common.EventData data)
        {
            server.EventService.Publish(data);
        }

        // Event service
        public static void SubscribeToEventService(this QUASANIXServer server, EventService.IEventListener listener, params Type[] types)
        {
            // With no types given, params passes an empty array to Subscribe.
            server.EventService.Subscribe(listener, types);
        }

        public static void UnsubscribeFromEventService(this QUASANIXServer server, EventService.IEventListener listener, params Type[] types)
        {
            server.EventService.Unsubscribe(listener, types);
        }

        // DataStore
        public static T GetDataStoreData<T>(this QUASANIXServer server) where T : Common.EventData
        {
            return server.DataStore.GetData<T>();
        }

        //QUASANIXClient
        public static void PublishToEventService(this QUASANIXClient client, Common.EventData data)
        {
            client.EventService.Publish(data);
        }

        // Event service
        public static void SubscribeToEventService(this QUASANIXClient client, EventService.IEventListener listener, params Type[] types)
        {
            client.EventService.Subscribe(listener, types);
        }

        public static void UnsubscribeFromEventService(this QUASANIXClient client, EventService.IEventListener listener, params Type[] types)
        {
            client.EventService.Unsubscribe(listener, types);
        }
    }
}
