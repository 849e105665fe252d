/*
 * Grants exclusive access to one client at a time and counts repeat grants to the same owner, so
 * access is freed only after a matching number of releases. GetExclusiveAccess and
 * ReleaseExclusiveAccess change AccessOwner and the count under one lock. On the first grant or
 * the final release they raise a local event and then publish an ExclusiveAccessEventData through
 * the event service. Outcomes are logged after the lock is left, while IsClientAccessOwner and
 * IsExclusiveAccessAvailable read the owner without locking. The file also declares
 * ClientSessionEventData, the payload ClientSessionManager publishes when a session starts or
 * ends.
 */
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.EventService;
using Brimerel.QUASANIX.Framework.Exceptions;
using Brimerel.QUASANIX.Framework.Log;

namespace Brimerel.QUASANIX.Framework.SessionAccess
{
    internal class AccessManager : InfinityMarshalByRefObject, IAccessManager
    {
        /// <summary>
        /// Receives an ExclusiveAccessEventData each time ownership moves between no owner and a
        /// client.
        /// </summary>
        private IEventService _eventService;
        /// <summary>
        /// Guards AccessOwner and _referenceCount together in both the grant and the release paths.
        /// </summary>
        private object _lockObj = new object();
        /// <summary>
        /// Number of grants outstanding for the current owner; it returns to zero, which clears
        /// AccessOwner, only after the owner has released as many times as it was granted.
        /// </summary>
        private int _referenceCount = 0;

        public AccessManager(IEventService eventService)
        {
            if (eventService == null)
                throw new ArgumentNullException(nameof(eventService));

            _eventService = eventService;
        }

        /// <summary>
        /// Null while access is free; set on the first grant and cleared on the final release.
        /// </summary>
        public ClientIdentifier AccessOwner { get; private set; } = null;

        /// <summary>
        /// Both events start with empty handlers so they can be raised without a null check; their
        /// handlers run while the lock is held.
        /// </summary>
        public event AccessGrantedEventHandler AccessGranted = delegate {};
        public event AccessReleasedEventHandler AccessReleased = delegate {};

        public bool GetExclusiveAccess(ClientIdentifier clientID)
        {
            if (clientID == null)
                throw new ArgumentNullException(nameof(clientID));

            bool result = false;
            lock (_lockObj)
            {
                // While access is held, a request succeeds only for the same owner, compared with
                // ==. For example, with owner A granted once, a second request from A raises the
                // count from 1 to 2 and returns true, while a request from B returns false and
                // changes nothing.
                if (AccessOwner != null)
                {
                    if (AccessOwner == clientID)
                    {
                        ++_referenceCount;
                        result = true;
                    }
                }
                else
                {
                    // On a first grant, owner and count are set before the event is raised, so
                    // handlers already see the new owner.
                    AccessOwner = clientID;
                    ++_referenceCount;
                    result = true;

                    // A handler exception is logged and rethrown, so the publish below is skipped
                    // while the owner and count set above remain.
                    try
                    {
                        AccessGranted(this);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError("AccessManagerGetExclusiveAccessFailed", "Brimerel.QUASANIX.Framework.SessionAccess.AccessManager", "AccessManager:AccessGranted Event Handler Threw Exception.", ex);
                        throw;
                    }
                    // Published only on the change from free to owned; repeat grants to the same
                    // owner publish nothing.
                    ExclusiveAccessEventData exlusiveAccessEventData = new ExclusiveAccessEventData() { ExclusiveAccess = true, AccessOwner = clientID };
                    _eventService.Publish(exlusiveAccessEventData);
                }                
            }
            // Logging runs outside the lock, so the count it prints may already include another
            // thread's change.
            if (result == true)
            {
                Logger.LogInformation("AccessManagerGetExclusiveAccess", "Brimerel.QUASANIX.Framework.SessionAccess.AccessManager", "AccessManager:GetExclusiveAccess(): Access Granted - OwnerClientType: {0} ReferenceCount: {1}", AccessOwner?.ClientType.GetType().Name, _referenceCount);
            }
            else
            {
                // The owner read here was non-null under the lock but may be null by now if
                // another thread released it, so it is read null-safely.
                Logger.LogInformation("AccessManagerGetExclusiveAccess", "Brimerel.QUASANIX.Framework.SessionAccess.AccessManager", "AccessManager:GetExclusiveAccess(): Access Rejected - RequesterClientType: {0} OwnerClientType: {1} ReferenceCount: {2}", clientID.ClientType.GetType().Name, AccessOwner?.ClientType.GetType().Name, _referenceCount);
            }
            return result;
        }

