using System;
using System.IO;

namespace Brimerel.QUASANIX.Common.Utils
{
    /// <summary>
    /// Data packet file IO
    /// </summary>
    /// <typeparam name="T">Data packet type</typeparam>
    /// <remarks>Depricated, please use MemoryMappedDataPacketReader instead.</remarks>
    public class DataPacketFileIO<T> : IDisposable where T : struct, ITNGDataPacket
    {
        /// <summary>
        /// The block size of the packet
        /// </summary>
        protected int m_blockSize;

        /// <summary>
        /// The buffer of the packet
        /// </summary>
        protected byte[] m_buffer;

        /// <summary>
        /// The file stream of the open packet file
        /// </summary>
        private FileStream m_fileStream;

        /// <summary>
        /// Gets or sets BasePath
        /// </summary>
        public string BasePath { private get; set; }

        /// <summary>
        /// Gets a value indicating whether fileStream is null
        /// </summary>
        public bool FileOpen
        {
            // Open and Create set the stream back to null on failure, so this reports whether the
            // last open succeeded.
            get { return m_fileStream != null; }
        }

        /// <summary>
        /// Gets FileSize
        /// </summary>
        public long FileSize
        {
            // This throws when no file is open.
            get { return m_fileStream.Length; }
        }

        public DataPacketFileIO(string basePath, int blockSize)
        {
            m_blockSize = blockSize;
            // One shared buffer of blockSize bytes is used for every read and write.
            m_buffer = new byte[m_blockSize];
            BasePath = basePath;
            m_fileStream = null;
        }

        public DataPacketFileIO( int blockSize)
        {
            m_blockSize = blockSize;
            m_buffer = new byte[m_blockSize];
            BasePath = "";
            m_fileStream = null;
        }

        ~DataPacketFileIO()
        {
            // The finalizer closes the stream if it is still open.
            Dispose();
        }

        /// <summary>
        /// Dispose the file stream
        /// </summary>
        public void Dispose()
        {
            if (Close())
            {
                // The finalizer is suppressed only when a stream was actually closed.
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Open the data packet file
        /// </summary>
        /// <param name="file">packet file </param>
        /// <returns>True or false</returns>
        public bool Open(string file)
        {
            // Any file already open is closed first, so one instance holds at most one stream.
            Close();
            try
            {
                // BasePath is joined by plain string concatenation, so it needs its own trailing
                // separator.
                m_fileStream = new FileStream(BasePath + file, FileMode.Open, FileAccess.Read, FileShare.Read);
                return true;
            }
            catch (Exception e)
            {
                Log.Logger.LogError(e, "FileReader::Open ");
            }
            m_fileStream = null;
            return false;
        }

        /// <summary>
        /// Create a new packet file
        /// </summary>
        /// <param name="file">packet file</param>
        /// <returns>True or false</returns>
        public bool Create(string file)
        {
            Close();
            try
            {
                // FileMode.Create truncates an existing file.
                m_fileStream = new FileStream(BasePath + file, FileMode.Create, FileAccess.Write, FileShare.Read);
                return true;
            }
            catch (Exception e)
            {
                Log.Logger.LogInfo("FileReader::Open " + e.ToString());
            }
            m_fileStream = null;
            return false;
        }

        /// <summary>
        /// Read the packet from file stream
        /// </summary>
        /// <param name="packet">packet</param>
        /// <returns>size of the stream has been read out</returns>
        public int Read(ref T packet)
        {
            try
            {
                // The last block can be shorter than blockSize; the buffer keeps stale bytes after
                // the returned size.
                int size = m_fileStream.Read(m_buffer, 0, m_blockSize);
                // The packet receives the shared buffer itself, so the next Read overwrites the
                // data it points to.
                packet.Data = m_buffer;
                return size;
            }
            catch (Exception e)
            {
                Log.Logger.LogInfo("FileReader::Read " + e.ToString());
            }

            // 0 is returned both on error and at end of file.
            return 0;
        }

        /// <summary>
        /// Write the packet to the file stream
        /// </summary>
        /// <param name="packet">packet to write</param>
        /// <param name="size">The size to write</param>
        /// <returns>Size of written bytes</returns>
        public int Write(ref T packet, int size)
        {
            try
            {
                packet.Copy(m_buffer);
                // size must not exceed blockSize, the length of the buffer.
                m_fileStream.Write(m_buffer, 0, size);
                return size;
            }
            catch (Exception e)
            {
                Log.Logger.LogInfo("FileReader::Write " + e.ToString());               
            }
            
            return 0;
        }

        /// <summary>
        /// Close the file stream
        /// </summary>
        /// <returns>True or false</returns>
        public bool Close()
        {
            if (m_fileStream != null)
            {
                m_fileStream.Close();
                m_fileStream = null;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Check if the file exists
        /// </summary>
        /// <param name="file">packet file</param>
        /// <returns>True or false</returns>
        public bool FileExists(string file)
        {
            try
            {
                string filename = BasePath + file;
                FileInfo fileInfo = new FileInfo(filename);
                return fileInfo.Exists;
            }
            catch 
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the file information for the specified file
        /// </summary>
        /// <param name="basePath">base path of the file</param>
        /// <param name="file">file to query</param>
        /// <returns>File info or null if file cannot be found</returns>
        public FileInfo FileInfo(string basePath, string file)
        {
            try
            {
                string filename = basePath + file;
                // A FileInfo is returned even when the file does not exist; null is returned only
                // when the path is invalid.
                return new FileInfo(filename);
            }
            catch
            {
                return null;
            }
        }



    }
}
