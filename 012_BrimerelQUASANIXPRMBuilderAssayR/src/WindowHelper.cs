/*
 * Wraps three User32 calls to restore a minimized window and move it to the foreground, and checks
 * whether a process id still exists by asking for it and treating ArgumentException as not
 * running.
 */
using System.Runtime.InteropServices;
using System.Diagnostics;
using System;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    public static class WindowHelper
    {
        const int SW_RESTORE = 9;

        [DllImport("User32.dll")]
        static extern bool SetForegroundWindow(IntPtr handle);
        [DllImport("User32.dll")]
        static extern bool ShowWindow(IntPtr handle, int nCmdShow);

        [DllImport("User32.dll")]
        static extern bool IsIconic(IntPtr handle);

        public static void BringProcessToFront(Process process)
        {
            IntPtr handle = process.MainWindowHandle;

            // SW_RESTORE is sent only when IsIconic reports the window minimized, so a maximized
            // window is not first dropped back to its normal size.
            if (IsIconic(handle))
            {
                ShowWindow(handle, SW_RESTORE);
            }

            SetForegroundWindow(handle);
        }

        public static void BringProcessToFront(int process_id)
        {
            // The running check avoids the ArgumentException that GetProcessById throws for an id
            // with no process.
            if (IsRunning(process_id))
            {
                BringProcessToFront(Process.GetProcessById(process_id));
            }
        }

        public static bool IsRunning(Process process)
        {
            if (process == null)
            {
                throw new ArgumentNullException("process");
            }

            try { Process.GetProcessById(process.Id); }
            catch (ArgumentException) { return false; }
            return true;
        }

        public static bool IsRunning(int process_idx)
        {
            try { Process.GetProcessById(process_idx); }
            catch (ArgumentException) { return false; }
            return true;
        }
    }
}
