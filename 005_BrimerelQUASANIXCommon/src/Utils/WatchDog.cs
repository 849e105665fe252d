/*
 * Fires the Expired event once a System.Threading.Timer runs out without being kicked. Kick
 * restarts the countdown from CurrentTimeout, Stop disarms it, and expiry disarms it too, so it
 * stays silent until the next Kick.
 */
using System;
using System.Threading;

namespace Brimerel.QUASANIX.Common.Utils
{
    /// <summary>
    /// This class provides a base for any component to implement a watchdog timer. The first time
    /// Kick is called the timer is set with a timeout value CurrentTimeout.  After every subsequent
    /// call to Kick the timer is reset.  Once the timer runs, Expired event is fired.
    /// </summary>
    public class WatchDog
    {
        /// <summary>
        /// CurrentTimeout is initial value for the timeout.
        /// </summary>
        public int CurrentTimeout { get; set; }

        /// <summary>
        /// Created with no period, so it fires at most once for each arming.
        /// </summary>
        private Timer timer;

        /// <summary>
        /// Watchdog event, notifying subscribers that the expiration has passed.
        /// </summary>
        public event EventHandler Expired;

        private void timerExpired(object state)
        {
            // Disarming first means no further callback arrives until Kick rearms the timer.
            timer.Change(-1, -1);
            // The local copy keeps a concurrent unsubscribe between the null check and the call
            // from causing a null invocation.
            EventHandler expired = Expired;

            if (expired != null)
            {
                expired(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// WatchDog constructor method
        /// </summary>
        /// <param name="startingTimeout">startingTimeout</param>
        public WatchDog(int startingTimeout = -1)
        {
            // A negative or omitted value leaves the timer disarmed and leaves CurrentTimeout at 0
            // until someone sets it.
            if (startingTimeout >= 0)
                CurrentTimeout = startingTimeout;
            timer = new Timer(timerExpired, null, startingTimeout, -1);
        }

        /// <summary>
        /// Call Kick to re-initialize the timer to its prior value.
        /// </summary>
        public void Kick()
        {
            timer.Change(CurrentTimeout, -1);
        }

        /// <summary>
        /// Stop the timer.
        /// </summary>
        public void Stop()
        {
            timer.Change(-1, -1);
        }
    }
}
