/*
 * Stopwatch that writes its id to debug output when created, can start at once, and on Done stops
 * and writes the elapsed total seconds.
 */
using System.Diagnostics;

namespace Brimerel.QUASANIX.Common.Utils
{
    public class DebugStopwatch : Stopwatch
    {
        private string _id;

        public DebugStopwatch(string id, bool start)
        {
            Debug.WriteLine(id);
            _id = id;
            if(start){
                this.Start();
            }
        }

        public void Done()
        {
            this.Stop();
            Debug.WriteLine($"{_id}: Total seconds: {Elapsed.TotalSeconds}");
        }
    }
}
