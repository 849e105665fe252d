using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Framework.SessionAccess
{
    /// <summary>
    /// Delegate for receiving notification that Exclusive Access for a client has been successfully acquired.
    /// </summary>
    public delegate void AccessGrantedEventHandler(IAccessManager accessManager);
    /// <summary>
    /// Delegate for receiving notification that Exclusive Access for a client has been successfully released.
    /// </summary>
    public delegate void AccessReleasedEventHandler(IAccessManager accessManager);


    /// <summary>
    /// Interface for Access Manager.
    /// </summary>
    public interface IAccessManager
    {
        /// <summary>
        /// ClientID of the client that has been granted exclusive access. Could be Invalid if 
        /// exclusive access has not been granted to any client.
        /// </summary>
        ClientIdentifier AccessOwner { get; }

        /// <summary>
        /// Event to notify subscribers that a client was granted exclusive access.
        /// </summary>
        event AccessGrantedEventHandler AccessGranted;

        /// <summary>
        /// Event to notify subscribers that exclusive access was released by a client. 
        /// </summary>
        event AccessReleasedEventHandler AccessReleased;

        /// <summary>
        /// Returns true only when clientID is the client that currently holds exclusive access.
        /// AccessOwner may be Invalid when no client has been granted access, so callers should use
        /// this check rather than comparing against AccessOwner themselves. Access is granted by
        /// GetExclusiveAccess and freed by ReleaseExclusiveAccess, and each change is reported
        /// through the AccessGranted and AccessReleased events. A false result can therefore mean
        /// that another client owns access or that nobody does; use IsExclusiveAccessAvailable to
        /// tell the two apart.
        /// </summary>
        bool IsClientAccessOwner(ClientIdentifier clientID);

        /// <summary>
        /// Returns true if exclusive access is available for any client. False, if access is
        /// already grtanted and is not yet released.
        /// </summary>
        bool IsExclusiveAccessAvailable { get; }

        /// <summary>
        /// Called by a client to get exclusive access. If exclusive access has already been granted to 
        /// another client, the function will return false. If the function return true, it means exclusive
        /// access was granted.
        /// </summary>
        bool GetExclusiveAccess(ClientIdentifier clientID);

        /// <summary>
        /// Called by a client to release exclusive access. If exclusive access has already been granted to another 
        /// client, the function will return false. If the function returns true, exclusive access was successfully
        /// released. Anybody should now be able to get exclusive access on an AccessGrabbed notification.
        /// </summary>
        bool ReleaseExclusiveAccess(ClientIdentifier clientID);
    }
}
