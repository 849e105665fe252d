/*
 * Holds an upgrade message severity enum and two servent struct layouts.
 */
using System;

namespace Brimerel.QUASANIX.Common.Utils
{
    public enum UpgradeMessageType
    {
        Error = 0,

        Warning = 1
    }

    public struct servent
    {
        public string s_name;
        public IntPtr s_aliases;
        public Int16 s_port;
        public string s_proto;
    }

    /// <summary>
    /// Same fields as servent, but s_proto comes before s_port, and the default sequential layout
    /// makes that order matter.
    /// </summary>
    public struct servent64
    {
        public string s_name;
        public IntPtr s_aliases;
        public string s_proto;
        public Int16 s_port;
    }
}
