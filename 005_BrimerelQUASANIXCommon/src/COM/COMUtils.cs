/*
 * Defines HRESULT, STGM mode and seek-origin constants, P/Invoke declarations into ole32.dll for
 * creating and opening compound files, and helpers that open or create sub-storages and streams on
 * an IStorage. Every helper opens with STGM_SHARE_EXCLUSIVE, OR-ed with an access flag. The
 * helpers catch exceptions from the COM calls and return null instead, so callers must check the
 * result. The stream helpers log the exception before returning null, while the sub-storage helper
 * ignores it silently.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using Brimerel.QUASANIX.Common.Log;
using IStorage = Brimerel.QUASANIX.Global.COMIStorage;

namespace Brimerel.QUASANIX.Common.COM
{
    [ComVisible(false)]
    public class COMUtils
    {
        // Return Values
        public const int S_OK = 0x00000000;
        public const int S_FALSE = 0x00000001;
        public const int E_FAIL = unchecked((int)0x80004005);

        // Creation flags
        public const int STGM_DIRECT = 0x00000000;
        public const int STGM_TRANSACTED = 0x00010000;
        public const int STGM_SIMPLE = 0x08000000;
        public const int STGM_CREATE = 0x00001000;

        // Access flags
        public const int STGM_READ = 0x00000000;
        /// <summary>
        /// STGM_READ is zero, so read-only access means simply that neither write bit is set.
        /// OR-ing it into a mode changes nothing.
        /// </summary>
        public const int STGM_WRITE = 0x00000001;
        public const int STGM_READWRITE = 0x00000002;

        // Sharing flags
        public const int STGM_SHARE_DENY_NONE = 0x00000040;
        public const int STGM_SHARE_DENY_READ = 0x00000030;
        public const int STGM_SHARE_DENY_WRITE = 0x00000020;
        public const int STGM_SHARE_EXCLUSIVE = 0x00000010;

        public const int STGM_PRIORITY = 0x00040000;
        public const int STGM_DELETEONRELEASE = 0x04000000;

        // move method
        public const int STREAM_SEEK_SET = 0x0;
        public const int STREAM_SEEK_CUR = 0x1;
        public const int STREAM_SEEK_END = 0x2;

        /// <summary>
        /// Returns an HRESULT instead of throwing; compare it with S_OK before using stgOpen.
        /// </summary>
        [DllImport("ole32.dll")]
        public static extern int StgCreateDocfile(
            [MarshalAs(UnmanagedType.LPWStr)] string wcsName,
            int grfMode,
             int reserved /* This should always be set to 0 per COM Documentation */,
            out IStorage stgOpen
         );

        /// <summary>
        /// stgPriority and snbExclude are raw pointers; pass zero when they are not used.
        /// </summary>
        [DllImport("ole32.dll")]
        public static extern int StgOpenStorage(
          [MarshalAs(UnmanagedType.LPWStr)] string wcsName,
          nint stgPriority,
          int grfMode,
          nint snbExclude,
          int reserved,
          out IStorage stgOpen
        );

        public static IStorage GetSubStorage(IStorage rootStorage, string subStorageName, bool bCreateIfNotExist, bool readOnly)
        {
            //STGM_SHARE_EXCLUSIVE
            IStorage theSubStorage = null;

            // Example: readOnly false gives 0x10 | 0x02 = 0x12. readOnly true leaves 0x10, because
            // STGM_READ adds no bits.
            int nFlag = STGM_SHARE_EXCLUSIVE;

            if (readOnly)
                nFlag |= STGM_READ;
            else
                nFlag |= STGM_READWRITE;

            try
            {
                // Any exception from opening is ignored, and the null result then falls through to
                // the create path.
                rootStorage.OpenStorage(subStorageName, IntPtr.Zero, nFlag, IntPtr.Zero, 0, out theSubStorage);
            }
            catch
            {
                ;
            }

            if (theSubStorage != null)
                return theSubStorage;

            if (!bCreateIfNotExist)
                return null;

            try
            {
                // Creation uses the same flags, without STGM_CREATE. If it throws, null is
                // returned.
                rootStorage.CreateStorage(subStorageName, nFlag, 0, 0, out theSubStorage);
            }
            catch
            {
                ;
            }

            return theSubStorage;
        }
        public static IStream OpenReadStream(IStorage storage, string streamName)
        {
            IStream stream = null;
            try
            {
                storage.OpenStream(streamName, IntPtr.Zero, STGM_SHARE_EXCLUSIVE, 0, out stream);
            }
            catch (Exception e)
            {
                // On failure the message goes to debug output and a warning naming the stream goes
                // to the log, and null is returned.
                Debug.WriteLine($"Error: {e.Message}");

                Logger.LogWarning($"Opening stream from IStorage. Stream Name = {streamName}\r\n{e}");
            }
            return stream;
        }

        public static IStream OpenWriteStream(IStorage storage, string streamName, bool bCreate)
        {
            IStream pStream = null;
            try
            {
                if (bCreate)
                {
                    // With STGM_CREATE, an existing stream of the same name is replaced instead of
                    // causing a failure.
                    storage.CreateStream(streamName, STGM_READWRITE | STGM_SHARE_EXCLUSIVE | STGM_CREATE, 0, 0, out pStream);
                }
                else
                {
                    storage.OpenStream(streamName, IntPtr.Zero, STGM_READWRITE | STGM_SHARE_EXCLUSIVE, 0, out pStream);
                }
            }
            catch (Exception ex)
            {
                // Stops debug builds on any failure; release builds only log and return null.
                Debug.Assert(false);
                Logger.LogWarning(ex.ToString());
            }

            return pStream;
        }
    }
}
