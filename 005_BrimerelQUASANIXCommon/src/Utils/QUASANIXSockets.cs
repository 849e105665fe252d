/*
 * Looks up a network service by name and protocol through the Winsock getservbyname function and
 * returns its port. The native servent record is copied into a managed structure using the 32- or
 * 64-bit layout that matches the process, and GetPortByName converts the network-order port to
 * host order.
 */
using System;
using System.Runtime.InteropServices;
using System.Net;

namespace Brimerel.QUASANIX.Common.Utils
{
#pragma warning disable 1591
#pragma warning disable 649

    public class QUASANIXSockets
    {
        [DllImport("Ws2_32.dll", SetLastError = true, CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.StdCall)]
        static extern IntPtr getservbyname(string strName, string strProto);

        [DllImport("Ws2_32.dll", SetLastError = true, CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int WSAGetLastError();

        public unsafe static servent GetServByName(string strName, string strProto)
        {
            IntPtr ptr = getservbyname(strName, strProto);
            if (ptr != IntPtr.Zero)
            {
                servent se;
                // 64-bit Winsock lays out servent differently, so that layout is read first and
                // then copied field by field.
                if (Environment.Is64BitProcess)
                {
                    servent64 se64 = (servent64)Marshal.PtrToStructure(ptr, typeof(servent64));
                    se.s_name = se64.s_name;
                    se.s_port = se64.s_port;
                    se.s_proto = se64.s_proto;
                    se.s_aliases = se64.s_aliases;
                }
                else
                {
                    se = (servent)Marshal.PtrToStructure(ptr, typeof(servent));
                }
                return se;
            }

            // We were not able to retrieve Servent structure so throw an exception
            int error = WSAGetLastError();
            // Winsock error codes are positive, which ThrowExceptionForHR does not treat as
            // failures, so callers then get the exception below.
            Marshal.ThrowExceptionForHR(error);

            // If we continue on for some reason, just been on the safe side and throw an exception
            // no matter what
            throw new System.ApplicationException("Unable to retrieve Servent structure.");
        }

        public static short GetPortByName(string strName, string strProto)
        {
            // s_port is in network byte order. For example, port 80 read on a little-endian
            // machine as 20480 is converted back to 80.
            return IPAddress.NetworkToHostOrder(GetServByName(strName, strProto).s_port);
        }
    }
#pragma warning restore 649
#pragma warning restore 1591
}
