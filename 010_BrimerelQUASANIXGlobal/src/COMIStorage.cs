/*
 * Declares a managed, IUnknown-based view of a COM storage object, which
 * IVIComponentInterface2.Open and Save receive, so callers can create, open, copy, move, rename
 * and delete its child streams and sub-storages and commit or revert changes. Calls bind by slot
 * position, so the method order here must match the native layout exactly.
 */
using System;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.InteropServices;


namespace Brimerel.QUASANIX.Global
{
    /// <summary>
    /// The COMIStorage interface is the .NET definition of the interface
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("0000000b-0000-0000-C000-000000000046")]
    public interface COMIStorage
    {
        void CreateStream([MarshalAs(UnmanagedType.LPWStr)] string wcsName,
            int grfMode, int reserved1, int reserved2, out IStream stream);
        void OpenStream([MarshalAs(UnmanagedType.LPWStr)] string wcsName, IntPtr reserved1,
            int grfMode, int reserved2, out IStream stream);
        void CreateStorage([MarshalAs(UnmanagedType.LPWStr)] string wcsName,
            int grfMode, int reserved1, int reserved2, out COMIStorage storage);
        void OpenStorage([MarshalAs(UnmanagedType.LPWStr)] string wcsName, IntPtr stgPriority,
            int grfMode, IntPtr snbExclude, int reserved, out COMIStorage storage);
        void CopyTo(int ciidExclude, IntPtr rgiidExclude, IntPtr snbExclude, COMIStorage stgDest);
        void MoveElementTo([MarshalAs(UnmanagedType.LPWStr)] string wcsName,
            COMIStorage stgDest, [MarshalAs(UnmanagedType.LPWStr)] string wcsNewName, int grfFlags);
        void Commit(int grfCommitFlags);
        void Revert();
        /// <summary>
        /// The element enumerator comes back as a raw pointer, not a marshaled interface, as do the
        /// exclusion lists passed to CopyTo.
        /// </summary>
        void EnumElements(int reserved1, IntPtr reserved2, int reserved3, out IntPtr enumElements);
        void DestroyElement([MarshalAs(UnmanagedType.LPWStr)] string wcsName);
        void RenameElement([MarshalAs(UnmanagedType.LPWStr)] string wcsOldName,
            [MarshalAs(UnmanagedType.LPWStr)] string wcsNewName);
        void SetElementTimes([MarshalAs(UnmanagedType.LPWStr)] string wcsName,
            IntPtr ctime, IntPtr atime, IntPtr mtime);
        void SetClass(IntPtr clsid);
        void SetStateBits(int grfStateBits, int grfMask);
        /// <summary>
        /// Stat writes into caller-supplied memory at the statstg pointer rather than returning a
        /// structure.
        /// </summary>
        void Stat(IntPtr statstg, int grfStatFlag);
    }
}
