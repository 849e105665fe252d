/*
 * Adapts a COM IStream to the .NET Stream API by forwarding reads, writes, seeks and size changes
 * to the wrapped IStream, and wraps failures in IOException. Length and CanWrite call IStream.Stat
 * on every access. Position and Seek pass a pointer to a local so that IStream.Seek can report the
 * new offset. When a caller's offset is nonzero, Read and Write stage data through the shared
 * _buffer. Dispose releases the COM object only when autoDelete is set; after that, the members
 * that check _stream for null throw ObjectDisposedException.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Brimerel.QUASANIX.Common.COM
{
    /// <summary>
    /// A stream that wraps a seekable COM IStream
    /// So you can use IStream as normal .NET stream
    /// </summary>
    public class COMStream : Stream
    {
        /// <summary>
        /// The wrapped COM stream. Dispose sets it to null when it releases it, and the null checks
        /// in Read, Write, Seek and SetLength detect this.
        /// </summary>
        IStream _stream;
        /// <summary>
        /// Controls whether Dispose calls Marshal.ReleaseComObject on the wrapped stream. The
        /// one-argument constructor sets it to true.
        /// </summary>
        readonly bool _autoDelete;
        /// <summary>
        /// Scratch buffer for calls with a nonzero offset, because IStream.Read and IStream.Write
        /// take an array with no offset. It starts at 1024 bytes and is resized up to the largest
        /// count requested, never shrunk.
        /// </summary>
        byte[] _buffer = new byte[1024];

        /// <summary>
        /// This wrapper takes ownership: the IStream is released when it is disposed.
        /// </summary>
        public COMStream(IStream stream)
        {
            _stream = stream;
            _autoDelete = true;
        }

        /// <summary>
        /// Pass false for autoDelete when something else releases the IStream, so disposing this
        /// wrapper leaves the COM object alive.
        /// </summary>
        public COMStream(IStream stream, bool autoDelete)
        {
            _stream = stream;
            _autoDelete = autoDelete;
        }

        #region Abstract class members of Stream
        public override bool CanRead { get { return true; } }
        public override bool CanSeek { get { return true; } }
        public override bool CanTimeout { get { return false; } }

        public override bool CanWrite
        {
            get
            {
                System.Runtime.InteropServices.ComTypes.STATSTG stat;
                _stream.Stat(out stat, 0);
                // STGM_READ is zero and cannot be detected by masking, so the stream counts as
                // writable when either the STGM_WRITE bit (1) or the STGM_READWRITE bit (2) is set
                // in grfMode.
                return ((stat.grfMode & (int)COMUtils.STGM_READWRITE) != 0 ||
                       (stat.grfMode & (int)COMUtils.STGM_WRITE) != 0);
            }
        }
        public override long Length
        {
            get
            {
                System.Runtime.InteropServices.ComTypes.STATSTG stat;
                _stream.Stat(out stat, 0);
                // cbSize is the stream size in bytes as Stat reports it now; nothing is cached.
                return stat.cbSize;
            }
        }

        public override unsafe long Position
        {
            get
            {
                long result;
                // Seeking 0 bytes from the current position leaves it unchanged, and the current
                // offset comes back through the pointer to result.
                _stream.Seek(0, (int)SeekOrigin.Current, new IntPtr(&result));
                return result;
            }
            set
            {
                // The resulting position is written into the local copy of value and then
                // discarded, since a setter returns nothing.
                _stream.Seek(value, (int)SeekOrigin.Begin, new IntPtr(&value));
            }
        }

        /// <summary>
        /// Releases the COM reference only when this wrapper owns it. Setting _stream to null makes
        /// a second Dispose do nothing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_autoDelete && _stream != null)
            {
                Marshal.ReleaseComObject(_stream);
                _stream = null;
            }
        }

        public override void Flush()
        {
            // do nothing
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            if (buffer == null)
                throw new ArgumentNullException("buffer");
            if (offset < 0)
                throw new ArgumentOutOfRangeException("offset");
            if (count < 0)
                throw new ArgumentOutOfRangeException("count");
            // Example: with buffer length 10, offset 4 and count 8, the sum 12 is greater than 10,
            // so this throws.
            if (offset + count > buffer.Length)
                throw new ArithmeticException("offset + count is more than buffer.Length");
            if (_stream == null)
                throw new ObjectDisposedException("_stream");

            try
            {
                int read;
                // IStream.Read always fills the array from index 0. With offset 0 the caller's
                // array is filled directly; otherwise the bytes go into _buffer and are copied to
                // buffer at offset.
                if (offset != 0)
                {
                    if (_buffer.Length < count)
                    {
                        Array.Resize(ref _buffer, count);
                    }

                    read = ReadBytes(_buffer, count);
                    // Only the bytes actually read are copied. A short read near the end of the
                    // stream leaves the rest of the caller's range untouched.
                    Array.Copy(_buffer, 0, buffer, offset, read);
                }
                else
                {
                    read = ReadBytes(buffer, count);
                }
                return read;
            }
            catch (Exception ex)
            {
                // Any failure, including a COM exception, reaches the caller as IOException with
                // the original as the inner exception.
                throw new IOException("Read failed", ex);
            }
        }

        public override unsafe long Seek(long offset, SeekOrigin origin)
        {
            if (_stream == null)
                throw new ObjectDisposedException("_stream");
            try
            {
                long result;
                // SeekOrigin's Begin, Current and End are 0, 1 and 2, matching STREAM_SEEK_SET,
                // CUR and END, so the cast passes the origin straight through.
                _stream.Seek(offset, (int)origin, new IntPtr(&result));
                return result;
            }
            catch (Exception ex)
            {
                throw new IOException("Seek failed", ex);
            }
        }

        public override void SetLength(long value)
        {
            if (_stream == null)
                throw new ObjectDisposedException("_stream");
            try
            {
                _stream.SetSize(value);
            }
            catch (Exception ex)
            {
                throw new IOException("SetLength failed", ex);
            }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            if (buffer == null)
                throw new ArgumentNullException("buffer");
            if (offset < 0)
                throw new ArgumentOutOfRangeException("offset");
            if (count < 0)
                throw new ArgumentOutOfRangeException("count");
            if (offset + count > buffer.Length)
                throw new ArithmeticException("offset + count is more than buffer.Length");
            if (_stream == null)
                throw new ObjectDisposedException("_stream");

            try
            {
                // Mirrors Read: the slice is copied to the start of _buffer, so the array handed
                // to WriteBytes begins with the first byte to write.
                if (offset != 0)
                {
                    if (_buffer.Length < count)
                    {
                        Array.Resize(ref _buffer, count);
                    }
                    Array.Copy(buffer, offset, _buffer, 0, count);
                    // The returned byte count is discarded here, so a short write is not reported
                    // to the caller.
                    WriteBytes(_buffer, count);
                }
                else
                {
                    WriteBytes(buffer, count);
                }
            }
            catch (Exception ex)
            {
                throw new IOException("Write failed", ex);
            }
        }
        #endregion

        /// <summary>
        /// Fills buffer from index 0 with up to size bytes and returns the count read. A zero size
        /// trips the assert in debug builds, including through Read(buffer, 0, 0).
        /// </summary>
        internal unsafe int ReadBytes(byte[] buffer, int size)
        {
            Debug.Assert(size > 0);
            int read = 0;
            _stream.Read(buffer, size, new IntPtr(&read));
            return read;
        }

        internal unsafe int WriteBytes(byte[] buffer, int count)
        {
            int written = 0;
            _stream.Write(buffer, count, new IntPtr(&written));
            return written;
        }

        /// <summary>
        /// Allocates exactly size bytes. In release builds a short read leaves the tail zeroed;
        /// only debug builds catch it through the assert.
        /// </summary>
        internal byte[] ReadBytes(int size)
        {
            Debug.Assert(size > 0);
            byte[] buffer = new byte[size];
            int read = ReadBytes(buffer, size);
            Debug.Assert(size == read);
            return buffer;
        }

        /// <summary>
        /// Writes the whole array. A short write is caught only by the debug assert.
        /// </summary>
        internal void WriteBytes(byte[] buffer)
        {
            int written = WriteBytes(buffer, buffer.Length);
            Debug.Assert(buffer.Length == written);
        }
    }
}
