/*
 * Copies structs and enums to and from byte buffers using the interop marshaler's layout. It also
 * reads and writes zero-terminated single-byte strings, both in managed arrays and at raw
 * pointers, and length-prefixed UTF-16 strings on binary streams. Enums are reduced to their
 * underlying integer type before sizing or copying, so an enum takes exactly the bytes of its
 * backing type. The pointer methods never learn the real buffer size, so callers must pass sizes
 * that match the memory they own.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Brimerel.QUASANIX.Common.Log;
#pragma warning disable 1591

namespace Brimerel.QUASANIX.Common.Utils
{
    // This class provides utility methods for marshaling structs/managed classes in and out of byte arrays
    // in accordance with the Marshal.StructureToPtr() rules of the STANDARD layout form.
    // See http://msdn.microsoft.com/library/en-us/cpguide/html/cpconCallingWin32APIUsingPlatformInvokeMarshalingStrings.asp
    //     http://www.codeproject.com/csharp/MarshalCOD.asp (CHECKED)
    // for details on STANDARD layout and default marshaling of types by Platform Invoke.
    // CLR value types are all supported.  However, managed classes must be either Unicode strings or value arrays marked with
    // MarshalAs(UnmanagedType.ByValTStr) and without characters not supported by BestFit (eg symbol characters).
    // ***If the length of the ByValStr doesn't match the specified length, memory will be corrupted!***
    // Managed classes will be marshalled in-line (LPStruct style) and not by reference.

    public class QUASANIXMarshal
    {
        // Create a byte[] from any struct.  Primitive types and enumerations are converted to their
        // underlying storage class to display bitfields as hex.

        public static byte[] CreateByteStream(object o)
        {
            // Debug.Assert is compiled out of release builds, so there a reference type passes
            // this point unchecked.
            Debug.Assert(o.GetType().IsValueType);
            Type t = o.GetType();
            int size = 0;
            // The boxed enum is swapped for its underlying integer, so both the size and the bytes
            // come from that type; an enum backed by ushort gives a 2-byte array.
            if (t.IsEnum)
            {
                Type eType = Enum.GetUnderlyingType(t);
                size = Marshal.SizeOf(eType);
                o = Convert.ChangeType(o, eType);
            }
            else
            {
                size = Marshal.SizeOf(o.GetType());
            }
            var data = new byte[size];
            GetByteStream(o, data);
            return data;
        }

        /// <summary>
        /// Uses the same enum-to-underlying rule as CreateByteStream, so the sizes summed by the
        /// params overload match what each value writes.
        /// </summary>
        public static int GetSize(object o)
        {
            Type t = o.GetType();
            if (t.IsEnum)
            {
                Type eType = Enum.GetUnderlyingType(t);
                return Marshal.SizeOf(eType);
            }

            return Marshal.SizeOf(o.GetType());
        }

        /// <summary>
        /// Works in two passes: it sums every size to allocate once, then packs the values back to
        /// back with no padding between them. An int followed by a byte-backed enum gives 5 bytes,
        /// with the enum at offset 4.
        /// </summary>
        public static byte[] CreateByteStream(params object[] objects)
        {
            int size = 0;
            foreach (var o in objects)
            {
                size += GetSize(o);
            }
            var data = new byte[size];

            int offset = 0;
            foreach (var o in objects)
            {
                object os = o;
                Type t = o.GetType();
                if (t.IsEnum)
                {
                    Type eType = Enum.GetUnderlyingType(t);
                    os = Convert.ChangeType(o, eType);
                }
                GetByteStream(os, data, offset);
                // GetSize of the converted value equals that of the original, so the offset moves
                // by exactly the bytes just written.
                offset += GetSize(os);
            }
            return data;
        }

        // Convert a structure to a byte array without changing its structure.
        public static unsafe void GetByteStream(object o, byte[] byteStream, int offset = 0)
        {
            try
            {
                // Pinning the element at offset stops the GC from moving the array while the
                // marshaler writes through the raw pointer. Passing false tells StructureToPtr not
                // to free any old contents at the target first.
                fixed (byte* pDst = &byteStream[offset])
                    Marshal.StructureToPtr(o, new IntPtr(pDst), false);
            }
            catch
            {
                // The message goes only to the debug output, and the bare throw rethrows the
                // original exception with its stack intact.
                Debug.Write("ERROR: Cannot marshal structure of type " + o.GetType().FullName + " " +
                    string.Format("of size {0} into array. Probably because ", Marshal.SizeOf(o.GetType())) +
                    "member of of structure arrays marked with MarshalAs doesn't match declared size.");
                throw;
            }
        }

        // Create a struct from an array of bytes in which it is represented.
        public static object CreateObject(Type t, byte[] data)
        {
            // Reads from the start of the array and discards the size the full overload reports.
            int size = 0;
            int offset = 0;
            return CreateObject(t, data, out size, offset);
        }
        public static unsafe object CreateObject(Type t, byte[] data, out int size, int offset = 0)
        {
            if (t.IsEnum)
            {
                t = Enum.GetUnderlyingType(t);
            }
            // The marshaled size comes back through size, so a caller reading several objects in a
            // row can add it to its offset.
            size = Marshal.SizeOf(t);
            Debug.Assert(size <= data.Length);
            fixed (byte* pSrc = &data[offset])
            {
                IntPtr ptr = new IntPtr(pSrc);
                // PtrToStructure builds a new managed object from the bytes, so the result does
                // not depend on data once the pinning ends.
                return Marshal.PtrToStructure(ptr, t);
            }
        }

        // initialize a structure, containing PtrToStringAnsi,   
        public static unsafe T InitObject<T>() where T : class
        {
            // The scratch buffer is sized to T's marshaled size and lives on the stack only for
            // this call, so the returned object is a fresh copy.
            byte* b = stackalloc byte[Marshal.SizeOf(typeof(T))];
            return (T)Marshal.PtrToStructure(new IntPtr(b), typeof(T));
        }

        public static unsafe T CloneObject<T>(T src) where T : class
        {
            // A round trip through unmanaged memory gives a new instance that holds its own copies
            // of every inline field, not shared references.
            byte* b = stackalloc byte[Marshal.SizeOf(typeof(T))];
            Marshal.StructureToPtr(src, new IntPtr(b), false);
            return (T)Marshal.PtrToStructure(new IntPtr(b), typeof(T));
        }

        public static unsafe T2 ConvertObject<T1, T2>(T1 src) where T1 : class where T2 : class
        {
            // The buffer takes the larger of the two sizes so that neither the write of T1 nor the
            // read of T2 goes past its end. T2 then reinterprets T1's bytes field by field.
            int size = Math.Max(Marshal.SizeOf(typeof(T1)), Marshal.SizeOf(typeof(T2)));
            byte* b = stackalloc byte[size];
            Marshal.StructureToPtr(src, new IntPtr(b), false);
            return (T2)Marshal.PtrToStructure(new IntPtr(b), typeof(T2));
        }

        /// <summary>
        /// The prefix counts bytes, not characters: "abc" writes the int 6 and then 6 bytes. The
        /// return value leaves out the 4-byte prefix.
        /// </summary>
        public static int WriteUnicodeStringToStream(BinaryWriter bw, string str)
        {
            byte[] data = System.Text.Encoding.Unicode.GetBytes(str);
            bw.Write(data.Length);
            bw.Write(data);
            return data.Length;
        }

        /// <summary>
        /// Mirrors WriteUnicodeStringToStream: reads the byte count first, then exactly that many
        /// bytes.
        /// </summary>
        public static string ReadUnicodeStringFromStream(BinaryReader br)
        {
            int len = br.ReadInt32();
            byte[] data = br.ReadBytes(len);
            string str = System.Text.Encoding.Unicode.GetString(data);
            return str;
        }

        /// <summary>
        /// Scans to the next zero byte or the end of the array and decodes the span as ASCII. The
        /// finally block always moves offset one past the terminator, even for an empty string, so
        /// the next call starts on the following string. For bytes a,b,0,c,0 the first call returns
        /// "ab" and leaves offset at 3.
        /// </summary>
        private static string ReadString(byte[] byteStream, ref int offset)
        {
            int start = offset;
            while (offset < byteStream.Length && byteStream[offset] != 0)
                offset++;
            try
            {
                if (offset - start > 0)
                {
                    return new string(Encoding.ASCII.GetChars(byteStream, start, offset - start));
                }
            }
            catch (DecoderFallbackException e)
            {
                Logger.LogError(e.ToString());
            }
            finally
            {
                offset++;
            }
            return ("");
        }
        // Read a 0 terminated string from the byte stream.
        public static string ReadString(byte[] byteStream)
        {
            int offset = 0;
            return ReadString(byteStream, ref offset);
        }

        // Read a list of 0-terminated strings from the byte stream until an empty string is found.
        public static string[] ReadStrings(byte[] byteStream)
        {
            List<string> strings = new List<string>();
            int offset = 0;
            string str;
            do
            {
                str = ReadString(byteStream, ref offset);
                if (str.Length > 0)
                {
                    strings.Add(str);
                }
            }
            while (str.Length > 0);
            return strings.ToArray();
        }

        /// <summary>
        /// Convert.ToByte throws OverflowException for any character above 255. No extra empty
        /// string is appended, and ReadStrings still stops at the end of the array, so its output
        /// reads back the same.
        /// </summary>
        public static byte[] WriteStrings(string[] stringArray)
        {
            List<byte> list = new List<byte>();
            foreach (string str in stringArray)
            {
                foreach (char c in str)
                {
                    list.Add(Convert.ToByte(c));
                }
                list.Add(0);
            }
            return list.ToArray();
        }

        /// <summary>
        /// The first call reads up to the terminator; maxSize is used only if that call throws.
        /// </summary>
        public static unsafe string BytesToString(byte* b, int maxSize)
        {
            try
            {
                return Marshal.PtrToStringAnsi(new IntPtr(b));
            }
            catch
            {
                return Marshal.PtrToStringAnsi(new IntPtr(b), maxSize);
            }
        }

        public static unsafe void StringToBytes(string s, byte* b, int arraySize)
        {
            // The terminator is written only when there is room after the text. With arraySize 4,
            // "ab" writes a,b,0, while "abcd" fills all four bytes with no terminator.
            int n = arraySize < s.Length ? arraySize : s.Length;
            for (int i = 0; i < n; i++)
            {
                b[i] = Convert.ToByte(s[i]);
            }
            if (n < arraySize)
            {
                // Don\'t write past the end of the allocated array!!
                b[n] = 0;
            }
        }

        /// <summary>
        /// length is clamped to the characters left after startIndex, and the count actually copied
        /// is returned. For s "hello", startIndex 3, length 10, it copies "lo", adds a zero if
        /// arraySize is more than 2, and returns 2.
        /// </summary>
        public static unsafe int StringToBytes(string s, int startIndex, int length, byte* b, int arraySize)
        {
            if (length > s.Length - startIndex)
            {
                length = s.Length - startIndex;
            }
            Debug.Assert(length <= arraySize);
            for (int i = startIndex; i < length + startIndex; i++)
            {
                *b++ = Convert.ToByte(s[i]);
            }
            if (length < arraySize)
            {
                // Don\'t write past the end of the allocated array!!
                *b = 0;
            }
            return length;
        }

        /// <summary>
        /// Each string found moves the pointer and the remaining budget on by its length plus one
        /// terminator, which takes one byte per character. The loop ends on an empty string or once
        /// the budget reaches zero.
        /// </summary>
        public static unsafe string[] ReadStrings(byte* byteStream, int maxSize)
        {
            List<string> strings = new List<string>();
            string str;
            do
            {
                str = BytesToString(byteStream, maxSize);
                if (str.Length > 0)
                {
                    strings.Add(str);
                    byteStream += str.Length + 1;
                    maxSize -= (str.Length + 1);
                }
            }
            while (str.Length != 0 && maxSize > 0);
            return strings.ToArray();
        }

        public static unsafe void WriteStrings(string[] stringArray, byte* byteStream)
        {
            int offset = 0;
            foreach (string str in stringArray)
            {
                foreach (char c in str)
                {
                    byteStream[offset++] = Convert.ToByte(c);
                }
                byteStream[offset++] = 0;
            }
        }

        /// <summary>
        /// The count includes the terminator and is capped at maxSize: a,b,0 with maxSize 10 gives
        /// 3, and with no zero in range it gives maxSize.
        /// </summary>
        public static unsafe int StringSize(byte* byteStream, int maxSize)
        {
            int position = 0;
            while (byteStream[position++] != 0 && position < maxSize)
                ;
            return position;
        }

        /// <summary>
        /// The outer condition consumes the first byte of the next string, so the total covers
        /// every string plus the closing zero. For a,0,b,0,0 the inner loop stops at 2, the outer
        /// check reads b (3), the inner loop stops at 4, and the outer check reads the final zero,
        /// giving 5.
        /// </summary>
        public static unsafe int StringListSize(byte* byteStream, int maxSize)
        {
            int position = 0;
            do
            {
                while (byteStream[position++] != 0 && position < maxSize)
                    ;
            }
            while (byteStream[position++] != 0 && position < maxSize);
            return position;
        }

        /// <summary>
        /// Generic form of the marshaled size, with no boxed instance needed.
        /// </summary>
        public static int SizeOf<T>()
        {
            return Marshal.SizeOf<T>();
        }
    }
}
#pragma warning restore 1591
