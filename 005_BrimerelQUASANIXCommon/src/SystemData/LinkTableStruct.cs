using System.Runtime.InteropServices;

namespace Brimerel.QUASANIX.Common.SystemData
{
    /// <summary>
    /// One polarity's link table inside LinkTableDS. None of its fields is read or written here.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LinkTableStruct
    {
    }
}
