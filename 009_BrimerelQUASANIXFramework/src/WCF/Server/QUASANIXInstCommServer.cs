/*
 * Serves one client connection with session, exclusive-access and data-store operations plus
 * spectrum delivery. Each interface method forwards to the singleton QUASANIXInstCommServerManager
 * and passes this connection's _clientID where the manager needs it. The manager pushes spectra in
 * through OnSpectrumEvent, which queues them into the inherited collection only for subscribed
 * clients. ProcessDataInternal then hands each spectrum item to CallOnSpectrum. After a
 * disconnect, the connection ends any session and gives up any exclusive access it held.
 */
using System;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.Spectrum;

namespace Brimerel.QUASANIX.Framework.WCF.Server
{
    public class QUASANIXInstCommServer : QUASANIXCommServer, ITNGInstComm, ITNGComm
    {
        protected bool _spectrum = false;

        #region Internal Methods
        internal void OnSpectrumEvent(SpectrumEventData sd)
        {
            // An item is dropped unless the client has subscribed, a callback exists, the item is
            // non-null and no stop is pending.
            if (_spectrum &&
                HasCallback &&
                (sd != null) &&
                !_stopRequested)
            {
                try
                {
                    // The token lets a stopping server abandon the add. The resulting
                    // OperationCanceledException just means the item is dropped.
                    _collection.Add(sd, _cancellationToken.Token);
                }
                catch (OperationCanceledException)
                { }
            }
        }
        #endregion

        #region Interface Methods
        public SessionIdentifier StartSession(SessionType sessionType)
        {
            return QUASANIXInstCommServerManager.Instance.StartSession(sessionType, _clientID);
        }

        public bool EndSession(SessionType sessionType, SessionIdentifier sessionID)
        {
            return QUASANIXInstCommServerManager.Instance.EndSession(sessionType, _clientID, sessionID);
        }

        public SessionType GetSessionInProgress()
        {
            return QUASANIXInstCommServerManager.Instance.GetSessionInProgress();
        }

        public bool IsSessionInProgress(SessionType sessionType)
        {
            return QUASANIXInstCommServerManager.Instance.IsSessionInProgress(sessionType);
        }

        public bool IsExclusiveAccessAvailable()
        {
            return QUASANIXInstCommServerManager.Instance.IsExclusiveAccessAvailable();
        }

        public bool GetExclusiveAccess()
        {
            return QUASANIXInstCommServerManager.Instance.GetExclusiveAccess(_clientID);
        }

        public bool ReleaseExclusiveAccess()
        {
            return QUASANIXInstCommServerManager.Instance.ReleaseExclusiveAccess(_clientID);
        }

        public bool IsAccessOwner()
        {
            return QUASANIXInstCommServerManager.Instance.IsAccessOwner(_clientID);
        }

        public EventData GetDataStoreData(DataType dataType)
        {
            // A DataType with no Type returns null instead of looking up the data store.
            if (dataType.Type == null)
            {
                return null;
            }
            return QUASANIXInstCommServerManager.Instance.GetDataStoreData(dataType.Type);
        }
        #endregion Interface Methods

        protected override bool ProcessDataInternal(EventData data)
        {
            if (data is SpectrumEventData sd)
            {
                try
                {
                    CallOnSpectrum(sd);
                }
                catch(Exception e)
                {
                    Log.Logger.LogError("QUASANIXCommServerOnSpectrumEventFailed", "Brimerel.QUASANIX.Framework.QUASANIXInstCommServer.ProcessDataInternal", "Callback.OnSpectrumEvent Failed.", e);
                }
                // This returns true even when the callback threw, so a spectrum item is never
                // passed on as an ordinary event.
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The method is empty by default; subclasses override it to deliver the spectrum to their
        /// client.
        /// </summary>
        protected virtual void CallOnSpectrum(SpectrumEventData data) { }

        protected override void CleanupAfterDisconnect()
        {
            CleanupSessionAccess();
        }

        private void CleanupSessionAccess()
        {
            // A connection without a client ID holds no session or access, so there is nothing to
            // clean up.
            if (_clientID == null)
            {
                return;
            }
            if (QUASANIXInstCommServerManager.Instance.IsAccessOwner(_clientID))
            {
                // The session in progress is ended under its current ID before access is released.
                SessionType s = QUASANIXInstCommServerManager.Instance.GetSessionInProgress();
                if (s != null)
                {
                    QUASANIXInstCommServerManager.Instance.EndSession(s, _clientID, QUASANIXInstCommServerManager.Instance.GetSessionIDInProgress());
                }

                // Releasing repeats until the manager stops reporting this client as owner,
                // however many releases that takes.
                while (QUASANIXInstCommServerManager.Instance.IsAccessOwner(_clientID))
                {
                    QUASANIXInstCommServerManager.Instance.ReleaseExclusiveAccess(_clientID);
                }
            }
        }

        /// <summary>
        /// The flag is off by default, so a client receives spectra only after it calls this.
        /// </summary>
        public void SubscribeSpectrum()
        {
            _spectrum = true;
        }

        public void UnsubscribeSpectrum()
        {
            _spectrum = false;
        }
    }
}