        public bool IsClientAccessOwner(ClientIdentifier clientID)
        {
            // Returns false for null instead of throwing, and compares against AccessOwner without
            // taking the lock.
            if (clientID == null)
                return false;

            return clientID == AccessOwner;
        }

        public bool ReleaseExclusiveAccess(ClientIdentifier clientID)
        {
            if (clientID == null)
                throw new ArgumentNullException(nameof(clientID));

            bool result = false;
            lock (_lockObj)
            {
                // Only the current owner can release. When access is free, the null owner never
                // matches the non-null clientID, so the call returns false.
                if (clientID == AccessOwner)
                {
                    // Each release undoes one grant: with a count of 2, the first release leaves 1
                    // and keeps the owner, and the second reaches 0 and frees access.
                    --_referenceCount;
                    result = true;
                    if(_referenceCount == 0)
                    {
                        // The owner is cleared before AccessReleased is raised, so handlers
                        // already see access as available.
                        AccessOwner = null;
                        try
                        {
                            AccessReleased(this);
                        }
                        catch (Exception ex)
                        {
                            Logger.LogError("AccessManagerReleaseExclusiveAccessFailed", "Brimerel.QUASANIX.Framework.SessionAccess.AccessManager", "AccessManager:AccessReleased Event Handler Threw Exception.", ex);
                            throw;
                        }
                        // The published data names the client that just released, because
                        // AccessOwner is null by this point.
                        ExclusiveAccessEventData exlusiveAccessEventData = new ExclusiveAccessEventData() { ExclusiveAccess = false, AccessOwner = clientID };
                        _eventService.Publish(exlusiveAccessEventData);
                    }
                }
            }
            if(result == true)
            {
                Logger.LogInformation("AccessManagerReleaseExclusiveAccess", "Brimerel.QUASANIX.Framework.SessionAccess.AccessManager", "AccessManager:ReleaseExclusiveAccess(): Access Released - OwnerClientType: {0} ReferenceCount: {1}", clientID.ClientType.GetType().Name, _referenceCount);
            }
            else
            {
                // A failed release is logged with the current owner when there is one, and with
                // only the requester when access is free.
                if(AccessOwner != null)
                {
                    Logger.LogInformation("AccessManagerReleaseExclusiveAccess", "Brimerel.QUASANIX.Framework.SessionAccess.AccessManager", "AccessManager:ReleaseExclusiveAccess(): Access Not Released - RequesterClientType: {0} OwnerClientType: {1} ReferenceCount: {2}", clientID.ClientType.GetType().Name, AccessOwner?.ClientType.GetType().Name, _referenceCount);
                }
                else
                {
                    Logger.LogInformation("AccessManagerReleaseExclusiveAccess", "Brimerel.QUASANIX.Framework.SessionAccess.AccessManager", "AccessManager:ReleaseExclusiveAccess(): Access Not Released - RequesterClientType: {0}", clientID.ClientType.GetType().Name);
                }
            }
            return result;
        }

        /// <summary>
        /// Reads the owner without the lock, so the answer can be out of date by the time the
        /// caller acts on it.
        /// </summary>
        public bool IsExclusiveAccessAvailable => AccessOwner == null;
    }

    /// <summary>
    /// Payload that ClientSessionManager builds for session start and end notices, with
    /// SessionStarted and SessionEnded set as opposites.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ClientSessionEventData : EventData
    {
        [DataMember] public bool SessionStarted;
        [DataMember] public bool SessionEnded;
        [DataMember] public SessionType SessionType;
        [DataMember] public SessionIdentifier SessionID;
    }
}
